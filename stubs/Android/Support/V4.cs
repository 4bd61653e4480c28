// Stand-in for the Android support library v4 parts the app uses: FragmentActivity, Fragment and
// DialogFragment with their lifecycle, FragmentManager and transactions (a fragment's view goes into
// its container), FragmentStatePagerAdapter, ViewPager (adds its current page and the pages beside
// it, then makes the current one primary), PagerTitleStrip, DrawerLayout and ActionBarDrawerToggle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Support.V4.View;
using AView = Android.Views.View;

namespace Android.Support.V4.App
{
	public class FragmentActivity : Android.App.Activity
	{
		public FragmentActivity ()
		{
			SupportFragmentManager = new FragmentManager (this);
		}

		public FragmentManager SupportFragmentManager { get; }
	}

	public class Fragment : Java.Lang.Object
	{
		public Fragment ()
		{
		}

		public Fragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal string FragmentTag;
		internal ViewGroup Container;

		public FragmentActivity Activity { get; internal set; }
		public Bundle Arguments { get; set; }
		public AView View { get; internal set; }
		public bool IsAdded { get; internal set; }
		public int Id => Container?.Id ?? 0;
		public virtual bool UserVisibleHint { get; set; } = true;

		public Resources Resources => Activity?.Resources ?? throw new Java.Lang.IllegalStateException ("Fragment " + GetType ().Name + " not attached to Activity");

		public void StartActivity (Intent intent)
		{
			if (Activity == null)
				throw new Java.Lang.IllegalStateException ("Fragment " + GetType ().Name + " not attached to Activity");
			Activity.StartActivity (intent);
		}

		public virtual void SetMenuVisibility (bool menuVisible)
		{
		}

		public virtual void OnAttach (Android.App.Activity activity)
		{
		}

		public virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		public virtual AView OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		public virtual void OnViewCreated (AView view, Bundle savedInstanceState)
		{
		}

		public virtual void OnActivityCreated (Bundle savedInstanceState)
		{
		}

		public virtual void OnViewStateRestored (Bundle savedInstanceState)
		{
		}

		public virtual void OnStart ()
		{
		}

		public virtual void OnResume ()
		{
		}

		public virtual void OnPause ()
		{
		}

		public virtual void OnStop ()
		{
		}

		public virtual void OnDestroyView ()
		{
		}

		public virtual void OnDestroy ()
		{
		}

		public virtual void OnDetach ()
		{
		}
	}

	public class DialogFragment : Fragment
	{
		public Android.App.Dialog Dialog { get; internal set; }
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity activity;
		readonly List<Fragment> added = new List<Fragment> ();

		internal FragmentManager (FragmentActivity activity)
		{
			this.activity = activity;
		}

		public IList<Fragment> Fragments => added.ToList ();

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public Fragment FindFragmentByTag (string tag) => added.LastOrDefault (f => f.FragmentTag == tag);

		// Runs the fragment through attach, create, its view (put into the container), start and resume.
		internal void Add (Fragment f, int containerId, ViewGroup container, string tag)
		{
			if (f.IsAdded)
				throw new Java.Lang.IllegalStateException ("Fragment already added: " + f.GetType ().Name);
			container ??= activity.FindViewById (containerId) as ViewGroup
				?? throw new ArgumentException ("No view found for id 0x" + containerId.ToString ("x") + " (" + Resources.NameOf (containerId) + ") for fragment " + f.GetType ().Name);
			f.FragmentTag = tag;
			f.Container = container;
			f.Activity = activity;
			f.IsAdded = true;
			added.Add (f);
			f.OnAttach (activity);
			f.OnCreate (null);
			var view = f.OnCreateView (activity.LayoutInflater, container, null);
			if (view != null) {
				f.View = view;
				container.AddView (view);
				f.OnViewCreated (view, null);
			}
			f.OnActivityCreated (null);
			f.OnViewStateRestored (null);
			f.OnStart ();
			f.OnResume ();
		}

		internal void Remove (Fragment f)
		{
			if (!added.Remove (f))
				return;
			f.OnPause ();
			f.OnStop ();
			if (f.View != null) {
				f.OnDestroyView ();
				f.Container.RemoveView (f.View);
				f.View = null;
			}
			f.OnDestroy ();
			f.OnDetach ();
			f.IsAdded = false;
			f.Activity = null;
		}

		internal void Replace (Fragment f, int containerId, string tag)
		{
			foreach (var old in added.Where (o => o.Container?.Id == containerId && o != f).ToList ())
				Remove (old);
			if (!f.IsAdded)
				Add (f, containerId, null, tag);
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;
		readonly List<Action> ops = new List<Action> ();

		internal FragmentTransaction (FragmentManager manager)
		{
			this.manager = manager;
		}

		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag)
		{
			ops.Add (() => manager.Add (fragment, containerViewId, null, tag));
			return this;
		}

		internal FragmentTransaction Add (ViewGroup container, Fragment fragment)
		{
			ops.Add (() => manager.Add (fragment, container.Id, container, null));
			return this;
		}

