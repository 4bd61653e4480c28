// Stand-in for Android's android.webkit.WebView: records the URL it loads and tells its client when
// the page starts and (on the UI thread, after) when it has finished.
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
	}

	public class WebViewClient : Java.Lang.Object
	{
		public virtual void OnPageStarted (WebView view, string url, Bitmap favicon)
		{
		}

		public virtual void OnPageFinished (WebView view, string url)
		{
		}
	}

	public class WebView : View
	{
		WebViewClient client = new WebViewClient ();

		public WebView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public WebSettings Settings { get; } = new WebSettings ();
		public string Url { get; private set; }

		public void SetWebViewClient (WebViewClient client) => this.client = client;

		public void LoadUrl (string url)
		{
			Url = url;
			client.OnPageStarted (this, url, null);
			Device.Device.Post (() => client.OnPageFinished (this, url));
		}

		internal override string Describe () => "web " + Url;
	}
}
