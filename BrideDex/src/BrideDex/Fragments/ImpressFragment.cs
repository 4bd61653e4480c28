/*
 * Shows imprint and disclaimer text. OnViewCreated first looks up the four text views and then
 * asks the database for the imprint asynchronously. When a non-null imprint arrives, the texts are
 * set on the UI thread. A null result leaves the views unchanged, and an error is only logged.
 * Tapping the description sends a fixed email-contact tracking event.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using Android.Content;
using Android.App;

namespace BrideDex.Fragments
{
	public class ImpressFragment : BaseFragment
	{
		public static string Tag{
			get{ return "ImpressFragment"; }
		}

		TextView t_title, t_description, t_disclaimer_title, t_disclaimer_text;

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_impress, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
			// InitViews must run before GetImpressData, because the load callback writes into the
			// view fields that InitViews assigns.
			InitViews (view);

			GetImpressData ();
		}


		protected void GetImpressData(){
			MonitorDB.GetImprintAsync ((Imprint imprint) => {
				if(imprint != null){
					Activity.RunOnUiThread(()=>{
						t_title.Text = imprint.title;
						t_description.Text = imprint.description;
						t_disclaimer_title.Text = imprint.disclaimer_title;
						t_disclaimer_text.Text = imprint.disclaimer;
					});
				}
			}, (Exception ex) => {
				Log.Error("InfoActivity", "GetImpressData ex: "+ex);
			});
		}


		protected void InitViews(View view){
			t_title = view.FindViewById<TextView> (Resource.Id.t_title);
			t_description = view.FindViewById<TextView> (Resource.Id.t_description);
			t_disclaimer_title = view.FindViewById<TextView> (Resource.Id.t_disclaimer_title);
			t_disclaimer_text = view.FindViewById<TextView> (Resource.Id.t_disclaimer_text);

			// The handler only reports a tracking action with fixed values; it opens nothing
			// itself.
			t_description.Click += (object sender, EventArgs args) => {

				var action = "app.de.caldarel.info_kontakt.impressum";
				var acType = "ID_Button_Email";
				var customData = new System.Collections.Generic.Dictionary<string,string>();
				customData.Add("ck12", "info@tradefair.example");
				customData.Add("cb5", "kontaktaufnahme_email");
				Com.Bravobex.Android.Tracking.Bravobex.TrackAction(action, acType, customData);
			};
		}
	}
}
