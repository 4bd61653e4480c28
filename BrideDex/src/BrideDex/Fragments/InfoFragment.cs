/*
 * Fills an info screen with five texts. OnViewCreated resolves the text views, and GetInfoData
 * then loads the info record from the database asynchronously. The record's titles, texts and
 * version are copied into the views on the UI thread. A null record leaves the views as laid out,
 * and a load error is only logged.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using BrideDex.Activities;
using Android.Content;
using Android.App;

namespace BrideDex.Fragments
{
	public class InfoFragment : BaseFragment
	{
		public static string Tag{
			get{ return "InfoFragment"; }
		}

		TextView t_info_title, t_info_text, t_appinfo_title, t_appinfo_text, t_appinfo_version;

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_info, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
			InitViews (view);

			// The cast throws InvalidCastException if the fragment is hosted by anything other
			// than an InfoActivity.
			var infoview = ((InfoActivity)Activity).InfoView;
			GetInfoData ();
		}

		protected void GetInfoData(){
			Log.Info ("InfoActivity", "GetInfoData: ");
			MonitorDB.GetInfoscreenAsync ((Infoview infoview) => {
				// The null check sits inside the UI-thread callback, so even an empty result is
				// posted to the UI thread before being ignored.
				Activity.RunOnUiThread (() => {
					if(infoview != null){
						t_info_title.Text = infoview.info_title;
						t_info_text.Text = infoview.info_text;
						t_appinfo_title.Text = infoview.appinfo_title;
						t_appinfo_text.Text = infoview.appinfo_text;
						t_appinfo_version.Text = infoview.appinfo_version;
					}
				});
			}, (Exception ex) => {
				Log.Error("InfoActivity", "GetInfoscreenAsync ex: "+ex);
			});
		}

		public override void OnActivityUpdate ()
		{
			base.OnActivityUpdate ();
		}

		protected void InitViews(View view){
			t_info_title = view.FindViewById<TextView> (Resource.Id.t_info_title);
			t_info_text = view.FindViewById<TextView> (Resource.Id.t_info_text);
			t_appinfo_title = view.FindViewById<TextView> (Resource.Id.t_appinfo_title);
			t_appinfo_text = view.FindViewById<TextView> (Resource.Id.t_appinfo_text);
			t_appinfo_version = view.FindViewById<TextView> (Resource.Id.t_appinfo_version);
		}

		protected void UpdateContent(Infoview infoview){

		}
	}
}
