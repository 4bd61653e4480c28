/*
 * Shows images passed in through the launching intent as swipeable pages, starting at a chosen
 * index, and lets the user share the image on screen. OnCreate copies the DATA extra into the
 * images list and SCROLLPOS into InitPos. GetAdapter builds the ImagesAdapter over that same list.
 * On every resume, Update hands the list to the adapter on the UI thread and moves the pager back
 * to InitPos. Sharing renders the current page's ImageView to a JPEG file on external storage and
 * opens a send chooser, and screen start and stop are reported to the tracking library.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using BrideDex.Data;
using BrideDex.Fragments;

namespace BrideDex.Activities
{
    [Activity(Label = "ImageViewActivity", Icon = "@drawable/ic_actionbar", Theme = "@style/Theme.Messe_ffm_grey", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ImageViewActivity : SimplePagerActivity
    {
        /// <summary>
        /// Intent extra keys: callers put the image list under DATA, the first page index under
        /// SCROLLPOS and the action bar title under TITLE.
        /// </summary>
        public static string SCROLLPOS = "SCROLLPOS";
        public static string DATA = "DATA";
        public static string TITLE = "TITLE";
        ShareActionProvider mShareActionProvider;
        /// <summary>
        /// Filled once in OnCreate and handed both to the adapter in GetAdapter and to updateData
        /// in Update.
        /// </summary>
        private List<ImageValue> images = new List<ImageValue>();
        /// <summary>
        /// Only set in OnCreate, defaulting to 0 when SCROLLPOS is absent, so each resume returns
        /// the pager to this page rather than the last one viewed.
        /// </summary>
        private int InitPos;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            OverridePendingTransition(Resource.Animation.right_in, Resource.Animation.alpha_out);
            SetContentView(Resource.Layout.activity_image_view);

            if (Intent != null)
            {
                images.Clear();
                // Each parcelable is cast with as, so an entry that is not an ImageValue becomes a
                // null item in the list.
                for (int i = 0; i < Intent.GetParcelableArrayListExtra(DATA).Count; i++)
                {
                    images.Add(Intent.GetParcelableArrayListExtra(DATA)[i] as ImageValue);
                }
                InitPos = Intent.GetIntExtra(SCROLLPOS, 0);
                OnPageSelected(InitPos);
                if (null == images) { images = new List<ImageValue>(); }
                Log.Debug("ImageViewActivity", "extras-images:  " + images.Count);
                Log.Debug("ImageViewActivity", "extras-InitPos:  " + InitPos);
                SetActionBarTitle(Intent.GetStringExtra(TITLE));
            }

            // Runs whether or not an intent was present; with no intent the image list stays
            // empty.
            InitViews(Resource.String.actionbar_imageview);
        }

        protected override void OnResume()
        {
            base.OnResume();
            UpdateViews(false);
            Update();
        }

        protected override void OnStart()
        {
            base.OnStart();
            Com.Bravobex.Android.Tracking.Bravobex.ActivityStart(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Com.Bravobex.Android.Tracking.Bravobex.ActivityStop(this);
        }

        protected override Android.Support.V4.App.FragmentStatePagerAdapter GetAdapter()
        {
            return new ImagesAdapter(SupportFragmentManager, images);
        }

        protected override void UpdateViews(bool useTabNavigation)
        {
            base.UpdateViews(useTabNavigation);
        }

        protected void Update()
        {
            // Posted to the UI thread because it touches the adapter, the pager and the progress
            // bar.
            RunOnUiThread(() =>
            {
                ((ImagesAdapter)mPagerAdapter).updateData(images);
                // False jumps straight to the page without a scroll animation.
                mViewPager.SetCurrentItem(InitPos, false);
                if (null != mProgressBar) { mProgressBar.Visibility = ViewStates.Gone; }
            });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.share, menu);

            var shareItem = menu.FindItem(Resource.Id.menu_share);

            // The cast assumes the share menu item declares a ShareActionProvider as its action
            // provider.
            mShareActionProvider = (ShareActionProvider)shareItem.ActionProvider;

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch(item.ItemId)
            {
                // The Up button acts like Back, which finishes the activity.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
                case Resource.Id.menu_share:
                    {
                        Log.Debug("ImageViewActivity", "OnOptionsItemSelected: menu_share ");

                        // Takes the adapter's fragment for the pager's current index, so the
                        // shared image and the tracked title belong to the visible page.
                        ImageFragment frag = ((ImagesAdapter)mPagerAdapter).GetFragment(mViewPager.CurrentItem) as ImageFragment;

                        var title = frag.Arguments.GetString(ImageFragment.ARG_TITLE);

                        // The tracked screen name is the fixed prefix followed by the image title,
                        // and the title is also sent under the ck9 key.
                        var screenName = "app.de.caldarel.flickr.detail." + title;
                        var actionId = "ID_Button_BildVersenden";

                        var dict = new Dictionary<string, string>() { { "ck9", title } };

                        Com.Bravobex.Android.Tracking.Bravobex.TrackAction(screenName, actionId, dict);


                        Log.Debug("ImageViewActivity", "OnOptionsItemSelected: menu_share frag: " + frag);

                        if ((null != frag) && (null != frag.GetImageView()))
                        {
                            Log.Debug("ImageViewActivity", "OnOptionsItemSelected: menu_share frag.GetImageView: " + frag.GetImageView());

                            ImageView frag_image = frag.GetImageView();
                            frag_image.DrawingCacheEnabled = true;
                            // Unspecified measure specs let the view report its natural size. It
                            // is then laid out at the origin with that size so the drawing cache
                            // has real dimensions to render.
                            frag_image.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                            frag_image.Layout(0, 0, frag_image.MeasuredWidth, frag_image.MeasuredHeight);
                            frag_image.BuildDrawingCache(true);
                            // The cache is copied into a new bitmap before caching is switched
                            // off, so the bitmap stays usable afterwards.
                            Bitmap b = Bitmap.CreateBitmap(frag_image.DrawingCache);
                            frag_image.DrawingCacheEnabled = false;

                            Intent intent = new Intent(Intent.ActionSend);
                            intent.SetType("image/jpeg");
                            MemoryStream stream = new MemoryStream();
                            // Quality 100 is the highest JPEG setting; the bytes are buffered in
                            // memory and then written to the file.
                            b.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                            // A fixed name in the external storage root, so each share overwrites
                            // the previous image.jpg.
                            Java.IO.File sd = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "image.jpg");
                            try
                            {
                                sd.CreateNewFile();
                                Java.IO.FileOutputStream fo = new Java.IO.FileOutputStream(sd);
                                try { fo.Write(stream.ToArray()); } finally { fo.Close(); }
                            }
                            catch (Java.IO.IOException) { return true; }
                            Android.Net.Uri uri = Android.Net.Uri.FromFile(sd);
                            // The receiving app gets a file Uri to the written JPEG as the stream
                            // extra.
                            intent.PutExtra(Intent.ExtraStream, uri);
                            StartActivity(Intent.CreateChooser(intent, "Share image using"));
                        }
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // Finishes directly instead of calling the base back handling.
            Finish();
        }
    }
}
