/*
 * Shows Twitter feeds for the feed groups chosen in the filter drawer. OnCreate sets the layout,
 * builds the drawer adapter, and finds or creates the Twitter content fragment, which OnResume
 * attaches to the container. Loading starts from OnContentFragmentInitialized. UpdateData fetches
 * the feed groups once, builds the filter navigation from them, passes the selected groups to the
 * fragment and refreshes the drawer. Tapping an item opens ArticlesActivity with the articles, and
 * returning from it runs UpdateData again.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

using CaldaRel.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared.Navigation;
using Com.Bravobex.Android.Tracking;
using BrideDex.Classes.Helper;

namespace BrideDex.Activities
{
	/// <summary>
	/// The Twitter channels: the same channels and filter drawer as News, each channel showing its Twitter feed.
	/// </summary>
	[Activity (Label = "Twitter", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme.Talvolio_grey", Icon="@drawable/ic_actionbar")]
	public class TwitterActivity : FilterDrawerActivity
	{
		/// <summary>
		/// OnCreate replaces this with the device language, which is then passed to the fragment
		/// and to ArticlesActivity.
		/// </summary>
		public string lang = "en";
		public BrideDex.Fragments.Twitter ContentFragment;
		/// <summary>
		/// Null until the first successful fetch; UpdateData uses the null to decide whether to
		/// fetch.
		/// </summary>
		public List<FeedGroup> FeedGroups = null;

		public static string Tag {
			get {
				return "TwitterActivity";
			}
		}

		public List<FeedGroup> ActiveFeedGroups {
			get {
				// Needs FeedGroups to be set and a filter group keyed
				// FilterNavigationNews.KEY_FILTER to exist, since First throws when none matches.
				// Example: selected values "3" and "5" with groups 3 (position 2), 5 (position 1)
				// and 7 give [5, 3].
				var selected = FilterNavigationStructure.FilterGroups.Where (at => at.Key == FilterNavigationNews.KEY_FILTER).First ().SelectedItems.Select (at => at.Value);
				return FeedGroups.Where (it => selected.Contains (it.groupid.ToString ())).OrderBy (it => it.position).ToList ();
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			Bravobex.TrackPage ("app.de.caldarel.aktuelles_auf_twitter", contentGroup: BravobexHelper.CreateContentGroups ("aktuelles auf twitter", "not-categorized",
				"not-categorized", "not-categorized"));

			lang = CaldaRel.Shared.Settings.Constants.DeviceLanguage;

			SetContentView (Resource.Layout.ActivityPhoneNews);

			initDrawerAdapter ();

			// A fragment the fragment manager already holds under the Twitter tag is reused before
			// a new one is made.
			if (ContentFragment == null)
				ContentFragment = SupportFragmentManager.FindFragmentByTag (BrideDex.Fragments.Twitter.Tag) as BrideDex.Fragments.Twitter;

			if (ContentFragment == null)
				ContentFragment = new BrideDex.Fragments.Twitter ();

			SetActionBarTitle (Resource.String.nav_twitter);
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

		protected override void OnResume ()
		{
			base.OnResume ();
			Log.Info (Tag, "OnResume");

			RunOnUiThread (() => {
				// A fragment not yet added is added; one already added is put into the container
				// again with Replace.
				if (!ContentFragment.IsAdded)
					SupportFragmentManager.BeginTransaction ().Add (Resource.Id.container, ContentFragment, BrideDex.Fragments.Twitter.Tag).Commit ();
				else
					SupportFragmentManager.BeginTransaction ().Replace (Resource.Id.container, ContentFragment, BrideDex.Fragments.Twitter.Tag).Commit ();
			});
		}

		public void OnContentFragmentInitialized ()
		{
			UpdateData ();
		}

		public void UpdateContent ()
		{
			Log.Info (Tag, "UpdateContent " + FeedGroups);
			// UpdateData calls this only once FeedGroups is set, which ActiveFeedGroups needs.
			ContentFragment.UpdateList (ActiveFeedGroups, lang);
		}

		protected override void UpdateData ()
		{
			// The first call fetches; later calls reuse FeedGroups and only refresh the fragment
			// and the drawer.
			if (FeedGroups == null) {
				MonitorDB.GetFeedGroupsAsync ((feedgroups) => {
					try {
						// Any exception in this block is logged. FeedGroups is assigned after the
						// navigation is built, so a failure there leaves it null and the next
						// UpdateData fetches again.
						FilterNavigationStructure = new FilterNavigationNews (feedgroups);
						FeedGroups = feedgroups;
						NavigationItems = FilterNavigationStructure;

						UpdateContent ();
						UpdateDrawerList ();
					} catch (System.Exception e) {
						Log.Error (Tag, "Error " + e);
					}
				}, (System.Exception ex) => {
					// Fetch errors show their message in a toast on the UI thread.
					RunOnUiThread (() => Toast.MakeText (this, "Fehler: " + ex.Message, ToastLength.Short).Show ());
				});
			} else {
				UpdateContent ();
				UpdateDrawerList ();
			}
		}

		public void OnFeedGroupItemClick (string title, List<IParcelable> articles, int selectedPosition, string lang)
		{
			Log.Info (Tag, "OnFeedGroupItemClick: " + selectedPosition + " of articles.Count: " + articles.Count);

			var intent = new Intent (this, typeof(ArticlesActivity));
			intent.PutExtra (ArticlesActivity.GROUP_TITLE, title);
			intent.PutExtra (ArticlesActivity.ARTICLE_POS, selectedPosition);
			intent.PutExtra (ArticlesActivity.TYPE, ArticlesActivity.TYPE_TWITTER);
			intent.PutExtra (ArticlesActivity.LANG, lang);
			intent.PutParcelableArrayListExtra (ArticlesActivity.ARTICLES, articles);

			// Started for a result; OnActivityResult then runs UpdateData whatever the result code
			// is.
			StartActivityForResult (intent, 0);
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			UpdateData ();
		}
	}
}
