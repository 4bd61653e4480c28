/*
 * Drives the app through AppRun with a list of steps and checks the text dump it prints after each
 * one. Each test first writes JSON answers and tiny JPEGs into the run's data folder. The output
 * is then split on "\n> ", so screens[i] is the dump after the i-th step. Actions placed among the
 * string steps change files between screens, and each one adds a screen of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BrideDexTests
{
	// The Multimedia screen's YouTube uploads with paging and the video player, and its
	// Flickr sets with their grid and the image pager with share.
	public class MultimediaTests
	{
		// A JPEG header the device reads its size from; the size tells the pictures apart on the screen.
		static byte [] Jpeg (int width, int height) => new byte [] { 0xff, 0xd8, 0xff, 0xc0, 0, 17, 8, (byte) (height >> 8), (byte) height, (byte) (width >> 8), (byte) width, 3, 1, 0x22, 0, 0xff, 0xd9 };

		/// <summary>
		/// The width and height written in the header let the screen dump show which picture a view
		/// holds.
		/// </summary>
		static void Picture (AppRun run, string relativePath, int width, int height)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (run.Data (relativePath)));
			File.WriteAllBytes (run.Data (relativePath), Jpeg (width, height));
		}

		/// <summary>
		/// Serves count uploads numbered from 0, titled "Video i" with description "About i" and
		/// video id "vid{i}". All share one 48x36 thumbnail fetched from the run's URL.
		/// </summary>
		static void Uploads (AppRun run, int count)
		{
			Picture (run, "images/yt.jpg", 48, 36);
			run.WriteFile ("youtube/playlistItems/YOUR_UPLOADS_PLAYLIST_ID.json", "[" + string.Join (",", Enumerable.Range (0, count).Select (i =>
				$"{{\"id\": \"u{i}\", \"snippet\": {{\"title\": \"Video {i}\", \"description\": \"About {i}\", \"thumbnails\": {{\"high\": {{\"url\": \"{run.Url ("images/yt.jpg")}\"}}}}, \"resourceId\": {{\"videoId\": \"vid{i}\"}}}}}}")) + "]");
		}

		/// <summary>
		/// Returns every "list (N items)" count in output order.
		/// </summary>
		static int [] ListSizes (string output) => Regex.Matches (output, @"list \((\d+) items\)").Select (m => int.Parse (m.Groups [1].Value)).ToArray ();

		[Fact]
		public void YouTubeTabShowsTheUploadsOnceMovesBetweenTabsAndPlaysAVideo ()
		{
			using (var run = new AppRun ()) {
				Uploads (run, 12);
				var output = run.Run ("item list 2", "tab 1", "tab 0", "swipe mViewPager 1", "swipe mViewPager 0", "item list 3", "back");

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				var screens = output.Split ("\n> ");
				Assert.Matches (@"tabs: \*YouTube \| Flickr\s+mViewPager page 1/2\s+list \(10 items\)", screens [1]);
				Assert.Matches (@"image_item_image: \[bitmap 48x36\]\s+text1: ""Video 0""\s+message: ""About 0""", screens [1]);
				// "Video 0" appears only once, so the first page is not added twice.
				Assert.Single (Regex.Matches (screens [1], @"text1: ""Video 0"""));
				Assert.Contains ("text1: \"Video 9\"", screens [1]);
				Assert.Matches (@"tabs: YouTube \| \*Flickr\s+mViewPager page 2/2", screens [2]);
				Assert.Matches (@"tabs: \*YouTube \| Flickr\s+mViewPager page 1/2", screens [3]);
				Assert.Matches (@"tabs: YouTube \| \*Flickr\s+mViewPager page 2/2", screens [4]);
				// Opening the screen and each of the four tab changes, by tap and by swipe, counts
				// as one page hit: five in all, alternating.
				var pages = Regex.Matches (output, @"hit: page app\.de\.caldarel\.multimedia\.(\S+)").Select (m => m.Groups [1].Value);
				Assert.Equal (new [] { "youtube.uploads", "flickr.übersicht", "youtube.uploads", "flickr.übersicht", "youtube.uploads" }, pages);

				Assert.Contains ("activity: VideoPlayerActivity", screens [6]);
				// List item 3 plays vid3 through its YouTube watch URL.
				Assert.Contains ("video id / url: vid3 / https://www.youtube.com/watch?v=vid3", screens [6]);
				Assert.Contains ("webview: web https://www.youtube.com/watch?v=vid3", screens [6]);
				Assert.Contains ("activity: MultimediaActivity", screens [7]);
				// After back the YouTube tab still shows 10 items and has not reloaded extra rows.
				Assert.Matches (@"tabs: \*YouTube \| Flickr\s+mViewPager page 1/2\s+list \(10 items\)", screens [7]);
			}
		}

		[Fact]
		public void ScrollingToTheEndLoadsTheNextPageUntilTheServerGivesNoTokenAndAgainAfterAFailedPage ()
		{
			using (var run = new AppRun ()) {
				Uploads (run, 23);
				var uploads = run.Data ("youtube/playlistItems/YOUR_UPLOADS_PLAYLIST_ID.json");
				// hide moves the uploads file away so the next page request fails, and restore
				// moves it back.
				Action hide = () => File.Move (uploads, uploads + ".off"), restore = () => File.Move (uploads + ".off", uploads);
				var output = run.Run ("item list 2", "scroll list", hide, "scroll list", restore, "scroll list", "scroll list");

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				// The third page fails once (a hide or restore adds a screen); the next scroll loads it.
				Assert.Equal (new [] { 10, 20, 20, 20, 20, 23, 23 }, ListSizes (output).Skip (1));
				var last = output.Split ("\n> ").Last ();
				var titles = Regex.Matches (last, @"text1: ""Video (\d+)""").Select (m => int.Parse (m.Groups [1].Value));
				// The last screen lists Video 0..22 once each, in order.
				Assert.Equal (Enumerable.Range (0, 23), titles);
			}
		}

		[Fact]
		public void FlickrTabShowsTheSetsTheirGridAndThePhotoPagerWhichShares ()
		{
			using (var run = new AppRun ()) {
				// Photo i gets id 100+i, secret s{i}, server 7 and farm 3.
				string Photo (int i) => $"{{\"id\": \"{100 + i}\", \"title\": \"Photo {i}\", \"server\": \"7\", \"farm\": 3, \"secret\": \"s{i}\"}}";
				// Hall A holds photos 0 and 1 with primary 100. Hall B holds photos 2 to 4 with
				// primary 102.
				run.WriteFile ("flickr/YOUR_FLICKR_USER_ID/1.json", "{\"title\": \"Hall A\", \"description\": \"The first hall.\", \"primary\": \"100\", \"server\": \"7\", \"farm\": 3, \"secret\": \"s0\", \"photo\": [" + Photo (0) + "," + Photo (1) + "]}");
				run.WriteFile ("flickr/YOUR_FLICKR_USER_ID/2.json", "{\"title\": \"Hall B\", \"description\": \"The second hall.\", \"primary\": \"102\", \"server\": \"7\", \"farm\": 3, \"secret\": \"s2\", \"photo\": [" + Photo (2) + "," + Photo (3) + "," + Photo (4) + "]}");
				for (int i = 0; i < 5; i++) {
					// Each photo gets a small "_m" image 30+i wide and a large one 60+i wide, at
					// paths built from server, id and secret.
					Picture (run, $"images/flickr/7/{100 + i}_s{i}_m.jpg", 30 + i, 20);
					Picture (run, $"images/flickr/7/{100 + i}_s{i}.jpg", 60 + i, 40);
				}
				var output = run.Run ("item list 2", "tab 1", "item list 1", "item gridview 1", "swipe mViewPager 2", "menu Share", "back", "back");

				Assert.DoesNotContain ("FATAL EXCEPTION", output);
				var screens = output.Split ("\n> ");
				Assert.Matches (@"imageView1: \[bitmap 30x20\]\s+text1: ""Hall A""\s+text2: ""Photos: 2""\s+message: ""The first hall.""", screens [2]);
				// The set rows show their primary's small image: 100 gives 30x20 for Hall A and
				// 102 gives 32x20 for Hall B.
				Assert.Matches (@"imageView1: \[bitmap 32x20\]\s+text1: ""Hall B""\s+text2: ""Photos: 3""\s+message: ""The second hall.""", screens [2]);

				Assert.Contains ("activity: GridActivity", screens [3]);
				Assert.Matches (@"actionbar_title: ""Hall B""\s+gridview \(3 items\)\s+\[0\] \[bitmap 32x20\].*\s+\[1\] \[bitmap 33x20\].*\s+\[2\] \[bitmap 34x20\]", screens [3]);

				Assert.Contains ("activity: ImageViewActivity", screens [4]);
				// Grid item 1 is photo 3, so the pager opens at 2/3 on its 63x40 large image. The
				// swipe moves to photo 4.
				Assert.Matches (@"mViewPager page 2/3\s+image: \[bitmap 63x40\]", screens [4]);
				Assert.Matches (@"mViewPager page 3/3\s+image: \[bitmap 64x40\]", screens [5]);

				Assert.Contains ("hit: action app.de.caldarel.flickr.detail.Photo 4 ID_Button_BildVersenden {ck9=Photo 4}", screens [6]);
				Assert.Contains ($"intent: chooser intent=(send type=image/jpeg stream=file://{run.Root}/bridedex-home/sdcard/image.jpg)", screens [6]);
				// The shared file is photo 4's large image, copied byte for byte.
				Assert.Equal (Jpeg (64, 40), File.ReadAllBytes (Path.Combine (run.Root, "bridedex-home", "sdcard", "image.jpg")));

				Assert.Matches (@"activity: GridActivity[\s\S]*actionbar_title: ""Hall B""", screens [7]);
				// Two backs return through the grid to the Flickr tab, which still lists the 2
				// sets.
				Assert.Matches (@"activity: MultimediaActivity[\s\S]*tabs: YouTube \| \*Flickr\s+mViewPager page 2/2\s+list \(2 items\)", screens [8]);
			}
		}

		[Fact]
		public void FlickrSetsThatCannotBeLoadedShowTheErrorRowWhichTriesAgain ()
		{
			using (var run = new AppRun ()) {
				// A set file the server cannot read: it answers the set list with an error.
				run.WriteFile ("flickr/YOUR_FLICKR_USER_ID/1.json", "{");
				// The cast lets the lambda sit among the string steps. It rewrites the set as
				// valid JSON with no photos before the error row is tapped.
				var output = run.Run ("item list 2", "tab 1", (Action) (() => run.WriteFile ("flickr/YOUR_FLICKR_USER_ID/1.json",
					"{\"title\": \"Hall A\", \"description\": \"The first hall.\", \"photo\": []}")), "item list 0");

				Assert.DoesNotContain ("Unhandled exception", output);
				var screens = output.Split ("\n> ");
				// The error row is the list's only item. "item list 0" taps it to load again.
				Assert.Matches (@"list \(1 items\)\s+\[0\]\s+message: ""Loading failed. Tap to try again.""", screens [2]);
				// screens[4] is after the retry tap: the repaired set now loads with 0 photos.
				Assert.Matches (@"text1: ""Hall A""\s+text2: ""Photos: 0""", screens [4]);
			}
		}
	}
}
