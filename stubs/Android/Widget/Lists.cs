// Stand-in for Android's adapter views: ListView, GridView and ExpandableListView build their item
// views from their adapter when laid out (after the adapter's data changed), all items showing;
// item, group and child clicks and scrolling come from the stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// Adapter views rebuild every item view from their adapter when LayoutIfNeeded runs after a
	/// change, so all items are children at once and scroll events report item 0 and the full
	/// count; Android builds only the visible rows and reuses them.
	/// </summary>
	public interface IListAdapter
	{
		int Count { get; }
		View GetView (int position, View convertView, ViewGroup parent);
		bool IsEnabled (int position);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public virtual bool IsEnabled (int position) => true;
		public virtual int ViewTypeCount => 1;
		public virtual int GetItemViewType (int position) => 0;

		public virtual void NotifyDataSetChanged () => Changed?.Invoke ();
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly T [] objects;

		public ArrayAdapter (Context context, int textViewResourceId, T [] objects)
		{
			(this.context, resource, this.objects) = (context, textViewResourceId, objects);
		}

		public override int Count => objects.Length;
		public override Java.Lang.Object GetItem (int position) => objects [position] as Java.Lang.Object;
		public override long GetItemId (int position) => position;

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? LayoutInflater.From (context).Inflate (resource, parent, false);
			((view as TextView) ?? view.FindViewById<TextView> (Android.Resource.Id.Text1)).Text = objects [position]?.ToString ();
			return view;
		}
	}

	public interface IExpandableListAdapter
	{
		int GroupCount { get; }
		int GetChildrenCount (int groupPosition);
		View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		internal event Action Changed;

		public abstract int GroupCount { get; }
		public abstract bool HasStableIds { get; }
		public abstract Java.Lang.Object GetChild (int groupPosition, int childPosition);
		public abstract long GetChildId (int groupPosition, int childPosition);
		public abstract int GetChildrenCount (int groupPosition);
		public abstract View GetChildView (int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract Java.Lang.Object GetGroup (int groupPosition);
		public abstract long GetGroupId (int groupPosition);
		public abstract View GetGroupView (int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract bool IsChildSelectable (int groupPosition, int childPosition);
		public virtual int GetChildType (int groupPosition, int childPosition) => 0;
		public virtual int ChildTypeCount => 1;

		public virtual void NotifyDataSetChanged () => Changed?.Invoke ();
	}

	public enum ScrollState
	{
		Idle = 0,
		TouchScroll = 1,
	}

	public abstract class AdapterView : ViewGroup
	{
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs (int position)
			{
				Position = position;
			}

			public int Position { get; }
		}

		bool dirty;

		protected AdapterView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		/// <summary>
		/// Does nothing here; Android selects the item and moves the list to it.
		/// </summary>
		public void SetSelection (int position)
		{
		}

		// The data changed: the item views are built again at the next layout.
		internal void RequestLayout () => dirty = true;

		internal void LayoutIfNeeded ()
		{
			if (!dirty)
				return;
			dirty = false;
			foreach (var c in children.ToList ())
				RemoveView (c);
			Populate ();
		}

		internal abstract void Populate ();

		public override void AddView (View child, int index)
		{
			if (!populating)
				throw new Java.Lang.RuntimeException ("addView(View, LayoutParams) is not supported in AdapterView");
			base.AddView (child, index);
		}

		bool populating;

		internal void AddItemView (View view)
		{
			populating = true;
			try {
				AddView (view ?? throw new Java.Lang.IllegalStateException ("The adapter returned a null view"), -1);
			} finally {
				populating = false;
			}
		}

		internal void RaiseItemClick (int position) => ItemClick?.Invoke (this, new ItemClickEventArgs (position));
	}

	public abstract class AbsListView : AdapterView
	{
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}
		}

		public class ScrollEventArgs : EventArgs
		{
			public int FirstVisibleItem { get; internal set; }
			public int VisibleItemCount { get; internal set; }
		}

		public class ScrollStateChangedEventArgs : EventArgs
		{
			public ScrollState ScrollState { get; internal set; }
		}

		IListAdapter adapter;

		protected AbsListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public event EventHandler<ScrollEventArgs> Scroll;
		public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

		public IListAdapter Adapter {
			get => adapter;
			set {
				if (adapter is BaseAdapter old)
					old.Changed -= RequestLayout;
				adapter = value;
				if (adapter is BaseAdapter a)
					a.Changed += RequestLayout;
				RequestLayout ();
			}
		}

		/// <summary>
		/// Does nothing here; Android scrolls the list to the item.
		/// </summary>
		public void SmoothScrollToPosition (int position)
		{
		}

		internal override void Populate ()
		{
			// Each item view is built with a null convertView, so adapters never get a view to
			// reuse.
			for (int i = 0; i < (adapter?.Count ?? 0); i++)
				AddItemView (adapter.GetView (i, null, this));
			RaiseScroll ();
		}

		internal void RaiseScroll () => Scroll?.Invoke (this, new ScrollEventArgs { FirstVisibleItem = 0, VisibleItemCount = ChildCount });

		// The user flings the list to its end and lets go.
		internal void ScrollToEnd ()
		{
			ScrollStateChanged?.Invoke (this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.TouchScroll });
			RaiseScroll ();
			ScrollStateChanged?.Invoke (this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.Idle });
		}

		internal virtual void ClickItem (int position)
		{
			if (position < 0 || position >= ChildCount)
				throw new ArgumentOutOfRangeException (nameof (position), "no item " + position);
			if (adapter.IsEnabled (position))
				RaiseItemClick (position);
		}
	}

	public class ListView : AbsListView
	{
		public ListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class GridView : AbsListView
	{
		public GridView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}

	public class ExpandableListView : ListView
	{
		public class GroupClickEventArgs : EventArgs
		{
			public int GroupPosition { get; internal set; }
		}

		public class ChildClickEventArgs : EventArgs
		{
			public int GroupPosition { get; internal set; }
			public int ChildPosition { get; internal set; }
		}

		IExpandableListAdapter adapter;
		readonly HashSet<int> expanded = new HashSet<int> ();
		internal readonly List<(int group, int child)> Rows = new List<(int, int)> ();

		public ExpandableListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public event EventHandler<GroupClickEventArgs> GroupClick;
		public event EventHandler<ChildClickEventArgs> ChildClick;

		public void SetAdapter (IExpandableListAdapter adapter)
		{
			if (this.adapter is BaseExpandableListAdapter old)
				old.Changed -= RequestLayout;
			this.adapter = adapter;
			if (adapter is BaseExpandableListAdapter a)
				a.Changed += RequestLayout;
			RequestLayout ();
		}

		public bool IsGroupExpanded (int groupPosition) => expanded.Contains (groupPosition);

		public bool ExpandGroup (int groupPosition)
		{
			RequestLayout ();
			return expanded.Add (groupPosition);
		}

		public bool CollapseGroup (int groupPosition)
		{
			RequestLayout ();
			return expanded.Remove (groupPosition);
		}

		internal override void Populate ()
		{
			Rows.Clear ();
			var groups = adapter?.GroupCount ?? 0;
			expanded.RemoveWhere (g => g >= groups);
			for (int g = 0; g < groups; g++) {
				AddItemView (adapter.GetGroupView (g, expanded.Contains (g), null, this));
				Rows.Add ((g, -1));
				if (!expanded.Contains (g))
					continue;
				var n = adapter.GetChildrenCount (g);
				for (int c = 0; c < n; c++) {
					AddItemView (adapter.GetChildView (g, c, c == n - 1, null, this));
					Rows.Add ((g, c));
				}
			}
			RaiseScroll ();
		}

		internal override void ClickItem (int position)
		{
			var (g, c) = Rows [position];
			if (c < 0)
				ClickGroup (g);
			else
				ClickChild (g, c);
		}

		/// <summary>
		/// Any GroupClick handler stops the toggle here; Android expands or collapses the group
		/// unless its listener reports the click handled.
		/// </summary>
		internal void ClickGroup (int groupPosition)
		{
			GroupClick?.Invoke (this, new GroupClickEventArgs { GroupPosition = groupPosition });
			if (GroupClick == null) {
				if (!CollapseGroup (groupPosition))
					ExpandGroup (groupPosition);
			}
		}

		internal void ClickChild (int groupPosition, int childPosition) => ChildClick?.Invoke (this, new ChildClickEventArgs { GroupPosition = groupPosition, ChildPosition = childPosition });
	}
}