		public FragmentTransaction Replace (int containerViewId, Fragment fragment, string tag)
		{
			ops.Add (() => manager.Replace (fragment, containerViewId, tag));
			return this;
		}

		public FragmentTransaction Remove (Fragment fragment)
		{
			ops.Add (() => manager.Remove (fragment));
			return this;
		}

		// As on Android, the transaction runs on the UI thread after what runs there now.
		public int Commit ()
		{
			Device.Device.Post (CommitNow);
			return -1;
		}

		internal void CommitNow ()
		{
			foreach (var op in ops)
				op ();
		}
	}

	public abstract class FragmentStatePagerAdapter : PagerAdapter
	{
		readonly FragmentManager manager;
		FragmentTransaction transaction;
		Fragment primary;

		public FragmentStatePagerAdapter (FragmentManager fm)
		{
			manager = fm;
		}

		public abstract Fragment GetItem (int position);

		/// <summary>
		/// GetItem runs for every page shown, and DestroyItem saves no state, whereas the support
		/// library reuses a fragment it still holds and restores saved state.
		/// </summary>
		public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
		{
			var f = GetItem (position);
			f.SetMenuVisibility (false);
			f.UserVisibleHint = false;
			(transaction ??= manager.BeginTransaction ()).Add (container, f);
			return f;
		}

		public override void DestroyItem (ViewGroup container, int position, Java.Lang.Object @object) => (transaction ??= manager.BeginTransaction ()).Remove ((Fragment) @object);

		public override void SetPrimaryItem (ViewGroup container, int position, Java.Lang.Object @object)
		{
			var f = @object as Fragment;
			if (f == primary)
				return;
			if (primary != null) {
				primary.SetMenuVisibility (false);
				primary.UserVisibleHint = false;
			}
			primary = f;
			if (f != null) {
				f.SetMenuVisibility (true);
				f.UserVisibleHint = true;
			}
		}

		public override void FinishUpdate (ViewGroup container)
		{
			var t = transaction;
			transaction = null;
			t?.CommitNow ();
		}
	}

	public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
	{
		/// <summary>
		/// Ignores every argument and changes nothing on the action bar, whereas the support
		/// library's toggle drives the home indicator and its content descriptions from them.
		/// </summary>
		public ActionBarDrawerToggle (Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
		}

		public virtual void OnDrawerOpened (AView drawerView)
		{
		}

		public virtual void OnDrawerClosed (AView drawerView)
		{
		}
	}
}

namespace Android.Support.V4.View
{
	using Android.Support.V4.App;

	public abstract class PagerAdapter : Java.Lang.Object
	{
		public const int PositionUnchanged = -1;
		public const int PositionNone = -2;

		internal ViewPager Pager;

		public abstract int Count { get; }

		public virtual int GetItemPosition (Java.Lang.Object @object) => PositionUnchanged;

		public virtual void NotifyDataSetChanged () => Pager?.DataSetChanged ();

		public virtual Java.Lang.Object InstantiateItem (ViewGroup container, int position) => throw new NotSupportedException ();

		public virtual void DestroyItem (ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException ();

		public virtual void SetPrimaryItem (ViewGroup container, int position, Java.Lang.Object @object)
		{
		}

		public virtual void FinishUpdate (ViewGroup container)
		{
		}
	}

	public class ViewPager : ViewGroup
	{
		public const int ScrollStateIdle = 0;
		public const int ScrollStateDragging = 1;
		public const int ScrollStateSettling = 2;

		public interface IOnPageChangeListener
		{
			void OnPageScrollStateChanged (int state);
			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected (int position);
		}

		PagerAdapter adapter;
		IOnPageChangeListener listener;
		readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object> ();

		public ViewPager (Context context) : base (context)
		{
		}

