/*
 * Hosts a two-tab pager with a YouTube list fragment and a Flickr fragment, plus the lists and
 * page tokens those fragments keep on the activity so the data survives page changes. Tab order,
 * adapter order and the request codes for the grid and video player screens all use the same
 * indexes: 0 for YouTube, 1 for Flickr. When such a screen returns, OnActivityResult stores the
 * request code as the tab to restore, and OnResume, which runs after it, jumps the pager there
 * once. Tab clicks move the pager and refresh the fragment whose id matches the tab. The adapter
 * sends a tracking hit for each page as it is selected.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using CaldaRel.Shared;
using BrideDex.Classes.Helper;
using BrideDex.Data;
using BrideDex.Fragments;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using Android.Util;

using Exception = System.Exception;

using Com.Bravobex.Android.Tracking;

namespace BrideDex.Activities
{
	[Activity (Label = "MultimediaActivity", Theme="@style/Theme.Talvolio_grey", Icon = "@drawable/ic_actionbar", ConfigurationChanges=Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]			
	public class MultimediaActivity: SimplePagerActivity, IImageActivityListener
	{
		/// <summary>
		/// Fragment ids passed to fragments as BaseFragment.ARG_ID; RefreshTabContent compares
		/// against them.
		/// </summary>
		public const string FRAGMENT_YOUTUBE = "youtube";
		public const string FRAGMENT_FLICKR = "flickr";

		/// <summary>
		/// Indexes of the tabs and adapter pages; also used as request codes so a returning screen
		/// can reselect its tab.
		/// </summary>
		public const int FRAGMENT_ID_YOUTUBE = 0;
		public const int FRAGMENT_ID_FLICKR = 1;

		/// <summary>
		/// Set from the result's SCROLLPOS extra, or 0 if the extra is absent.
		/// </summary>
		public int InitScrollPos = 0;

		/// <summary>
		/// Hides any inherited Tag with this class's log tag.
		/// </summary>
		public new static string Tag{
			get { return "MultimediaActivity";}
		}

		// Values of Flickr (keep values at anymoment to prevent updating)
		private int flickrImagePos;
		public int FlickrImagePos{
			get {return flickrImagePos;}
			set{ flickrImagePos = value;}
		}

		// Values of YouTube (keep values at anymoment to prevent updating)
		private List<YouTubeVideoItem> videoItems;
		public List<YouTubeVideoItem> VideoItems {
			get {return videoItems;}
			set{videoItems = value;}
		}
		private List<YouTubePlaylistItem> playlistItems;
		public List<YouTubePlaylistItem> PlaylistItems {
			get {return playlistItems;}
			set{playlistItems = value;}
		}
		private List<YouTubeVideoItem> playlistVideoItems;
		public List<YouTubeVideoItem> PlaylistVideoItems {
			get {return playlistVideoItems;}
			set{playlistVideoItems = value;}
		}

		public string NextPageTokenUploads{ get; set; }
		public string NextPageTokenPlaylists{ get; set; }
		public string NextPageTokenPlaylistVideos{ get; set; }

		private List<PhotoSet> photoSets;

		public List<PhotoSet> PhotoSets {
			get {return photoSets;}
			set {photoSets = value;}
		}

		List<string> tabTexts = new List<string>();
		/// <summary>
		/// -1 means no tab is waiting to be restored on resume.
		/// </summary>
		private int InitTabIndex = -1;

		#region "IImageActivityListener"

		public void SetImagePosition(int position)
		{
			FlickrImagePos = position;
		}

		public int GetImagePosition()
		{
			return FlickrImagePos;
		}

		#endregion

		#region "onCreate"

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate (bundle);

			// Activity Tracking
			Bravobex.TrackPage ("app.de.caldarel.multimedia.youtube.uploads", BravobexHelper.CreateContentGroups("multimedia", FRAGMENT_YOUTUBE, "uploads", "not-categorized"));
			Log.Debug ("MediaActivity", "OnCreate bundle : " + bundle);

			OverridePendingTransition (Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);

			SetContentView(Resource.Layout.MultimediaActivity);
			InitViews(Resource.String.multimedia_actionbar_navigation);

			// The shared lists start empty here, before UpdateViews in OnResume attaches the
			// adapter and creates fragments.
			PhotoSets = new List<PhotoSet>();
			VideoItems = new List<YouTubeVideoItem>();
			PlaylistItems = new List<YouTubePlaylistItem>();
			PlaylistVideoItems = new List<YouTubeVideoItem>();

			SetActionBarTitle (Resource.String.multimedia_actionbar_navigation);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Runs on every resume and creates a fresh adapter each time; tabs are added only once
			// because of the TabCount check.
			UpdateViews (true);

			Log.Debug ("MediaActivity", "OnResume InitIndex :     " + InitTabIndex);
			Log.Debug ("MediaActivity", "OnResume InitScrollPos : " + InitScrollPos);
			if (InitTabIndex != -1 && mViewPager != null) {
				mViewPager.SetCurrentItem (InitTabIndex, false);
				// Cleared so later resumes do not jump back to the same tab again.
				InitTabIndex = -1;
			}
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
			return new MultimediaAdapter(SupportFragmentManager);
		}

		protected override void UpdateViews(bool useTabNavigation)
		{
			base.UpdateViews(useTabNavigation);
			// Tabs are added in the same order as the adapter's pages, so tab index i shows page
			// i.
			if (ActionBar.TabCount == 0) {
				// Create headline tabs
				tabTexts = new List<string>();
				tabTexts.Add(GetString(Resource.String.multimedia_youtube_uploads_header));
				tabTexts.Add(GetString(Resource.String.multimedia_flickr_header));

				for (int i = 0; i < tabTexts.Count; i++)
				{
					ActionBar.Tab tab = ActionBar.NewTab()
						.SetText(tabTexts[i])
						.SetTabListener(this);
					ActionBar.AddTab(tab);
				}
			}
			mProgressBar.Visibility = ViewStates.Gone;
		}

		#endregion

		#region "ActionBar listener"
		public override void OnTabClick(ActionBar.Tab tab)
		{
			Log.Debug ("MediaActivity", "OnTabClick : " + tab.Text);
			// A tab whose text is not in tabTexts gives -1. The pager then stays put, and
			// RefreshTabContent(-1) matches no fragment.
			if (mViewPager != null && tabTexts.IndexOf (tab.Text) != -1) {
				mViewPager.SetCurrentItem (tabTexts.IndexOf (tab.Text), true);
			}
			// Also reached when a swipe makes the base class select a tab, so swiping refreshes
			// the newly shown fragment too.
			RefreshTabContent (tabTexts.IndexOf (tab.Text));
		}

		public override void OnTabReselected(ActionBar.Tab tab)
		{
			Log.Debug ("MediaActivity", "OnTabReselected " + tab.Text);
			RefreshTabContent (tabTexts.IndexOf (tab.Text));
		}

		private void RefreshTabContent(int tabIndex){
			Log.Debug ("MediaActivity", "RefreshTabContent " + tabIndex);
			if (SupportFragmentManager != null && SupportFragmentManager.Fragments != null) {
				for (int i = 0; i < SupportFragmentManager.Fragments.Count; i++) {
					BaseFragment fragment = (BaseFragment)SupportFragmentManager.Fragments [i];

					if (fragment != null && fragment.GetFragmentId () != null) {
						Log.Debug ("MediaActivity", "RefreshTabContent FRAGMENT_ID_FLICKR fragment: ID/TAG  " + SupportFragmentManager.Fragments [i].Id + ", " + fragment.GetFragmentId ());
						try {
							// A fragment is refreshed only when its id and the tab index name the
							// same source; any exception from the refresh is ignored.
							if (fragment.GetFragmentId ().Equals (MultimediaActivity.FRAGMENT_FLICKR) && tabIndex == MultimediaActivity.FRAGMENT_ID_FLICKR ||
							    fragment.GetFragmentId ().Equals (MultimediaActivity.FRAGMENT_YOUTUBE) && tabIndex == MultimediaActivity.FRAGMENT_ID_YOUTUBE) {
								fragment.Refresh ();
							}
						} catch (Exception) {
						}
					}
				}
			}
		}

		#endregion

		//Flickr Specific
		public void ShowFlickrGroup(int position)
		{
			Log.Info (Tag, "ShowFlickrGroup: " + position);

			IList<IParcelable> imageValuesList = new List<IParcelable>();
			for(int i = 0; i < PhotoSets[position].Photos.Count; i++){
				Photo photo = PhotoSets [position].Photos [i];

				ImageValue value = new ImageValue ();
				value.Title = photo.title;
				value.Url = "http://farm" + photo.farm + ".static.flickr.com/" + photo.server + "/" + photo.id + "_" + photo.secret + ".jpg";
				value.ThumbUrl = "http://farm" + photo.farm + ".static.flickr.com/" + photo.server + "/" + photo.id + "_" + photo.secret + "_m.jpg";
				value.Position = i;

				imageValuesList.Add (value);
			}

			Intent intent = new Intent(this, typeof(GridActivity));
			intent.PutParcelableArrayListExtra (GridActivity.DATA, imageValuesList);
			intent.PutExtra (GridActivity.TITLE, PhotoSets[position].Title);

			// Request code 1 makes OnActivityResult restore the Flickr tab on return.
			StartActivityForResult (intent, FRAGMENT_ID_FLICKR);
		}

		//YouTubePlayer
		public void OpenYoutubeVideoActivity(string videoId, string videoUrl)
		{
			Log.Info ("MediaActivity", "video id / url: " + videoId + " / " + videoUrl);
			Intent intent = new Intent (this, typeof(VideoPlayerActivity));
			intent.PutExtra (VideoPlayerActivity.EXTRA_URL, videoUrl);
			intent.PutExtra (VideoPlayerActivity.EXTRA_VID, videoId);
			// Request code 0 restores the YouTube tab on return.
			StartActivityForResult (intent, FRAGMENT_ID_YOUTUBE);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);

			Log.Info ("MediaActivity", "requestCode: " + requestCode + " resultCode: " + resultCode);
			Log.Info ("MediaActivity", "mViewPager: " + mViewPager);


			if (mViewPager != null) {
				// The request code is taken directly as the tab index for OnResume to select.
				InitTabIndex = requestCode;
			}

			if (data != null) {
				InitScrollPos = data.GetIntExtra(ImageViewActivity.SCROLLPOS, 0);
			}

		}


		/// <summary>
		/// Pager adapter whose pages follow the order array; position 0 is YouTube and position 1
		/// is Flickr.
		/// </summary>
		public class MultimediaAdapter : FragmentStatePagerAdapter, IBravobexAdapter
		{
			#region "variables"
			// Fragment order
			string[] order = new string[] {
				FRAGMENT_YOUTUBE,
				FRAGMENT_FLICKR
			};
			#endregion

			#region Adapter helper

			public MultimediaAdapter (FragmentManager fm) : base (fm) { }

			/// <summary>
			/// Creates a new fragment on every call and gives it its id and position as arguments.
			/// With the two entries in order, the Default branch is not reached.
			/// </summary>
			public override Fragment GetItem(int position)
			{
				Fragment fragment = null;
				Bundle args = new Bundle();

				switch (order [position]) {
				case FRAGMENT_YOUTUBE:
					fragment = new YouTubeListFragment ();
					break;
				case FRAGMENT_FLICKR:
					fragment = new FlickrFragment ();
					break;
				default:
					fragment = new Default ();
					break;
				}

				args.PutString(BaseFragment.ARG_ID, order [position]);
				args.PutInt(BaseFragment.ARG_POS, position);

				fragment.Arguments = args;
				return fragment;
			}

			public override int GetItemPosition (Java.Lang.Object @object)
			{
				// Returning PositionNone makes the pager drop and recreate every page whenever the
				// data set is reported as changed.
				return PositionNone;
			}

			public override int Count {
				get { return order.Length; }
			}
			#endregion

			#region IBravobexAdapter implementation

			/// <summary>
			/// Called from the base OnPageSelected; the YouTube page name is the same one OnCreate
			/// tracks at start-up.
			/// </summary>
			public void TrackFragment (int position)
			{
				string type = order [position];

				switch (type) {
				case FRAGMENT_YOUTUBE:
					Bravobex.TrackPage ("app.de.caldarel.multimedia.youtube.uploads", BravobexHelper.CreateContentGroups("multimedia", FRAGMENT_YOUTUBE, "uploads", "not-categorized"));
					break;

				case FRAGMENT_FLICKR:
					Bravobex.TrackPage ("app.de.caldarel.multimedia.flickr.übersicht", BravobexHelper.CreateContentGroups("multimedia", FRAGMENT_FLICKR, "übersicht", "not-categorized"));
					break;

				default:
					return;
				}
			}

			#endregion
		}
	}
}
