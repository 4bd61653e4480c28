/*
 * Lists apps by title and opens a tapped app's Android link. OnCreate sets the layout, then Init
 * (from SimpleListActivity) binds the list to the AppsAdapter that GetAdapter returns, then
 * UpdateData loads the apps from MonitorDB and refills the shared values collection on the UI
 * thread. Each row is an ItemValue: its headline is shown in the row, and its URL is used by the
 * tap handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using CaldaRel.Data;
using CaldaRel.Data.Models;
using Com.Bravobex.Android.Tracking;
using BrideDex.Data;

namespace BrideDex.Activities
{
	/// <summary>
	/// The organiser's apps that have an Android link, by title; a tapped app opens its store link.
	/// </summary>
	[Activity (Label = "Apps", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme.Talvolio_grey", Icon = "@drawable/ic_actionbar")]
	public class AppsActivity : SimpleListActivity
	{
		public class AppsAdapter : CustomListAdapter
		{
			public AppsAdapter (Activity activity, ObservableCollection<JavaDictionary<string, string>> data) : base (activity, data)
			{
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				// Reuses a recycled row when one is given; only a new row is inflated from
				// item_app.
				var view = convertView ?? Inflater.Inflate (Resource.Layout.item_app, null);
				// Entries are the ItemValue objects built in UpdateData, and every one of them has
				// a headline entry.
				var item = GetItem (position) as ItemValue;

				var titleView = view.FindViewById<TextView> (Android.Resource.Id.Text1);
				if (titleView != null)
					titleView.Text = item [ItemValue.KEY_HEADLINE];

				return view;
			}
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.activity_apps);
			SetActionBarTitle (Resource.String.nav_apps);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			// Init must follow SetContentView because it looks up the list view. It must also come
			// before UpdateData, whose callback notifies mListAdapter.
			Init ();
			UpdateData ();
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

		protected override BaseAdapter GetAdapter ()
		{
			return new AppsAdapter (this, values);
		}

		public override void UpdateData ()
		{
			MonitorDB.GetAppsAsync ((List<Apps> apps) => {
				RunOnUiThread (() => {
					// The collection the adapter reads is changed only on the UI thread. Clearing
					// it first makes a second load replace the rows instead of appending to them.
					values.Clear ();
					foreach (var app in apps) {
						var itemValue = new ItemValue ();
						itemValue.Add (ItemValue.KEY_HEADLINE, app.title);
						itemValue.Add (ItemValue.KEY_URL, app.link_android);
						values.Add (itemValue);
					}
					mListAdapter.NotifyDataSetChanged ();
				});
			}, (Exception ex) => {
				// On failure only a log entry is written, and the list keeps whatever rows it
				// already had.
				Log.Error ("AppsActivity", "GetAppsAsync ex: " + ex);
			});
		}

		protected override void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var item = values [e.Position];
			try {
				// Opens the link with ACTION_VIEW. Any exception, such as no app handling the URI,
				// ends in a short toast instead of a crash.
				StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (item [ItemValue.KEY_URL])));
			} catch (Exception) {
				Toast.MakeText (this, Resource.String.cannot_open_appstore, ToastLength.Short).Show ();
			}
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			// The action bar's home button, enabled in OnCreate, behaves like the back key.
			if (item.ItemId == Android.Resource.Id.Home) {
				OnBackPressed ();
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}
	}
}