		public ViewPager (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public ViewPager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public int CurrentItem { get; private set; }

		public PagerAdapter Adapter {
			get => adapter;
			set {
				if (adapter != null) {
					foreach (var e in items)
						adapter.DestroyItem (this, e.Key, e.Value);
					adapter.FinishUpdate (this);
					items.Clear ();
					adapter.Pager = null;
				}
				adapter = value;
				CurrentItem = 0;
				if (adapter != null) {
					adapter.Pager = this;
					Populate ();
				}
			}
		}

		// The page the user sees: the view of the current page's fragment.
		internal AView CurrentPage => items.TryGetValue (CurrentItem, out var o) ? (o as Fragment)?.View : null;

		public void SetOnPageChangeListener (IOnPageChangeListener listener) => this.listener = listener;

		public void SetCurrentItem (int item, bool smoothScroll)
		{
			if (adapter == null || adapter.Count <= 0)
				return;
			item = Math.Max (0, Math.Min (item, adapter.Count - 1));
			var changed = item != CurrentItem;
			CurrentItem = item;
			Populate ();
			if (!changed)
				return;
			// Reports settling, selected, one scrolled call at offset 0 and idle all at once, with
			// no animation; the real pager moves over time and reports scroll progress as it goes.
			if (smoothScroll)
				listener?.OnPageScrollStateChanged (ScrollStateSettling);
			listener?.OnPageSelected (item);
			if (smoothScroll) {
				listener?.OnPageScrolled (item, 0, 0);
				listener?.OnPageScrollStateChanged (ScrollStateIdle);
			}
		}

		// The user drags the pager to the page.
		internal void Swipe (int item)
		{
			listener?.OnPageScrollStateChanged (ScrollStateDragging);
			SetCurrentItem (item, true);
		}

		internal void DataSetChanged ()
		{
			foreach (var e in items.ToList ()) {
				// Only PositionNone pages are dropped; another new position is ignored and the
				// page keeps its old key, whereas the real pager moves it.
				if (adapter.GetItemPosition (e.Value) == PagerAdapter.PositionNone) {
					adapter.DestroyItem (this, e.Key, e.Value);
					items.Remove (e.Key);
				}
			}
			CurrentItem = Math.Max (0, Math.Min (CurrentItem, adapter.Count - 1));
			Populate ();
		}

		void Populate ()
		{
			var count = adapter.Count;
			foreach (var e in items.Where (e => e.Key < CurrentItem - 1 || e.Key > CurrentItem + 1 || e.Key >= count).ToList ()) {
				adapter.DestroyItem (this, e.Key, e.Value);
				items.Remove (e.Key);
			}
			// Keeps one page on each side of the current one, the real pager's default, with no
			// setting to change it: current 3 of 5 keeps pages 2 to 4.
			for (int i = Math.Max (0, CurrentItem - 1); i <= Math.Min (count - 1, CurrentItem + 1); i++)
				if (!items.ContainsKey (i))
					items [i] = adapter.InstantiateItem (this, i);
			adapter.FinishUpdate (this);
			if (items.TryGetValue (CurrentItem, out var current))
				adapter.SetPrimaryItem (this, CurrentItem, current);
		}
	}

	/// <summary>
	/// Shows nothing and reads no page titles, whereas the support library's strip draws the titles
	/// of the current page and its neighbours.
	/// </summary>
	public class PagerTitleStrip : ViewGroup
	{
		public PagerTitleStrip (Context context) : base (context)
		{
		}

		public PagerTitleStrip (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}

namespace Android.Support.V4.Widget
{
	public class DrawerLayout : ViewGroup
	{
		/// <summary>
		/// Holds only the opened and closed callbacks; the support library's listener also has
		/// onDrawerSlide and onDrawerStateChanged.
		/// </summary>
		public interface IDrawerListener
		{
			void OnDrawerOpened (AView drawerView);
			void OnDrawerClosed (AView drawerView);
		}

		readonly HashSet<AView> open = new HashSet<AView> ();
		IDrawerListener listener;

		public DrawerLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public void SetDrawerListener (IDrawerListener listener) => this.listener = listener;

		// A drawer is a child with android:layout_gravity left/start or right/end.
		internal static bool IsDrawer (AView child) => child.Attributes?["layout_gravity"] is string g && (g.Contains ("left") || g.Contains ("start") || g.Contains ("right") || g.Contains ("end"));

		internal bool IsOpen (AView child) => open.Contains (child);

		/// <summary>
		/// Start always means left and end means right, with no layout-direction check as Android
		/// makes: Gravity.Start (0x800003) masks to 3 and finds the left or start drawer, while
		/// Gravity.End (0x800005) masks to 5 and finds the right one.
		/// </summary>
		AView Drawer (int gravity)
		{
			var right = (gravity & 7) == 5;
			return children.FirstOrDefault (c => IsDrawer (c) && (c.Attributes ["layout_gravity"].Contains (right ? "right" : "left") || c.Attributes ["layout_gravity"].Contains (right ? "end" : "start")));
		}

		AView Check (AView drawer) => drawer != null && IsDrawer (drawer) && drawer.Parent == this ? drawer : throw new ArgumentException ("View " + drawer + " is not a sliding drawer");

		AView Need (int gravity) => Drawer (gravity) ?? throw new ArgumentException ("No drawer view found with gravity " + ((gravity & 7) == 5 ? "RIGHT" : "LEFT"));

		public bool IsDrawerOpen (int drawerGravity) => Drawer (drawerGravity) is AView d && open.Contains (d);

		public bool IsDrawerOpen (AView drawer) => open.Contains (Check (drawer));

		public void OpenDrawer (int gravity) => OpenDrawer (Need (gravity));

		public void OpenDrawer (AView drawerView)
		{
			if (open.Add (Check (drawerView)))
				listener?.OnDrawerOpened (drawerView);
		}

		public void CloseDrawer (int gravity) => CloseDrawer (Need (gravity));

		public void CloseDrawer (AView drawerView)
		{
			if (open.Remove (Check (drawerView)))
				listener?.OnDrawerClosed (drawerView);
		}
	}
}
