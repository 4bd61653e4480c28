/*
 * Shows tweet feeds as an expandable list, with one group per feed group and one child row per
 * status. UpdateList rebuilds the whole group dictionary from the FeedGroup list and picks the
 * German or English group title by lang. It then swaps the data in on the UI thread and re-applies
 * each group's expanded state. An expanded group with no items yet shows a loading row and starts
 * an asynchronous load, and the load handlers call UpdateList again with the activity's
 * ActiveFeedGroups. Clicking a status row turns the whole group into article values and hands them
 * to the hosting TwitterActivity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Runtime;
using Android.Views;

using Android.Widget;
using Android.OS;
using CaldaRel.Data.Models;
using CaldaRel.Shared;
using Android.Util;
using BrideDex.Data;
using BrideDex.Activities;
using BrideDex.Adapter;
using Android.Content;
using Android.Webkit;
using Android.Graphics;
using Android.App;
using UrlImageViewHelper;

namespace BrideDex.Fragments
{
	public class Twitter : ExpandableListFragment
	{
		public static string Tag{
			get{ return "twitterfragment"; }
		}


		protected BaseExpandableListAdapter mExpandableListAdapter;
		/// <summary>
		/// The last list passed to UpdateList; OnGroupClick indexes it by group position.
		/// </summary>
		List<FeedGroup> feedGroups;
		public CaldaRel.Shared.FilterNavigation Filter;

		/// <summary>
		/// Selects title_de when it equals "de"; any other value selects title_en.
		/// </summary>
		public string lang = "de";

		List<string> ExpandedGroups = new List<string>();

		public Twitter ()
		{
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			Log.Info("Twitter-Frag", "OnViewCreated ");
			// After this base setup the hosting TwitterActivity is notified; the cast requires the
			// fragment to live in that activity.
			base.OnViewCreated (view, savedInstanceState);

			((TwitterActivity)Activity).OnContentFragmentInitialized ();
		}


		protected override void InitList ()
		{
			Log.Info("Twitter-Frag", "InitList mListAdapter/mListView: "+mListAdapter+" / "+mListView);
			// The adapter is created once, and only after mListView exists, so later InitList
			// calls keep the existing adapter.
			if (mListAdapter == null) {
				if (mListView != null) {
					Log.Info ("Twitter-Frag", "Create adapter");
					mListAdapter = new TwitterAdapter (Activity, ListGroups);
					mListView.SetAdapter (mListAdapter);
				}
			}
		}

		public void UpdateList(List<FeedGroup> newFeedGroups, string lang){
			this.feedGroups = newFeedGroups;
			this.lang = lang;
			Log.Info("Twitter-Frag", "UpdateList lstKeys.Count: "+lstKeys.Count);
			Log.Info("Twitter-Frag", "UpdateList feedGroups.Count: "+feedGroups.Count);
			List<int> expandLists = new List<int>();

			// A lone feed group is always forced open, so its tweets show without tapping the
			// header.
			if (feedGroups.Count == 1) {
				feedGroups [0].expanded = true;
			}

			// Groups are built in a local dictionary and swapped into ListGroups only on the UI
			// thread. The group title is the key, so two groups with the same title make Add
			// throw.
			Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> tempData = new Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> ();
			for (int i = 0; i < feedGroups.Count; i++) {
				FeedGroup item = feedGroups [i];
				if (item != null) {
					if (item.expanded) {
						expandLists.Add (i);
					}
					ObservableCollection<JavaDictionary<string, string>> items = new ObservableCollection<JavaDictionary<string, string>> ();

					var group_title = "";
					if (lang.Equals ("de")) {
						group_title = item.title_de;
					} else {
						group_title = item.title_en;
					}

					// Each group falls into one of three cases. Items present give one row per
					// status. No items and no error give one TYPE_LOADING row, and start a load if
					// the group is open. No items with HasError give one TYPE_LOAD_ERROR row.
					var data = item.GetTwitterItems ();

					if (data != null) {
						Log.Info (Tag, "GetChildrenCount " + i + ": " + data.Count);
						for (int j = 0; j < data.Count; j++) {
							ItemValue itemValue = new ItemValue ();
							itemValue.Add (ItemValue.KEY_MESSAGE, data [j].text); //title
							// KEY_TEXT1 holds the creation date and time in the current culture's
							// short formats, joined by a space.
							itemValue.Add (ItemValue.KEY_TEXT1, data [j].created_at_date.ToShortDateString () + " " + data [j].created_at_date.ToShortTimeString ());
							Log.Info (Tag, "GetChildrenCount: link: " + j + ": >" + data [j].link + "<");
							// KEY_URL, KEY_TEXT2 and KEY_IMAGE_URL are added only when the data
							// exists, so the adapter's ContainsKey checks leave those views
							// untouched for such rows.
							if (data [j].link != null) {
								itemValue.Add (ItemValue.KEY_URL, data [j].link);
							}
							if (data [j].user != null) {
								itemValue.Add (ItemValue.KEY_TEXT2, data [j].user.name);
								itemValue.Add (ItemValue.KEY_IMAGE_URL, data [j].user.profile_image_url);
							}

							items.Add (itemValue);
						}
					} else if(!item.HasError){
						ItemValue itemValue = new ItemValue (ItemValue.TYPE_LOADING);
						itemValue.Add (ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.no_data_available));
						items.Add (itemValue);

						// Only open groups load, so a collapsed feed is fetched only once it is
						// expanded. OnGroupClick sets expanded before calling UpdateList, and that
						// call is what reaches this load.
						if (item.expanded) {
							LoadFeedData (item);
						}
					}else{
						ItemValue itemValue = new ItemValue (ItemValue.TYPE_LOAD_ERROR);
						itemValue.Add (ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.load_error_tab));
						items.Add (itemValue);
					}

					tempData.Add (group_title, items);
				}
			}

			// After NotifyDataSetChanged, each displayed group is expanded or collapsed to match
			// the expanded flags collected in expandLists.
			Activity.RunOnUiThread (() => {
				ListGroups = tempData;
				lstKeys = new List<string> (ListGroups.Keys);

				mListAdapter.NotifyDataSetChanged();
				for(int i = 0; i < ListGroups.Count; i++){
					if(expandLists.Contains(i)){
						if(!mListView.IsGroupExpanded(i)){
							mListView.ExpandGroup(i);
						}
					}else{
						if(mListView.IsGroupExpanded(i)){
							mListView.CollapseGroup(i);
						}
					}
				}
			});

			NotifyList ();
		}

		/// <summary>
		/// Does nothing if the group already has items. Handlers are removed before being added, so
		/// repeated calls never leave two subscriptions, and each handler also unsubscribes itself
		/// when it fires.
		/// </summary>
		protected void LoadFeedData(FeedGroup feedgroup){
			if (feedgroup.GetTwitterItems () == null) {
				Log.Info ("Twitter", "load items: " + feedgroup.title_de);
				feedgroup.DidLoadTwitterItems -= HandleDidLoadItems;
				feedgroup.DidLoadTwitterItems += HandleDidLoadItems;
				feedgroup.DidFailLoadingItems -= HandleDidFailLoadingItems;
				feedgroup.DidFailLoadingItems += HandleDidFailLoadingItems;
				feedgroup.LoadTwitterItemsAsync ();
			}
		}

		protected override void OnGroupClick (object sender, ExpandableListView.GroupClickEventArgs e)
		{
			FeedGroup item = feedGroups[e.GroupPosition];
			Log.Info (Tag, "OnGroupClick: "+item.title_de);

			var group_title = "";
			if (lang.Equals ("de")) {
				group_title = item.title_de;
			} else {
				group_title = item.title_en;
			}

			// Expanding sends a tracking event, marks the group expanded and rebuilds the list,
			// which starts the load if the group has no items. Collapsing only clears the flag and
			// does not rebuild.
			if (mListView.IsGroupExpanded(e.GroupPosition)) {
				mListView.CollapseGroup (e.GroupPosition);
				item.expanded = false;
			} else {
				var action = "app.de.caldarel.aktuelles_auf_twitter";
				var acType = "ID_Button_Veranstaltung";
				var customData = new Dictionary<string, string> ();
				customData.Add ("ck7", group_title);
				Com.Bravobex.Android.Tracking.Bravobex.TrackAction (action, acType, customData);

				mListView.ExpandGroup (e.GroupPosition);
				item.expanded = true;
				UpdateList (feedGroups, lang);
			}
		}

		/// <summary>
		/// Activity is null once the fragment is detached, and the handler then returns right after
		/// unsubscribing. Otherwise both handlers rebuild from the activity's ActiveFeedGroups
		/// rather than the stored feedGroups.
		/// </summary>
		void HandleDidFailLoadingItems (FeedGroup feedgroup, Exception ex)
		{
			feedgroup.DidFailLoadingItems -= HandleDidFailLoadingItems;
			if (Activity == null)
				return;

			UpdateList (((TwitterActivity)Activity).ActiveFeedGroups, lang);
		}

		void HandleDidLoadItems (FeedGroup feedgroup, List<TwitterStatus> items)
		{
			feedgroup.DidLoadTwitterItems -= HandleDidLoadItems;
			if (Activity == null)
				return;

			UpdateList (((TwitterActivity)Activity).ActiveFeedGroups, lang);
		}

		protected override void OnChildClick (object sender, ExpandableListView.ChildClickEventArgs e)
		{
			Log.Info ("Twitter", "OnChildClick: gp/cp: "+e.GroupPosition+ " / "+e.ChildPosition);
			base.OnChildClick (sender, e);

			List<IParcelable> articles = new List<IParcelable> ();

			var group = GetGroup (lstKeys [e.GroupPosition]);
			// Only TYPE_DEFAULT rows open articles, so loading and error rows are ignored. Every
			// row of the group becomes an ArticleValue, and the clicked ChildPosition is passed on
			// along with them.
			if(group != null && group[e.ChildPosition][ItemValue.KEY_TYPE].Equals(ItemValue.TYPE_DEFAULT)){
			
				for (int i = 0; i < group.Count; i++) {
					ItemValue itemValue = group[i] as ItemValue;

					ArticleValue article = new ArticleValue();
					article.Title = itemValue[ItemValue.KEY_MESSAGE];
					article.Date = itemValue[ItemValue.KEY_TEXT1];
					// The status link fills both Url and UrlWeb, and the author's name becomes the
					// Description.
					article.Url = itemValue[ItemValue.KEY_URL];
					article.UrlWeb = itemValue[ItemValue.KEY_URL];
					article.ImageUrl = itemValue[ItemValue.KEY_IMAGE_URL];
					article.Description = itemValue[ItemValue.KEY_TEXT2];

					articles.Add (article);
				}

				Log.Info ("Twitter", "OnChildClick: Group-Title: "+lstKeys [e.GroupPosition]);
				Log.Info ("Twitter", "OnChildClick: articles: "+articles);

				((TwitterActivity)Activity).OnFeedGroupItemClick (lstKeys[e.GroupPosition], articles, e.ChildPosition, lang);
			}
		}

		public class TwitterAdapter : ExpandableAdapter{

			public TwitterAdapter(Android.App.Activity activity,  Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups) : base(activity, dictGroups){

			}



			public override View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
			{
				try {
					// lstGroupID maps a group position to its title, which is the key into
					// dictGroups.
					JavaDictionary<string, string> item = dictGroups [lstGroupID [groupPosition]] [childPosition];

					// The layout is picked by the row's KEY_TYPE only when a new view is inflated:
					// a progress row, a load-error row or a status row.
					if (convertView == null) {
						if (item.ContainsKey (ItemValue.KEY_TYPE)) {
							if (ItemValue.TYPE_LOADING.Equals (item [ItemValue.KEY_TYPE])) {
								convertView = inflater.Inflate (Resource.Layout.row_progressbar, null);
							} else if (ItemValue.TYPE_LOAD_ERROR.Equals (item [ItemValue.KEY_TYPE])) {
								convertView = inflater.Inflate (Resource.Layout.row_loaderror, null);
							} else {
								convertView = inflater.Inflate (Resource.Layout.row_timelinestatus, null);
							}
						} else {
							// An item without KEY_TYPE is rejected; the catch below logs the
							// exception.
							throw new Exception ("ItemValue.KEY_TYPE is unknown");
						}
					}

					// Each field is set only when both its key and its view exist, so whichever of
					// these views a layout lacks is skipped.
					TextView textMessage = convertView.FindViewById<TextView> (Android.Resource.Id.Message);
					if (item.ContainsKey (ItemValue.KEY_MESSAGE) && textMessage != null) {
						textMessage.TextFormatted = Android.Text.Html.FromHtml(item [ItemValue.KEY_MESSAGE]);
					}

					TextView textDate = convertView.FindViewById<TextView> (Android.Resource.Id.Text1);
					if (item.ContainsKey (ItemValue.KEY_TEXT1) && textDate != null) {
						textDate.TextFormatted = Android.Text.Html.FromHtml(item [ItemValue.KEY_TEXT1]);
					}
					TextView textUser = convertView.FindViewById<TextView> (Android.Resource.Id.Text2);
					if (item.ContainsKey (ItemValue.KEY_TEXT2) && textUser != null) {
						textUser.TextFormatted = Android.Text.Html.FromHtml(item [ItemValue.KEY_TEXT2]);
					}

					ImageView imgView = convertView.FindViewById<ImageView> (Android.Resource.Id.Icon);
					if (item.ContainsKey (ItemValue.KEY_IMAGE_URL) && imgView != null) {
						imgView.SetUrlDrawable (item [ItemValue.KEY_IMAGE_URL], Resource.Drawable.der_mensch_braucht_digital_600px); //placeholder
					}
				} catch (Exception ex) {
					Log.Error ("TwitterAdapter", "Ex: " + ex);
				}

				return convertView;
			}

			/// <summary>
			/// The header shows the title at its position; a failure to read it is logged and the
			/// header keeps whatever text it had.
			/// </summary>
			public override View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
			{
				if (convertView == null) {
					convertView = inflater.Inflate (Resource.Layout.expandablelist_header, null);
				}

				try {
					string group_title = lstGroupID [groupPosition];

					TextView textView = convertView.FindViewById<TextView> (Android.Resource.Id.Text1);

					if (group_title != null && textView != null) {
						textView.SetText (group_title, TextView.BufferType.Normal);
					}
				} catch (Exception e) {
					Log.Error ("FeedAdapter", "No GroupViewItem " + e);
				}

				return convertView;
			}
		}
	}
}
