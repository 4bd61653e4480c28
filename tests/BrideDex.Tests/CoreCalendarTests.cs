// The calendar's month grid, search and filters, and the news filter kept in the user settings.
using System;
using System.Collections.Generic;
using System.Linq;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared.Calendar;
using CaldaRel.Shared.Navigation;
using Xunit;
using static BrideDexTests.CoreEnv;

namespace BrideDexTests
{
	/// <summary>
	/// The "Core" collection gives these tests CoreEnv's database and stub servers. xUnit does not
	/// run them in parallel with the other Core test classes.
	/// </summary>
	[Collection ("Core")]
	public class CoreCalendarTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own adapter. The
		/// search and refresh tests load March 2025 through this adapter before they query it.
		/// </summary>
		readonly CalendarAdapter adapter = new CalendarAdapter ();

		/// <summary>
		/// Loads a month's grid in the device language L and blocks in Wait until the success or
		/// error callback answers.
		/// </summary>
		CalendarDataContainer Month (int month, int year)
		{
			return Wait<CalendarDataContainer> ((ok, fail) => adapter.getEventsForMonthAsync (month, year, L, null, ok, fail));
		}

		[Fact]
		public void AMonthsDaysAndSlotGroups ()
		{
			var grid = Month (3, 2025);
			// 1 March 2025 is a Saturday, so the grid opens on the Monday before it. 31 March is a
			// Monday, so the grid closes on Sunday 6 April. That makes 42 days.
			Assert.Equal (new DateTime (2025, 2, 24), grid.CalendarDays.First ().Date);
			Assert.Equal (new DateTime (2025, 4, 6), grid.CalendarDays.Last ().Date);
			// slots(day) lists that March day's slot items as "eventId@slotIndex". For example,
			// "2@1" is the congress in slot 1.
			Func<int, IEnumerable<string>> slots = day => grid.CalendarDays.Single (d => d.Date == new DateTime (2025, 3, day)).SlotItems.Select (s => s.Event.eventId + "@" + s.SlotIndex);
			// The three-day fair keeps slot 0; the congress (no end date) beside it takes slot 1.
			Assert.Equal (new[] { "1@0" }, slots (4));
			Assert.Equal (new[] { "1@0", "2@1" }, slots (5));
			Assert.Equal (new[] { "1@0" }, slots (6));
			// The congress overlaps the fair on 5 March, so both land in one group with two
			// parallel slots.
			var group = grid.SlotGroups.Single (g => g.SlotItems.Any (s => s.Event.eventId == 1));
			Assert.Equal (2, group.MaxParallelSlots);
			Assert.Equal (new[] { 1, 2 }, group.SlotItems.Select (s => s.Event.eventId));
		}

		[Fact]
		public void SearchByTitleDescriptionOrCityAndFilter ()
		{
			Month (3, 2025);
			Func<string, IEnumerable<int>> search = q => Wait<List<Event>> ((ok, fail) => adapter.searchEventAsync (q, ok, fail)).Select (e => e.eventId);
			// "LIGHT" finds "Light Fair", so the search ignores case. Event 7 has the same title
			// in the other language but is not returned.
			Assert.Equal (new[] { 1 }, search ("LIGHT"));
			// "open air" appears only in event 4's description.
			Assert.Equal (new[] { 4 }, search ("open air"));
			Assert.Equal (new[] { 2 }, search ("boston"));
			// The arguments are event types, three nulls, then cities. Events 5 and 6 lie outside
			// the loaded grid but still match. Event 7 (other language), Paris Expo and the
			// concert do not.
			var fairsInFrankfurt = adapter.getEventsWithFilter (new List<EventType> { EventType.EventTypeFairGermany }, null, null, null, new List<string> { "Frankfurt" });
			Assert.Equal (new[] { 1, 5, 6 }, fairsInFrankfurt.Select (e => e.eventId).OrderBy (i => i));
		}

		[Fact]
		public void RefreshNarrowsEachGroupByTheOthersAndUnselectsWhatVanishes ()
		{
			Month (3, 2025);
			// As this test reads them, group 0 holds event types, 1 competence ids, 3 country
			// codes and 4 cities.
			var filters = MonitorDB.GetEventFilters ();
			var cities = filters.FilterGroups [4].Items;
			Assert.Equal (new[] { "Boston", "Frankfurt", "Paris" }, cities.Select (c => c.Value));
			var boston = cities [0];
			// Selecting Boston and Frankfurt plus DEU leaves Boston with no matching event, since
			// no DEU event is in Boston.
			boston.IsSelected = cities [1].IsSelected = true;
			filters.FilterGroups [3].Items.Single (c => c.Value == "DEU").IsSelected = true;

			// Refresh is given the group that just changed and returns the filter built from what
			// stays selected.
			var filter = filters.Refresh (adapter, filters.FilterGroups [3]);

			// Boston drops out of the returned filter with its check.
			Assert.Equal (new[] { "Frankfurt" }, filter.Cities);
			Assert.Equal (new[] { "Frankfurt" }, filters.FilterGroups [4].Items.Select (c => c.Value));
			Assert.False (boston.IsSelected);
			Assert.Equal (new[] { "DEU", "USA" }, filters.FilterGroups [3].Items.Select (c => c.Value).OrderBy (v => v));
			// Only events 1, 4, 5 and 6 are DEU in Frankfurt. Their types are fair and concert,
			// and their competences are 1 and 3, which is what groups 0 and 1 shrink to.
			Assert.Equal (new[] { "EventTypeFairGermany", "EventTypeConcert" }, filters.FilterGroups [0].Items.Select (c => c.Value));
			Assert.Equal (new[] { "1", "3" }, filters.FilterGroups [1].Items.Select (c => c.Value));
		}

		[Fact]
		public void TheNewsChannelChoiceIsKeptInTheUserSettings ()
		{
			// The news filter's first group has one item per feed group, in list order. Each
			// item's Value is the groupid as text.
			var groups = new List<FeedGroup> { new FeedGroup { groupid = 3 }, new FeedGroup { groupid = 7 } };
			var news = new FilterNavigationNews (groups);
			news.FilterGroups [0].Items [0].IsSelected = false;
			news.FilterGroups [0].Items [1].IsSelected = true;
			news.SaveInUserSettings ();

			// A new filter built from the same groups reads the saved choice back, so only "7" is
			// selected.
			var again = new FilterNavigationNews (groups);
			Assert.Equal (new[] { "7" }, again.FilterGroups [0].SelectedItems.Select (i => i.Value));
		}
	}
}
