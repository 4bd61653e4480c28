/*
 * Lists photosets fetched from Flickr in a list fragment. When the menu becomes visible, LoadData
 * starts a 20-second timeout timer and a background thread that requests the photosets. For each
 * photoset it builds a PhotoSet, asks for its photos, and appends it to the list kept on the
 * hosting MultimediaActivity; UpdateList then rebuilds the rows on the UI thread. The load
 * callback and the timer share isLoading, and whichever of them sees it still true resets it.
 * Clicking a photoset row opens it through the activity, and clicking the error row retries the
 * load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Activities;
using BrideDex.Adapter;
using BrideDex.Data;
using Android.Util;
using RestSharp;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using CaldaRel.Shared;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using BrideDex.Classes.Helper;
using UrlImageViewHelper;

namespace BrideDex.Fragments
{
	public class FlickrFragment : ListFragment
	{
		public static string Tag { get { return "FlickrFragment"; } }
		public static string ARG_TYPE = "arg_type";
		public static string ARG_PV = "arg_playlistvalue";

		/// <summary>
		/// True while a fetch runs, so repeat LoadData calls return early; the timeout only shows
		/// an error while this is still true.
		/// </summary>
		private bool isLoading = false;




		/// <summary>
		/// Chooses one of three layouts per row from the row's KEY_TYPE: loading, load error, or
		/// the item layout for any other type.
		/// </summary>
		public class FlickrAdapterPhotosets : CustomListAdapter
		{
			public FlickrAdapterPhotosets (Activity activity, ObservableCollection<JavaDictionary<string, string>> data) : base (activity, data)
			{
			}

			/// <summary>
			/// Android requires GetItemViewType to return values from 0 to ViewTypeCount - 1, so
			/// the numeric row types must fit in 0 to 2.
			/// </summary>
			public override int ViewTypeCount { get { return 3; } }

			public override int GetItemViewType(int position)
			{
				try
				{
					// KEY_TYPE holds the type as text; a missing key or a non-numeric value throws
					// and falls back to the base adapter's type.
					return  int.Parse(ListData [position] [ItemValue.KEY_TYPE]);
				}
				catch (Exception)
				{
					return base.GetItemViewType (position);
				}
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				ItemValue item = (ItemValue)ListData[position];

				// Inflates only when nothing is recycled; a recycled view is reused as is, and
				// GetItemViewType keeps it matched to the row's layout. Rows need KEY_TYPE here,
				// or convertView stays null.
				if (convertView == null && item.ContainsKey (ItemValue.KEY_TYPE))
				{
					if (ItemValue.TYPE_LOADING.Equals(item [ItemValue.KEY_TYPE]))
					{
						convertView = Inflater.Inflate (Resource.Layout.LoadingHeaderLayout, null);
					}
					else if (ItemValue.TYPE_LOAD_ERROR.Equals (item [ItemValue.KEY_TYPE]))
					{
						convertView = Inflater.Inflate (Resource.Layout.LoadErrorMessage, null);
					}
					else
					{
						convertView = Inflater.Inflate (Resource.Layout.VideoItemLayout, null);
					}
				}
				var messageView = convertView.FindViewById<TextView>(Android.Resource.Id.Message);
				// Each field is set only when the row has the key and the layout has the view, so
				// a layout without a given view skips it.
				if (item.ContainsKey(ItemValue.KEY_MESSAGE) && messageView != null)
				{
					messageView.SetText (item [ItemValue.KEY_MESSAGE], TextView.BufferType.Normal);
				}

				var text1View = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
				if (item.ContainsKey(ItemValue.KEY_TEXT1) && text1View != null)
				{
					text1View.SetText (item [ItemValue.KEY_TEXT1], TextView.BufferType.Normal);
				}


				var text2View = convertView.FindViewById<TextView> (Android.Resource.Id.Text2);
				if (item.ContainsKey (ItemValue.KEY_TEXT2) && text2View != null) {
					text2View.SetText (item [ItemValue.KEY_TEXT2], TextView.BufferType.Normal);
				}

				var im = convertView.FindViewById<ImageView>(Resource.Id.imageView1);
				if (item.ContainsKey(ItemValue.KEY_IMAGE_URL) && im != null)
				{
					im.SetUrlDrawable (item [ItemValue.KEY_IMAGE_URL], Android.Resource.Color.Transparent);
				}

				return convertView;
			}
		}

		/// <summary>
		/// Reads and writes the list held by the hosting activity, which must be a
		/// MultimediaActivity or the cast throws.
		/// </summary>
		private List<PhotoSet> PhotoSets {
			get { return ((MultimediaActivity)Activity).PhotoSets ; }
			set{ ((MultimediaActivity)Activity).PhotoSets = value; }
		}

		protected override CustomListAdapter InitAdapter ()
		{

			mListAdapter = new FlickrAdapterPhotosets (Activity, ListData);

			return mListAdapter;
		}


		/// <summary>
		/// Becoming visible forces a fresh fetch. isLoading is reset first so LoadData cannot skip
		/// it. UpdateList(false) then finds the new empty PhotoSets and shows the loading row if
		/// the list is empty.
		/// </summary>
		public override void SetMenuVisibility(bool menuVisible) {
			base.SetMenuVisibility(menuVisible);
			if(menuVisible) {
				isLoading = false;
				LoadData();
				UpdateList (false);
			}
		}


		protected override void ParseBundle (Bundle savedInstanceState)
		{
			base.ParseBundle (savedInstanceState);
		}


		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.FlickrFragment, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
		}


		public override void Refresh ()
		{
		Log.Info(Tag, "Refresh LoadData isLoading: "+isLoading);
		}


		private void LoadData()
		{
			Log.Info(Tag, "LoadData isLoading: "+isLoading);

			if (isLoading)
				return;

			isLoading = true;

			// The 20000 ms timer raises Elapsed on a thread-pool thread; OnTimerElapsed stops it
			// after the first firing.
			Timer loadTimer = new Timer(20000);
			loadTimer.Elapsed += OnTimerElapsed;
			loadTimer.Start();

			// Replaced before the thread starts, so an UpdateList call right after LoadData sees
			// an empty list.
			PhotoSets = new List<PhotoSet>();

			Log.Info(Tag, "LoadData start Load thread: => ");
			new Thread (() => {

				FlickrAdapter.GetPhotosetsAsync((response) => {
					// The fragment may be detached before the response arrives; with no Activity
					// nothing can be drawn, so only the flag is cleared.
					if (Activity == null) {
						isLoading = false;
						return;
					}

					var r = response.Data;
					// No data or no photosets counts as a failed load and shows the error row.
					if (r == null || r.photosets == null) {
						isLoading = false;
						UpdateList(true);
						return;
					}

					Log.Info(Tag, "LoadData GetPhotosetsAsync: "+ r.photosets.photoset.Count);

					foreach(Photoset p in r.photosets.photoset) {
						
						var pSet = new PhotoSet(p.title, p.description.content, p.titleImageUrl);

						// Photos are requested per set, and the callback fills pSet in place.
						// Photo counts shown by UpdateList reflect only the responses received by
						// the time it runs.
						FlickrAdapter.GetPhotos(p.id, (obj) => {
							var o = obj.Data;
							if (o == null || o.photoset == null)
								return;
							// The title from the photos response replaces the one from the
							// photoset list.
							pSet.Title = o.photoset.title;
							foreach(Photo ph in o.photoset.photo) {
								pSet.Photos.Add(ph);
							}
						});

						PhotoSets.Add(pSet);
					}

					isLoading = false;

					UpdateList(false);

				});

			}).Start ();
			
		}


		protected void OnTimerElapsed(object o, ElapsedEventArgs e)
		{
			// Stop the timer so it will only happen once
			((Timer)o).Stop();

			Log.Info(Tag, "OnTimerElapsed: "+isLoading);
			// Check whether any data has been loaded yet, if not then mark as failed load, just like the timeout happened on the load thread
			if (isLoading)
			{
				isLoading = false;
				UpdateList(true);
			}
		}

		/// <summary>
		/// Has three outcomes. An error replaces the list with one error row. An empty PhotoSets
		/// adds a loading row only when the list is empty, so repeated calls don't stack loading
		/// rows. Otherwise the list is rebuilt with one row per photoset. ClearListData runs on the
		/// calling thread, and the rows are added inside RunOnUiThread.
		/// </summary>
		public virtual void UpdateList (bool error){

			var button = Activity.FindViewById<Button> (Android.Resource.Id.Button3);

			Log.Info (Tag, "UpdateList: "+error);

			if (error) {
				
				ClearListData();
				
				Activity.RunOnUiThread(() => {

					var itemValue = new ItemValue(ItemValue.TYPE_LOAD_ERROR);
					itemValue.Add(ItemValue.KEY_MESSAGE, Resources.GetString(Resource.String.app_listloaderror));
					
					ListData.Add(itemValue);
					
					mListAdapter.NotifyDataSetChanged();
				});
				
				return;
			}
			
			if (PhotoSets == null || PhotoSets.Count() == 0) {
				
				if (ListData.Count () == 0) {

					Activity.RunOnUiThread (() => {
						var itemValue = new ItemValue (ItemValue.TYPE_LOADING);

						itemValue.Add (ItemValue.KEY_MESSAGE, Resources.GetString (Resource.String.app_listloading));

						ListData.Add (itemValue);

						mListAdapter.NotifyDataSetChanged ();
					});

				}
				
				return;
			}
			
			ClearListData();
			
			Activity.RunOnUiThread(() => {

				for(int i = 0; i < PhotoSets.Count(); i++)
				{
					var set = PhotoSets[i];

					var itemValue = new ItemValue ();
					itemValue.Add (ItemValue.KEY_TEXT1, set.Title);
					// For a set with 12 photos this reads the category_items string, a space, then
					// "12".
					itemValue.Add (ItemValue.KEY_TEXT2, Activity.Resources.GetString(Resource.String.category_items) + " "+ set.Photos.Count);
					itemValue.Add (ItemValue.KEY_MESSAGE, set.Description);

					itemValue.Add (ItemValue.KEY_IMAGE_URL, set.ImageUrl);

					// Stores the set's index in PhotoSets. The list is rebuilt from index 0, so a
					// row's list position equals this index.
					itemValue.Add (ItemValue.KEY_CONTENT_ID, i.ToString());
					
					ListData.Add (itemValue);
				}
				
				mListAdapter.NotifyDataSetChanged();
			});
			
		}


		/// <summary>
		/// Adapter notifications must run on the UI thread, and callers may be on background
		/// threads.
		/// </summary>
		protected override void NotifyList ()
		{
			Activity.RunOnUiThread (() => {
				mListAdapter.NotifyDataSetChanged();
			});
		}


		protected override void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			base.OnListItemClick (sender, e);

			var item = ListData [e.Position];


			// A default row opens the photoset whose PhotoSets index equals its position. The
			// error row retries as SetMenuVisibility does, after clearing the list so the loading
			// row appears.
			if (item[ItemValue.KEY_TYPE].Equals(ItemValue.TYPE_DEFAULT)) {

				Log.Info(Tag, "item click "+item [ItemValue.KEY_TEXT1]);
				
				((MultimediaActivity)Activity).ShowFlickrGroup (e.Position);

			} else if (item[ItemValue.KEY_TYPE].Equals(ItemValue.TYPE_LOAD_ERROR)) {

				ClearListData();
				isLoading = false;
				LoadData();
				UpdateList(false);
				// try again
			}
		}

	
	}
}
