/*
 * Pager adapter that builds one page per ItemValue, with the page type chosen by the type string
 * given at construction. updateData swaps the list. Because GetItemPosition reports every page as
 * gone, the pager then rebuilds all pages from the new items.
 */
using System.Collections.Generic;

using Android.OS;
using Android.Support.V4.App;
using BrideDex.Activities;
using BrideDex.Data;
using BrideDex.Fragments;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace BrideDex
{
	/// <summary>
	/// The article pager's pages: a Twitter status as an ArticleFragment, an RSS article as a WebviewFragment on its detail link.
	/// </summary>
	public class ArticlesAdapter : FragmentStatePagerAdapter
	{
		List<ItemValue> Items;
		readonly string Type;

		public ArticlesAdapter (FragmentManager fm, List<ItemValue> items, string type) : base (fm)
		{
			Items = items;
			Type = type;
		}

		public void updateData (List<ItemValue> items)
		{
			Items = items;
			NotifyDataSetChanged ();
		}

		public override Fragment GetItem (int position)
		{
			var item = Items [position];
			var args = new Bundle ();
			BaseFragment fragment;

			// Twitter items become an ArticleFragment, with null values turned into empty strings.
			// Any other type opens the item's URL in a WebviewFragment, with its values passed as
			// they are.
			if (ArticlesActivity.TYPE_TWITTER.Equals (Type)) {
				fragment = new ArticleFragment ();
				args.PutString (ArticleFragment.ARG_DATE, item [ItemValue.KEY_TEXT1] ?? "");
				args.PutString (ArticleFragment.ARG_TITLE, item [ItemValue.KEY_HEADLINE] ?? "");
				args.PutString (ArticleFragment.ARG_MESSAGE, item [ItemValue.KEY_MESSAGE] ?? "");
				args.PutString (ArticleFragment.ARG_LINK, item [ItemValue.KEY_URL] ?? "");
				args.PutString (ArticleFragment.ARG_IMAGE_URL, item [ItemValue.KEY_IMAGE_URL] ?? "");
			} else {
				fragment = new WebviewFragment ();
				args.PutString (WebviewFragment.ARG_TITLE, item [ItemValue.KEY_HEADLINE]);
				args.PutString (WebviewFragment.ARG_LINK, item [ItemValue.KEY_URL]);
			}
			args.PutInt (BaseFragment.ARG_POS, position);

			fragment.Arguments = args;
			return fragment;
		}

		/// <summary>
		/// PositionNone tells the pager that no existing page keeps its place, so after
		/// NotifyDataSetChanged every page is recreated through GetItem.
		/// </summary>
		public override int GetItemPosition (Java.Lang.Object @object)
		{
			return PositionNone;
		}

		public override int Count {
			get { return Items.Count; }
		}
	}
}
