/*
 * Pager adapter that turns each ImageValue into an ImageFragment. It records the fragment it last
 * created for each position, so callers can reach a page's fragment through GetFragment.
 */
using System.Collections.Generic;

using Android.OS;
using Android.Support.V4.App;
using BrideDex.Data;
using BrideDex.Fragments;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace BrideDex
{
	/// <summary>
	/// The image pager's pages, an ImageFragment per photo; GetFragment hands the page made for a position.
	/// </summary>
	public class ImagesAdapter : FragmentStatePagerAdapter
	{
		List<ImageValue> Images;
		/// <summary>
		/// Maps a position to the fragment most recently built for it by GetItem; a later GetItem
		/// for the same position overwrites the entry.
		/// </summary>
		readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment> ();

		public ImagesAdapter (FragmentManager fm, List<ImageValue> images) : base (fm)
		{
			Images = images;
		}

		public void updateData (List<ImageValue> images)
		{
			Images = images;
			NotifyDataSetChanged ();
		}

		public Fragment GetFragment (int position)
		{
			Fragment fragment;
			// Returns null for a position GetItem has not built yet.
			return fragments.TryGetValue (position, out fragment) ? fragment : null;
		}

		public override Fragment GetItem (int position)
		{
			// Title, URL and position travel in the arguments bundle, which ImageFragment reads
			// back.
			var image = Images [position];
			var args = new Bundle ();
			args.PutString (ImageFragment.ARG_TITLE, image.Title);
			args.PutString (ImageFragment.ARG_URL, image.Url);
			args.PutInt (BaseFragment.ARG_POS, position);

			var fragment = new ImageFragment ();
			fragment.Arguments = args;
			fragments [position] = fragment;
			return fragment;
		}

		public override int Count {
			get { return Images.Count; }
		}
	}
}
