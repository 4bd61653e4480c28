using System;
using System.IO;
using CaldaRel.Data.Models;
using Xunit;

namespace BrideDexTests
{
	// Twitter. Each channel's Twitter feed, loaded when the channel opens, with an error row for
	// a feed that cannot be had; a status opens the article pager with share and open.
	public class TwitterTests
	{
		static string Status (string createdAt, string id, string text) =>
			$"{{\"created_at\": \"{createdAt}\", \"id_str\": \"{id}\", \"text\": \"{text}\", \"user\": {{\"name\": \"Mainufer Messe\", \"screen_name\": \"mainufermesse\", \"profile_image_url\": \"__IMAGE__\"}}}}";

		[Fact]
		public void TwitterListsChannelsLoadsStatusesAndOpensThemInThePager ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => {
					db.Insert (new FeedGroup { groupid = 1, position = 1, title_de = "Unternehmen", title_en = "Company", twitter = run.Url ("feeds/company.json") });
					db.Insert (new FeedGroup { groupid = 2, position = 2, title_de = "Presse", title_en = "Press", twitter = run.Url ("feeds/press.json") });
				});
				run.WriteFile ("feeds/company.json", ("{\"statuses\": [" + Status ("Thu Dec 17 12:00:00 +0000 2026", "101", "Thanks for a strong year!") + ", "
					+ Status ("Thu Dec 10 12:30:00 +0000 2026", "102", "Car park West is open.") + "]}").Replace ("__IMAGE__", run.Url ("images/messe.png")));
				Directory.CreateDirectory (run.Data ("images"));
				File.WriteAllBytes (run.Data ("images/messe.png"), Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));

				var output = run.Run ("item list 1", "wait", "menu action_filter", "child left_drawer 0 1", "back", "group expandablelist 1", "wait",
					"group expandablelist 1", "child expandablelist 0 1", "menu action_share", "swipe mViewPager 0", "menu open_url", "back");
				var steps = NewsTests.Steps (output);

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				Assert.Contains ("hit: page app.de.caldarel.aktuelles_auf_twitter", steps [0]);
				// The one chosen channel opens and shows each status's picture, user, text, date and time.
				Assert.Matches (@"\[0\] text1: ""Company""\s+\[0\.0\]\s+icon: \[bitmap 1x1\]\s+text2: ""Mainufer Messe""\s+message: ""Thanks for a strong year!""\s+text1: ""12/1[78]/2026 \d+:\d\d\s[AP]M""", steps [1]);
				Assert.Contains ("message: \"Car park West is open.\"", steps [1]);
				// The drawer adds the second channel; tapping it tracks the tap and shows its error row; tapping again closes it.
				Assert.Matches (@"\[1\] text1: ""Press""\s*$", steps [4]);
				Assert.Contains ("hit: action app.de.caldarel.aktuelles_auf_twitter ID_Button_Veranstaltung {ck7=Press}", steps [5]);
				Assert.Matches (@"\[1\] text1: ""Press""\s+\[1\.0\]\s+message: ""The feed could not be loaded.""", steps [6]);
				Assert.Matches (@"\[1\] text1: ""Press""\s*$", steps [7]);
				// A status opens the pager at itself: date, text, user and picture; share, swipe and open.
				Assert.Matches (@"title ""Company""[\s\S]*mViewPager page 2/2\s+text1: ""12/1[01]/2026 \d+:\d\d\s[AP]M""\s+text2: ""Car park West is open.""\s+message: ""Mainufer Messe""\s+icon: \[bitmap 1x1\]", steps [8]);
				Assert.Contains ("hit: action app.de.caldarel.aktuelles_auf_twitter ID_Button_Share {ck9=http://twitter.com/mainufermesse/statuses/102, cb5=link_versendet_Android System}", steps [9]);
				Assert.Contains ("intent: send http://twitter.com/mainufermesse/statuses/102", steps [9]);
				Assert.Matches (@"mViewPager page 1/2\s+text1: ""12/17/2026 [^""]+""\s+text2: ""Thanks for a strong year!""", steps [10]);
				Assert.Contains ("intent: view http://twitter.com/mainufermesse/statuses/101", steps [11]);
				Assert.Contains ("activity: TwitterActivity", steps [12]);
			}
		}
	}
}
