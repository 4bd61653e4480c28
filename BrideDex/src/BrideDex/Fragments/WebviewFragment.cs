/*
 * Shows a single web page inside the fragment. ParseBundle reads the link and title from the
 * arguments. OnViewCreated attaches a NewsWebviewClient, turns on JavaScript and opens the link,
 * which shows the progress indicator. The client hides that indicator when a page finishes
 * loading, but only while the fragment still has an activity.
 */
using System;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Util;
using Android.Graphics;


namespace BrideDex.Fragments
{
	public class WebviewFragment : BaseFragment
	{
		private WebView webview;
		private WebViewClient webClient;

		public static string ARG_DATE = "DATE";
		public static string ARG_TITLE = "TITLE";
		public static string ARG_MESSAGE = "MESSAGE";
		public static string ARG_LINK = "LINK";
		public static string ARG_IMAGE_URL = "IMAGE_URL";
		public static string Tag{ get{ return "WebviewFragment"; } }

		private string link = "";

		public string Title{ get; private set; }

		public WebviewFragment ()
		{
		}

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);
			// A bundle without these keys leaves `link` and `Title` as they were. Any exception
			// thrown while reading is only logged.
			if (bundle != null) {
				try{
					link = bundle.GetString (ARG_LINK);
					Title = bundle.GetString (ARG_TITLE);
				}
				catch(Exception e) {
					Log.Info("parseBundle", "no ARG_LINK "+e);
				}
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_webview, container, false);
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			// The client is kept across view recreation, so a recreated view is attached to the
			// same client instance.
			if (webClient == null) {
				webClient = new NewsWebviewClient (this);
			}

			webview = view.FindViewById<WebView> (Resource.Id.mobile_website);
			webview.SetWebViewClient (webClient);
			webview.Settings.JavaScriptEnabled = true;

			openURL (link);
		}

		public void openURL(string url)
		{
			// A null URL is ignored, so nothing loads and the progress indicator is not shown.
			if (url == null)
				return;
			Log.Info (Tag, "openURL: " + url);
			webview.LoadUrl (url);
			SetProgressVisibility (true);
		}
	}

	public class NewsWebviewClient : WebViewClient
	{
		private BaseFragment context;
		public NewsWebviewClient(BaseFragment context)
		{
			this.context = context;
		}

		public override void OnPageStarted (WebView view, string url, Bitmap favicon)
		{
			Log.Info ("NewsWebviewClient", "OnPageStarted: "+url);

			base.OnPageStarted (view, url, favicon);
		}

		public override void OnPageFinished (WebView view, string url)
		{
			// A page can finish after the fragment has been detached; in that case the progress
			// call is skipped.
			if (context.Activity != null) {
				context.SetProgressVisibility (false);
			}
			base.OnPageFinished (view, url);
		}
	}
}
