/*
 * News screen that hosts a News fragment showing feed groups, with the filter drawer choosing
 * which groups appear. The first UpdateData loads the feed groups from MonitorDB. Its callback
 * builds a FilterNavigationNews from them and stores it as both the filter structure and the
 * drawer items. It then pushes the active groups to the fragment and rebuilds the drawer. Later
 * calls, after a filter change or on return from ArticlesActivity, reuse the cached groups.
 * Tapping a feed item opens ArticlesActivity with the group's articles.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using RestSharp;
using BrideDex.Fragments;
using Java.Lang;
using Android.Util;
using BrideDex.Views;
using CaldaRel.Shared.Navigation;
using CaldaRel.Data.Models;
using System.Linq;
using BrideDex.Adapter;
using BrideDex.Data;
using System.Collections.Generic;

using CaldaRel.Data;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Widget;

using CaldaRel.Shared;
using Webkit = Android.Webkit;
using Com.Bravobex.Android.Tracking;
using CaldaRel.Shared.Settings;
using BrideDex.Classes.Helper;

namespace BrideDex.Activities
{
	/// <summary>
	/// News activity.
	/// </summary>
	[Activity (Label = "Newsfeeds", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme.Talvolio_grey", Icon="@drawable/ic_actionbar")]			
	public class NewsActivity : FilterDrawerActivity
	{
		public string lang = "en";
		public BrideDex.Fragments.News ContentFragment;
		/// <summary>
		/// Stays null until the first database load finishes, and UpdateData uses that to decide
		/// whether to query.
		/// </summary>
		public List<FeedGroup> FeedGroups = null;

        public static string Tag {
            get {
                return "NewsActivity";
            }
        }

        /// <summary>
        /// Keeps the feed groups whose groupid, as a string, is among the selected values of the
        /// KEY_FILTER filter group, ordered by position. For example, selected values "3" and "7"
        /// keep groups 3 and 7. First() throws if no filter group has that key. Needs FeedGroups
        /// and FilterNavigationStructure to be set.
        /// </summary>
        public List<FeedGroup> ActiveFeedGroups {
            get {
                return this.FeedGroups.Where (it => {
                    return this.FilterNavigationStructure.FilterGroups.Where(at => at.Key == FilterNavigationNews.KEY_FILTER).First().SelectedItems.Select(at => at.Value).Contains(it.groupid.ToString ());
                }).OrderBy (it => { return it.position; }).ToList ();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Bravobex.TrackPage("app.de.caldarel.aktuelle_meldungen", contentGroup: BravobexHelper.CreateContentGroups("aktuelle meldungen", "not-categorized",
                "not-categorized", "not-categorized"));


            lang = CaldaRel.Shared.Settings.Constants.DeviceLanguage;

            SetContentView(Resource.Layout.ActivityPhoneNews);

            initDrawerAdapter ();

            // A fragment the manager already holds under News.Tag is reused before a new one is
            // created.
            if (this.ContentFragment == null)
                this.ContentFragment = this.SupportFragmentManager.FindFragmentByTag (BrideDex.Fragments.News.Tag) as BrideDex.Fragments.News;

            if (this.ContentFragment == null)
                this.ContentFragment = new BrideDex.Fragments.News ();

            SetActionBarTitle (Resource.String.nav_news);
        }

        protected override void OnStart()
        {
            base.OnStart();
            Bravobex.ActivityStart(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Bravobex.ActivityStop(this);
        }

		protected override void OnResume ()
		{
			base.OnResume ();
            Log.Info(Tag, "OnResume");

            this.RunOnUiThread(() =>
            {
                // The fragment is added the first time; once it is attached it is replaced in the
                // same container under the same tag.
                if (!ContentFragment.IsAdded)
                {
                    this.SupportFragmentManager.BeginTransaction().Add(Resource.Id.container, ContentFragment, BrideDex.Fragments.News.Tag).Commit();
                }
                else
                {
                    this.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.container, ContentFragment, BrideDex.Fragments.News.Tag).Commit();
                }
            });
        }



		/// <summary>
		/// Public entry for the fragment to start loading; UpdateContent relies on ContentFragment
		/// existing.
		/// </summary>
		public void OnContentFragmentInitialized ()
		{
			UpdateData ();
		}

		public void UpdateContent ()
		{
            Log.Info(Tag, "updateContent " + FeedGroups);
			ContentFragment.UpdateList (ActiveFeedGroups, "UpdateContent");
		}

        protected override void UpdateData ()
		{
            Log.Info("News", "updateData");
			if (FeedGroups == null) {
				// Exceptions thrown while handling the loaded groups are only logged. Database
				// failures reach the error callback and are shown as a toast.
				MonitorDB.GetFeedGroupsAsync ((feedgroups) => {
					try {
                        // All three fields are set before the calls below: UpdateContent reads
                        // FeedGroups and FilterNavigationStructure, and UpdateDrawerList returns
                        // early while NavigationItems is null.
                        FilterNavigationStructure = new FilterNavigationNews(feedgroups);
						FeedGroups = feedgroups;
						NavigationItems = FilterNavigationStructure;

                        Log.Info(Tag, "Got new Data: this.FeedGroups: " + FeedGroups);
                        Log.Info(Tag, "Got new Data: this.NavigationItems: " + NavigationItems);

						UpdateContent ();
						UpdateDrawerList ();
                    }
                    catch (System.Exception e)
                    {
                        Log.Error("News", "Error " + e);
                    }
				}, 
					(System.Exception ex) => {
						RunOnUiThread(() => Toast.MakeText(this, "Fehler: " + ex.Message, ToastLength.Short).Show());
					});
			} else {
				UpdateContent ();
				UpdateDrawerList ();
			}
		}

		public void OnFeedGroupItemClick ( string title, List<IParcelable> articles, int selectedPosition ) {
			Log.Info ("NewsActivity", "OnFeedGroupItemClick: "+selectedPosition + " of articles.Count: " + articles?.Count);
			// With null articles the tap is ignored.
			if (articles != null) {
                Log.Info("NewsActivity", "OnFeedGroupItemClick: item: " + title);

                var intent = new Intent(this, typeof(ArticlesActivity));
                intent.PutExtra(ArticlesActivity.GROUP_TITLE, title);
                intent.PutExtra(ArticlesActivity.ARTICLE_POS, selectedPosition);
                intent.PutExtra(ArticlesActivity.TYPE, ArticlesActivity.TYPE_RSS);

                intent.PutParcelableArrayListExtra(ArticlesActivity.ARTICLES, articles);

                // Whatever result comes back, OnActivityResult reruns UpdateData, so the list and
                // drawer are refreshed from the cached groups.
                this.StartActivityForResult(intent, 0);
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            UpdateData();
        }
    }
}
