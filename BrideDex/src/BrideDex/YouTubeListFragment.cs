/*
 * Shows one of three paged YouTube lists: a channel's uploads, its playlists, or the videos of one
 * playlist, chosen by ContentType. The item lists and their next-page tokens live on the hosting
 * MultimediaActivity, and this fragment reads and writes them through properties. UpdateList
 * either shows a loading row and calls LoadItems when the activity's list is empty, or turns the
 * items not yet shown into ItemValue rows in ListData. Each LoadItems callback appends a page,
 * stores the token and calls UpdateList again; stopping a scroll at the list's end starts the next
 * page. Tapping a playlist switches this same fragment into playlist mode, and the nested adapter
 * picks a layout per row type. Small helpers for month keys, dates, photo sets and display
 * measurement follow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CaldaRel.Shared;
using BrideDex.Activities;
using BrideDex.Data;
using UrlImageViewHelper;

namespace BrideDex
{
	/// <summary>
	/// Once the loading row is removed, ListData rows match the activity's list for the current
	/// mode index for index, which is what lets UpdateList start converting at ListData.Count.
	/// </summary>
	public class YouTubeListFragment : ListFragment
	{
		/// <summary>
		/// Values of ContentType; tapping a TYPE_PLAYLISTS_LIST row turns the fragment into
		/// TYPE_PLAYLIST.
		/// </summary>
		private const int TYPE_VIDEO = 0;
		private const int TYPE_PLAYLISTS_LIST = 1;
		private const int TYPE_PLAYLIST = 2;

		public  string lang = "de";
		/// <summary>
		/// -1 matches none of the three types, so the switches in UpdateList and LoadItems build no
		/// rows and start no request until it is set.
		/// </summary>
		public int ContentType = -1;
		public static string ARG_TYPE = "arg_type";
		public static string ARG_PV = "arg_playlistvalue";
        /// <summary>
        /// Holds the tapped playlist: its Id drives TYPE_PLAYLIST requests, and its Position
        /// restores the scroll position the next time the playlists list is built, after which it
        /// is cleared.
        /// </summary>
        private PlaylistValue PlValue;
		public static string Tag => "YouTubeListFragment";
	
		/// <summary>
		/// Each access casts Activity, so these throw NullReferenceException when the fragment has
		/// no activity or the host is not a MultimediaActivity.
		/// </summary>
		List<YouTubeVideoItem> VideoItems
		{
			get { return (Activity as MultimediaActivity).VideoItems; }
			set { (Activity as MultimediaActivity).VideoItems = value; }
		}
		List<YouTubePlaylistItem> PlaylistItems
		{
			get { return (Activity as MultimediaActivity).PlaylistItems; }
			set { (Activity as MultimediaActivity).PlaylistItems = value; }
		}
		List<YouTubeVideoItem> PlaylistVideoItems
		{
			get { return (Activity as MultimediaActivity).PlaylistVideoItems; }
			set { (Activity as MultimediaActivity).PlaylistVideoItems = value; }
		}

        protected override CustomListAdapter InitAdapter()
		{
			// Binds the adapter to the base class's ListData, the same collection UpdateList fills
			// and OnListItemClick clears.
			mListAdapter = new YoutubeAdapterVideos(Activity, ListData);
			return mListAdapter;
		}

		/// <summary>
		/// Android's Bundle.GetInt returns 0 for an absent key, which is TYPE_VIDEO; a null bundle
		/// leaves ContentType unchanged.
		/// </summary>
		protected override void ParseBundle(Bundle savedInstanceState)
		{
			base.ParseBundle(savedInstanceState);
			if (savedInstanceState != null)
			{
				try
				{
					ContentType = savedInstanceState.GetInt(ARG_TYPE);
				}
				catch (Exception)
				{
					Android.Util.Log.Info("YouTubeListFragment", "parseBundle savedInstanceState no ARG_TYPE");
				}				
			}
			Android.Util.Log.Info("YouTubeListFragment", "parseBundle ContentType " + ContentType);						
		}

		/// <summary>
		/// Set while a scroll-triggered page request is pending, so further idle events at the end
		/// do not start another.
		/// </summary>
		bool _isLoading;
		/// <summary>
		/// Records the row count at which the last scroll-triggered request began.
		/// </summary>
		int _preLast;
		/// <summary>
		/// Count of rows from the top through the bottom of the viewport, kept current by
		/// MListViewOnScroll.
		/// </summary>
		int _lastVisibleItem;

		/// <summary>
		/// Shown when a scroll-triggered load starts and hidden on the UI thread when its response
		/// arrives.
		/// </summary>
		ProgressBar _progressBar;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.FragmentYouTubeList, container, false);

			_progressBar = view.FindViewById<ProgressBar>(Resource.Id.progress_bar_loading);

			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// Scroll only records the position; ScrollStateChanged acts on it once scrolling
			// stops, not on every scroll frame.
			mListView.Scroll += MListViewOnScroll;

			mListView.ScrollStateChanged += MListViewOnScrollStateChanged;
		}

		/// <summary>
		/// Example: 20 uploads loaded, FirstVisibleItem 12 and VisibleItemCount 8 give 20, equal to
		/// VideoItems.Count, so the next page is requested. The count comes from the activity's
		/// list, not ListData, which can also hold a loading row.
		/// </summary>
		private void MListViewOnScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs scrollStateChangedEventArgs)
		{
			if (scrollStateChangedEventArgs.ScrollState == ScrollState.Idle)
			{
				int itemsCount = 0;

				switch (ContentType)
				{
				case TYPE_VIDEO:
						itemsCount = VideoItems.Count;
						break;
				case TYPE_PLAYLISTS_LIST:
						itemsCount = PlaylistItems.Count;
						break;
				case TYPE_PLAYLIST:
						itemsCount = PlaylistVideoItems.Count;
						break;
				}

				if (_lastVisibleItem == itemsCount)
				{
					if (!_isLoading)
					{
						_preLast = _lastVisibleItem;
						_isLoading = true;
						_progressBar.Visibility = ViewStates.Visible;

						LoadItems();
					}
				}
			}
		}

		private void MListViewOnScroll(object sender, AbsListView.ScrollEventArgs scrollEventArgs)
		{
			// First visible index plus visible count is one past the last visible row, so it
			// equals the item count exactly when the last item is on screen.
			_lastVisibleItem = scrollEventArgs.FirstVisibleItem + scrollEventArgs.VisibleItemCount;
		}

		/// <summary>
		/// Each branch passes the token its list's previous callback saved. A callback hides the
		/// progress bar on the UI thread, returns early if the fragment has lost its activity,
		/// clears _isLoading on a null response, and otherwise appends the page, stores the token
		/// and calls UpdateList to render the new rows.
		/// </summary>
		public virtual void LoadItems()
		{
			switch (ContentType) {
			case TYPE_VIDEO:
					Android.Util.Log.Info (Tag, "LoadItems GetYoutubeVideos");
						YouTubeAdapter.LoadUploadsAsync((YouTubePlaylistListResponse response)=> {
						if (Activity == null) {
								return;
						}
						// Release Activity-Related objects
						Activity.RunOnUiThread(()=> {
							_progressBar.Visibility = ViewStates.Gone;
							}); // end of progress indicator hide
						// A null nextPageToken is saved as string.Empty, so the activity's token
						// is not set to null here.
						if (response == null) {
								_isLoading = false;
								return;
						}
						// Add Items to existing video items
						if (response.nextPageToken == null)
						{
							((MultimediaActivity)Activity).NextPageTokenUploads = string.Empty;
						}
						else
						{
							((MultimediaActivity)Activity).NextPageTokenUploads = response.nextPageToken;
						}
						// Appending keeps earlier pages, and UpdateList then adds rows only for
						// indexes past ListData.Count.
						VideoItems.AddRange (response.items);
						UpdateList ();
						_isLoading = false;				
						}, ((MultimediaActivity)Activity).NextPageTokenUploads);		
					break;
			case TYPE_PLAYLISTS_LIST:
						Android.Util.Log.Info (Tag, "LoadItems GetPlaylistVideos");	
						YouTubeAdapter.LoadPlaylistsOverviewAsync((YouTubePlaylistOverviewResponse response) => {
						if (Activity == null) {
								return;
						}
						// Release Activity-Related objects
						Activity.RunOnUiThread(()=> {
							_progressBar.Visibility = ViewStates.Gone;
							}); // end of progress indicator hide
						if (response == null) {
								_isLoading = false;
								return;
						}
						// Add Items to existing video items
						PlaylistItems.AddRange (response.items);
						if (response.nextPageToken == null)
						{
							((MultimediaActivity)Activity).NextPageTokenPlaylists = string.Empty;
						}
						else
						{
							((MultimediaActivity)Activity).NextPageTokenPlaylists = response.nextPageToken;
						}
						UpdateList ();
						_isLoading = false;				
						}, ((MultimediaActivity)Activity).NextPageTokenPlaylists);				
						break;
				case TYPE_PLAYLIST:
				Android.Util.Log.Info("YouTubePlaylistFragment", 
						"LoadItems " + PlValue.Id);
						// Needs PlValue, which OnListItemClick sets when a playlist row is tapped.
						YouTubeAdapter.LoadPlaylistAsync(PlValue.Id, (YouTubePlaylistListResponse response) => {
						if (Activity == null) {
								return;
						}
						// Release Activity-Related objects
						Activity.RunOnUiThread(()=> {
							_progressBar.Visibility = ViewStates.Gone;
							}); // end of progress indicator hide
						if (response == null) {
								_isLoading = false;
								return;
						}
						Android.Util.Log.Info("YouTubePlaylistFragment", 
						"Items loaded " +response.items.Count);
						// Add Items to existing video items
						PlaylistVideoItems.AddRange (response.items);
						if (response.nextPageToken == null)
						{
							((MultimediaActivity)Activity).NextPageTokenPlaylistVideos = string.Empty;
						}
						else
						{
							((MultimediaActivity)Activity).NextPageTokenPlaylistVideos = response.nextPageToken;
						}
						UpdateList ();
						_isLoading = false;				
						}, ((MultimediaActivity)Activity).NextPageTokenPlaylistVideos);				
						break;
			}
		}

		/// <summary>
		/// When the fragment becomes visible, UpdateList runs before the base hint is set, either
		/// building rows or starting the first load.
		/// </summary>
		public override bool UserVisibleHint {
			get {
				return base.UserVisibleHint;
			}
			set {
				if (value == true) {
					UpdateList ();
				}
				base.UserVisibleHint = value;
			}
		}

		/// <summary>
		/// Example: 20 rows shown and 40 items after a second page, so the loop builds rows for
		/// items 20 to 39. The loading row is added only while ListData is empty, so repeated calls
		/// do not stack it.
		/// </summary>
		public virtual void UpdateList()
		{
			Android.Util.Log.Info (Tag, "UpdateList: " + VideoItems + " / " + PlaylistItems+ " --> " + ContentType);
			Android.Util.Log.Info (Tag, "UpdateList: ListData: " + (ListData == null));
			Android.Util.Log.Info (Tag, "UpdateList: AppConstants.TYPE_PLAYLIST: " + (ContentType == TYPE_PLAYLIST));
			Android.Util.Log.Info (Tag, "UpdateList: AppConstants.TYPE_PLAYLISTS_LIST: " + (ContentType == TYPE_PLAYLISTS_LIST));	
			// The back button is looked up in the activity's layout; it is visible only in
			// TYPE_PLAYLIST mode, and a missing button is tolerated.
			Button btnBack = Activity.FindViewById<Button> (Android.Resource.Id.Button3);
            switch(ContentType)
            {
            case TYPE_VIDEO:
				if (VideoItems != null) {
						Android.Util.Log.Info (Tag, "UpdateList: video_items.Count (): " + VideoItems.Count());
				}
						if ((VideoItems == null) || (VideoItems.Count() == 0)) {
							if (ListData.Count() == 0)
							{
								Activity.RunOnUiThread (() => {
									// Loading
									var item = new ItemValue(ItemValue.TYPE_LOADING);
									item.Add(ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.progress_loading));
									ListData.Add(item);
									mListAdapter.NotifyDataSetChanged();
								});
							}
							// This load does not pass through the scroll handler, so it neither
							// sets _isLoading nor shows the progress bar.
							LoadItems();
						}
					else {
						// The loading row must go before the loop reads ListData.Count, otherwise
						// the first item would be skipped.
						Activity.RunOnUiThread (() => {
						// Remove first item-load
						if ((ListData.Count > 0) && (ItemValue.TYPE_LOADING.Equals(ListData[0][ItemValue.KEY_TYPE]))) {
								ListData.RemoveAt (0);
						}
						for (int i = ListData.Count; i < VideoItems.Count (); i++) {
								YouTubeVideoItem item = VideoItems [i];
										var itemValue = new ItemValue ();
										itemValue.Add (ItemValue.KEY_MESSAGE, item.snippet.description);
										itemValue.Add (ItemValue.KEY_TEXT1, item.snippet.title);
										// The watch-page URL and the video id are both stored so
										// that OnListItemClick can hand them to the activity.
										itemValue.Add(ItemValue.KEY_URL, "https://www.youtube.com/watch?v=" +  item.snippet.resourceId.videoId);
										itemValue.Add(ItemValue.KEY_CONTENT_ID, item.snippet.resourceId.videoId);
										itemValue.Add (ItemValue.KEY_IMAGE_URL, item.snippet.thumbnails.high.url);
										ListData.Add (itemValue);
								}
						mListAdapter.NotifyDataSetChanged (); });
				}                
                
                if (btnBack != null) {
                        btnBack.Visibility = ViewStates.Gone;
                }
                break;
			case TYPE_PLAYLISTS_LIST:
						Android.Util.Log.Info (Tag, "UpdateList: playlist_items: " + (PlaylistItems == null));
						if (PlaylistItems != null) {
								Android.Util.Log.Info (Tag, "UpdateList: playlist_items.Count (): " + PlaylistItems.Count ());
						}
						if (btnBack != null) {
                        	btnBack.Visibility = ViewStates.Gone;
                		}
						if ((PlaylistItems == null) || (PlaylistItems.Count () == 0)) {
							if (ListData.Count() == 0)
							{
								Activity.RunOnUiThread (() => {
									// Loading
									var item = new ItemValue(ItemValue.TYPE_LOADING);
									item.Add(ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.progress_loading));
									ListData.Add(item);
									mListAdapter.NotifyDataSetChanged();
								});
							}
							LoadItems();
							return;
						} 
				Activity.RunOnUiThread (() => {
								// Remove first item-load
								if ((ListData.Count > 0) && (ItemValue.TYPE_LOADING.Equals (ListData [0] [ItemValue.KEY_TYPE]))) {
										ListData.RemoveAt (0);
								}
								for (int i = ListData.Count; i < PlaylistItems.Count (); i++) {
										YouTubePlaylistItem item = PlaylistItems [i];
										var itemValue = new ItemValue ();
										itemValue.Add (ItemValue.KEY_MESSAGE, item.snippet.description);
										itemValue.Add (ItemValue.KEY_TEXT1, item.snippet.title);
										// The adapter shows Text2 only when this key exists, so
										// only playlist rows display the video count with its
										// localized label.
										itemValue.Add (ItemValue.KEY_TEXT2, item.contentDetails.itemCount + " " + Activity.Resources.GetString (Resource.String.playlist_videos));
										// The playlist id stored here is what OnListItemClick
										// copies into PlValue.Id.
										itemValue.Add (ItemValue.KEY_CONTENT_ID, item.id);
										itemValue.Add (ItemValue.KEY_IMAGE_URL, item.snippet.thumbnails.high.url);
										ListData.Add (itemValue);
			}
									
				mListAdapter.NotifyDataSetChanged();
				});

						// Returns the list to the playlist row that was last opened, then clears
						// PlValue so this happens only once.
						if (PlValue != null)
						{
							mListView.SetSelection(PlValue.Position);
							PlValue = null;
						}
				break;
		case TYPE_PLAYLIST:
				if (btnBack != null) {
								btnBack.Visibility = ViewStates.Visible;
		        }
						if ((PlaylistVideoItems == null) || (PlaylistVideoItems.Count () == 0)) {
							Android.Util.Log.Info ("YouTubePlaylistFragment", 
							"items: PlaylistVideoItems: LOAD ");
						// Loading
						if (ListData.Count() == 0)
							{
								Activity.RunOnUiThread (() => {
									// Loading
									var item = new ItemValue(ItemValue.TYPE_LOADING);
									item.Add(ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.progress_loading));
									ListData.Add(item);
									mListAdapter.NotifyDataSetChanged();

								});
							}
							LoadItems();
							// Starts a newly opened playlist at the top.
							mListView.SetSelection(0);
							return;
						} 
				Android.Util.Log.Info ("YouTubePlaylistFragment", "items: UpdateList: " + PlaylistVideoItems.Count());
				Activity.RunOnUiThread (() => {
					// Remove first item-load
					if ((ListData.Count > 0) && (ItemValue.TYPE_LOADING.Equals(ListData[0][ItemValue.KEY_TYPE]))) {
							ListData.RemoveAt(0);
					}
									
					for (int i = ListData.Count; i < PlaylistVideoItems.Count(); i++) {
						YouTubeVideoItem item = PlaylistVideoItems[i];						
						var itemValue = new ItemValue();
						itemValue.Add(ItemValue.KEY_MESSAGE, item.snippet.description);
						itemValue.Add(ItemValue.KEY_TEXT1, item.snippet.title);
						itemValue.Add(ItemValue.KEY_URL, "https://www.youtube.com/watch?v=" + item.snippet.resourceId.videoId);
						itemValue.Add(ItemValue.KEY_CONTENT_ID, item.snippet.resourceId.videoId);
						// The null-conditional stores a null image URL for a video without
						// thumbnails, where the other two modes read thumbnails directly.
						itemValue.Add(ItemValue.KEY_IMAGE_URL, item.snippet.thumbnails?.high.url);
						ListData.Add(itemValue);
					}
					
				mListAdapter.NotifyDataSetChanged();
				});
						break;
						}
		}

		protected override void NotifyList()
		{
			// Adapter notifications must run on the UI thread, so this marshals the call.
			Activity.RunOnUiThread(() => {
				mListAdapter.NotifyDataSetChanged();
			});
		}

        protected override void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
			base.OnListItemClick(sender, e);
			// Rows are read from ListData by position, so the loading row, which has no content
			// id, ends in the KeyNotFoundException handler when tapped.
			var item = ListData[e.Position];
			try
			{
				switch(ContentType)
				{
					case TYPE_PLAYLIST:
					case TYPE_VIDEO:
	                    //open video in youtube app
						var videoId = item[ItemValue.KEY_CONTENT_ID];
						var url = item[ItemValue.KEY_URL];

						(Activity as MultimediaActivity).OpenYoutubeVideoActivity (videoId, url);
						break;
					case TYPE_PLAYLISTS_LIST:
						// Playlist mode reuses this fragment: the row's values go into PlValue,
						// the rows are cleared, and UpdateList renders PlaylistVideoItems, which
						// is not cleared here, loading only when it is empty.
						PlValue = new PlaylistValue();
						PlValue.Id = item[ItemValue.KEY_CONTENT_ID];
						PlValue.Title = item[ItemValue.KEY_TEXT1];
						PlValue.Description = item[ItemValue.KEY_MESSAGE];
						PlValue.Url = item [ItemValue.KEY_IMAGE_URL];
						PlValue.Position = e.Position;

						ContentType = TYPE_PLAYLIST;
						ClearListData();
						UpdateList();
						break;
				}
			}
			catch (KeyNotFoundException ex)
			{
				Android.Util.Log.Error("YouTubeListFragment", "OnListItemClick " + ex);
			}
        }

        protected virtual void RemoveMe()
        {
            // The transaction is committed asynchronously by the support fragment manager.
            Activity.SupportFragmentManager.BeginTransaction().Remove(this).Commit();
        }

		public class YoutubeAdapterVideos : CustomListAdapter
		{
			public YoutubeAdapterVideos(Android.App.Activity activity, ObservableCollection<JavaDictionary<string, string>> data) : base(activity, data)
			{
			}

			/// <summary>
			/// GetItemViewType returns the row's KEY_TYPE as an int, so ListView recycling requires
			/// the stored type values to fall within 0 to 2; a missing or non-numeric type falls
			/// back to the base class.
			/// </summary>
			public override int ViewTypeCount
			{
				get
				{
					return 3;
				}
			}

			public override int GetItemViewType(int position)
			{
				try
				{
					return int.Parse(ListData[position][ItemValue.KEY_TYPE]);
				}
				catch (Exception)
				{
					return base.GetItemViewType(position);
				}
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// A recycled convertView is reused as it is; GetItemViewType keeps row types
				// apart, so it already has the layout for this row's type.
				var item = (ItemValue)ListData[position];

				if (convertView == null && item.ContainsKey(ItemValue.KEY_TYPE))
				{
					if (ItemValue.TYPE_LOADING.Equals(item[ItemValue.KEY_TYPE])) {
						convertView = Inflater.Inflate(Resource.Layout.LoadingItem, null);
                    }
                    else if (ItemValue.TYPE_LOAD_ERROR.Equals(item[ItemValue.KEY_TYPE])) {
						convertView = Inflater.Inflate(Resource.Layout.ErrorItem, null);
                    }
                        else {
						convertView = Inflater.Inflate(Resource.Layout.SimpleListItemInfoImage, null);
                    }
				}
				
				// display message
				var message = convertView.FindViewById<TextView>(Android.Resource.Id.Message);

				// Each field is filled only when both the key and the view exist, which lets the
				// loading and error layouts lack views.
				if (item.ContainsKey(ItemValue.KEY_MESSAGE) && message != null)
				{
					message.SetText(item[ItemValue.KEY_MESSAGE], TextView.BufferType.Normal);
				}

				var text1 = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
				if (item.ContainsKey(ItemValue.KEY_TEXT1) && text1 != null)
				{
					text1.SetText(item[ItemValue.KEY_TEXT1], TextView.BufferType.Normal);
				}

				var text2 = convertView.FindViewById<TextView>(Android.Resource.Id.Text2);

				if (text2 != null)
				{
					// Text2 is hidden when the key is absent, because a recycled view could still
					// show the previous row's text.
					if (item.ContainsKey(ItemValue.KEY_TEXT2))
					{
						text2.Visibility = ViewStates.Visible;
						text2.SetText(item[ItemValue.KEY_TEXT2], TextView.BufferType.Normal);
					}
					else
					{
						text2.Visibility = ViewStates.Gone;
					}
				}

				var image = convertView.FindViewById<ImageView>(Resource.Id.image_item_image);

				if (item.ContainsKey(ItemValue.KEY_IMAGE_URL) && image != null)
				{
					// UrlImageViewHelper loads the image from the URL and shows the transparent
					// colour resource until it arrives.
					image.SetUrlDrawable(item[ItemValue.KEY_IMAGE_URL], Android.Resource.Color.Transparent);
				}

				return convertView;
			}
		}
	}

	/// <summary>
	/// String keys for entries of a month dictionary.
	/// </summary>
	public class MonthValue : Android.Runtime.JavaDictionary<string, string>
	{
		public static string KEY_TS = "ts";
		public static string KEY_ID = "id";
		public static string KEY_MONTH = "mm";
		public static string KEY_YEAR = "yyyy";
		public static string KEY_POSITION = "pos";
	}

	public class DateUtils
	{
        public static DateTime GetToday()
        {
            return DateTime.Today;
        }

        public static string GetDateByFormat(DateTime date, string format)
        {
            return date.ToString(format);
        }

        /// <summary>
        /// Takes local midnight of the date and converts it to UTC. Example: at UTC+1, local
        /// midnight on 2 Jan 1970 is 23:00 UTC on 1 Jan, which gives 82,800,000. An invalid month
        /// or day throws from the DateTime constructor.
        /// </summary>
        public static long GetMillisecondsSinceUnixEpoch(int year, int month, int day)
        {
            DateTime date = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
            return (long)(date.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }

        private static readonly DateTime UnixEpoch =
            new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Format strings for DateTime.ToString, as used by GetDateByFormat.
        /// </summary>
        public static string TIMESTAMP_yyyyMMddHHmmss = "yyyyMMddHHmmss";
        public static string TIMESTAMP_MONTH_US = "yyyyMMddHHmmss";
        public static string TIMESTAMP_MONTH_DE = "MM.yyyy";
        public static string TIMESTAMP_YEAR = "yyyy";
        public static string TIMESTAMP_MONTH = "MM";
    }

	/// <summary>
	/// Derives from Java.Lang.Object so it can be passed to Android APIs that expect a Java object;
	/// Photos starts empty rather than null.
	/// </summary>
	public class PhotoSet : Java.Lang.Object
	{
		public List<CaldaRel.Shared.Photo> Photos {get;set;}
		public string Title{ get; set; }
		public string Description{ get; set; }
		public string ImageUrl{ get; set; }

		public PhotoSet(string title, string description, string imageurl)
		{
			this.Title = title;
			this.Description  = description;
			this.ImageUrl = imageurl;
			this.Photos = new List<CaldaRel.Shared.Photo>();
		}
	}

    public class PhotoItemList : Java.Lang.Object{

        /// <summary>
        /// Because this is an ObservableCollection, each AddItem raises CollectionChanged for any
        /// subscriber.
        /// </summary>
        public ObservableCollection<ItemValue> Items = new ObservableCollection<ItemValue>();

        public PhotoItemList(){

        }

        public void AddItem(ItemValue item){
            Items.Add(item);
        }
    }

    public class DisplayHelper
	{
		public static Android.Graphics.Point GetDisplaySize(Android.App.Activity activity)
		{
			Android.Views.Display display = activity.WindowManager.DefaultDisplay;
			Android.Graphics.Point size = new Android.Graphics.Point();
			// GetSize fills the point with the display's width and height in pixels.
			display.GetSize(size);
			return size;
		}

		public static int GetPixelFromDips(Android.App.Activity activity, float pixels){
			float d = activity.Resources.DisplayMetrics.Density;
			// Scales by DisplayMetrics.Density and adds 0.5 so the int cast rounds to nearest.
			// Example: 10 at density 2.625 gives 26.25 + 0.5 = 26.75, which becomes 26.
			return (int)(pixels  * d + 0.5f);
		}



	}
}
