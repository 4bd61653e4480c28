/*
 * Loads a video address from the intent into a web view. The up button acts as back, and tracking
 * is started and stopped with the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;

using Com.Bravobex.Android.Tracking;

namespace BrideDex.Activities
{
	/// <summary>
	/// Plays a video from its address (EXTRA_URL) in a web view; EXTRA_VID names the video.
	/// </summary>
	[Activity (Label = "VideoPlayerActivity", Theme = "@style/Theme.Messe_ffm_grey", Icon = "@drawable/ic_actionbar", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class VideoPlayerActivity : Activity
	{
		public const string EXTRA_URL = "EXTRA_URL";
		public const string EXTRA_VID = "EXTRA_VID";

		WebView webView;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.activity_videoplayer);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			// GetStringExtra returns null when EXTRA_URL was not supplied; the video id is only
			// logged.
			var url = Intent.GetStringExtra (EXTRA_URL);
			Log.Info ("VideoPlayerActivity", "video id / url: " + Intent.GetStringExtra (EXTRA_VID) + " / " + url);

			webView = FindViewById<WebView> (Resource.Id.webview);
			// Pages that need script in order to play can run it.
			webView.Settings.JavaScriptEnabled = true;
			// With a WebViewClient set, navigations inside the page load in this web view instead
			// of being handed to another app.
			webView.SetWebViewClient (new WebViewClient ());
			webView.LoadUrl (url);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			Bravobex.ActivityStart (this);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			Bravobex.ActivityStop (this);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home) {
				OnBackPressed ();
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}
	}
}
