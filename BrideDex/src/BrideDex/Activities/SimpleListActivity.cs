/*
 * Base list activity: it holds the row collection, the ListView and its adapter, and a helper that
 * replaces the action-bar title with a custom title view. Subclasses call Init once their layout
 * is set.
 */
using System.Collections.ObjectModel;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace BrideDex.Activities
{
	/// <summary>
	/// An activity showing one list: subclasses fill <see cref="values"/> in UpdateData, hand their adapter
	/// in GetAdapter and answer a tapped item in OnListItemClick; Init binds list, adapter and click.
	/// </summary>
	public class SimpleListActivity : Activity
	{
		/// <summary>
		/// The adapter from GetAdapter reads this same collection. Subclasses change it in place
		/// and then call NotifyDataSetChanged on mListAdapter.
		/// </summary>
		protected ObservableCollection<JavaDictionary<string, string>> values = new ObservableCollection<JavaDictionary<string, string>> ();

		protected ListView mListView;
		protected BaseAdapter mListAdapter;

		protected void SetActionBarTitle (int stringId)
		{
			// Turns on the custom view and hides the standard title, so only the inflated title
			// view shows.
			ActionBar.SetDisplayShowCustomEnabled (true);
			ActionBar.SetDisplayShowTitleEnabled (false);

			var titleView = LayoutInflater.Inflate (Resource.Layout.CustomActionBarTitle, null);
			var titleText = titleView.FindViewById<TextView> (Resource.Id.action_bar_title);
			Log.Info ("SimpleListActivity", "SetActionBarTitle: " + titleText);

			if (titleText != null)
				titleText.SetText (stringId);

			// Layout parameters are given explicitly because the title view was inflated without a
			// parent.
			var layoutParams = new ActionBar.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			ActionBar.SetCustomView (titleView, layoutParams);
		}

		protected virtual BaseAdapter GetAdapter ()
		{
			return null;
		}

		protected virtual void Init ()
		{
			// The layout must contain @android:id/list, and GetAdapter must be overridden, since
			// the base version returns null.
			mListView = FindViewById<ListView> (Android.Resource.Id.List);
			mListAdapter = GetAdapter ();
			mListView.Adapter = mListAdapter;
			mListView.ItemClick += OnListItemClick;
		}

		public virtual void UpdateData ()
		{
		}

		protected virtual void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
		}
	}
}
