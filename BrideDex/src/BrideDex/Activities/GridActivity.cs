/*
 * Shows a grid of thumbnails for a list of images passed in the starting Intent, and opens a full
 * image view when one is tapped. OnCreate copies the DATA extra into images. It then builds one
 * ItemValue per image, holding its thumbnail URL and a "false" selectable flag, and hands that
 * collection to ImageAdapter. Each cell loads its URL, and PictureLoadedCallback sets that item's
 * flag to "true" once the picture arrives; ImageAdapter.IsEnabled reads this flag. A tap passes
 * the whole images list and the tapped position to ImageViewActivity, and leaving through back or
 * the home button reports Result.Ok to the caller.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using UrlImageViewHelper;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using BrideDex.Classes.Helper;
using BrideDex.Data;
using System.Collections.ObjectModel;
using BrideDex.Classes;
using BrideDex.Fragments;
using BrideDex.Views;
using Com.Bravobex.Android.Tracking;

namespace BrideDex.Activities
{
    public class FilterTracker{
        public string FirstFilter{ get; set;}
        public string SecondFilter{ get; set;}
    }
    /// <summary>
    /// Orientation and screen-size changes are declared as handled, so rotating the device does not
    /// recreate the activity, and OnCreate with its loading and tracking runs once per launch.
    /// </summary>
    [Android.App.Activity (Label = "Flickr", Theme = "@style/Theme.Talvolio_grey", Icon = "@drawable/ic_actionbar", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	
	public class GridActivity : Activity
	{
		/// <summary>
		/// Log tag, also used by the nested ImageAdapter.
		/// </summary>
		public static string Tag{
			get{return "GridActivity";}
		}
        /// <summary>
        /// Extra keys a caller fills: DATA holds the parcelable image list and TITLE the action bar
        /// text.
        /// </summary>
        public static string DATA = "DATA";
        public static string TITLE = "TITLE";

        List<IParcelable> images = new List<IParcelable>();
        /// <summary>
        /// Hook for subclasses. OnCreate calls it first with the saved state and then with the
        /// Intent extras, so values read from the extras win. Either bundle may be null.
        /// </summary>
        protected virtual void ParseBundle(Bundle bundle)
        {
        }
        private GridView gridView;
        private String title;
        private ImageAdapter adapter;
		ObservableCollection<ItemValue> items = new ObservableCollection<ItemValue>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ParseBundle(bundle);
            ParseBundle(this.Intent.Extras);

            OverridePendingTransition(Resource.Animation.pull_in_left, Resource.Animation.push_out_right);
            SetProgressVisibility(true);

            images.Clear();
            // Each element is cast to ImageValue, and the item-building loop below reads ThumbUrl
            // from every entry, so the list is expected to hold only ImageValue objects.
            for (int i = 0; i < Intent.GetParcelableArrayListExtra(DATA).Count; i++)
            {
                images.Add(Intent.GetParcelableArrayListExtra(DATA)[i] as ImageValue);
            }

            SetContentView(Resource.Layout.grid);

            title = Intent.GetStringExtra(TITLE);
            // The custom title view replaces the default action bar title; see SetActionBarTitle.
            SetActionBarTitle(title);
            this.ActionBar.SetDisplayHomeAsUpEnabled(true);

            // The page name ends with the title, so each gallery shown here is tracked as its own
            // page.
            Bravobex.TrackPage("app.de.caldarel.multimedia.flickr.übersicht." + title, BravobexHelper.CreateContentGroups("multimedia", "flickr", "übersicht", title));

            gridView = FindViewById<GridView>(Resource.Id.gridview);
            // e.Position indexes images directly, because items is built from images in the same
            // order.
            gridView.ItemClick += (sender, e) =>
            {
                Android.Util.Log.Info(Tag, "ItemClick: " + e.Position);
                OpenImageViewActivity(images, e.Position);
            };

			items.Clear ();
			for(int i=0; i<images.Count;i++){
				ItemValue itemValue = new ItemValue();
				itemValue [ItemValue.KEY_IMAGE_URL]=(images[i] as ImageValue).ThumbUrl;
				// Every cell starts disabled, so a tap does nothing until its thumbnail has
				// loaded; PictureLoadedCallback flips this to "true".
				itemValue [ItemValue.KEY_IS_SELECTABLE] = "false";
				items.Add (itemValue);
			}

            // The adapter keeps a reference to this same collection, so flags changed by the load
            // callbacks are the ones IsEnabled reads.
            adapter = new ImageAdapter(this, items);
            gridView.Adapter = adapter;

            SetProgressVisibility(false);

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
        /// <summary>
        /// The action bar home button behaves like back, so both paths end in OnBackPressed and its
        /// result.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
		
        /// <summary>
        /// Starts ImageViewActivity with request code 0 and the full list, so the viewer can page
        /// through all images starting at the tapped position.
        /// </summary>
        public void OpenImageViewActivity(List<IParcelable> images, int position)
        {
            var intent = new Intent(this, typeof(ImageViewActivity));
            intent.PutParcelableArrayListExtra(ImageViewActivity.DATA, images);
            intent.PutExtra(ImageViewActivity.SCROLLPOS, position);
            intent.PutExtra(ImageViewActivity.TITLE, title);
            StartActivityForResult(intent, 0);
        }
			
        public override void OnBackPressed()
        {
            // An empty Intent is attached, so the caller gets Result.Ok with no extras.
            Intent i = new Intent();
            SetResult(Result.Ok, i);
            Finish();
        }
        /// <summary>
        /// Inflates custom_actionbar and writes the text into its actionbar_title view. The default
        /// title is switched off, so if the layout lacks that view the bar shows no title at all.
        /// </summary>
        protected void SetActionBarTitle(String actionbarTitle)
        {
            ActionBar.SetDisplayShowCustomEnabled(true);
            ActionBar.SetDisplayShowTitleEnabled(false);
            View view = LayoutInflater.Inflate(Resource.Layout.custom_actionbar, null);//bar_layout
            TextView textview_title = view.FindViewById<TextView>(Resource.Id.actionbar_title);
            Android.Util.Log.Info(Tag, "SetActionBarTitle: " + textview_title);
            if (textview_title != null)
                textview_title.Text = actionbarTitle;
            Android.App.ActionBar.LayoutParams layout = new Android.App.ActionBar.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                                                                                      ViewGroup.LayoutParams.WrapContent);
            ActionBar.SetCustomView(view, layout);

        }
        /// <summary>
        /// Toggles lv_activity_progress between Visible and Gone, and does nothing when the current
        /// layout has no view with that id.
        /// </summary>
        public virtual void SetProgressVisibility(bool value)
        {
            View progress = FindViewById<View>(Resource.Id.lv_activity_progress);
            if (progress != null)
            {
                if (value)
                    progress.Visibility = ViewStates.Visible;
                else
                    progress.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Grid adapter over the shared ItemValue collection. Cells are identified only by
        /// position, so GetItem and GetItemId return fixed values.
        /// </summary>
        public class ImageAdapter : BaseAdapter
        {
            Context context;
            ObservableCollection<ItemValue> Data = new ObservableCollection<ItemValue>();
			public ImageAdapter(Context c, ObservableCollection<ItemValue> data)
            {
                context = c;
                this.Data = data;
				Android.Util.Log.Info(Tag," this.Data "+Data.Count);
            }
            public override bool IsEnabled(int position)
            {
				// The stored flag reads "false" until the thumbnail has loaded and "true" after.
				// Android does not deliver item clicks for positions reported as disabled.
				return bool.Parse(Data [position] [ItemValue.KEY_IS_SELECTABLE]);
            }
            public override int Count
            {
                get { return Data.Count; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }


            public override long GetItemId(int position)
            {
                return 0;
            }

            // create a new ImageView for each item referenced by the Adapter
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                BrideDex.Views.SquareImageView imageView;
                if (convertView == null)
                {
                    // if it's not recycled, initialize some attributes
                    imageView = new BrideDex.Views.SquareImageView(context);
                    // Only new cells get layout, scaling and background here. A recycled cell
                    // keeps these and only gets the new position's URL below, which replaces its
                    // previous image.
                    imageView.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.MatchParent,
                                                                             AbsListView.LayoutParams.MatchParent);
                    imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                    imageView.SetBackgroundColor(context.Resources.GetColor(Resource.Color.bg_subbar_color));
                }
                else
                {
                    imageView = (BrideDex.Views.SquareImageView)convertView;
                }
                
                if (position < Data.Count)
                {
                    // A failure while starting the load is swallowed and the cell is still
                    // returned, so the grid keeps its layout.
                    try
                    {
                        imageView.Enabled = false;
                        // holder_image shows until the download finishes. The callback receives
                        // this position's ItemValue so that it marks the right item.
                        imageView.SetUrlDrawable(Data [position] [ItemValue.KEY_IMAGE_URL], context.Resources.GetDrawable(Resource.Drawable.holder_image)
                        , new PictureLoadedCallback(Data[position]));
                        
                    }
                    catch (Exception)
                    {
                    }
                }

                return imageView;
            }

        }
	}

    /// <summary>
    /// Receives the load-finished notice for one cell and marks that cell's ItemValue selectable,
    /// which lets ImageAdapter.IsEnabled allow clicks on it.
    /// </summary>
    internal class PictureLoadedCallback : IUrlImageViewCallback
    {
        public ItemValue ItemValue;

        public PictureLoadedCallback(ItemValue itemValue)
        {
            this.ItemValue = itemValue;
        }

        public void OnLoaded(ImageView imageView, Drawable loadedDrawable, String url, bool loadedFromCache)
        {
			ItemValue [ItemValue.KEY_IS_SELECTABLE] = "true";
        }
    }
}
