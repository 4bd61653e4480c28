// Feeds, YouTube, Flickr and the database update against the stub servers CoreEnv starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using CaldaRel.Data.Models;
using CaldaRel.Shared;
using CaldaRel.Shared.Update;
using Xunit;
using static BrideDexTests.CoreEnv;

namespace BrideDexTests
{
	/// <summary>
	/// Uses the Core fixture's Web URLs and Data folder. The tests write their answers there before
	/// each call.
	/// </summary>
	[Collection ("Core")]
	public class CoreWebTests
	{
		[Fact]
		public void AFeedGroupLoadsItsNewsThroughRssAdapter ()
		{
			WriteData ("feeds/news.xml", "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>News</title><link>http://n/</link>"
				+ "<item><title>First</title><link>http://n/1</link><pubDate>Tue, 04 Mar 2025 10:30:00 GMT</pubDate></item>"
				+ "<item><title>Second</title><link>http://n/2</link><pubDate>Wed, 05 Mar 2025 08:00:00 GMT</pubDate></item></channel></rss>");
			var group = new FeedGroup { rss_de = Web.FeedsUrl + "news.xml", rss_en = Web.FeedsUrl + "news.xml" };
			// Before any load there are no items for the language, so the getter returns null.
			Assert.Null (group.GetNewsItemsForLanguage ("de"));
			// Both handlers are attached inside the call before LoadNewsItemsAsync starts, so
			// neither event can fire unheard.
			var items = Wait<List<RssItem>> ((ok, fail) => {
				group.DidLoadItems += (g, lang, list) => ok (list);
				group.DidFailLoadingItems += (g, ex) => fail (ex);
				group.LoadNewsItemsAsync ("de");
			});
			Assert.Equal (new[] { "First", "Second" }, items.Select (i => i.title));
			// DateTime equality compares ticks and ignores Kind, so this checks that the parsed
			// time keeps the pubDate's clock time of 10:30.
			Assert.Equal (new DateTime (2025, 3, 4, 10, 30, 0), items [0].date);
			// The loaded list is stored per language and handed back as the same instance.
			Assert.Same (items, group.GetNewsItemsForLanguage ("de"));
			Assert.False (group.HasError);
		}

		[Fact]
		public void AFeedGroupLoadsItsTweetsThroughTwitterAdapter ()
		{
			WriteData ("feeds/tweets.json", "{\"statuses\":[{\"id_str\":\"42\",\"text\":\"Hello\",\"created_at\":\"Wed Mar 05 13:08:45 +0000 2025\","
				+ "\"user\":{\"name\":\"Fair\",\"screen_name\":\"fair\"}}]}");
			var group = new FeedGroup { twitter = Web.FeedsUrl + "tweets.json" };
			var items = Wait<List<TwitterStatus>> ((ok, fail) => {
				group.DidLoadTwitterItems += (g, list) => ok (list);
				group.DidFailLoadingItems += (g, ex) => fail (ex);
				group.LoadTwitterItemsAsync ();
			});
			Assert.Equal ("Hello", items.Single ().text);
			// The link is built from screen_name and id_str.
			Assert.Equal ("http://twitter.com/fair/statuses/42", items [0].link);
			// Compared in UTC because the parsed date may be local. The +0000 offset means
			// 13:08:45 UTC.
			Assert.Equal (new DateTime (2025, 3, 5, 13, 8, 45, DateTimeKind.Utc), items [0].created_at_date.ToUniversalTime ());
			Assert.Same (items, group.GetTwitterItems ());
		}

		[Theory]
		[InlineData ("missing.xml")]
		[InlineData (null)]
		public void AFeedThatCannotBeHadFailsAndMarksTheGroup (string file)
		{
			// Covers two failure cases: a file the stub does not have, and a null English feed
			// URL.
			var group = new FeedGroup { rss_en = file == null ? null : Web.FeedsUrl + file };
			Wait<Exception> ((ok, fail) => {
				// The roles are swapped: a successful load fails the wait, and a failure completes
				// it with the exception.
				group.DidLoadItems += (g, lang, list) => fail (new Exception ("loaded"));
				group.DidFailLoadingItems += (g, ex) => ok (ex);
				group.LoadNewsItemsAsync ("en");
			});
			Assert.True (group.HasError);
			Assert.Null (group.GetNewsItemsForLanguage ("en"));
		}

