/*
 * Shows a grid of photo tiles for one group, whose index is read from the bundle. ParseBundle
 * reads the index from ARG_NUM, and OnViewCreated finds the grid view. ImageAdapter draws each
 * ItemValue's KEY_IMAGE_URL as a square, center-cropped tile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared;
using BrideDex.Views;
using Android.Util;
using BrideDex.Helper;
using UrlImageViewHelper;

namespace BrideDex.Fragments
{
	public class FlickrGroupFragment : BaseFragment
	{

		private GridView gridView;
		public static string ARG_NUM = "arg_num";




		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		/// <summary>
		/// -1 means no bundle was parsed.
		/// </summary>
		private int groupNum = -1;

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);

			if(bundle != null) {
				try {
					// Bundle.GetInt returns 0 for a missing key rather than throwing, so a bundle
					// without ARG_NUM sets groupNum to 0.
					groupNum = bundle.GetInt(ARG_NUM);
				} catch(Exception) {
					Log.Info("YouTubeListFragment", "parseBundle bundle no ARG_NUM");
				}
			}

			Log.Info("YouTubeListFragment", "parseBundle groupNum "+groupNum);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			gridView = view.FindViewById<GridView>(Resource.Id.gridview);

			gridView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) => {
			};
		}





		public class ImageAdapter : BaseAdapter {
			private Context context;

			private ObservableCollection<ItemValue> Data = new ObservableCollection<ItemValue>();

			public ImageAdapter(Context c, ObservableCollection<ItemValue> data){
				context = c;
				Data = data;

				Log.Info ("ImageAdapter", " this.Data "+this.Data.Count);
			}

			public override int Count { 
				get{ 
					return Data.Count; 
				}
			}

			public override Java.Lang.Object GetItem (int position){
				return null;
			}

			public override long GetItemId (int position)
			{
				return 0;
			}

			// create a new ImageView for each item referenced by the Adapter
			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				ImageView imageView;

				if (convertView == null) {  // if it's not recycled, initialize some attributes
					imageView = new SquareImageView(context);
					imageView.LayoutParameters = new AbsListView.LayoutParams(AbsListView.LayoutParams.MatchParent, AbsListView.LayoutParams.MatchParent);
					imageView.SetScaleType (ImageView.ScaleType.CenterCrop);
					imageView.SetBackgroundColor (context.Resources.GetColor(Resource.Color.app_background_light));
					
				} else {
					imageView = (ImageView)convertView;
				}

				// Positions past the data keep the recycled image. Load errors are swallowed, and
				// no_image is passed as the fallback drawable.
				if(position < Data.Count){
					try{
						imageView.SetUrlDrawable(Data[position] [ItemValue.KEY_IMAGE_URL], Resource.Drawable.no_image);
					}
					catch(Exception){
					}

				}
				
				return imageView;
			}
		}
	}
}
