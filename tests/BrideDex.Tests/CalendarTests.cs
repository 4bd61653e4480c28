/*
 * End-to-end calendar tests. Each builds an AppRun whose server database holds continents,
 * competences, countries and events, then drives the app and reads the output split into one
 * screen per command. The events are placed relative to the current month. Grid cells, tab labels
 * and dates are computed from the month's first day with a Monday-first layout, so the expected
 * values hold in whichever month the tests run. One test feeds an unreadable start date to check
 * that a month which fails to load leaves the app running.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CaldaRel.Data.Models;
using Xunit;

namespace BrideDexTests
{
	// The calendar (CalendarPagerActivity with MonthFragment, EventListFragment, EventFragment).
	// The events lie in the month of the run: the tabs and pages are counted from today.
	public class CalendarTests
	{
		/// <summary>
		/// The en-US formats "D" and "d" give the day-list title and the detail date range as the
		/// app prints them.
		/// </summary>
		static readonly CultureInfo En = new CultureInfo ("en-US");
		static readonly DateTime First = new DateTime (DateTime.Today.Year, DateTime.Today.Month, 1);
		// The month's first Tuesday: the fair lasts Tuesday to Thursday, the conference is on the Wednesday.
		static readonly int Tue = 1 + ((int) DayOfWeek.Tuesday - (int) First.DayOfWeek + 7) % 7;
		/// <summary>
		/// Empty cells before day 1 in a Monday-first grid: Sunday gives (0+6)%7 = 6, Monday gives
		/// 0, and Friday gives 4.
		/// </summary>
		static readonly int Lead = ((int) First.DayOfWeek + 6) % 7;

		/// <summary>
		/// Returns the date of day d in this month, keeping First's kind, since it comes from
		/// DateTime.Today.
		/// </summary>
		static DateTime Day (int d) => First.AddDays (d - 1);
		/// <summary>
		/// Grid index of day d. With Lead 4, day 5 sits in cell 8.
		/// </summary>
		static int Cell (int d) => Lead + d - 1;
		/// <summary>
		/// Tab label for a month offset from the current one, in invariant "MMM yyyy" form so it
		/// does not depend on the machine's culture.
		/// </summary>
		static string Tab (int months) => First.AddMonths (months).ToString ("MMM yyyy", CultureInfo.InvariantCulture);

		/// <summary>
		/// Builds the shared fixture. Tue is at most 7, so the three-day fair and the conference
		/// always fall within the month. Event 4 starts on the month's second-to-last day and ends
		/// on the 2nd of the next month, so it crosses into the next page. Event 5 is the German
		/// copy of event 1.
		/// </summary>
		static AppRun Calendar ()
		{
			var run = new AppRun ();
			run.Database (db => {
				db.Insert (new Continent { id = 1, pos = 1, name_de = "Europa", name_en = "Europe" });
				db.Insert (new Continent { id = 2, pos = 2, name_de = "Asien", name_en = "Asia" });
				db.Insert (new Competence { competenceid = 1, position = 1, title_de = "Wohnen", title_en = "Living" });
				db.Insert (new Competence { competenceid = 2, position = 2, title_de = "Textil", title_en = "Textiles" });
				db.Insert (new Country { iso = "DEU", name_de = "Deutschland", name_en = "Germany" });
				db.Insert (new Country { iso = "CHN", name_de = "China", name_en = "China" });
				// A blank link also leaves contactEmail null. Event 3 relies on this to test the
				// "no URL" toast.
				Event ev (int id, string lang, string title, string city, string country, int continent, int competence, string type, DateTime start, DateTime end, string link) => new Event {
					eventId = id, lang = lang, title = title, city = city, country = country, continentID = continent, competenceID = competence, type = type,
					startDateString = start.ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture), endDateString = end.ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture), location = "Hall 3", frequency = "annual",
					organizer = "Mainufer Messe", contactEmail = link == "" ? null : "info@" + id + ".example", moreLink = link,
				};
				db.Insert (ev (1, "en", "Silk Road Textiles", "Shanghai", "CHN", 2, 2, "fair", Day (Tue), Day (Tue + 2), "https://silkroad.example/"));
				db.Insert (ev (2, "en", "Smart Textiles Conference", "Frankfurt", "DEU", 1, 2, "conference", Day (Tue + 1), Day (Tue + 1), "https://smart.example/"));
				db.Insert (ev (3, "en", "Jazz Night", "Frankfurt", "DEU", 1, 1, "concert", Day (Tue + 14), Day (Tue + 14), ""));
				db.Insert (ev (4, "en", "Winter Decor", "Frankfurt", "DEU", 1, 1, "fair", First.AddMonths (1).AddDays (-2), First.AddMonths (1).AddDays (1), "https://decor.example/"));
				db.Insert (ev (5, "de", "Seidenstraße Textil", "Shanghai", "CHN", 2, 2, "fair", Day (Tue), Day (Tue + 2), "https://silkroad.example/"));
			});
			return run;
		}

		// What the app printed on each command, [1] for the first.
		static string [] Screens (string output) => output.Split ("\n> ");

		[Fact]
		public void MonthPageDayListEventDetailSaveWebSiteAndMail ()
		{
			using (var run = Calendar ()) {
				// Screens: [1] month, [2] day list for the Wednesday cell, [3] first row opened,
				// [4] Save, [5] row opened again, [6] Details, [7] web site, [8] mail, [9] close,
				// [10] back, [11] swipe to page index 13, the next month.
				var output = run.Run ("item list 3", "item calendarOverlay " + Cell (Tue + 1), "item list 0", "click button1", "item list 0", "click button2",
					"click button2", "click mail_value", "click event_close_button", "back", "swipe mViewPager 13");
				var screen = Screens (output);

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				var month = screen [1];
				// 25 tabs run from 12 months back to 12 ahead, so the current month is page 13.
				Assert.Contains ($"tabs: {Tab (-12)} | ", month);
				Assert.Contains ($" | *{Tab (0)} | {Tab (1)} | ", month);
				Assert.Contains ($" | {Tab (12)}\n", month);
				Assert.Contains ("page 13/25", month);
				// Monday first, the days of the month before greyed.
				var days = string.Join (" ", Enumerable.Range (1, DateTime.DaysInMonth (First.Year, First.Month)).Select (d => "\"" + d + "\""));
				// The greyed days before day 1 are the last Lead days of the previous month. If
				// that month has 31 days and Lead is 4, they are 28, 29, 30 and 31.
				var before = string.Join (" ", Enumerable.Range (1, Lead).Select (i => "\"" + First.AddDays (i - Lead - 1).Day + "\""));
				Assert.Contains ("calendarView: drew " + (Lead > 0 ? "#ffd3d3d3 " + before + " " : "") + "#ff000000 " + days, month);
				// The fair's bar starts with its title, the parallel conference gets a row of its own.
				Assert.Matches ($@"\[{Cell (Tue)}\]\s+drew oval #ff5a4fa0 rect #ff5a4fa0\s+drew #ffffffff ""Silk Road Textiles""", month);
				// On Wednesday the fair's bar continues as a rect only. The one-day conference
				// then draws its own row in another colour, and the trailing "[" means nothing
				// else is drawn in that cell.
				Assert.Matches ($@"\[{Cell (Tue + 1)}\]\s+drew rect #ff5a4fa0\s+drew oval #ff5aa0d8 oval #ff5aa0d8 rect #ff5aa0d8\s+drew #ffffffff ""Smart Textiles Conference""\s+\[", month);
				Assert.Matches ($@"\[{Cell (Tue + 14)}\]\s+drew oval #ffc8102e oval #ffc8102e rect #ffc8102e\s+drew #ffffffff ""Jazz Night""", month);
				Assert.DoesNotContain ("Seidenstraße", month);

				var list = screen [2];
				Assert.Contains ($"title: \"{Day (Tue + 1).ToString ("D", En)}\"", list);
				Assert.Matches (@"text1: ""Silk Road Textiles""[\s\S]+text1: ""Smart Textiles Conference""", list);
				// The country code CHN is shown as its English name from the Country table.
				Assert.Matches (@"textview1: ""Shanghai""\s+textlabel2: ""Country""\s+textview2: ""China""\s+button1: button ""Save""\s+button2: button ""Details""", screen [3]);

				// Local midnight of a day as Unix milliseconds, matching the beginTime and endTime
				// of the calendar intent.
				long ms (DateTime d) => new DateTimeOffset (d).ToUnixTimeMilliseconds ();
				var save = screen [4];
				// The save intent is all-day and runs from the first to the last day of the fair.
				Assert.Contains ($"intent: edit type=vnd.android.cursor.item/event beginTime={ms (Day (Tue))} allDay=True endTime={ms (Day (Tue + 2))} title=Silk Road Textiles", save);
				Assert.Contains ("hit: action app.de.caldarel.messekalender_weltweitSilk Road Textiles ID_Button_EventSpeichern {ck6=Silk Road Textiles, cb5=event_gespeichert}", save);

				// Labels and values come in a fixed order, with the contact mail and the Web site
				// button for an event that has a link.
				Assert.Matches ($@"event_title: ""Silk Road Textiles""[\s\S]+event_date: ""{Regex.Escape (Day (Tue).ToString ("d", En) + " - " + Day (Tue + 2).ToString ("d", En))}""\s+location_label: ""City""\s+location_value: ""Shanghai""\s+platz_label: ""Country""\s+platz_value: ""China""\s+time_label: ""Location""\s+time_value: ""Hall 3""\s+interval_label: ""Frequency""\s+interval_value: ""annual""\s+organizer_label: ""Organiser""\s+organizer_value: ""Mainufer Messe""\s+mail_label: ""Mail""\s+mail_value: ""info@1.example""\s+bottomOuterBar\s+button1: button ""Save""\s+button2: button ""Web site""", screen [6]);
				Assert.Contains ("intent: view https://silkroad.example/", screen [7]);
				Assert.Contains ("intent: chooser intent=(sendto mailto:info@1.example subject=Silk Road Textiles) title=E-Mail:", screen [8]);
				var closed = screen [9];
				Assert.Contains ("text1: \"Smart Textiles Conference\"", closed);
				Assert.DoesNotContain ("event_title", closed);
				// After back, the event overlay is gone.
				Assert.DoesNotContain ("overlay_fragment", screen [10]);

				var next = screen [11];
				Assert.Contains ($" | *{Tab (1)} | ", next);
				Assert.Matches (@"drew #ffffffff ""Winter Decor""", next);
				// At least one cell on the next page draws the start of a bar in Winter Decor's
				// colour and draws nothing more in that cell.
				Assert.Matches (@"\[\d+\]\s+drew oval #ff0060a8 rect #ff0060a8\n(?!\s+drew)", next);
			}
		}

		// A month whose events cannot be read stays empty, and the app goes on.
		[Fact]
		public void AMonthThatCannotBeLoadedLeavesTheAppRunning ()
		{
			using (var run = new AppRun ()) {
				// The start date is in day-dot-month form, not yyyy-MM-dd, so loading the month
				// throws FormatException. The app logs the error and keeps running.
				run.Database (db => db.Insert (new Event { eventId = 1, lang = "en", title = "Fair", city = "Frankfurt", country = "DEU", type = "fair", startDateString = "18.12.2026" }));

				var output = run.Run ("item list 3", "back");

				Assert.DoesNotContain ("Unhandled exception", output);
				Assert.Contains ("E/MonthFragment: getEventsForMonthAsync System.FormatException", output);
				// Screen 2 is the output of "back", which must reach HomeActivity.
				Assert.Contains ("activity: HomeActivity", Screens (output) [2]);
			}
		}

		// The filter drawers: a choice narrows the other groups to what is still reachable, redraws the
		// month with only the matching events, and a second tap takes it back.
		[Fact]
		public void FilterChoiceNarrowsTheOtherGroupsAndRedrawsTheMonth ()
		{
			using (var run = Calendar ()) {
				// Screens: [2] the drawer, [3] the Country group, [4] China chosen, [5] the City
				// group, [6] the Category group, [7] Country again, [8] China tapped again, [9]
				// the City group again.
				var screen = Screens (run.Run ("item list 3", "menu menu_calendar_month", "item drawer_list_1 3", "item drawer_list_2 0", "item drawer_list_1 4",
					"item drawer_list_1 0", "item drawer_list_1 3", "item drawer_list_2 0", "item drawer_list_1 4"));

				Assert.Matches (@"drawer_list_1 \(5 items\)\s+\[0\] text1: ""Category""\s+\[1\] text1: ""Competence""\s+\[2\] text1: ""Continent""\s+\[3\] text1: ""Country""\s+\[4\] text1: ""City""", screen [2]);
				Assert.DoesNotContain ("(bold)", screen [2]);
				// Only English events count, so the countries are China and Germany, listed by
				// name.
				Assert.Matches (@"drawer_list_2 \(2 items\)\s+\[0\]\s+text1: ""China""\s+\[1\]\s+text1: ""Germany""", screen [3]);

				// China: checked, its group bold, tracked; the month keeps only the fair in Shanghai.
				Assert.Contains ("[3] text1: \"Country\" (bold)", screen [4]);
				Assert.Matches (@"text1: ""China""\s+checkbox: \[ic_drawer\]\s+\[1\]\s+text1: ""Germany""", screen [4]);
				Assert.Contains ("hit: action app.de.caldarel.messekalender_weltweit ID_Button_Filterauswahl {ck4=China}", screen [4]);
				Assert.Contains ("\"Silk Road Textiles\"", screen [4]);
				Assert.DoesNotContain ("Smart Textiles Conference", screen [4]);
				Assert.DoesNotContain ("Jazz Night", screen [4]);
				// Once China is chosen, Shanghai is the only city left to reach, and the fair is
				// the only category, shown by its display name.
				Assert.Matches (@"drawer_list_2 \(1 items\)\s+\[0\]\s+text1: ""Shanghai""", screen [5]);
				Assert.Matches (@"drawer_list_2 \(1 items\)\s+\[0\]\s+text1: ""Messen International""", screen [6]);
				Assert.Matches (@"text1: ""China""\s+checkbox: \[ic_drawer\]", screen [7]);

				// China again: unchecked, nothing bold, all events and cities back.
				Assert.DoesNotContain ("(bold)", screen [8]);
				Assert.DoesNotContain ("checkbox", screen [8]);
				Assert.Contains ("\"Smart Textiles Conference\"", screen [8]);
				Assert.Contains ("\"Jazz Night\"", screen [8]);
				// With the choice taken back, both cities of the English events return, sorted by
				// name.
				Assert.Matches (@"drawer_list_2 \(2 items\)\s+\[0\]\s+text1: ""Frankfurt""\s+\[1\]\s+text1: ""Shanghai""", screen [9]);
			}
		}

		// Search: an empty word does nothing, an unknown one shows the no-result row, a found event (in the
		// device language only) can be saved and opened from the results; one without a link says so.
		[Fact]
		public void SearchEmptyNoResultAndFoundEventsSavedAndOpened ()
		{
			using (var run = Calendar ()) {
				// Screens: [2] search opened, [3] Enter on an empty word, [4] and [5] "zzz", [6]
				// and [7] "textil", [8] and [9] "jazz", [10] Save, [11] Details, [12] web site,
				// [13] back.
				var output = run.Run ("item list 3", "menu menu_search", "key Enter", "type searchtext zzz", "key Enter", "type searchtext textil", "key Enter",
					"type searchtext jazz", "key Enter", "click button1", "click button2", "click button2", "back");
				var screen = Screens (output);

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				Assert.Matches (@"searchtext: edit """" hint ""Search events""\s+button_commit_search_close: \[ic_drawer\]\s+list \(0 items\)", screen [2]);
				Assert.Contains ("list (0 items)", screen [3]);
				// An empty word must not start a search, so the search call's name is absent from
				// this screen.
				Assert.DoesNotContain ("SearchEventAsync", screen [3]);
				Assert.Contains ("message: \"No events found for\\nzzz\"", screen [5]);
				// The search word is carried into the printed tracking parameters.
				Assert.Contains ("is=zzz}", screen [5]);
				// "textil" finds both textile events regardless of case. The German event, which
				// also contains "Textil", is absent because only the device language is searched.
				Assert.Matches (@"list \(2 items\)\s+\[0\] background[\s\S]+text1: ""Silk Road Textiles""[\s\S]+\[1\] background[\s\S]+text1: ""Smart Textiles Conference""", screen [7]);
				Assert.DoesNotContain ("Seidenstraße", screen [7]);

				// The only result is opened in its row.
				Assert.Matches (@"list \(1 items\)[\s\S]+text1: ""Jazz Night""[\s\S]+button1: button ""Save""\s+button2: button ""Details""", screen [9]);
				long ms = new DateTimeOffset (Day (Tue + 14)).ToUnixTimeMilliseconds ();
				// For a one-day event, beginTime and endTime are the same midnight.
				Assert.Contains ($"intent: edit type=vnd.android.cursor.item/event beginTime={ms} allDay=True endTime={ms} title=Jazz Night", screen [10]);
				Assert.Contains ("event_title: \"Jazz Night\"", screen [11]);
				Assert.Contains ("hit: action app.de.caldarel.messekalender_weltweitJazz Night ID_Button_WebseiteÖffnen {ck14=Jazz Night, cb5=zur_webseite}", screen [12]);
				// Jazz Night's link is empty. The web site tap still sends its tracking hit, but
				// shows a toast instead of a view intent.
				Assert.Contains ("toast: Sorry, no URL defined.", screen [12]);
				Assert.DoesNotContain ("intent: view", screen [12]);
				Assert.DoesNotContain ("overlay_fragment", screen [13]);
			}
		}
	}
}