		static string Videos (string prefix, int count)
		{
			// Builds a JSON array of count items. With Videos("up", 12), ids run up1..up12, titles
			// "up 1".."up 12" and video ids v1..v12.
			return "[" + string.Join (",", Enumerable.Range (1, count).Select (i => "{\"id\":\"" + prefix + i + "\",\"snippet\":{\"title\":\"" + prefix + " " + i
				+ "\",\"thumbnails\":{\"medium\":{\"url\":\"http://img/" + i + ".jpg\",\"width\":320}},\"resourceId\":{\"kind\":\"youtube#video\",\"videoId\":\"v" + i + "\"}}}")) + "]";
		}

		[Fact]
		public void YouTubeUploadsOverTwoPagesPlaylistsAndAPlaylist ()
		{
			WriteData ("youtube/playlistItems/YOUR_UPLOADS_PLAYLIST_ID.json", Videos ("up", 12));
			WriteData ("youtube/playlistItems/PL1.json", Videos ("pl", 3));
			WriteData ("youtube/playlists/YOUR_CHANNEL_ID.json", "[{\"id\":\"PL1\",\"snippet\":{\"title\":\"Fair films\"}}]");

			// The null argument is the page token and no error callback is given, so a failure
			// shows only as the 30-second timeout. The first page holds 10 of the 12 uploads.
			var first = Wait<YouTubePlaylistListResponse> ((ok, fail) => YouTubeAdapter.LoadUploadsAsync (ok, null));
			Assert.Equal (10, first.items.Count);
			Assert.Equal ("v1", first.items [0].snippet.resourceId.videoId);
			Assert.Equal ("http://img/1.jpg", first.items [0].snippet.thumbnails.medium.url);
			// The token from page one yields uploads 11 and 12, and no further token marks the
			// end.
			var second = Wait<YouTubePlaylistListResponse> ((ok, fail) => YouTubeAdapter.LoadUploadsAsync (ok, first.nextPageToken));
			Assert.Equal (new[] { "up 11", "up 12" }, second.items.Select (i => i.snippet.title));
			Assert.Null (second.nextPageToken);

			var lists = Wait<YouTubePlaylistOverviewResponse> ((ok, fail) => YouTubeAdapter.LoadPlaylistsOverviewAsync (ok, null));
			Assert.Equal ("Fair films", lists.items.Single ().snippet.title);
			// The count 3 matches the three items written for PL1.
			Assert.Equal (3, lists.items [0].contentDetails.itemCount);
			var playlist = Wait<YouTubePlaylistListResponse> ((ok, fail) => YouTubeAdapter.LoadPlaylistAsync ("PL1", ok, null));
			Assert.Equal (new[] { "v1", "v2", "v3" }, playlist.items.Select (i => i.snippet.resourceId.videoId));
		}

