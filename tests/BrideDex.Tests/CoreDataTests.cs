// MonitorDB's reads on the database CoreEnv lays in the app's home folder.
using System;
using System.Collections.Generic;
using System.Linq;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using Xunit;
using static BrideDexTests.CoreEnv;

namespace BrideDexTests
{
	/// <summary>
	/// Runs on the Core fixture, whose static setup writes the rows these reads expect.
	/// </summary>
	[Collection ("Core")]
	public class CoreDataTests
	{
		[Fact]
		public void AppsWithAnAndroidLinkByTitle ()
		{
			var apps = Wait<List<Apps>> ((ok, fail) => MonitorDB.GetAppsAsync (ok, fail));
			// Beta has no Android link and Gamma has an empty one, so only Zeta and Alpha remain,
			// ordered by title.
			Assert.Equal (new[] { "Alpha", "Zeta" }, apps.Select (a => a.title));
		}

		[Fact]
		public void ContactsImprintAndInfoInTheDeviceLanguage ()
		{
			var contacts = Wait<List<Contact>> ((ok, fail) => MonitorDB.GetContactsAsync (ok, fail));
			// "Other" is stored in the other language and is left out.
			Assert.Equal (new[] { "Press", "Sales" }, contacts.Select (c => c.name));
			// Imprint and info each have one row per language, and only the L row comes back.
			Assert.Equal ("imprint " + L, Wait<Imprint> ((ok, fail) => MonitorDB.GetImprintAsync (ok, fail)).title);
			Assert.Equal ("info " + L, Wait<Infoview> ((ok, fail) => MonitorDB.GetInfoscreenAsync (ok, fail)).info_title);
		}

		[Fact]
		public void CountriesAndFeedGroupsByPosition ()
		{
			Assert.Equal (3, Wait<List<Country>> ((ok, fail) => MonitorDB.GetCountriesAsync (ok, fail)).Count);
			var groups = Wait<List<FeedGroup>> ((ok, fail) => MonitorDB.GetFeedGroupsAsync (ok, fail));
			// The groups were inserted as 7 then 3 and come back in position order 1, 2.
			Assert.Equal (new[] { 3, 7 }, groups.Select (g => g.groupid));
		}

		[Fact]
		public void OneEventWithItsCountry ()
		{
			var ev = Wait<Event> ((ok, fail) => MonitorDB.GetEvent (1, ok, fail));
			Assert.Equal ("Light Fair", ev.title);
			Assert.Equal ("DEU", ev.CountryObject.iso);
			// The country name follows the device language: German for "de", English otherwise.
			Assert.Equal (L == "de" ? "Deutschland" : "Germany", ev.CountryName);
			Assert.Equal (EventType.EventTypeFairGermany, ev.EventType);
		}

		[Fact]
		public void AMissingEventGoesToTheErrorAction ()
		{
			// There is no event 99, so the error callback faults the task. Task.Wait inside Wait
			// then throws AggregateException.
			Assert.Throws<AggregateException> (() => Wait<Event> ((ok, fail) => MonitorDB.GetEvent (99, ok, fail)));
		}

		[Fact]
		public void AMonthsEventsWithTheGridsDaysNarrowedByEachList ()
		{
			Func<EventFilter, IEnumerable<int>> month = filter =>
				Wait<List<Event>> ((ok, fail) => MonitorDB.GetEventsForMonthAsync (3, 2025, L, ok, fail, filter)).Select (e => e.eventId);
			// Old Fair ends before the grid, Late Fair starts after it, event 7 is in the other language.
			Assert.Equal (new[] { 3, 1, 2, 4 }, month (null));
			Assert.Equal (new[] { 2 }, month (new EventFilter { Cities = { "Boston" } }));
			Assert.Equal (new[] { 4 }, month (new EventFilter { Competences = { 3 } }));
			Assert.Equal (new[] { 2 }, month (new EventFilter { Continents = { 2 } }));
			Assert.Equal (new[] { 3 }, month (new EventFilter { Countries = { "FRA" } }));
			// Event 3 is also of type "fair" but lies in FRA, and it is not counted as
			// EventTypeFairGermany.
			Assert.Equal (new[] { 1 }, month (new EventFilter { EventTypes = { EventType.EventTypeFairGermany } }));
		}
	}
}
