/*
 * Base activity for pager screens that keeps a ViewPager and optional action bar tabs in step. A
 * subclass calls InitViews to find the progress bar and set up the action bar, then UpdateViews,
 * which registers this class as the page listener and attaches the adapter from the overridable
 * GetAdapter. Selecting a page selects the tab at the same index, and selecting a tab calls the
 * OnTabClick and OnTabReselected hooks that subclasses override. Each page selection also sends a
 * tracking hit through the adapter if it implements IBravobexAdapter. On back, the last selected
 * page index is returned under KEY_POSITION.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrideDex.Fragments;
using BrideDex.Interfaces;

namespace BrideDex.Activities
{
	[Activity (Label = "SimplePagerActivity")]			
	public class SimplePagerActivity: FragmentActivity, ViewPager.IOnPageChangeListener, ActionBar.ITabListener, IFragmentController
	{
		public static string KEY_POSITION = "position";

		protected FragmentStatePagerAdapter mPagerAdapter;
		protected ViewPager      mViewPager;
		protected ProgressBar	 mProgressBar;

		/// <summary>
		/// Index of the last page reported by OnPageSelected; starts at 0, so selecting page 0
		/// first does not reselect a tab.
		/// </summary>
		int CurrentPageIndex = 0;
		bool UseTabs = false;

		#region "UI"

		/// <summary>
		/// Replaces the action bar's own title with a custom view inflated from ActionbarTitle. The
		/// string overload below does the same with text instead of a resource id.
		/// </summary>
		protected void SetActionBarTitle (int stringId)
		{
			ActionBar.SetDisplayShowCustomEnabled (true);
			ActionBar.SetDisplayShowTitleEnabled (false);

			var title = LayoutInflater.Inflate (Resource.Layout.ActionbarTitle, null);
			var textView = title.FindViewById<TextView> (Resource.Id.mAction_bar);
			if (textView != null)
				textView.SetText (stringId);

			var lp = new ActionBar.LayoutParams (ActionBar.LayoutParams.WrapContent, ActionBar.LayoutParams.WrapContent);
			ActionBar.SetCustomView (title, lp);
		}

		protected void SetActionBarTitle (string title)
		{
			ActionBar.SetDisplayShowCustomEnabled (true);
			ActionBar.SetDisplayShowTitleEnabled (false);

			var titleView = LayoutInflater.Inflate(Resource.Layout.ActionbarTitle, null);
			var textView = titleView.FindViewById<TextView>(Resource.Id.mAction_bar);
			if(textView != null)
				textView.Text = title;

			var lp = new ActionBar.LayoutParams(ActionBar.LayoutParams.WrapContent,ActionBar.LayoutParams.WrapContent);
			ActionBar.SetCustomView(titleView, lp);
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			OverridePendingTransition (Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);

		}

		protected override void OnPause ()
		{
			base.OnPause ();
			// Applies the reverse slide to the transition pending as the activity pauses,
			// mirroring the slide set in OnCreate.
			OverridePendingTransition (Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);

		}

		protected virtual void InitViews(int actionBarTextResource)
		{
			// Must run before UpdateViews, whose UI-thread block sets this bar's visibility.
			mProgressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);

			ActionBar.SetDisplayHomeAsUpEnabled (true);
			ActionBar.SetTitle (actionBarTextResource);
		}

		/// <summary>
		/// Subclasses return their adapter here; the base returns null, which leaves the pager
		/// without pages.
		/// </summary>
		protected virtual FragmentStatePagerAdapter GetAdapter()
		{
			return null;
		}

		/// <summary>
		/// Empty hooks from IFragmentController for subclasses to override.
		/// </summary>
		public virtual void OnFragmentDetached(string fragmentTag, BrideDex.Fragments.BaseFragment fragment)
		{
		}

		public virtual void OnFragmentCompleted(string fragmentTag, BrideDex.Fragments.BaseFragment fragment)
		{
		}
		protected virtual void UpdateViews(bool useTabNavigation)
		{
			Android.Util.Log.Info ("SimplePagerActivity", "UpdateViews 1");
			UseTabs = useTabNavigation;
			mViewPager = FindViewById<ViewPager>(Resource.Id.mViewPager);
			// This activity receives the pager's page events, which drive tab selection and
			// tracking.
			mViewPager.SetOnPageChangeListener(this);

			mPagerAdapter = GetAdapter();

			// Called from the UI thread, this block runs at once, so the adapter is attached
			// before UpdateViews returns.
			RunOnUiThread (() => {
				mViewPager.Adapter = mPagerAdapter;
				mProgressBar.Visibility = ViewStates.Gone;

				if (UseTabs) {
					ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
				} else {
					ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
				}
			});
		}

		public virtual void SetProgressVisibility(bool value)
		{
			// The bar is looked up on each call, and nothing happens if the layout has none.
			ProgressBar progressBarView = FindViewById<ProgressBar> (Resource.Id.progressBar);

			if(progressBarView != null)
				if(value)
					progressBarView.Visibility = ViewStates.Visible;
				else
					progressBarView.Visibility = ViewStates.Gone;
		}

		#endregion

		#region "Menu"

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			var itemId = item.ItemId;
			if (itemId == Android.Resource.Id.Home) {
				OnBackPressed ();
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}

		#endregion

		#region "actionbar listener"

		public virtual void OnTabClick(ActionBar.Tab tab)
		{
			Log.Debug ("InfoActivity", "OnTabClick " + tab.Text);
		}

		public virtual void OnTabReselected(ActionBar.Tab tab)
		{
			Log.Debug ("InfoActivity", "OnTabReselected " + tab.Text);
		}

		/* ActionBar.ITabListener implementation */

		public void OnTabSelected(ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
			// The user selected the tab (button).
			// Display the corresponding page in the ViewPager.
			Log.Debug ("SimplePagerActivity", "The tab {0} has been selected.", tab.Text);
			OnTabClick (tab);
		}

		public void OnTabUnselected(ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
			// The user unselected a tab (button).
			Log.Debug ("InfoActivity", "The tab {0} as been unselected.", tab.Text);
		}

		public void OnTabReselected(ActionBar.Tab tab, Android.App.FragmentTransaction ft)
		{
			// The user selected a tab (button) that was already selected.
			Log.Debug ("SimplePagerActivity", "The tab {0} was re-selected.", tab.Text);
			OnTabReselected (tab);
		}

		#endregion


		#region "ViewPager.IOnPageChangeListener"

		public void OnPageScrollStateChanged(int state)
		{
			// When a drag settles, the tab for CurrentPageIndex is selected again. Any exception,
			// such as having no tab at that index, is only logged.
			if (UseTabs && state == ViewPager.ScrollStateIdle) {
				
				try {
					ActionBar.SelectTab (ActionBar.GetTabAt (CurrentPageIndex));
				} catch(Exception e) {
					Log.Error ("InfoActivity", "Error " + e);
				}
			}
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
			Log.Info ("InfoActivity", "OnPageScrolled");
		}

		public void OnPageSelected( int position )
		{
			Log.Info ("TRACKING:", " article about to track");
			(mPagerAdapter as IBravobexAdapter)?.TrackFragment (position);
			if (position != CurrentPageIndex) {
				CurrentPageIndex = position;

				try {
					// Selecting a tab fires OnTabSelected, which calls the subclass's OnTabClick.
					ActionBar.SelectTab (ActionBar.GetTabAt (CurrentPageIndex));
				} catch(Exception e) {
					Log.Error ("InfoActivity", "Error " + e);
				}
			}
		}
		#endregion

		protected void SetFinishResult ()
		{
			Intent intent = new Intent ();
			intent.PutExtra (KEY_POSITION, CurrentPageIndex);
			SetResult (Result.Ok, intent);
		}

		public override void OnBackPressed ()
		{
			// The result must be set before the base method finishes the activity.
			SetFinishResult ();
			base.OnBackPressed ();
		}

	}
}
