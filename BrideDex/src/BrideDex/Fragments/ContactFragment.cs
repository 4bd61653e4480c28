/*
 * Lists contact entries in a list fragment. When the view is created the list data is cleared and
 * contacts are requested from the database asynchronously. The callback turns each contact into an
 * ItemValue keyed by headline, mail, name and phone, and appends it to the shared ListData
 * collection. It then notifies the adapter on the UI thread. The nested ContactAdapter, which
 * InitAdapter builds over that same ListData, fills each row and sends a tracking event when the
 * phone or mail field is tapped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using BrideDex.Data;
using Android.Util;
using Android.App;
using Android.OS;

namespace BrideDex.Fragments
{
	public class ContactFragment : ListFragment
	{
		public static string Tag{
			get{ return "ContactFragment"; }
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}


		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
			// The load callback only appends to ListData, so the clear has to happen before
			// GetContactData starts.
			ClearListData ();

			GetContactData ();
		}


		protected void GetContactData(){
			// Items are added inside the callback, but the adapter notification goes through
			// RunOnUiThread because list views may only be touched on the UI thread. A load error
			// is only logged and leaves the list as it was.
			MonitorDB.GetContactsAsync ((List<Contact> contacts) => {
				foreach(Contact contact in contacts){
					ItemValue itemValue = new ItemValue();
					itemValue.Add (ItemValue.KEY_HEADLINE, contact.headline);
					itemValue.Add (ItemValue.KEY_MAIL, contact.mail);
					itemValue.Add (ItemValue.KEY_NAME, contact.name);
					itemValue.Add (ItemValue.KEY_PHONE, contact.phone);

					ListData.Add(itemValue);
				}

				Activity.RunOnUiThread (() => {
					mListAdapter.NotifyDataSetChanged();
				});
			}, (Exception ex) => {
				Log.Error("InfoActivity", "GetContactData ex: "+ex);
			});
		}


		/// <summary>
		/// ContactAdapter gets the same ListData instance the load callback appends to, so
		/// NotifyDataSetChanged is enough to show newly added contacts.
		/// </summary>
		protected override CustomListAdapter InitAdapter ()
		{
			mListAdapter = new ContactAdapter (Activity, ListData);
			return mListAdapter;
		}


		public class ContactAdapter : CustomListAdapter{
			public ContactAdapter(Activity activity, ObservableCollection<JavaDictionary<string, string>> data) : base(activity, data){
				
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				var view = convertView;

				// Rows are recycled: a new row_contact view is inflated only when the list offers
				// no old row to reuse.
				if (view == null) {
					view = Inflater.Inflate (Resource.Layout.row_contact, null);
				}

				var item = GetItem (position) as ItemValue;
				// The current item is stored in the row's Tag. The click handlers read view.Tag
				// when they fire, so they report the contact the row shows now, not the one it was
				// first built for.
				view.Tag = item;

				Log.Info ("ContactAdapter", "GetView: " + item[ItemValue.KEY_HEADLINE]);

				TextView tHeadline = view.FindViewById<TextView> (Resource.Id.t_headline);
				TextView tTitle = view.FindViewById<TextView> (Resource.Id.t_title);
				TextView tPhone = view.FindViewById<TextView> (Resource.Id.t_phone);
				TextView tMail = view.FindViewById<TextView> (Resource.Id.t_mail); 

				if (tHeadline != null) {
					tHeadline.Text = item [ItemValue.KEY_HEADLINE];
				}
				if(tTitle != null){
					tTitle.Text = item[ItemValue.KEY_NAME];
				}
				if(tPhone != null){
					tPhone.Text = item[ItemValue.KEY_PHONE];

					// A handler is attached only to a freshly inflated row, since a recycled row
					// already carries one. Adding another would send the tracking event more than
					// once per tap.
					if (convertView == null)
					tPhone.Click += (object sender, EventArgs args) => {
						var action = "app.de.caldarel.info_kontakt.kontakt";
						var acType = "ID_Button_Telefon";
						var customData = new System.Collections.Generic.Dictionary<string,string>();
						customData.Add("ck11", ((ItemValue)view.Tag) [ItemValue.KEY_NAME]);
						customData.Add("cb5", "kontaktaufnahme_telefon");
						Com.Bravobex.Android.Tracking.Bravobex.TrackAction(action, acType, customData);
					};
				}
				if (tMail != null) {
					tMail.Text = item[ItemValue.KEY_MAIL];

					if (convertView == null)
					tMail.Click += (object sender, EventArgs args) => {
						var action = "app.de.caldarel.info_kontakt.kontakt";
						var acType = "ID_Button_Email";
						var customData = new System.Collections.Generic.Dictionary<string,string>();
						customData.Add("ck12", ((ItemValue)view.Tag) [ItemValue.KEY_MAIL]);
						customData.Add("cb5", "kontaktaufnahme_email");
						Com.Bravobex.Android.Tracking.Bravobex.TrackAction(action, acType, customData);
					};
				}

				return view;
			}
		}
	}
}
