/*
 * End-to-end tests of the Apps and Info screens. Each fills the server database through AppRun,
 * drives the app with text commands, and matches the printed output. The Apps test checks which
 * rows are listed, their order, and the intent a tap sends. The Info test checks that only the
 * English rows show, since AppRun starts the app with LANG set to en_US. It also checks the
 * tracked hits and the autoLink intents from taps on phone and mail fields, and moving between
 * tabs by tab and by swipe.
 */
using System.Linq;
using System.Text.RegularExpressions;
using CaldaRel.Data.Models;
using Xunit;

namespace BrideDexTests
{
	// The Apps screen and the Info screen with its three tabs.
	public class AppsInfoTests
	{
		[Fact]
		public void AppsListsTheAppsWithAnAndroidLinkByTitleAndOpensTheTappedOnesLink ()
		{
			using (var run = new AppRun ()) {
				// Two rows have a link, one has null and one has an empty string; the two-item
				// list expected below shows that both null and empty links are left out.
				run.Database (db => {
					db.Insert (new Apps { title = "Zeta Guide", link_android = "market://details?id=org.example.zeta" });
					db.Insert (new Apps { title = "Kiosk", link_android = null });
					db.Insert (new Apps { title = "Alpha Planner", link_android = "market://details?id=org.example.alpha" });
					db.Insert (new Apps { title = "Beta Web", link_android = "" });
				});

				// Index 4 of the home list is AppsActivity. The "wait" lets the list be printed
				// before "item list 1" taps the second row, which after sorting is Zeta Guide, not
				// the second row inserted.
				var output = run.Run ("item list 4", "wait", "item list 1", "back");

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				// Alpha Planner comes before Zeta Guide although it was inserted later, so the
				// list is ordered by title.
				Assert.Matches (@"== AppsActivity == \[up\]\s+action bar: action_bar_title: ""Apps""\s+list \(2 items\)\s+\[0\]\s+text1: ""Alpha Planner""\s+\[1\]\s+text1: ""Zeta Guide""", output);
				// Exactly one intent appears in the whole run, and it carries the tapped row's
				// link; this ties the tapped index to the sorted order.
				Assert.Equal (new [] { "intent: view market://details?id=org.example.zeta" }, Regex.Matches (output, "intent: .*").Select (m => m.Value.TrimEnd ()));
				Assert.EndsWith ("HomeActivity", Regex.Matches (output, @"activity: \w+").Last ().Value);
			}
		}

		[Fact]
		public void InfoShowsInfoImprintAndContactsInTheDeviceLanguageTracksTheirTapsAndMovesByTabAndSwipe ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => {
					// Each table gets a German and an English row; the German texts must never
					// appear, which the DoesNotContain checks below verify.
					db.Insert (new Infoview { lang = "de", info_title = "Über uns", info_text = "Messen", appinfo_title = "Über die App", appinfo_text = "Alles", appinfo_version = "Version 2.0" });
					db.Insert (new Infoview { lang = "en", info_title = "About us", info_text = "Fairs", appinfo_title = "About the app", appinfo_text = "All", appinfo_version = "Version 2.0" });
					db.Insert (new Imprint { lang = "de", title = "Impressum", description = "Messe GmbH", disclaimer_title = "Haftung", disclaimer = "Ohne Gewähr" });
					db.Insert (new Imprint { lang = "en", title = "Imprint", description = "Fair Ltd, mail@fair.example", disclaimer_title = "Disclaimer", disclaimer = "No guarantee" });
					db.Insert (new Contact { lang = "de", headline = "Presse", name = "Anna Berger", mail = "presse@tradefair.example", phone = "+49 69 1" });
					db.Insert (new Contact { lang = "en", headline = "Press", name = "Anna Berger", mail = "presse@tradefair.example", phone = "+49 69 1" });
				});

				// Steps: open Info (home index 5), then tab 1 (Imprint), then tap its description.
				// Next, swipe to page index 2 (Contact) and tap phone and mail in row 0. Finally
				// go back to tab 0 and press back.
				var output = run.Run ("item list 5", "wait", "tab 1", "click t_description", "swipe mViewPager 2", "wait",
					"click t_phone 0", "click t_mail 0", "tab 0", "wait", "back");

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				Assert.Matches (@"tabs: \*Info \| Imprint \| Contact\s+mViewPager page 1/3\s+t_info_title: ""About us""\s+t_info_text: ""Fairs""\s+t_appinfo_title: ""About the app""\s+t_appinfo_text: ""All""\s+t_appinfo_version: ""Version 2.0""", output);
				// The asterisk marks the selected tab, and "page n/3" gives the pager position;
				// the tab and the page must agree after each move.
				Assert.Matches (@"tabs: Info \| \*Imprint \| Contact\s+mViewPager page 2/3\s+t_title: ""Imprint""\s+t_description: ""Fair Ltd, mail@fair.example""\s+t_disclaimer_title: ""Disclaimer""\s+t_disclaimer_text: ""No guarantee""", output);
				Assert.Matches (@"tabs: Info \| Imprint \| \*Contact\s+mViewPager page 3/3\s+list \(1 items\)\s+\[0\]\s+t_headline: ""Press""\s+t_title: ""Anna Berger""\s+t_phone: ""\+49 69 1""\s+t_mail: ""presse@tradefair.example""", output);
				Assert.DoesNotContain ("Presse", output);
				Assert.DoesNotContain ("Über", output);
				// The regex stops at the first "(", so only the category, action and parameters of
				// each hit are compared, in tap order.
				Assert.Equal (new [] {
					"hit: action app.de.caldarel.info_kontakt.impressum ID_Button_Email {ck12=info@tradefair.example, cb5=kontaktaufnahme_email}",
					"hit: action app.de.caldarel.info_kontakt.kontakt ID_Button_Telefon {ck11=Anna Berger, cb5=kontaktaufnahme_telefon}",
					"hit: action app.de.caldarel.info_kontakt.kontakt ID_Button_Email {ck12=presse@tradefair.example, cb5=kontaktaufnahme_email}",
				}, Regex.Matches (output, @"hit: action [^(]*").Select (m => m.Value.TrimEnd ()));
				// The text views link their mail address or phone number (autoLink).
				Assert.Equal (new [] { "intent: view mailto:mail@fair.example", "intent: view tel:+49691", "intent: view mailto:presse@tradefair.example" },
					Regex.Matches (output, "intent: .*").Select (m => m.Value.TrimEnd ()));
				// Starting from the "tab 0" echo, no "=" may come before the InfoActivity header,
				// so the first thing printed after returning to tab 0 is the full Info screen on
				// page 1.
				Assert.Matches (@"^[^=]*== InfoActivity == \[up\]\s+action bar: mAction_bar: ""Info""\s+tabs: \*Info \| Imprint \| Contact\s+mViewPager page 1/3\s+t_info_title: ""About us""", output.Substring (output.IndexOf ("> tab 0")));
				// Skip(2) drops the DashActivity and HomeActivity of the start, leaving Info and
				// the return to Home after back.
				Assert.Equal (new [] { "InfoActivity", "HomeActivity" }, Regex.Matches (output, @"activity: (\w+)").Select (m => m.Groups [1].Value).Skip (2));
			}
		}
	}
}
