/*
 * Shows feed groups as an expandable list whose children are news articles, a loading row or an
 * error row. UpdateList rebuilds a dictionary that maps each group's title in the device language
 * to its child rows. It then swaps that dictionary in on the UI thread and makes each group's open
 * or closed state match its expanded flag. An expanded group with no items starts an asynchronous
 * load, and the load's success or failure handler calls UpdateList again with the activity's
 * ActiveFeedGroups. Clicking a group toggles it, clicking an article hands the whole group's
 * articles to NewsActivity, and clicking an error row clears the error and retries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.OS;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Support.V4.App;
using Android.Webkit;
using Android.Graphics;
using Android.Text;
using Com.Bravobex.Android.Tracking;

using CaldaRel.Shared;
using CaldaRel.Data.Models;
using BrideDex.Data;
using BrideDex.Activities;
using BrideDex.Adapter;

namespace BrideDex.Fragments
{
	public class News : ExpandableListFragment
	{
		/// <summary>
		/// The group list that the last UpdateList call rendered; click positions are used as
		/// indexes into it.
		/// </summary>
		private List<FeedGroup> feedGroups;

		public List<FeedGroup> Feedgroups;
		public FilterNavigation Filter;

		/// <summary>
		/// `SelectedGroupTitle` is declared but not used by the code here.
		/// </summary>
		private string SelectedGroupTitle;

		public static string Tag
		{
			get{ return "newsfragment"; }
		}

		/// <summary>
		/// Refreshed from the device language on view creation and on every UpdateList, so group
		/// titles and loaded items follow a language change.
		/// </summary>
		public string lang = "en";

		private List<string> ExpandedGroups = new List<string>();

		public News()
		{
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			Log.Info ("News-Frag", "OnViewCreated ");
			base.OnViewCreated (view, savedInstanceState);
			// `lang` is read before notifying the activity, so any UpdateList it triggers builds
			// titles in the current language.
			lang = CaldaRel.Shared.Settings.Constants.DeviceLanguage;
			(Activity as NewsActivity).OnContentFragmentInitialized ();
		}

		protected override void InitList()
		{
			Log.Info ("News-Frag", "InitList mListAdapter/mListView: " + mListAdapter + " / " + mListView);
			// The adapter is created only once and only after the list view exists; later data
			// changes go through NotifyDataSetChanged in UpdateList.
			if (mListAdapter == null)
			{
				if (mListView != null)
				{
					Log.Info ("News-Frag", "Create adapter");
					mListAdapter = new FeedListAdapter (Activity, ListGroups);
					mListView.SetAdapter (mListAdapter);
				}
			}
		}

		private bool GroupExists(List<FeedGroup> newFeedGroups)
		{
			for (int i = 0; i < lstKeys.Count; i++) {
				for (int x = 0; x < newFeedGroups.Count; x++) {
					if (newFeedGroups [x].title_de.Equals (lstKeys [i]) || newFeedGroups [x].title_en.Equals (lstKeys [i]))
						return true;
				}
			}
			return false;
		}

		public void UpdateList(List<FeedGroup> newFeedGroups, string calledBy)
		{
			// `feedGroups` is replaced synchronously, before the UI-thread swap of `ListGroups`,
			// so for a short time it can describe data the list does not show yet.
			feedGroups = newFeedGroups;
			lang = CaldaRel.Shared.Settings.Constants.DeviceLanguage;
			Log.Info ("News-Frag", "UpdateList calledBy: " + calledBy);

			Log.Info ("News-Frag", "UpdateList lstKeys.Count: " + lstKeys.Count);
			Log.Info ("News-Frag", "UpdateList feedGroups.Count: " + feedGroups.Count);
			// Built off to the side and assigned to `ListGroups` only inside the UI-thread block
			// below. The adapter therefore never sees a half-built dictionary.
			Dictionary<string, 
				ObservableCollection<JavaDictionary<string, string>>> tempData = new Dictionary<string, 
					ObservableCollection<JavaDictionary<string, string>>> ();
			List<int> expandLists = new List<int> ();

			// A lone group is always shown open.
			if (feedGroups.Count == 1)
				feedGroups [0].expanded = true;

			for (int i = 0; i < feedGroups.Count; i++) {
				FeedGroup group = feedGroups [i];
				if (group != null) {
					ObservableCollection<JavaDictionary<string, string>> dataList = new ObservableCollection<JavaDictionary<string, string>> ();
					string groupName;
					// German uses `title_de`; any other language falls back to `title_en`. The
					// chosen title becomes the dictionary key and the group header text. Two
					// groups with the same title in that language make `tempData.Add` throw.
					if (lang.Equals ("de"))
						groupName = group.title_de;
					else
						groupName = group.title_en;

					// Records the index in `feedGroups`, not a list position. A skipped null group
					// therefore shifts the positions of the groups after it.
					if (group.expanded)
						expandLists.Add (i);

					List<RssItem> items = group.GetNewsItemsForLanguage (lang);

					if (items != null) {
						Log.Info ("News", "GetChildrenCount " + i + ": " + items.Count);
						for (int y = 0; y < items.Count; y++) {
							JavaDictionary<string, string> map = new ItemValue ();
							Log.Info ("News", "create child: " + y + ": " + items [y].title);
							map.Add (ItemValue.KEY_HEADLINE, items [y].title);
							map.Add (ItemValue.KEY_TEXT1, items [y].pubDate);
							map.Add (ItemValue.KEY_URL, items [y].detailLink);
							map.Add (ItemValue.KEY_URL_ALT, items [y].link);
							map.Add (ItemValue.KEY_MESSAGE, items [y].description);
							map.Add (ItemValue.KEY_IMAGE_URL, "");
							Log.Info ("News", "create child: link: " + y + ": " + items [y].link);
							Log.Info ("News", "create child: detailLink: " + y + ": " + items [y].detailLink);
							dataList.Add (map);
					}
						Log.Info ("News", "childs created " + dataList.Count);
					} else if (group.HasError == false) {
						var loading = new ItemValue (ItemValue.TYPE_LOADING);
						// `Resources` throws IllegalStateException when the fragment is not
						// attached, for example when a load callback arrives late, so a fixed text
						// is used instead.
						try {
							loading.Add (ItemValue.KEY_MESSAGE, Resources.GetString (Resource.String.news_load_error));
						} catch (Java.Lang.IllegalStateException e) {
							loading.Add (ItemValue.KEY_MESSAGE, "loading");
							Log.Error (Tag, "Filtergroup-Error1: " + e);
						}
						dataList.Add (loading);

						Log.Info (Tag, group.title_de + ": fg.expanded: " + group.expanded);
						if (group.expanded)
							LoadFeedGroup (group);
					} else {
						var loadError = new ItemValue (ItemValue.TYPE_LOAD_ERROR);
						try{
							loadError.Add (ItemValue.KEY_MESSAGE, Resources.GetString (Resource.String.news_load_error_try_again));
						} catch (Java.Lang.IllegalStateException e) {
							loadError.Add (ItemValue.KEY_MESSAGE, "Sorry. Some error occured.");
							Log.Error (Tag, "Filtergroup-Error2: " + e);
						}
						dataList.Add (loadError);
					}
					Log.Info (Tag, "CreateGroup: " + groupName + " childs: " + dataList.Count);
					tempData.Add (groupName, dataList);
				}
			}

			// The adapter and list view may only be touched on the UI thread, so the data swap and
			// the expansion sync happen together there.
			Activity.RunOnUiThread (() => {
				ListGroups = tempData;
				lstKeys = new List<string> (ListGroups.Keys);
				mListAdapter.NotifyDataSetChanged ();

					// This loop brings every position in line with `expandLists`. For example,
					// with `expandLists` {0, 2} and three groups, positions 0 and 2 are expanded
					// if needed and position 1 is collapsed if it was open.
					for (int i = 0; i < ListGroups.Count; i++) {
						if(expandLists.Contains(i)){
							if(mListView.IsGroupExpanded(i) == false)
								mListView.ExpandGroup(i);
							}
					else if(mListView.IsGroupExpanded(i))
							mListView.CollapseGroup(i);
					}
			});
			NotifyList ();

		}

		protected void LoadFeedGroup(FeedGroup feedgroup)
		{
			// Skips the load if items for the current language are already present.
			if (feedgroup.GetNewsItemsForLanguage (lang) == null) {
				Log.Info (Tag, "LoadFeedGroup: " + feedgroup.title_de);
				// Removing before adding keeps each handler subscribed at most once, even if
				// UpdateList calls this several times while a load is pending.
				feedgroup.DidLoadItems -= HandleDidLoadItems;
				feedgroup.DidLoadItems += HandleDidLoadItems;

				feedgroup.DidFailLoadingItems -= HandleDidFailLoadingItems;
				feedgroup.DidFailLoadingItems += HandleDidFailLoadingItems;

				feedgroup.LoadNewsItemsAsync (lang);
			}
		}

		void HandleDidFailLoadingItems (FeedGroup feedgroup, Exception ex)
		{
			// The handler detaches itself so that it runs once per load. It then rebuilds from the
			// activity's current groups, and because HasError is now set the failed group shows an
			// error row.
			feedgroup.DidFailLoadingItems -= HandleDidFailLoadingItems;
			Log.Info (Tag, "HandleDidFailLoadingItems " + ex);
			// After the fragment is detached, `Activity` is null and the rebuild is skipped.
			if (Activity == null)
				return;
			UpdateList ((this.Activity as NewsActivity).ActiveFeedGroups, "HandleDidFailLoadingItems");
		}
		void HandleDidLoadItems (FeedGroup feedgroup, string lang, List<RssItem> items)
		{
			// It detaches itself just as the failure handler does, and then it rebuilds the list
			// so the newly loaded items replace the loading row.
			feedgroup.DidLoadItems -= HandleDidLoadItems;
			if (Activity == null)
				return;
			UpdateList ((this.Activity as NewsActivity).ActiveFeedGroups, "HandleDidLoadItems");
		}

		protected override void OnGroupClick (object sender, ExpandableListView.GroupClickEventArgs e)
		{
			// The clicked group position is used directly as an index into `feedGroups`, which
			// assumes the list shows exactly those groups in the same order.
			FeedGroup feedgroup = feedGroups [e.GroupPosition];
			Log.Info (Tag, "OnGroupClick: " + feedgroup.title_de);

			string groupName;
			if (lang.Equals ("de"))
				groupName = feedgroup.title_de;
			else
				groupName = feedgroup.title_en;

			// Collapsing only clears the flag and returns without a rebuild. Expanding records a
			// tracking event with the group's title and then calls UpdateList, so an unloaded
			// group gets its loading row and starts its load.
			if (mListView.IsGroupExpanded(e.GroupPosition)) {
				mListView.CollapseGroup(e.GroupPosition);
				feedgroup.expanded = false;
				return;
			} else {
				#pragma warning disable 612, 618
				string screenID = "app.de.caldarel.aktuelle_meldungen";
				string eventID = "ID_Button_Veranstaltung";
				var eventParams = new Dictionary<string, string> {
					{ "ck7", groupName },
				};
				Bravobex.TrackAction(screenID, eventID, eventParams);
				#pragma warning restore 612, 618
				mListView.ExpandGroup (e.GroupPosition);
				feedgroup.expanded = true;
			}
			UpdateList (feedGroups, "OnGroupClick");

		}

		protected override void OnChildClick (object sender, ExpandableListView.ChildClickEventArgs e)
		{
			Log.Info (Tag, "OnChildClick: gp/cp: " + e.GroupPosition + " / " + e.ChildPosition);
			base.OnChildClick (sender, e);

			List<IParcelable> articles = new List<IParcelable> ();
			ObservableCollection<JavaDictionary<string, string>> group = GetGroup (lstKeys[e.GroupPosition]);
			// Only ordinary article rows open articles. Every child of the group becomes an
			// ArticleValue, so the activity receives the group title, the full article list and
			// the index of the tapped article.
			if (group != null && group [e.ChildPosition] [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_DEFAULT)) {
				for (int i = 0; i < group.Count; i++) {
					var item = group [i] as ItemValue;
					var article = new ArticleValue ();
					article.Title = item [ItemValue.KEY_HEADLINE];
					article.Date = item [ItemValue.KEY_TEXT1];
					article.Url = item [ItemValue.KEY_URL];
					article.UrlWeb = item [ItemValue.KEY_URL_ALT];
					article.ImageUrl = item [ItemValue.KEY_IMAGE_URL];
					article.Description = item [ItemValue.KEY_MESSAGE];
					articles.Add (article);
				}

				Log.Info ("News", "OnChildClick: Group-Title: " + lstKeys[e.GroupPosition]);
				Log.Info ("News", "OnChildClick: articles: " + articles);
				(Activity as NewsActivity).OnFeedGroupItemClick (lstKeys[e.GroupPosition], articles, e.ChildPosition);
			} else if (group [e.ChildPosition] [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_LOAD_ERROR)) {
				try {
					feedGroups [e.GroupPosition].HasError = false;
					UpdateList (feedGroups, "error click");
				} catch (Exception) {
					Log.Error ("News", "OnChildClick: error: " + e.GroupPosition);
				}
			}
		}

		public class FeedListAdapter : ExpandableAdapter
		{
			public FeedListAdapter (Activity activity, Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups ): base(activity, dictGroups){
			}

			/// <summary>
			/// The layout is chosen from the item type only when a new view is inflated, and a
			/// recycled convertView is reused unchanged. An item with no type throws, and the catch
			/// below swallows that exception and returns convertView as it is.
			/// </summary>
			public override Android.Views.View GetChildView (int groupPosition, int childPosition, bool isLastChild, Android.Views.View convertView, Android.Views.ViewGroup parent)
			{
				try {
					JavaDictionary<string, string> item = dictGroups [lstGroupID[groupPosition]] [childPosition];
					if (convertView == null){
						if (item.ContainsKey (ItemValue.KEY_TYPE)) {
							if (ItemValue.TYPE_LOADING.Equals (item [ItemValue.KEY_TYPE]))
								convertView = inflater.Inflate (Resource.Layout.list_item_news_loading, null);
							else if (ItemValue.TYPE_LOAD_ERROR.Equals (item [ItemValue.KEY_TYPE]))
								convertView = inflater.Inflate (Resource.Layout.list_item_news_error, null);
							else
								convertView = inflater.Inflate (Resource.Layout.list_item_news, null);
						} else {
							throw new Exception ("ItemValue.KEY_TYPE is unknown");
						}
					}

					// Each text is set only when the item has the key and the inflated layout has
					// the view. The loading and error layouts can therefore show just the message,
					// and every text is rendered as HTML.
					TextView messageView = convertView.FindViewById<TextView>(Android.Resource.Id.Message);
					if (item.ContainsKey (ItemValue.KEY_MESSAGE) && messageView != null)
						messageView.TextFormatted = Html.FromHtml (item [ItemValue.KEY_MESSAGE]);

					TextView dateView = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
					if(item.ContainsKey(ItemValue.KEY_TEXT1) && dateView != null)
						dateView.TextFormatted = Html.FromHtml (item [ItemValue.KEY_TEXT1]);

					TextView linkView = convertView.FindViewById<TextView>(Android.Resource.Id.Text2);
					if(item.ContainsKey(ItemValue.KEY_URL) && linkView != null)
						linkView.TextFormatted = Html.FromHtml (item [ItemValue.KEY_URL]);
				} catch (Exception) {
					
				}
				return convertView;
			}

			public override Android.Views.View GetGroupView (int groupPosition, bool isExpanded, Android.Views.View convertView, Android.Views.ViewGroup parent)
			{
				if (convertView == null){
					convertView = inflater.Inflate (Resource.Layout.list_group_news, null);
				}

				try {
					// The header text is the dictionary key, which is the group title in the
					// device language that UpdateList chose.
					string groupName = lstGroupID[groupPosition];
					TextView titleView = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
					if(groupName != null && titleView != null)
					{		
						titleView.SetText(groupName, TextView.BufferType.Normal);
					}
				} catch (Exception e) {
					Log.Error ("FeedAdapter", "No GroupViewItem " + e);
				}

				return convertView;
			}
		}
	}
}
