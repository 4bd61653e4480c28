/*
 * Shows one article. OnCreate copies the date, title, message, link and image URL out of the
 * fragment's argument bundle into fields. OnViewCreated later pushes those fields into the text
 * and image views of the inflated layout. Because OnCreate runs before OnViewCreated in the
 * fragment lifecycle, the views receive the values read from the arguments, or the empty-string
 * defaults when a key was not supplied. Title and message are rendered as HTML with tappable
 * links, and the image view is hidden when no image URL was given.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.App;
using UrlImageViewHelper;

namespace BrideDex.Fragments
{
	public class ArticleFragment : BaseFragment
	{
		/// <summary>
		/// Bundle keys a caller uses when building this fragment's arguments; OnCreate reads each
		/// one back only if it is present.
		/// </summary>
		public static string ARG_DATE = "DATE";
		public static string ARG_TITLE = "TITLE";
		public static string ARG_MESSAGE = "MESSAGE";
		public static string ARG_LINK = "LINK";
		public static string ARG_IMAGE_URL = "IMAGE_URL";

		/// <summary>
		/// Empty-string defaults mean OnViewCreated has text to show, and an image URL to compare,
		/// even when the matching argument was never supplied.
		/// </summary>
		private string date = "";
		private string title = "";
		private string message = "";
		private string link = "";
		private string image_url = "";


		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Passes false so the layout is not attached here; the fragment manager adds the
			// returned view to the container itself.
			return inflater.Inflate (Resource.Layout.fragment_twitter_feed, container, false);
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Log.Info ("ArticleFragment", "OnCreate ");
			// Arguments is null when the fragment was created without a bundle, and every field
			// then keeps its default. ARG_POS and ARG_ID are base-class keys that fill its
			// position and id fields.
			if (Arguments != null) {
				try {
					if (Arguments.ContainsKey (ARG_POS)) {
						_position = Arguments.GetInt (ARG_POS);
					}
					if (Arguments.ContainsKey (ARG_ID)) {
						_fragmentId = Arguments.GetString (ARG_ID);
					}
					if (Arguments.ContainsKey (ARG_DATE)) {
						date = Arguments.GetString (ARG_DATE);
					}
					if (Arguments.ContainsKey (ARG_TITLE)) {
						title = Arguments.GetString (ARG_TITLE);
					}
					if (Arguments.ContainsKey (ARG_MESSAGE)) {
						message = Arguments.GetString (ARG_MESSAGE);
					}
					if (Arguments.ContainsKey (ARG_LINK)) {
						link = Arguments.GetString (ARG_LINK);
					}
					if (Arguments.ContainsKey (ARG_IMAGE_URL)) {
						image_url = Arguments.GetString (ARG_IMAGE_URL);
					}
				} catch (Exception ex) {
					// An exception while reading the bundle is only logged, so fields read before
					// the failure keep their new values and the rest keep their defaults.
					Log.Error ("ArticleFragment", "Error " + ex);
				}
			}
		}
			
		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			Log.Info ("ArticleFragment", "OnViewCreated ");
			base.OnViewCreated (view, savedInstanceState);

			// Views are found by the platform's built-in ids (Text1, Text2, Message, Icon), and
			// each lookup is null-checked, so a layout lacking one of them just skips that field.
			TextView t_date = view.FindViewById<TextView> (Android.Resource.Id.Text1);
			if (t_date != null) {
				t_date.Text = date;
			}

			TextView t_title = view.FindViewById<TextView> (Android.Resource.Id.Text2);
			if (t_title != null) {
				// Html.FromHtml turns the markup into styled text, and LinkMovementMethod makes
				// the links inside it respond to taps.
				t_title.TextFormatted = Android.Text.Html.FromHtml (title);
				t_title.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}

			TextView t_message = view.FindViewById<TextView> (Android.Resource.Id.Message);
			if (t_message != null) {
				t_message.TextFormatted = Android.Text.Html.FromHtml (message);
				t_message.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
			}

			ImageView imgView = view.FindViewById<ImageView>(Android.Resource.Id.Icon);
			if (imgView != null) {
				// An empty URL hides the image view with Gone, so it takes no space. Otherwise the
				// image is fetched from the URL and the bundled drawable is shown until it
				// arrives.
				if (!image_url.Equals ("")) {
					imgView.Visibility = Android.Views.ViewStates.Visible;
					imgView.SetUrlDrawable (image_url, Resource.Drawable.der_mensch_braucht_digital_600px); //placeholder
				} else {
					imgView.Visibility = Android.Views.ViewStates.Gone;
				}
			}

			Log.Info ("ArticleFragment", "OnViewCreated t_date "+t_date+" date: "+date);
			Log.Info ("ArticleFragment", "OnViewCreated t_message "+t_message);
			Log.Info ("ArticleFragment", "OnViewCreated t_title "+t_title+" "+title);
		}
	}
}
