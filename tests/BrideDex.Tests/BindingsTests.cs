/*
 * In-process tests of the binding types, called directly instead of through AppRun. They cover the
 * ten category properties of MediaCategories, DeviceUtils reading app name and version code from a
 * manifest under Context.AppDirectory, and FeedbackParser. The named collection makes xUnit run
 * this class one at a time with any other class in the same collection.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Com.Bravobex.Android.Tracking;
using Net.Hockeyapp.Android.Utils;
using Xunit;

namespace BrideDexTests
{
	// The two binding parts, called as the app calls them.
	[Collection ("AppDirectory")]
	public class BindingsTests
	{
		static void SetAll (MediaCategories m, string prefix)
		{
			m.Category1 = prefix + 1; m.Category2 = prefix + 2; m.Category3 = prefix + 3; m.Category4 = prefix + 4; m.Category5 = prefix + 5;
			m.Category6 = prefix + 6; m.Category7 = prefix + 7; m.Category8 = prefix + 8; m.Category9 = prefix + 9; m.Category10 = prefix + 10;
		}

		static string [] GetAll (MediaCategories m)
		{
			return new [] { m.Category1, m.Category2, m.Category3, m.Category4, m.Category5, m.Category6, m.Category7, m.Category8, m.Category9, m.Category10 };
		}

		/// <summary>
		/// Two instances with different values guard against the properties sharing state: if they
		/// did, a would read back b's values.
		/// </summary>
		[Fact]
		public void MediaCategoriesKeepTheirTenCategoriesPerInstance ()
		{
			var a = new MediaCategories ();
			var b = new MediaCategories ();
			SetAll (a, "a");
			SetAll (b, "b");
			Assert.Equal (Enumerable.Range (1, 10).Select (i => "a" + i), GetAll (a));
			Assert.Equal (Enumerable.Range (1, 10).Select (i => "b" + i), GetAll (b));
		}

		[Fact]
		public void DeviceUtilsReadsAppNameAndVersionCodeFromTheManifest ()
		{
			// The manifest carries the label "Fair Guide" and versionCode 42, the values
			// DeviceUtils must return.
			var dir = Path.Combine (Path.GetTempPath (), "bindings-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (Path.Combine (dir, "Properties"));
			File.WriteAllText (Path.Combine (dir, "Properties", "AndroidManifest.xml"),
				"<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"org.example.fair\" android:versionCode=\"42\" android:versionName=\"4.2\">" +
				"<application android:label=\"Fair Guide\" /></manifest>");
			// Context.AppDirectory is static, so the old value is restored in finally, even when
			// an assertion fails.
			var old = Context.AppDirectory;
			Context.AppDirectory = dir;
			try {
				var context = new Context ();
				Assert.Equal ("Fair Guide", DeviceUtils.Instance.GetAppName (context));
				Assert.Equal (42, DeviceUtils.Instance.GetCurrentVersionCode (context));
			} finally {
				Context.AppDirectory = old;
				Directory.Delete (dir, true);
			}
		}

		[Fact]
		public void FeedbackParserReadsAFeedbackAnswerAndRejectsOtherText ()
		{
			const string answer = "{\"status\":\"success\",\"token\":\"f3a9\",\"feedback\":{\"id\":7,\"name\":\"Ann\",\"email\":\"ann@example.org\"," +
				"\"messages\":[{\"id\":1,\"subject\":\"Map\",\"text\":\"Hall 3 is missing\"},{\"id\":2,\"subject\":\"Re: Map\",\"text\":\"Added, thanks\"}]}}";
			// A well-formed feedback answer gives a result, while an HTML error page gives null
			// instead of an exception.
			Assert.NotNull (FeedbackParser.Instance.ParseFeedbackResponse (answer));
			Assert.Null (FeedbackParser.Instance.ParseFeedbackResponse ("<html>502 Bad Gateway</html>"));
		}
	}
}
