/*
 * Drawer activity whose right-edge drawer lists the filter groups of a FilterNavigationNews and
 * lets the user change their selections. UpdateDrawerList turns each filter group into a drawer
 * group of ItemValue rows (headline, selected state, selectable flag) and queues it for expansion.
 * Tapping a row updates selection according to the group's choice type, saves the filters to user
 * settings, and calls UpdateData when something changed so subclasses can reload. The filter
 * action item and the back button open and close the drawer, and Home behaves like back.
 * NavigationItems must be set before the drawer is rebuilt or clicked.
 */
using BrideDex.Adapter;
using CaldaRel.Shared.Navigation;
using BrideDex.Data;

using System;
using System.Collections.ObjectModel;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Widget;

using Java.Lang;
using Android.Content.PM;
using Android.OS;
using Android.Util;


namespace BrideDex.Activities
{
	[Activity (Label = "FilterDrawerActivity", Theme="@style/MainTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Icon="@drawable/ic_actionbar" )]
	public class FilterDrawerActivity : DrawerActivity
	{
		public FilterNavigationNews FilterNavigationStructure;
		public FilterNavigationNews NavigationItems;


		/// <summary>
		/// Queues every filter group, so the next NotifyDrawer shows them all expanded again.
		/// </summary>
		protected override void OnClosedDrawer (View view){
			if (NavigationItems.FilterGroups != null) {
				for (int i = 0; i < NavigationItems.FilterGroups.Count; i++)
					DrawerGroupsToExpand.Add (i);
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			this.ActionBar.SetDisplayHomeAsUpEnabled (true);
		}

		protected void initDrawerAdapter (){
			initDrawer (new FilterDrawerAdapter(this, dictGroups));
		}

		/// <summary>
		/// Does nothing until NavigationItems has been set. Otherwise it clears the old groups and
		/// the expansion queue before building the new ones.
		/// </summary>
		protected override void UpdateDrawerList(){
			if (NavigationItems == null)
				return;
				
			base.UpdateDrawerList();
			DrawerGroupsToExpand.Clear ();

			Log.Info ("FilterDrawer", "UpdateDrawerList");
			Log.Info ("FilterDrawer", "this.NavigationItems: " + (NavigationItems == null).ToString() + " = " + ( mDrawerListAdapter == null && NavigationItems != null ).ToString());		

			// Add Drawer Items
			Log.Info ("FilterDrawer", "InitDrawerList Update Data");

			RunOnUiThread (() => {


				for (int i=0; i<NavigationItems.FilterGroups.Count();i++) {
					var navGroup = NavigationItems.FilterGroups [i];
					// A null filter group is skipped and gets neither a drawer group nor an
					// expansion entry.
					if (navGroup != null) {
						ObservableCollection<JavaDictionary<string, string>> items = new ObservableCollection<JavaDictionary<string, string>>();
						for (int j=0; j<navGroup.Items.Count();j++) {
							var item = navGroup.Items [j];

							var value = new ItemValue ();
							value.Add (ItemValue.KEY_HEADLINE, item.Title);
							value.Add (ItemValue.KEY_IS_SELECTED, item.IsSelected.ToString ());
							// Every row is marked selectable. The selected state is stored as the
							// text of a bool ("True" or "False").
							value.Add (ItemValue.KEY_IS_SELECTABLE, "true");

							items.Add (value);
						}

						CreateGroup (NavigationItems.FilterGroups [i].Title, items);
						DrawerGroupsToExpand.Add (i);
					}
				}

				mDrawerListAdapter.NotifyDataSetChanged ();
				NotifyDrawer ();
			});

			for (int i=0; i<DrawerGroupsToExpand.Count; i++)
				mDrawerList.ExpandGroup (DrawerGroupsToExpand[i]);
			DrawerGroupsToExpand.Clear ();
		}

		/// <summary>
		/// Single choice: tapping the row that is already selected changes nothing. Tapping another
		/// row deselects the current one, if any, and selects the tapped one. For example, with A
		/// selected, tapping B leaves A false, B true and changed true. Multiple choice: the row is
		/// toggled. The exception is a group that needs at least one selection, where this row is
		/// the only one selected; that tap returns before anything is saved.
		/// </summary>
		protected override void OnDrawerChildClick(object sender, ExpandableListView.ChildClickEventArgs e) {
			base.OnDrawerChildClick( sender, e );

			var ng = NavigationItems.FilterGroups [e.GroupPosition];
			var ni = ng.Items [e.ChildPosition];

			Log.Info ("NewsActivity", "OnDrawerChildClick: ng/ni: " + ng + " / " + ni);

			bool changed = false;

			if (ng.FilterType == CaldaRel.Shared.FilterNavigationGroupType.SingleChoice) {
				var currentSelected = ng.Items.Where (it => it.IsSelected).FirstOrDefault ();
				if (currentSelected != ni) {
					changed = true;
					if (currentSelected != null)
						currentSelected.IsSelected = false;
					ni.IsSelected = true;
				}
			} else {
				if ( ng.RequiresAtLeastOneSelectedItem && ng.SelectedItems.Count == 1 && ng.SelectedItems.Contains( ni ) && ni.IsSelected == true )
					return;
				ni.IsSelected = !ni.IsSelected;
				changed = true;
			}
				
			// Settings are saved even when a single-choice tap changed nothing, but UpdateData
			// only runs on a real change.
			NavigationItems.SaveInUserSettings ();
			Log.Info ("NewsActivity", "OnDrawerChildClick: changed: " + changed.ToString ());

			if( changed )
				UpdateData ();
		}


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.news, menu);
			return true;
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			Log.Info ("FilterDrawer", "OnOptionsItemSelected: " + item.ItemId + " // " + Resource.Id.action_filter);

			switch (item.ItemId) {
				case (Android.Resource.Id.Home):
					OnBackPressed ();
					return true;                
				case Resource.Id.action_filter:
					Log.Info ("FilterDrawer", "OnOptionsItemSelected: DrawerLayout: " + mDrawerLayout);
					Log.Info ("FilterDrawer", "OnOptionsItemSelected: drawerList:   " + mDrawerList); 
					try {
						Log.Info ("FilterDrawer", "OnOptionsItemSelected: dl.IsDrawerOpen(drawerView): " + mDrawerLayout.IsDrawerOpen ((int)GravityFlags.Right));
	
					} catch (System.Exception ex ) {
						Log.Info ("FilterDrawer", "OnOptionsItemSelected: Exception: " + ex);
					}

			
					// The filter drawer sits on the right edge, so the right gravity is used for
					// both the check and the toggle.
					if (mDrawerLayout.IsDrawerOpen ((int)GravityFlags.Right)) {
						mDrawerLayout.CloseDrawer ((int)GravityFlags.Right);
					} else {
						mDrawerLayout.OpenDrawer ((int)GravityFlags.Right);
					}

					return true;
			}

			return base.OnOptionsItemSelected (item);
		}


		/// <summary>
		/// When the filter drawer is open, back only closes it; a second press leaves the activity.
		/// </summary>
		public override void OnBackPressed ()
		{
			if (mDrawerLayout.IsDrawerOpen ((int)GravityFlags.Right)) {
				mDrawerLayout.CloseDrawer ((int)GravityFlags.Right); 
			}
            else {
				base.OnBackPressed ();
			}
		}
	}
}
