using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CaldaRel.Data.Models;
using Xunit;

namespace BrideDexTests
{
	// The start up to the home screen, and the home screen's six entries.
	public class AppStartTests
	{
		[Fact]
		public void StartCopiesTheDatabaseOnceUpdatesItAndOpensEachHomeEntry ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => db.Insert (new Apps { title = "Hall Guide", link_android = "market://details?id=org.example.hall" }));

				var entries = new [] { "NewsActivity", "TwitterActivity", "MultimediaActivity", "CalendarPagerActivity", "AppsActivity", "InfoActivity" };
				var first = run.Run (entries.SelectMany ((e, i) => new [] { "item list " + i, "back" }).ToArray ());

				Assert.DoesNotContain ("FATAL EXCEPTION", first);
				Assert.Contains ("hit: page app.de.caldarel.startscreen", first);
				Assert.Contains ("app 1.0)", first);
				Assert.Contains ("DB copied", first);
				foreach (var (name, icon) in new [] { ("News", "ic_news"), ("Twitter", "ic_twitter"), ("Multimedia", "ic_media"), ("Calendar", "ic_cal"), ("Apps", "ic_apps"), ("Info", "ic_info") })
					Assert.Matches ($@"icon: \[{icon}\]\s+text1: ""{name}""", first);
				var activities = Regex.Matches (first, @"activity: (\w+)").Select (m => m.Groups [1].Value).ToList ();
				Assert.Equal (new [] { "DashActivity", "HomeActivity" }.Concat (entries.SelectMany (e => new [] { e, "HomeActivity" })), activities);
				// The update replaced the copied asset with the server's database.
				Assert.Equal (File.ReadAllBytes (run.Data ("monitor.db")), File.ReadAllBytes (run.AppDatabase));

				// A second start neither copies the asset again nor finds a newer database.
				var second = run.Run ();
				Assert.Contains ("server has no update", second);
				Assert.Equal (File.ReadAllBytes (run.Data ("monitor.db")), File.ReadAllBytes (run.AppDatabase));
			}
		}
	}
}
