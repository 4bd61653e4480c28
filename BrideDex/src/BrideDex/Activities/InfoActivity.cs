/*
 * Shows a three-page pager with one action-bar tab per page. OnCreate builds the pager views,
 * starts an asynchronous load of the info screen into InfoView, and adds the tabs through
 * UpdateViews. InfoAdapter creates each page's fragment with a page key and its position in the
 * arguments. OnTabClick maps a tab back to its page by the tab's text.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;

using CaldaRel.Data;
using CaldaRel.Data.Models;
using Com.Bravobex.Android.Tracking;
using BrideDex.Fragments;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace BrideDex.Activities
{
	/// <summary>
	/// Info, imprint and contacts, a tab and a page each.
	/// </summary>
	[Activity (Label = "InfoActivity", Theme = "@style/Theme.Talvolio_grey", Icon = "@drawable/ic_actionbar", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class InfoActivity : SimplePagerActivity
	{
		/// <summary>
		/// Null until the success callback of GetInfoscreenAsync runs; OnCreate does not wait for
		/// it.
		/// </summary>
		public Infoview InfoView { get; private set; }

		readonly List<string> tabTexts = new List<string> ();

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.activity_pager);
			InitViews (Resource.String.nav_info);
			SetActionBarTitle (Resource.String.nav_info);

			MonitorDB.GetInfoscreenAsync ((Infoview infoview) => {
				InfoView = infoview;
			}, (Exception ex) => {
				Log.Error ("InfoActivity", "GetInfoscreenAsync ex: " + ex);
			});

			UpdateViews (true);
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			Bravobex.ActivityStart (this);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			Bravobex.ActivityStop (this);
		}

		protected override FragmentStatePagerAdapter GetAdapter ()
		{
			return new InfoAdapter (SupportFragmentManager);
		}

		protected override void UpdateViews (bool useTabNavigation)
		{
			base.UpdateViews (useTabNavigation);
			// Tabs are added only when the bar has none, so repeated UpdateViews calls do not add
			// them twice.
			if (ActionBar.TabCount == 0) {
				tabTexts.Add (GetString (Resource.String.tab_info));
				tabTexts.Add (GetString (Resource.String.tab_impress));
				tabTexts.Add (GetString (Resource.String.tab_contact));

				foreach (var text in tabTexts)
					ActionBar.AddTab (ActionBar.NewTab ().SetText (text).SetTabListener (this));
			}
		}

		public override void OnTabClick (ActionBar.Tab tab)
		{
			// A tab's index in tabTexts is its page index, because the tabs were added in the same
			// order as InfoAdapter's pages. A text not in the list gives -1 and leaves the page
			// unchanged.
			var index = tabTexts.IndexOf (tab.Text);
			if (mViewPager != null && index != -1)
				mViewPager.SetCurrentItem (index, true);
		}

		public class InfoAdapter : FragmentStatePagerAdapter
		{
			static readonly string[] pages = { "info", "impressum", "kontakt" };

			public InfoAdapter (FragmentManager fm) : base (fm) { }

			public override Fragment GetItem (int position)
			{
				// Positions 0 and 1 pick the info and imprint fragments; every other position gets
				// the contact fragment.
				BaseFragment fragment;
				switch (position) {
				case 0:
					fragment = new InfoFragment ();
					break;
				case 1:
					fragment = new ImpressFragment ();
					break;
				default:
					fragment = new ContactFragment ();
					break;
				}

				var args = new Bundle ();
				// The page key comes from pages at the same index. For example, position 2 gets
				// "kontakt" together with a ContactFragment.
				args.PutString (BaseFragment.ARG_ID, pages [position]);
				args.PutInt (BaseFragment.ARG_POS, position);
				fragment.Arguments = args;
				return fragment;
			}

			/// <summary>
			/// Three pages, matching the three tabs added in UpdateViews.
			/// </summary>
			public override int Count {
				get { return pages.Length; }
			}
		}
	}
}
