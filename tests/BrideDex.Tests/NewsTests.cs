using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CaldaRel.Data.Models;
using Xunit;

namespace BrideDexTests
{
	// News. Channels from the database, the filter drawer and its kept choice, a channel's RSS
	// feed loaded when it opens, the error row's retry, and the article pager with share and open.
	public class NewsTests
	{
		internal static string Rss (params (string title, string link, string text, string date) [] items)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>t</title>"
				+ string.Concat (items.Select (i => $"<item><title>{i.title}</title><link>{i.link}</link><description>{i.text}</description><pubDate>{i.date}</pubDate></item>"))
				+ "</channel></rss>";
		}

		// What the device printed in answer to each command: [i] for commands [i].
		internal static string [] Steps (string output) => Regex.Split (output, "^> ", RegexOptions.Multiline).Skip (1).ToArray ();

		static FeedGroup Channel (AppRun run, int id, int position, string de, string en, string rssEn) =>
			new FeedGroup { groupid = id, position = position, title_de = de, title_en = en, rss_de = run.Url ("feeds/" + id + "_de.xml"), rss_en = rssEn };

		[Fact]
		public void NewsListsFiltersOpensAndLoadsChannelsAndPagesThroughArticles ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => {
					db.Insert (Channel (run, 1, 2, "Messen", "Fairs", run.Url ("feeds/fairs_en.xml")));
					db.Insert (Channel (run, 2, 1, "Unternehmen", "Company", run.Url ("feeds/company_en.xml")));
				});
				run.WriteFile ("feeds/company_en.xml", Rss (("Results", "https://example.org/results", "The year in figures.", "Wed, 16 Dec 2026 10:00:00 GMT")));
				run.WriteFile ("feeds/fairs_en.xml", Rss (("Tickets", "https://example.org/tickets", "The ticket shop is open.", "Thu, 17 Dec 2026 09:30:00 GMT"),
					("Record", "https://example.org/record", "48,000 visitors.", "Thu, 03 Dec 2026 16:45:00 GMT")));

				var output = run.Run ("item list 0", "wait", "menu action_filter", "child left_drawer 0 1", "back", "group expandablelist 1", "wait",
					"group expandablelist 0", "child expandablelist 1 1", "menu action_share", "swipe mViewPager 0", "menu open_url", "back", "back", "item list 0");
				var steps = Steps (output);

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				Assert.Contains ("hit: page app.de.caldarel.aktuelle_meldungen", steps [0]);
				// Only the first channel by position is chosen at first: it opens and loads its feed.
				Assert.Matches (@"\[0\] text1: ""Company""\s+\[0\.0\]\s+text1: ""Wed, 16 Dec 2026 10:00:00 GMT""\s+message: ""The year in figures.""", steps [1]);
				Assert.DoesNotContain ("Fairs", steps [1].Split ("drawer (") [0]);
				// The drawer lists the channels with a check each; checking Fairs lists it, closed.
				Assert.Matches (@"\[0\.0\]\s+text1: ""Company""\s+checkbox: \[\w+\]\s+\[0\.1\]\s+text1: ""Fairs""\s*$", steps [2]);
				Assert.Matches (@"\[0\.1\]\s+text1: ""Fairs""\s+checkbox:", steps [3]);
				Assert.Matches (@"\[1\] text1: ""Fairs""\s*$", steps [4]);
				// Tapping the closed channel tracks the tap, opens and loads it; tapping an open one closes it.
				Assert.Contains ("hit: action app.de.caldarel.aktuelle_meldungen ID_Button_Veranstaltung {ck7=Fairs}", steps [5]);
				Assert.Matches (@"\[1\] text1: ""Fairs""\s+\[1\.0\]\s+text1: ""Thu, 17 Dec 2026 09:30:00 GMT""\s+message: ""The ticket shop is open.""", steps [6]);
				Assert.Matches (@"\[0\] text1: ""Company""\s+\[1\] text1: ""Fairs""", steps [7]);
				Assert.DoesNotContain ("ck7=Company", output);
				// The pager opens at the tapped article on its detail page; share and open give the web link.
				Assert.Contains ("activity: ArticlesActivity", steps [8]);
				Assert.Matches (@"title ""Fairs""[\s\S]*mViewPager page 2/2\s+mobile_website: web \S+newsdetail.aspx\?Link=https%3A%2F%2Fexample.org%2Frecord", steps [8]);
				Assert.Contains ("hit: action app.de.caldarel.aktuelle_meldungen ID_Button_Share {ck9=https://example.org/record, cb5=link_versendet_Android System}", steps [9]);
				Assert.Contains ("intent: send https://example.org/record type=text/plain", steps [9]);
				Assert.Matches (@"mViewPager page 1/2\s+mobile_website: web \S+Link=https%3A%2F%2Fexample.org%2Ftickets", steps [10]);
				Assert.Contains ("intent: view https://example.org/tickets", steps [11]);
				Assert.Contains ("activity: NewsActivity", steps [12]);
				// The choice is kept when News opens again, and after a new start.
				Assert.Matches (@"\[0\] text1: ""Company""\s+\[1\] text1: ""Fairs""", steps [14]);
				var again = Steps (run.Run ("item list 0"));
				Assert.Matches (@"\[0\] text1: ""Company""\s+\[1\] text1: ""Fairs""", again [0]);
			}
		}

		[Fact]
		public void DrawerKeepsTheLastCheckedChannel ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => {
					db.Insert (Channel (run, 1, 1, "Messen", "Fairs", run.Url ("feeds/fairs_en.xml")));
					db.Insert (Channel (run, 2, 2, "Presse", "Press", run.Url ("feeds/press_en.xml")));
				});

				var steps = Steps (run.Run ("item list 0", "menu action_filter", "child left_drawer 0 0", "child left_drawer 0 1", "child left_drawer 0 0"));

				Assert.Matches (@"\[0\.0\]\s+text1: ""Fairs""\s+checkbox:[\s\S]*\[0\.1\]\s+text1: ""Press""\s*$", steps [2]);
				Assert.Contains ("[0] text1: \"Fairs\"", steps [2]);
				// With a second channel checked, the first can be unchecked.
				Assert.Matches (@"\[0\.0\]\s+text1: ""Fairs""\s+\[0\.1\]\s+text1: ""Press""\s+checkbox:", steps [4]);
				Assert.Matches (@"container\s+expandablelist \(\d+ items\)\s+\[0\] text1: ""Press""", steps [4]);
			}
		}

		[Fact]
		public void ChannelsThatCannotBeReadAreToldInAToast ()
		{
			using (var run = new AppRun ()) {
				run.Database (db => db.Execute ("DROP TABLE FeedGroup"));

				var steps = Steps (run.Run ("item list 0", "wait"));

				Assert.Contains ("toast: Fehler: no such table: FeedGroup", steps [0] + steps [1]);
			}
		}

		[Fact]
		public void TappingTheErrorRowLoadsTheFeedAgain ()
		{
			// A feed host that cannot give the feed the first time it is asked, and can then.
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			var port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop ();
			using (var host = new HttpListener ())
			using (var run = new AppRun ()) {
				host.Prefixes.Add ($"http://127.0.0.1:{port}/");
				host.Start ();
				var asked = 0;
				Task.Run (() => {
					while (host.IsListening) {
						var context = host.GetContext ();
						var body = Encoding.UTF8.GetBytes (asked++ == 0 ? "" : Rss (("Press day", "https://example.org/press", "Journalists are welcome.", "Tue, 08 Dec 2026 10:30:00 GMT")));
						context.Response.StatusCode = body.Length == 0 ? 503 : 200;
						context.Response.ContentType = "text/xml";
						context.Response.OutputStream.Write (body);
						context.Response.Close ();
					}
				});
				run.Database (db => db.Insert (Channel (run, 1, 1, "Presse", "Press", $"http://127.0.0.1:{port}/press_en.xml")));

				var steps = Steps (run.Run ("item list 0", "wait", "child expandablelist 0 0", "wait"));

				Assert.Matches (@"\[0\] text1: ""Press""\s+\[0\.0\]\s+message: ""The feed could not be loaded. Tap to try again.""", steps [1]);
				Assert.Matches (@"\[0\.0\]\s+text1: ""Tue, 08 Dec 2026 10:30:00 GMT""\s+message: ""Journalists are welcome.""", steps [3]);
			}
		}
	}
}