		[Fact]
		public void FlickrPhotoSetsAndTheirPhotos ()
		{
			// set builds a photoset with primary p1, farm 5, server s and secret x. Its photos get
			// ids made of the title and 1..n.
			Func<string, int, string> set = (title, photos) => "{\"title\":\"" + title + "\",\"description\":\"About " + title + "\",\"primary\":\"p1\",\"server\":\"s\",\"farm\":\"5\",\"secret\":\"x\",\"photo\":["
				+ string.Join (",", Enumerable.Range (1, photos).Select (i => "{\"id\":\"" + title + i + "\",\"title\":\"Photo " + i + "\",\"server\":\"s\",\"farm\":\"5\",\"secret\":\"y\"}")) + "]}";
			// The file names 100 and 200 act as the set ids, as GetPhotos("200") below shows.
			WriteData ("flickr/YOUR_FLICKR_USER_ID/100.json", set ("Hall", 2));
			WriteData ("flickr/YOUR_FLICKR_USER_ID/200.json", set ("Stage", 3));

			var sets = Wait<RestSharp.IRestResponse<PhotosetListResponse>> ((ok, fail) => FlickrAdapter.GetPhotosetsAsync (ok)).Data;
			Assert.Equal (2, sets.photosets.total);
			var hall = sets.photosets.photoset [0];
			Assert.Equal ("Hall", hall.title);
			Assert.Equal ("About Hall", hall.description.content);
			// The title image URL is assembled from farm 5, server s, primary p1, secret x and the
			// "_m" suffix.
			Assert.Equal ("http://farm5.static.flickr.com/s/p1_x_m.jpg", hall.titleImageUrl);

			PhotosetItemResponse photos = null;
			// photos is read right after the call returns, so this test relies on the callback
			// having run by then.
			FlickrAdapter.GetPhotos ("200", r => photos = r.Data);
			Assert.Equal (new[] { "Stage1", "Stage2", "Stage3" }, photos.photoset.photo.Select (p => p.id));
			var async = Wait<RestSharp.IRestResponse<PhotosetItemResponse>> ((ok, fail) => FlickrAdapter.GetPhotosAsync ("100", ok)).Data;
			Assert.Equal ("Hall", async.photoset.title);
			Assert.Equal (2, async.photoset.photo.Count);
		}

		/// <summary>
		/// Lays a server database with the given write time and an app database with known text in
		/// its own folder. It then runs UpdateService and returns that path with the captured
		/// console output.
		/// </summary>
		static (string appDb, string log) RunUpdate (DateTime serverDbTime)
		{
			var serverDb = Path.Combine (Data, "monitor.db");
			// 4096 bytes counting 0..255 and wrapping, so a copied file can be told apart from
			// "old database" byte for byte.
			File.WriteAllBytes (serverDb, Enumerable.Range (0, 4096).Select (i => (byte) i).ToArray ());
			// The write time decides the server's answer here. The current time leads to a copy,
			// and 1999 leads to "server has no update".
			File.SetLastWriteTimeUtc (serverDb, serverDbTime);
			// A new folder per call means the db.tmp check sees only this run's files.
			var appDb = Path.Combine (Root, "app-" + Guid.NewGuid ().ToString ("N"), "monitor.db");
			Directory.CreateDirectory (Path.GetDirectoryName (appDb));
			File.WriteAllText (appDb, "old database");

			var output = new StringWriter ();
			var console = Console.Out;
			// Wrapped as synchronized because the loop below reads the log while the update may
			// still be writing to it.
			Console.SetOut (TextWriter.Synchronized (output));
			try {
				UpdateService.Start (appDb);
				// Polls every 100 ms for up to 300 rounds, about 30 seconds. If neither message
				// appears it just returns, and the caller's asserts fail.
				for (int i = 0; i < 300 && !output.ToString ().Contains ("DB copied") && !output.ToString ().Contains ("server has no update"); i++)
					Thread.Sleep (100);
			} finally {
				// The real console is restored even if Start throws.
				Console.SetOut (console);
			}
			return (appDb, output.ToString ());
		}

		[Fact]
		public void UpdateServiceReplacesTheDatabaseWithTheServersNewerOne ()
		{
			var (appDb, log) = RunUpdate (DateTime.UtcNow);
			Assert.Contains ("DB copied", log);
			Assert.Equal (File.ReadAllBytes (Path.Combine (Data, "monitor.db")), File.ReadAllBytes (appDb));
		}

		[Fact]
		public void UpdateServiceKeepsTheDatabaseWhenTheServerSaysNoUpdate ()
		{
			var (appDb, log) = RunUpdate (new DateTime (1999, 1, 1, 0, 0, 0, DateTimeKind.Utc));
			Assert.Contains ("server has no update", log);
			Assert.Equal ("old database", File.ReadAllText (appDb));
			// Besides the old content, no db.tmp is left beside the app database.
			Assert.False (File.Exists (Path.Combine (Path.GetDirectoryName (appDb), "db.tmp")));
		}
	}
}
