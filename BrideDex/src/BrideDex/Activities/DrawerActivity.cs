/*
 * Base activity for screens with an expandable-list navigation drawer. A subclass sets its layout
 * and calls initDrawer with an adapter. It then adds groups through CreateGroup or fills
 * dictGroups, and calls NotifyDrawer. NotifyDrawer pushes the dictionary to the adapter on the UI
 * thread and expands every group position queued in DrawerGroupsToExpand. Group clicks toggle
 * expansion here. Child clicks, drawer open and close, list rebuilding and UpdateData are virtual
 * hooks for subclasses. Slide transitions are set on create and on pause, and SetActionBarTitle
 * swaps the action bar title for a custom inflated view.
 */
using BrideDex.Adapter;
using BrideDex.Classes.Helper;
using System;
using System.Collections.Generic;
using BrideDex.Data;
using System.Collections.ObjectModel;

using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

using Android.Support.V4.App;
using Android.Support.V4.Widget;

using Android.App;
using Android.Content.PM;

using ActionBarDrawerToggle = Android.Support.V4.App.ActionBarDrawerToggle;

using BrideDex.Fragments;
using BrideDex.Interfaces;

namespace BrideDex.Activities
{
	[Activity (Label = "DrawerActivity", Theme="@style/MainTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Icon="@drawable/ic_actionbar" )]	
	public class DrawerActivity : FragmentActivity, IFragmentController
	{
		/// <summary>
		/// Drawer content, keyed by group title, with one string-keyed JavaDictionary per child
		/// row. Dictionary.Add throws on a duplicate title, so the map is cleared before groups are
		/// rebuilt.
		/// </summary>
		protected Dictionary<String, ObservableCollection<JavaDictionary<String, String>>> dictGroups = new Dictionary<String, ObservableCollection<JavaDictionary<String, String>>>();
		
		protected ExpandableAdapter mDrawerListAdapter;
		
		protected DrawerLayout mDrawerLayout;
		protected ExpandableListView mDrawerList;
	 	
		protected ActionBarDrawerToggle mDrawerToggle;
		/// <summary>
		/// Group positions waiting to be expanded by the next NotifyDrawer. The list is cleared
		/// after use, so each queued position expands once.
		/// </summary>
		public List<int> DrawerGroupsToExpand = new List<int>();

		#region Fragment Controlling

		public void OnFragmentDetached (string fragmentTag, BaseFragment fragment)
		{
		}

		public void OnFragmentCompleted (string fragmentTag, BaseFragment fragment)
		{
		}

		#endregion

		/// <summary>
		/// Hides the standard title and shows the CustomActionBarTitle layout in its place. If that
		/// layout has no action_bar_title view, the custom view is still set but stays without
		/// text.
		/// </summary>
		protected void SetActionBarTitle( int stringId ){
			this.ActionBar.SetDisplayShowCustomEnabled(true); 
			this.ActionBar.SetDisplayShowTitleEnabled(false);

			var inflator = this.LayoutInflater;
			var titleView = inflator.Inflate(Resource.Layout.CustomActionBarTitle, null);
			var titleText = titleView.FindViewById<TextView>(Resource.Id.action_bar_title);
            Log.Info("SimpleListActivity", "SetActionBarTitle: " + titleText);

            if (titleText != null)
                titleText.SetText(stringId);

            var layoutParams = new ActionBar.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			this.ActionBar.SetCustomView(titleView, layoutParams);
		}


		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);	

			OverridePendingTransition(Resource.Animation.animTranslateSlideLeftOppositeEnter, Resource.Animation.animTranslateSlideLeftOppositeLeave);
		}

        protected override void OnPause()
        {
            base.OnPause();
            OverridePendingTransition(Resource.Animation.animTranslateSlideLeftEnter, Resource.Animation.animTranslateSlideLeftLeave);
        }


        /// <summary>
        /// Must run after SetContentView, because it looks up drawer_layout and left_drawer in the
        /// current layout. The click events go through the virtual handlers so subclasses can
        /// replace the behaviour.
        /// </summary>
        protected virtual void initDrawer(ExpandableAdapter adapter) {
            mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            mDrawerList = FindViewById<ExpandableListView>(Resource.Id.left_drawer);


            mDrawerListAdapter = adapter;
            mDrawerList.SetAdapter (mDrawerListAdapter);
            mDrawerList.ChildClick += (object sender, ExpandableListView.ChildClickEventArgs e) => {
                OnDrawerChildClick( sender, e );
            };
            mDrawerList.GroupClick += (object sender, ExpandableListView.GroupClickEventArgs e) => {
                OnDrawerGroupClick ( sender, e );
            };


            mDrawerToggle = new ActionBarDrawerToggle(this, mDrawerLayout,
                Resource.Drawable.ic_actionbar, 
                Resource.String.drawer_open, Resource.String.drawer_close);

            mDrawerLayout.SetDrawerListener(mDrawerToggle);
        }

		protected virtual void OnDrawerOpened ( View view ) {
		}

		protected virtual void  OnClosedDrawer ( View view ) {
		}


		/// <summary>
		/// Collapses an expanded group and expands a collapsed one, so repeated taps alternate
		/// between the two states.
		/// </summary>
		protected virtual void OnDrawerGroupClick(object sender, ExpandableListView.GroupClickEventArgs e) {
            Log.Info("DrawerActivity", "OnDrawerGroupClick: gp: " + e.GroupPosition);
            
            if (mDrawerList.IsGroupExpanded(e.GroupPosition))
            {
                mDrawerList.CollapseGroup(e.GroupPosition);
            }
            else
            {
                mDrawerList.ExpandGroup(e.GroupPosition);
            }


        }

		protected virtual void OnDrawerChildClick(object sender, ExpandableListView.ChildClickEventArgs e) {
			Log.Info ("DrawerActivity", "OnDrawerChildClick: gp/cp: " + e.GroupPosition + " / " + e.ChildPosition);
		}


		/// <summary>
		/// The add happens on the UI thread together with the adapter refresh. A title already in
		/// dictGroups makes Dictionary.Add throw inside that UI-thread action.
		/// </summary>
		protected void CreateGroup( string groupTitle, ObservableCollection<JavaDictionary<string, string>> childs ) {

			RunOnUiThread (()=>{
				dictGroups.Add( groupTitle, childs);			

				mDrawerListAdapter.NotifyDataSetChanged ();
			});
		}

        /// <summary>
        /// If initDrawer has not yet supplied an adapter, this only logs. Queued positions then
        /// stay in DrawerGroupsToExpand for a later call.
        /// </summary>
        protected void NotifyDrawer ()
        {
            if (mDrawerListAdapter != null)
            {
                RunOnUiThread(() =>
                {
                    mDrawerListAdapter.UpdateData(dictGroups);
                    for (int i = 0; i < DrawerGroupsToExpand.Count; i++)
                        mDrawerList.ExpandGroup(DrawerGroupsToExpand[i]);
                    DrawerGroupsToExpand.Clear();
                });
            }
            else
            {
                Log.Debug("NotifyDrawer", "notifyList: Activity or mDrawerListAdapter = null!");
            }
        }

        /// <summary>
        /// The base version only empties the groups; overriding versions rebuild them after calling
        /// it.
        /// </summary>
        protected virtual void UpdateDrawerList ()
        {
            dictGroups.Clear();
        }

		protected virtual void UpdateData (){
		}
	}
}
