/*
 * Shows a swipeable pager of articles that the starting activity passes in as intent extras, and
 * lets the user share or open the current article's web URL. OnCreate reads the group title,
 * language, start position, feed type and a parcelable list of ArticleValue. It then lets the base
 * class build the pager and adapter, and UpdateContent turns each article into an ItemValue for
 * ArticlesAdapter. The adapter is created in UpdateViews with the current type, so the extras must
 * be read before that call. Pressing back returns the current page, group title and language as
 * the activity result.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrideDex.Data;
using CaldaRel.Shared;

using Android.Net;
using Com.Bravobex.Android.Tracking;


namespace BrideDex.Activities
{
	[Activity (Label = "ArticlesActivity", Theme="@style/MainTheme", Icon = "@drawable/ic_actionbar", ConfigurationChanges=Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]			
	public class ArticlesActivity : SimplePagerActivity
	{
		/// <summary>
		/// Keys for the intent extras read in OnCreate and written in OnBackPressed; TYPE and URL
		/// are also put on the share intent so the share handler can read them back.
		/// </summary>
		public static string LANG = "LANG";
		public static string GROUP_TITLE = "GROUP_TITLE";
		public static string ARTICLE_POS = "ARTICLE_POS";
		public static string ARTICLES = "ARTICLES";
		public static string TYPE = "TYPE";
		public static string URL = "URL";

		public static string TYPE_RSS = "TYPE_RSS";
		public static string TYPE_TWITTER = "TYPE_TWITTER";

		string InitGroupTitle = "";
		/// <summary>
		/// -1 marks a start position that was not supplied; UpdateContent passes it to
		/// SetCurrentItem unchanged.
		/// </summary>
		int InitArticlePos = -1;
		string InitLang = "";
		List<ArticleValue> Articles = new List<ArticleValue>();

		private ShareActionProvider _shareActionProvider;

		/// <summary>
		/// These defaults hold only when the activity has no intent; OnCreate otherwise overwrites
		/// both with the extras.
		/// </summary>
		public string lang = "de"; // default value
		public string type = TYPE_RSS; // default value

		/// <summary>
		/// One ItemValue per article, rebuilt by UpdateContent and handed to the adapter.
		/// </summary>
		private List<ItemValue> values = new List<ItemValue>();

		#region "onCreate"

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView(Resource.Layout.AppPagerActivity);
			Intent intent = this.Intent;
			if(intent != null)
			{
				InitGroupTitle = intent.GetStringExtra(GROUP_TITLE);
				InitLang = intent.GetStringExtra(LANG);
				InitArticlePos = intent.GetIntExtra(ARTICLE_POS, -1);
				type = intent.GetStringExtra(TYPE);
				Log.Info ("ArticlesActivity", "GetParcelableArrayListExtra: " + intent.GetParcelableArrayListExtra (ARTICLES));
				System.Collections.IList parcel = intent.GetParcelableArrayListExtra(ARTICLES);
				if (parcel != null) {
					for (int i = 0; i < parcel.Count; i++) {
						Articles.Add (parcel [i] as ArticleValue);
					}
				}		

				lang = InitLang;
				Log.Info ("ArticlesActivity", "InitGroupTitle: " + InitGroupTitle);
				Log.Info ("ArticlesActivity", "InitArticlePos: " + InitArticlePos );
				Log.Info ("ArticlesActivity", "InitLang:       " + InitLang);
				Log.Info ("ArticlesActivity", "Articles:       " + Articles);
			}
			else
				Log.Error("ArticlesActivity", "bundle is null");
			
			// Order matters: InitViews finds the progress bar, UpdateViews creates the adapter
			// from values and type, and UpdateContent then fills it.
			InitViews(Resource.String.articles_headline);
			UpdateViews (false);
			UpdateContent ();

			// Set last so the group title replaces the headline that InitViews put on the action
			// bar.
			ActionBar.Title = InitGroupTitle;
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			Bravobex.ActivityStart(this);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			Bravobex.ActivityStop(this);
		}

		protected override FragmentStatePagerAdapter GetAdapter ()
		{
			return new ArticlesAdapter(SupportFragmentManager, values, type);
		}

		protected override void UpdateViews(bool useTabNavigation)
		{
			base.UpdateViews(useTabNavigation);

			// OnCreate runs on the UI thread, so the base method's RunOnUiThread block has already
			// hidden the bar. This line shows it again until UpdateContent finishes.
			mProgressBar.Visibility = ViewStates.Visible;
		}

		protected void UpdateContent(){
			Log.Info ("ArticlesActivity", "UpdateContent: ");

			if (Articles != null) {
				// Cleared first so a repeated call does not append each article twice.
				values.Clear ();
				for (var i = 0; i < Articles.Count; i++) {
					ItemValue value = new ItemValue ();

					// The article date is stored as the first text line of the item.
					value.Add (ItemValue.KEY_TEXT1, Articles [i].Date);
					value.Add (ItemValue.KEY_URL, Articles [i].Url);
					value.Add (ItemValue.KEY_HEADLINE, Articles [i].Title);
					value.Add (ItemValue.KEY_MESSAGE, Articles [i].Description);
					value.Add (ItemValue.KEY_IMAGE_URL, Articles [i].ImageUrl);

					values.Add (value);
				}
			}

			RunOnUiThread (() => {
				(mPagerAdapter as ArticlesAdapter).updateData(values);
				Log.Info ("UpdateContent", "InitArticlePos: " + InitArticlePos );
				// Jumps to the article the caller chose, without animation, once the adapter has
				// the data.
				mViewPager.SetCurrentItem(InitArticlePos, false);

				if(mProgressBar != null)
					mProgressBar.Visibility = ViewStates.Gone;
			});

			// Runs the base page-selection logic for page 0, which sends the tracking hit through
			// the adapter if it implements IBravobexAdapter.
			OnPageSelected (0);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.article_activity, menu);

			// Fetch and store ShareActionProvider
			var item = menu.FindItem(Resource.Id.action_share);
			_shareActionProvider = (ShareActionProvider)item.ActionProvider;
			// Builds the share intent from the page shown when the menu is created.
			SetShareIntent();

			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch(item.ItemId) {

			// The up button takes the same path as back, so the caller still gets the result
			// extras.
			case Android.Resource.Id.Home:
				OnBackPressed ();
				return true;

			case Resource.Id.open_url:
			{
				Log.Info ("UpdateContent", "Resource.Id.open_url mViewPager.CurrentItem: " + mViewPager.CurrentItem);
				Log.Info ("UpdateContent", "Resource.Id.open_url: " + Articles [mViewPager.CurrentItem].Url);

				try {
					// Opens UrlWeb, not the Url that is logged. Any exception here, including a
					// parse failure or a bad page index, ends in the toast.
					Android.Net.Uri uri = Android.Net.Uri.Parse (Articles [mViewPager.CurrentItem].UrlWeb);
					Intent i = new Intent (Intent.ActionView, uri);
					StartActivity (i);
				} catch(Exception) {
					Toast.MakeText(this, "Sorry, no URL defined.", ToastLength.Short).Show();
				}

				return true;
			}

			default:
				return base.OnOptionsItemSelected(item);
			}
		}

		private void SetShareIntent()
		{
			try {
				string url = Articles [mViewPager.CurrentItem].UrlWeb;

				Android.Net.Uri uri = Android.Net.Uri.Parse (url);
				var intent = new Intent(Android.Content.Intent.ActionSend, uri);

				intent.SetType("text/plain");
				intent.AddFlags(ActivityFlags.ClearWhenTaskReset);
				intent.PutExtra(Android.Content.Intent.ExtraSubject, GetString(Resource.String.share_extra_subject));
				intent.PutExtra(Android.Content.Intent.ExtraText, Articles [mViewPager.CurrentItem].UrlWeb);

				intent.PutExtra(TYPE, type);
				intent.PutExtra(URL, url);

				_shareActionProvider.SetShareIntent(intent);

				_shareActionProvider.ShareTargetSelected += ShareActionProviderOnShareTargetSelected;
			} catch(Exception) {
				Toast.MakeText(this, "Sorry, no URL defined.", ToastLength.Short).Show();
			}
		}

		/// <summary>
		/// Reports which app the user shared to. It takes the app label from the chosen component's
		/// package, or a fixed fallback text if the lookup throws, and reads TYPE and URL back from
		/// the extras set in SetShareIntent.
		/// </summary>
		private void ShareActionProviderOnShareTargetSelected(object sender, ShareActionProvider.ShareTargetSelectedEventArgs shareTargetSelectedEventArgs)
		{
			Intent intent =  shareTargetSelectedEventArgs.Intent;
			var component = intent.Component;
			var packageName = component.PackageName;
			var manager = this.ApplicationContext.PackageManager;

			// get appname
			string appName;
			try {
				ApplicationInfo ai;
				ai = manager.GetApplicationInfo(packageName, 0);
				appName = manager.GetApplicationLabel(ai);
			} catch (Exception) {
				appName = "Appname konnte nicht ermittelt werden.";
			}

			var type = intent.Extras.GetString (TYPE);
			var url = intent.Extras.GetString (URL);

			// The Twitter type gets its own tracking page name; every other type, including RSS,
			// uses the news page name.
			var pageName = type.Equals(TYPE_TWITTER) ? "app.de.caldarel.aktuelles_auf_twitter" : "app.de.caldarel.aktuelle_meldungen";
			var linkId = "ID_Button_Share";
			var customData = new Dictionary<string, string>{{"ck9", url},{"cb5", "link_versendet_"+appName}};

			// Send a custom event hit which has been customised in the custom action event dialog.
			Bravobex.TrackAction(pageName, linkId, customData);
		}

		/// <summary>
		/// Finishes without calling the base method, so only these three extras are returned and
		/// not the base class KEY_POSITION extra.
		/// </summary>
		public override void OnBackPressed ()
		{

			Intent intent = new Intent ();
			intent.PutExtra (ARTICLE_POS, mViewPager.CurrentItem);
			intent.PutExtra (GROUP_TITLE, InitGroupTitle);
			intent.PutExtra (LANG, lang);
			SetResult (Result.Ok, intent);
			Finish ();

		}
		#endregion
	}
}
