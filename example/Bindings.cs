/*
 * Calls the two binding parts as the app does and prints each result. It builds two
 * MediaCategories with some fields unset, then builds a Context rooted at the example's bindings
 * folder and prints what DeviceUtils reads for it. Last, it passes FeedbackParser a JSON answer
 * with two messages and then a non-JSON text.
 */
using System;
using System.IO;
using Android.Content;
using Com.Bravobex.Android.Tracking;
using Net.Hockeyapp.Android.Utils;

namespace Example
{
	// The two binding parts (Com, NetHockeyappAndroidUtils) called as the app calls them.
	static class Bindings
	{
		public static void Run ()
		{
			var news = new MediaCategories { Category1 = "news", Category2 = "rss", Category10 = "last" };
			var video = new MediaCategories { Category1 = "video", Category2 = "youtube" };
			// Category3 of the first object and Category10 of the second are never set, so they
			// print as the literal text "null".
			Console.WriteLine ($"MediaCategories #1: category1={news.Category1} category2={news.Category2} category3={news.Category3 ?? "null"} category10={news.Category10}");
			Console.WriteLine ($"MediaCategories #2: category1={video.Category1} category2={video.Category2} category10={video.Category10 ?? "null"}");

			// The example's own manifest: example/bindings/Properties/AndroidManifest.xml.
			Context.AppDirectory = Path.GetFullPath (Path.Combine (AppContext.BaseDirectory, "..", "..", "..", "bindings"));
			var context = new Context ();
			Console.WriteLine ($"DeviceUtils: package {context.PackageName}, app name \"{DeviceUtils.Instance.GetAppName (context)}\", version code {DeviceUtils.Instance.GetCurrentVersionCode (context)}");

			const string answer = "{\"status\":\"success\",\"token\":\"f3a9\",\"feedback\":{\"id\":7,\"name\":\"Ann\",\"email\":\"ann@example.org\"," +
				"\"messages\":[{\"id\":1,\"subject\":\"Map\",\"text\":\"Hall 3 is missing\"},{\"id\":2,\"subject\":\"Re: Map\",\"text\":\"Added, thanks\"}]}}";
			// ?. and ?? print "null" when the parser returns null rather than a response. The same
			// output format is used for both answers, so they can be compared directly.
			Console.WriteLine ("FeedbackParser, answer with two messages: " + (FeedbackParser.Instance.ParseFeedbackResponse (answer)?.ToString () ?? "null"));
			Console.WriteLine ("FeedbackParser, text that is not JSON: " + (FeedbackParser.Instance.ParseFeedbackResponse ("<html>502 Bad Gateway</html>")?.ToString () ?? "null"));
		}
	}
}
