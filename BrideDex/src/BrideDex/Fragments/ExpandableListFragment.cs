/*
 * Base fragment for an expandable list. OnViewCreated inflates fragment_expandablelist, routes
 * group and child taps to overridable handlers, and then calls InitList. Subclasses fill
 * ListGroups and call NotifyList, which hands the dictionary to mListAdapter on the UI thread.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrideDex.Adapter;
using BrideDex.Fragments;

namespace BrideDex
{
	/// <summary>
	/// A fragment holding one expandable list over ListGroups (title → children, titles in lstKeys);
	/// subclasses make the adapter in InitList and answer group and child taps.
	/// </summary>
	public class ExpandableListFragment : BaseFragment
	{
		public Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> ListGroups = new Dictionary<string, ObservableCollection<JavaDictionary<string, string>>> ();
		protected List<string> lstKeys = new List<string> ();

		protected ExpandableAdapter mListAdapter;
		protected ExpandableListView mListView;

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_expandablelist, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			mListView = view.FindViewById<ExpandableListView> (Resource.Id.expandablelist);
			mListView.GroupClick += (sender, e) => OnGroupClick (sender, e);
			mListView.ChildClick += (sender, e) => OnChildClick (sender, e);
			// InitList runs after mListView is found, so an override can attach its adapter to it.
			InitList ();
		}

		protected virtual void InitList ()
		{
		}

		protected ObservableCollection<JavaDictionary<string, string>> GetGroup (string key)
		{
			ObservableCollection<JavaDictionary<string, string>> group;
			// Returns null for an unknown title instead of throwing.
			return ListGroups.TryGetValue (key, out group) ? group : null;
		}

		protected virtual void NotifyList ()
		{
			// Runs on the UI thread; while mListAdapter is still null the update is skipped.
			Activity.RunOnUiThread (() => {
				if (mListAdapter != null)
					mListAdapter.UpdateData (ListGroups);
			});
		}

		protected virtual void OnGroupClick (object sender, ExpandableListView.GroupClickEventArgs e)
		{
		}

		protected virtual void OnChildClick (object sender, ExpandableListView.ChildClickEventArgs e)
		{
		}
	}
}
