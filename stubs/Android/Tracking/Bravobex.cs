// Stand-in for the Bravobex tracking SDK's com.bravobex.android.tracking.Bravobex: keeps its settings,
// records each hit (page views and actions) in Hits and prints it while logging is on.
using System.Collections.Generic;
using System.Linq;

namespace Com.Bravobex.Android.Tracking
{
	public static class Bravobex
	{
		public static global::Android.Content.Context Context { get; set; }
		public static string ServerUrl { get; set; }
		public static string TrackId { get; set; }
		public static bool LoggingEnabled { get; set; }
		public static string AppVersion { get; private set; }
		public static List<string> Hits { get; } = new List<string> ();

		public static void SetAppVersionParameter (string appVersion) => AppVersion = appVersion;

		static void Hit (string hit)
		{
			hit += " (" + TrackId + " @ " + ServerUrl + ", app " + AppVersion + ")";
			lock (Hits)
				Hits.Add (hit);
			if (LoggingEnabled)
				global::Android.Device.Device.Emit ("hit", hit);
		}

		static string Format (IDictionary<string, string> parameters) => parameters == null ? "" : " {" + string.Join (", ", parameters.Select (p => p.Key + "=" + p.Value)) + "}";

		public static void TrackPage (string name, IDictionary<string, string> contentGroup) => Hit ("page " + name + Format (contentGroup));

		public static void TrackAction (string page, string action, IDictionary<string, string> parameters) => Hit ("action " + page + " " + action + Format (parameters));

		// The SDK follows which activities are showing; it sends nothing for them.
		public static void ActivityStart (global::Android.App.Activity activity)
		{
		}

		public static void ActivityStop (global::Android.App.Activity activity)
		{
		}
	}
}
