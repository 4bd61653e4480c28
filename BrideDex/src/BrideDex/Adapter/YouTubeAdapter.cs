/*
 * Expandable-list adapter for video entries, built on ExpandableAdapter's group dictionary and its
 * ordered group titles. Group headers show the group title. Each child row shows a message,
 * headline, subline and thumbnail from the row's ItemValue keys, with separate layouts for loading
 * and load-error rows. The play icon is hidden when a row is bound and shown again by OnLoaded,
 * the image-loader callback this class implements, once the thumbnail arrives.
 */
using System;
using System.Collections.Generic;
using AU = Android.Util;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Text;
using Android.Graphics.Drawables;
using BrideDex.Data;
using System.Collections.ObjectModel;
using BrideDex.Constants;
using BrideDex.Views;
using UrlImageViewHelper;

namespace BrideDex.Adapter{
    public class YouTubeAdapter : ExpandableAdapter, UrlImageViewHelper.IUrlImageViewCallback
    {
        public YouTubeAdapter(Activity activity, Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> dictGroups)
            :base(activity, dictGroups)
        {
        }



        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {

            // lstGroupID gives the group title at a position, and that title keys the child
            // collection in dictGroups.
            var item = dictGroups[lstGroupID[groupPosition]][childPosition];


            // The layout is chosen by KEY_TYPE only when a new view is inflated; a recycled
            // convertView is filled as it stands.
            if (convertView == null)
            {
                if (item.ContainsKey(ItemValue.KEY_TYPE) && ItemValue.TYPE_LOADING.Equals(item[ItemValue.KEY_TYPE]))
                    convertView = inflater.Inflate(Resource.Layout.view_video_item_loading, null);
                else if(item.ContainsKey(ItemValue.KEY_TYPE) && ItemValue.TYPE_LOAD_ERROR.Equals(item[ItemValue.KEY_TYPE]))
                    convertView = inflater.Inflate(Resource.Layout.view_startpage_sponsoring, null);
                else
                    convertView = inflater.Inflate(Resource.Layout.activity_news_listitem_video, null);
            }



            // Hidden at every bind, so the play icon appears only after OnLoaded runs for this
            // row's image.
            ImageView playView = convertView.FindViewById<ImageView>(Android.Resource.Id.Icon);
            if(playView != null){
                playView.Visibility = ViewStates.Gone;
            }


            var messageView = convertView.FindViewById<TextView>(Android.Resource.Id.Message);
            // Each field is set only when its key exists and the view is in the layout; otherwise
            // a recycled view keeps its earlier content.
            if (item.ContainsKey(ItemValue.KEY_MESSAGE) && messageView != null)
            {
                messageView.SetText(item[ItemValue.KEY_MESSAGE], TextView.BufferType.Normal);
            }


            var headline = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (item.ContainsKey(ItemValue.KEY_TEXT1) && headline != null)
            {
                headline.SetText(item[ItemValue.KEY_TEXT1], TextView.BufferType.Normal);
            }


            var subline = convertView.FindViewById<TextView>(Android.Resource.Id.Text2);
            if (item.ContainsKey(ItemValue.KEY_TEXT2) && subline != null)
            {
                subline.SetText(item[ItemValue.KEY_TEXT2], TextView.BufferType.Normal);
            }


            var imageView = convertView.FindViewById<ImageView>(Resource.Id.imageViewSponsorIcon);
            if (item.ContainsKey(ItemValue.KEY_IMAGE_URL)  && imageView != null)
            {
                // Passing this as the callback makes OnLoaded run when the image has loaded.
                imageView.SetUrlDrawable(item[ItemValue.KEY_IMAGE_URL], Android.Resource.Color.Transparent, 20000, this);

            }
                     

            return convertView;
        }

        public void OnLoaded(ImageView imageView, Drawable loadedDrawable, string url, bool loadedFromCache){
            AU.Log.Error("YouTubeAdapter", "OnLoaded " + imageView);
            // The play icon is searched for under the image view's parent; if it is not found
            // there, nothing is shown.
            var playView = ((View)imageView.Parent).FindViewById(Android.Resource.Id.Icon);
            if (playView != null) {
                playView.Visibility = ViewStates.Visible;
            }



        }


        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.activity_news_listheader, null);
            }
            try
                {
                    // The header text is the group title itself. A failure, such as a bad
                    // position, is logged, and the inflated header is returned without a title.
                    var headlineValue = lstGroupID[groupPosition];
                    var textViewHeadline = convertView.FindViewById<TextView>(Android.Resource.Id.Text1);
                    if (headlineValue != null && textViewHeadline != null)
                    {
                        textViewHeadline.SetText(headlineValue, TextView.BufferType.Normal);
                    } 
                }
                catch (Exception ex)
                {
                    AU.Log.Error("YouTubeAdapter", "No GroupViewItem " + ex);
                }

            return convertView;
        }
    }
}
