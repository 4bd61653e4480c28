/*
 * Lists calendar events in an overlay over CalendarPagerActivity, either for the day the user
 * touched or for search results. Each event becomes an ItemValue row in ListData, the collection
 * EventAdapter reads, and every refill clears that collection, adds rows and notifies the adapter
 * on the UI thread. A row's IS_SELECTED flag decides whether it is drawn compact or as an expanded
 * detail row with save, detail and close buttons, and OnListItemClick leaves at most one row
 * selected. Loading and error rows carry only a message. Button clicks reach the activity as an
 * action name plus the row's ItemValue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using CaldaRel.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared.Calendar;

using BrideDex.Activities;
using BrideDex.Data;
using BrideDex.Fragments;

using UrlImageViewHelper;

namespace BrideDex.Fragments {
	using Com.Bravobex.Android.Tracking;
	using BrideDex.Classes.Helper;

	public class EventListFragment : ListFragment {
		public static string ACTION_SHOW_DETAIL = "ACTION_SHOW_DETAIL";
		public static string ACTION_HIDE_DETAIL = "ACTION_HIDE_DETAIL";
		public static string ACTION_SAVE = "ACTION_SAVE";
		public static string ARG_EVENTS = "ARG_EVENTS";
		public static string ARG_TITLE = "TITLE";
		public static string ARG_SEARCHING = "SEARCHING";
		public static string ARG_MESSAGE = "MESSAGE";
		public static string ARG_LINK = "LINK";
		public static string ARG_IMAGE_URL = "IMAGE_URL";
		private string title = "";
		/// <summary>
		/// Only cleared in search mode and written to the log; the rows themselves are built in
		/// ListData.
		/// </summary>
		private List<IParcelable> events = new List<IParcelable> ();
		/// <summary>
		/// Read from ARG_SEARCHING in ParseBundle; chooses which layout OnViewCreated shows and
		/// marks search rows with KEY_MODE.
		/// </summary>
		private bool IsInSearchMode;

		public static string Tag {
			get { 
				return "EventListFragment";
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.item_list, container, false);
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Android.Util.Log.Info (Tag, "OnCreate ");
		}

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);
			if (bundle != null) {
				// The title is taken only when the bundle also has ARG_EVENTS.
				if (bundle.ContainsKey (ARG_EVENTS) && bundle.ContainsKey (ARG_TITLE)) {
					title = bundle.GetString (ARG_TITLE);
				}
				if (bundle.ContainsKey (ARG_SEARCHING)) {
					IsInSearchMode = bundle.GetBoolean (ARG_SEARCHING);
				}
			}
		}

		protected override CustomListAdapter InitAdapter ()
		{
			// The adapter shares ListData with this fragment, so rows changed here show after
			// NotifyDataSetChanged.
			mListAdapter = new EventAdapter (this.Activity, ListData);
			return mListAdapter;
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			Android.Util.Log.Info (Tag, "OnViewCreated ");
			// After the base call, the close button and the background both clear the activity's
			// TouchedDay before hiding the overlay, so the next list does not reuse the old day.
			base.OnViewCreated (view, savedInstanceState);

			// Bind click event to close button
			view.FindViewById<ImageButton> (Android.Resource.Id.CloseButton).Click += delegate(object sender, EventArgs e) {
				((CalendarPagerActivity)this.Activity).TouchedDay = null;
				((CalendarPagerActivity)this.Activity).HideOverlayFragment ();
			};

			// Bind click event to list background
			view.FindViewById<View> (Resource.Id.list_bg).Click += delegate(object sender, EventArgs e) {
				Android.Util.Log.Info (Tag, "OnViewCreated list_bg click");
				((CalendarPagerActivity)this.Activity).TouchedDay = null;
				((CalendarPagerActivity)this.Activity).HideOverlayFragment ();
			};

			// When a day was touched, its slot items fill the list and its title goes into the
			// header, if the layout has a title view.
			if (((CalendarPagerActivity)this.Activity).TouchedDay != null) {
				UpdateList (((CalendarPagerActivity)this.Activity).TouchedDay);
				TextView tvTitle = view.FindViewById<TextView> (Android.Resource.Id.Title);
				if (tvTitle != null) {
					tvTitle.Text = ((CalendarPagerActivity)this.Activity).TouchedDay.Title;
				}
			}

			View searchLayout = view.FindViewById (Resource.Id.search_list_layout);
			View list_frame_wrapper = view.FindViewById (Resource.Id.list_frame_wrapper);

			// Search Stuff
			if (IsInSearchMode) {
				// Search mode hides the search layout, shows the list wrapper and starts empty
				// until StartSearch or UpdateList fill it; outside search mode the reverse views
				// are shown.
				searchLayout.Visibility = ViewStates.Gone;
				list_frame_wrapper.Visibility = ViewStates.Visible;
				view.FindViewById<ImageButton> (Resource.Id.button_commit_search_close).Click += (sender, e) => {
					((CalendarPagerActivity)this.Activity).OnCommitSearchButtonClick ();
				};
				// Clears the event store and the rows, then redraws on the UI thread so the list
				// starts empty.
				events.Clear ();
				ClearListData ();
				Activity.RunOnUiThread (() => mListAdapter.NotifyDataSetChanged ());
			} else {
				searchLayout.Visibility = ViewStates.Visible;
				list_frame_wrapper.Visibility = ViewStates.Gone;
			}
		
		}

		public void StartSearch (string searchRequest)
		{
			// Replaces all rows with a single loading row whose message is the searching text
			// followed by the query on a new line.
			ClearListData ();
			var itemValue = new ItemValue (ItemValue.TYPE_LOADING);
			itemValue.Add (ItemValue.KEY_MESSAGE, this.Resources.GetString (Resource.String.searching_for) + "\n" + searchRequest);
			this.ListData.Add (itemValue);
			Activity.RunOnUiThread (() => mListAdapter.NotifyDataSetChanged ());
		}

		/// <summary>
		/// Rebuilds the list from search results and records a page view that carries the query
		/// under the "is" key.
		/// </summary>
		public void UpdateList (List<Event> foundEvents, string searchRequest)
		{
			ClearListData ();
			var option = BravobexHelper.CreateContentGroups ("messekalender_weltweit", "übericht", "not-categorized", "not-categorized");
			option.Add ("is", searchRequest);

			Bravobex.TrackPage ("app.de.caldarel.messekalender_weltweit.übericht", option);
			// No results give one error row naming the query instead of an empty list.
			if (foundEvents.Count == 0) {
				var itemValue = new ItemValue (ItemValue.TYPE_LOAD_ERROR);
				itemValue.Add (ItemValue.KEY_MESSAGE, this.Resources.GetString (Resource.String.no_details_for) + "\n" + searchRequest);
				this.ListData.Add (itemValue);
			} else {
				foreach (Event item in foundEvents) {
					var itemValue = new ItemValue ();
					itemValue.Add (ItemValue.KEY_ID, item.eventId.ToString ());
					itemValue.Add (ItemValue.KEY_TEXT1, item.title);
					itemValue.Add (ItemValue.KEY_CONTENT_TYPE, item.type);
					itemValue.Add (ItemValue.KEY_LANG, item.country);
					itemValue.Add (ItemValue.KEY_IMAGE_URL, item.logoUrl);
					itemValue.Add (ItemValue.KEY_DETAIL_1, item.city);
					// KEY_MODE marks rows as search results only in search mode.
					if (IsInSearchMode) {
						itemValue.Add (ItemValue.KEY_MODE, "search");
					}
					itemValue.Add (ItemValue.KEY_DETAIL_2, item.CountryName);
					itemValue.Add (ItemValue.KEY_BEGIN, item.startDate.ToShortDateString ());
					// An end date is added only when endDateString is set, so such rows show just
					// the start date.
					if (item.endDateString != null) {
						itemValue.Add (ItemValue.KEY_END, item.endDate.ToShortDateString ());
					}
					// A single result is added already selected, so it opens as a detail row; with
					// two or more results every row starts collapsed.
					if (foundEvents.Count == 1) {
						itemValue.Add (ItemValue.KEY_IS_SELECTED, "true");
					} else {
						itemValue.Add (ItemValue.KEY_IS_SELECTED, "false");
					}
					this.ListData.Add (itemValue);
				}
			}
			Activity.RunOnUiThread (() => mListAdapter.NotifyDataSetChanged ());
		}

		/// <summary>
		/// Builds one row per slot item of the touched day with the same keys as search results
		/// except KEY_MODE, and records a page view without a query.
		/// </summary>
		protected void UpdateList (CalendarDay touchedDay)
		{
			ClearListData ();

			//Track View
			Bravobex.TrackPage ("app.de.caldarel.messekalender_weltweit.übericht", BravobexHelper.CreateContentGroups ("messekalender_weltweit", "übericht", "not-categorized", "not-categorized"));

			Android.Util.Log.Info (Tag, "events " + events);
			foreach (CalendarSlotItem calItem in touchedDay.SlotItems) {
				var itemValue = new ItemValue ();
				itemValue.Add (ItemValue.KEY_ID, calItem.Event.eventId.ToString ());
				itemValue.Add (ItemValue.KEY_TEXT1, calItem.Event.title);
				itemValue.Add (ItemValue.KEY_CONTENT_TYPE, calItem.Event.type);
				itemValue.Add (ItemValue.KEY_LANG, calItem.Event.country);
				itemValue.Add (ItemValue.KEY_IMAGE_URL, calItem.Event.logoUrl);
				itemValue.Add (ItemValue.KEY_DETAIL_1, calItem.Event.city);
				itemValue.Add (ItemValue.KEY_DETAIL_2, calItem.Event.CountryName);
				itemValue.Add (ItemValue.KEY_BEGIN, calItem.Event.startDate.ToShortDateString ());
				if (calItem.Event.endDateString != null)
					itemValue.Add (ItemValue.KEY_END, calItem.Event.endDate.ToShortDateString ());
				// As with search results, a day with exactly one slot item opens that row
				// expanded.
				if (touchedDay.SlotItems.Count == 1) {
					itemValue.Add (ItemValue.KEY_IS_SELECTED, "true");
				} else {
					itemValue.Add (ItemValue.KEY_IS_SELECTED, "false");
				}
				this.ListData.Add (itemValue);
			}
			Activity.RunOnUiThread (() => mListAdapter.NotifyDataSetChanged ());
		}

		/// <summary>
		/// Toggles the clicked row and clears every other row, so at most one stays selected. With
		/// row 0 selected, clicking row 2 gives false, false, true; clicking row 2 again gives all
		/// false. The list then redraws and scrolls to the clicked row.
		/// </summary>
		protected override void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			Android.Util.Log.Info (Tag, "ItemClick: " + e.Position + " --> " + ListData [e.Position]);

			for (int i = 0; i < ListData.Count; i++) {
				ItemValue entry = (ItemValue)ListData [i];
				if (i == e.Position) {
					if (entry [ItemValue.KEY_IS_SELECTED].Equals ("true")) {
						entry [ItemValue.KEY_IS_SELECTED] = "false";
					} else {
						entry [ItemValue.KEY_IS_SELECTED] = "true";
					}
					continue;
				} 
				entry [ItemValue.KEY_IS_SELECTED] = "false";
			}
			Activity.RunOnUiThread (() => {
				mListAdapter.NotifyDataSetChanged ();
				mListView.SmoothScrollToPosition (e.Position);
			});
		}

		/// <summary>
		/// Draws ItemValue rows in four layouts chosen by GetItemViewType.
		/// </summary>
		public class EventAdapter : CustomListAdapter {
			public EventAdapter (Activity activity, ObservableCollection<JavaDictionary<string,string>> data)
				: base (activity, data)
			{
			}

			public override int ViewTypeCount {
				get {
					return 4;
				}
			}

			/// <summary>
			/// Loading (3) and error (2) are checked before the selection flag, which gives 1 for
			/// expanded and 0 for compact; these four values match ViewTypeCount. If any lookup
			/// throws, -1 is returned.
			/// </summary>
			public override int GetItemViewType (int position)
			{
				try {
					ItemValue item = (ItemValue)ListData [position];
					if (item [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_LOADING))
						return 3;
					if (item [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_LOAD_ERROR))
						return 2;
					if (item [ItemValue.KEY_IS_SELECTED].Equals ("true"))
						return 1;
					else
						return 0;
				} catch (Exception) {
					return -1;
				}
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{	
				// A recycled view is reused unless the row is selected; otherwise a new view is
				// inflated from the layout matching the row's kind.
				View view = convertView;
				try {	
					if (position < ListData.Count) {
						var item = (ItemValue)ListData [position];
						// A selected row gets a view of its own on each bind: the handlers below go on it once.
						if (view == null || GetItemViewType (position) == 1) {
							if (item [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_LOADING)) {
								view = Inflater.Inflate (Resource.Layout.item_list_loading, null);
							} else if (item [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_LOAD_ERROR)) {
								view = Inflater.Inflate (Resource.Layout.item_list_load_error, null);
							} else if (item [ItemValue.KEY_IS_SELECTED].Equals ("true")) {
								view = Inflater.Inflate (Resource.Layout.item_list_event_details, null);
							} else {
								view = Inflater.Inflate (Resource.Layout.item_list_event, null);
							}
						}
						// Default rows get a type color, an icon, a title and a date text; any
						// other row only shows KEY_MESSAGE in its Message view.
						if (item [ItemValue.KEY_TYPE].Equals (ItemValue.TYPE_DEFAULT)) {

							// Color
							Color color;
							// Same color rules as the detail screen: a fair in DEU blue, concert
							// red, congress or conference light blue, anything else violet blue.
							if (item [ItemValue.KEY_CONTENT_TYPE] == "fair" && item [ItemValue.KEY_LANG] == "DEU") {
								color = Activity.Resources.GetColor (Resource.Color.blue);
							} else if (item [ItemValue.KEY_CONTENT_TYPE] == "concert") {
								color = Activity.Resources.GetColor (Resource.Color.red);
							} else if (item [ItemValue.KEY_CONTENT_TYPE] == "congress" || item [ItemValue.KEY_CONTENT_TYPE] == "conference") {
								color = Activity.Resources.GetColor (Resource.Color.lightblue);
							} else {
								color = Activity.Resources.GetColor (Resource.Color.violetblue);
							}
							view.FindViewById (Android.Resource.Id.Background).SetBackgroundColor (color);

							// Only expanded rows have save, detail and close buttons. Save and
							// detail pass the row's ItemValue to the activity, while close clears
							// the flag in place and redraws, collapsing the row without going
							// through the fragment.
							if (item [ItemValue.KEY_IS_SELECTED].Equals ("true")) {
								Button btnSave = view.FindViewById<Button> (Android.Resource.Id.Button1);
								Button btnDetail = view.FindViewById<Button> (Android.Resource.Id.Button2);
								View btnClose = view.FindViewById (Android.Resource.Id.CloseButton);
			
								btnSave.Click += delegate(object sender, EventArgs e) {
									((CalendarPagerActivity)Activity).OnEventItemClick (EventListFragment.ACTION_SAVE, item);
								};
								btnDetail.Click += delegate(object sender, EventArgs e) {
									((CalendarPagerActivity)Activity).OnEventItemClick (EventListFragment.ACTION_SHOW_DETAIL, item);
								};
								btnClose.Click += delegate(object sender, EventArgs e) {
									item [ItemValue.KEY_IS_SELECTED] = "false";
									this.NotifyDataSetChanged ();
								};

								FillTextView (view, Resource.Id.textlabel1, Resource.Id.textview1, item [ItemValue.KEY_DETAIL_1], false);
								FillTextView (view, Resource.Id.textlabel2, Resource.Id.textview2, item [ItemValue.KEY_DETAIL_2], false);
							}
							ImageView imgView = (view.FindViewById<ImageView> (Android.Resource.Id.Icon));
							// The image loads only when the row has an image URL key, with the
							// placeholder drawable as its default.
							if (imgView != null && item.ContainsKey (ItemValue.KEY_IMAGE_URL)) {
								imgView.SetUrlDrawable (item [ItemValue.KEY_IMAGE_URL], Resource.Drawable.placeholder);
							}
							// Errors while setting title or dates are logged and the view is still
							// returned.
							try {
								view.FindViewById<TextView> (Android.Resource.Id.Text1).Text = item [ItemValue.KEY_TEXT1];
								// A range is shown only when an end exists and differs from the
								// begin text, so a same-day event shows one date.
								if (item.ContainsKey (ItemValue.KEY_END) && item [ItemValue.KEY_BEGIN] != item [ItemValue.KEY_END])
									view.FindViewById<TextView> (Android.Resource.Id.Text2).Text = item [ItemValue.KEY_BEGIN] + " - " + item [ItemValue.KEY_END];
								else
									view.FindViewById<TextView> (Android.Resource.Id.Text2).Text = item [ItemValue.KEY_BEGIN];
							} catch (Exception e) {
								Android.Util.Log.Error ("EventAdapter", "GetView Error " + e);
							}
						} else {
							view.FindViewById<TextView> (Android.Resource.Id.Message).Text = item [ItemValue.KEY_MESSAGE];
						}
					}
				} catch (Exception e) {
					// For a position past the end of ListData, or on any exception, the view is
					// returned as it stands, which can be the recycled convertView or null.
					Android.Util.Log.Error ("EventAdapter", "GetView Error " + e);
				}
				return view;
			}

			/// <summary>
			/// Unlike the detail screen's version, empty text does not hide the pair: label and
			/// value keep their layout visibility and the value gets the "***" prefix followed by
			/// the empty text. Non-empty text makes both views visible.
			/// </summary>
			private void FillTextView (View view, int headlineviewId, int textviewId, string text, bool formatedText)
			{
				TextView posLabel = GetTextView (headlineviewId, view);
				TextView posValue = GetTextView (textviewId, view);
				if (posValue != null && posLabel != null) {
					if (text == null || text.Equals ("")) {
						posValue.Text = "***" + text;
					} else {
						posLabel.Visibility = ViewStates.Visible;
						posValue.Visibility = ViewStates.Visible;
						if (formatedText) {
							posValue.TextFormatted = Html.FromHtml (text);
							posValue.MovementMethod = LinkMovementMethod.Instance;
						} else {
							posValue.Text = text;
						}
					}
				}
			}

			/// <summary>
			/// Searches within the given row view rather than the fragment, since each row is its
			/// own view.
			/// </summary>
			private TextView GetTextView (int id, View view)
			{
				return view.FindViewById<TextView> (id);
			}
		}
	}
}
