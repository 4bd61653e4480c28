/*
 * Base fragment for a flat list. OnViewCreated inflates fragment_list, sets the adapter from
 * InitAdapter and routes taps to OnListItemClick; subclasses change ListData and then call
 * NotifyList.
 */
using System.Collections.ObjectModel;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Fragments;

namespace BrideDex
{
	/// <summary>
	/// A fragment holding one list (the view's @android:id/list) over ListData, with the adapter from InitAdapter.
	/// </summary>
	public class ListFragment : BaseFragment
	{
		public ObservableCollection<JavaDictionary<string, string>> ListData = new ObservableCollection<JavaDictionary<string, string>> ();

		protected CustomListAdapter mListAdapter;
		protected ListView mListView;

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_list, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			mListView = view.FindViewById<ListView> (Android.Resource.Id.List);
			mListView.Adapter = InitAdapter ();
			mListView.ItemClick += OnListItemClick;
		}

		protected virtual CustomListAdapter InitAdapter ()
		{
			// The base version returns mListAdapter, which is null unless a subclass set it before
			// OnViewCreated.
			return mListAdapter;
		}

		protected void ClearListData ()
		{
			// Only empties the data; the list view changes after NotifyList.
			ListData.Clear ();
		}

		protected virtual void NotifyList ()
		{
			Activity.RunOnUiThread (() => {
				// Needs mListAdapter to be set; the refresh is posted to the UI thread.
				mListAdapter.NotifyDataSetChanged ();
			});
		}

		protected virtual void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
		}
	}
}
