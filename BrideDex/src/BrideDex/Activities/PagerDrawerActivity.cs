/*
 * Base for pager activities that add a left navigation drawer holding an expandable list. A
 * subclass sets a layout containing drawer_layout and left_drawer, then calls initDrawer with its
 * adapter. It fills dictGroups (group title to child rows) through CreateGroup and pushes it to
 * the adapter with NotifyDrawer. Group taps toggle expansion, child taps only log unless
 * overridden, and any tab click or reselect closes the drawer.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrideDex.Data;
using System.Collections.ObjectModel;
using BrideDex.Fragments;
using BrideDex.Views;
using BrideDex.Classes;
using BrideDex.Classes.Helper;
using Com.Bravobex.Android.Tracking;

namespace BrideDex.Activities
{
	[Activity (Label = "PagerDrawerActivity")]			
    public class PagerDrawerActivity : SimplePagerActivity
	{
		protected Adapter.ExpandableAdapter mDrawerListAdapter;
		protected DrawerLayout mDrawerLayout;
		protected ExpandableListView mDrawerList;
		protected ActionBarDrawerToggle mDrawerToggle;
		protected List<string> lstKeys=new List<string>();
		/// <summary>
		/// Maps each group title to the child rows under it; NotifyDrawer hands this dictionary to
		/// the drawer adapter.
		/// </summary>
		protected Dictionary<string, ObservableCollection<JavaDictionary<string,string>>> dictGroups = new Dictionary<string, ObservableCollection<JavaDictionary<string,string>>>();

		/// <summary>
		/// Group indexes to expand at the next NotifyDrawer. That call expands them and then
		/// empties the list, so each request is applied once.
		/// </summary>
		public List<int> DrawerGroupsToExpand = new List<int>();
			
		protected virtual void initDrawer(Adapter.ExpandableAdapter adapter)
		{
            // Both views come from the current layout, so this must run after SetContentView.
            mDrawerLayout = FindViewById<DrawerLayout> (Resource.Id.drawer_layout);
            mDrawerList = FindViewById<ExpandableListView> (Resource.Id.left_drawer);
			//create the adapter
			mDrawerListAdapter = adapter;
		
			//set the adapter
            mDrawerList.SetAdapter (mDrawerListAdapter);

			mDrawerList.ChildClick += (sender, e) => {
				OnDrawerChildClick(sender,e);};
			mDrawerList.GroupClick += (sender, e) => {
				OnDrawerGroupClick(sender,e);
			};

			// Registering the toggle as the drawer listener keeps the action-bar drawer icon in
			// step with the drawer opening and closing.
			mDrawerToggle = new ActionBarDrawerToggle(this, mDrawerLayout, Resource.Drawable.ic_drawer,Resource.String.initialized_open_close_description, Resource.String.initialized_close_description);
			mDrawerLayout.SetDrawerListener (mDrawerToggle);
		}

		protected virtual void  OnDrawerOpened(View view){
		}
			
		protected virtual void  OnClosedDrawer(View view){
		}
		/// <summary>
		/// Needs initDrawer to have run, because mDrawerLayout is used without a null check. The
		/// drawer is closed only when it is open.
		/// </summary>
		protected virtual void CloseDrawers(){
			if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.left_drawer)))
				mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.left_drawer));
		}

		protected virtual void OnDrawerGroupClick(object sender, ExpandableListView.GroupClickEventArgs e){
			Log.Info("PagerDrawerActivity","OnDrawerGroupClick: gp: "+e.GroupPosition);
			// Toggles the tapped group: an expanded group collapses and a collapsed one expands.
			if (mDrawerList.IsGroupExpanded (e.GroupPosition))
				mDrawerList.CollapseGroup (e.GroupPosition);
			else {
				mDrawerList.ExpandGroup (e.GroupPosition);
			}
		}

		protected virtual void OnDrawerChildClick(object sender, ExpandableListView.ChildClickEventArgs e){
			Log.Info("PagerDrawerActivity","OnDrawerChildClick: gp/cp: "+e.GroupPosition+" / "+e.ChildPosition);
		}
			
		/// <summary>
		/// Adds the group on the UI thread. Dictionary.Add throws if the title is already present,
		/// so each title can be added only once between clears.
		/// </summary>
		protected void CreateGroup(string groupTitle, ObservableCollection<JavaDictionary<string,string>> childs){
			this.RunOnUiThread (() => {
				dictGroups.Add(groupTitle, childs);
				mDrawerListAdapter.NotifyDataSetChanged ();
			});
		}

		protected void NotifyDrawer(){
			// Without an adapter, that is before initDrawer, nothing is updated and the queued
			// expansions wait for a later call.
			if (mDrawerListAdapter != null) {
				this.RunOnUiThread (() => {
					mDrawerListAdapter.UpdateData (dictGroups);
					for (int i=0; i<DrawerGroupsToExpand.Count; i++) {
						mDrawerList.ExpandGroup (DrawerGroupsToExpand [i]);
					}
					DrawerGroupsToExpand.Clear ();
				});
			} else {
				Log.Debug ("NotifyDrawer", "notifyList: Activity or mDrawerListAdapter = null!");
			}
		}

		/// <summary>
		/// Only empties dictGroups; the drawer adapter sees the change at the next NotifyDrawer.
		/// </summary>
		protected virtual void UpdateDrawerList(){
        	dictGroups.Clear();
		}

		protected virtual void UpdateData(){
		}
		/// <summary>
		/// Switching or reselecting a tab closes the drawer before the page is seen.
		/// </summary>
		public override void OnTabClick (Android.App.ActionBar.Tab tab)
		{
			base.OnTabClick (tab);
			CloseDrawers();
		}
		public override void OnTabReselected (Android.App.ActionBar.Tab tab)
		{
			base.OnTabReselected (tab);
			CloseDrawers();
		}
	}
}
