/*
 * Shows one calendar event as an overlay inside CalendarPagerActivity. ParseBundle reads the event
 * id and title from the arguments. OnViewCreated shows the title at once, hides the detail and
 * button areas, turns the activity's progress indicator on and asks MonitorDB for the event by id.
 * Both the success and the error callback end in EventLoaded, which fills and reveals the views
 * when an event arrives and turns the progress indicator off either way. The close button and the
 * background hide the overlay, and the save and URL buttons hand the loaded event back to the
 * activity with an action name.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

using Java.Lang;

using CaldaRel.Data;
using CaldaRel.Data.Models;

using BrideDex.Activities;
using BrideDex.Fragments;
using UrlImageViewHelper;

namespace BrideDex.Fragments {
	using Android.Net;

	using Com.Bravobex.Android.Tracking;
	using BrideDex.Classes.Helper;

	public class EventFragment : BaseFragment, View.IOnClickListener {
		public static string ACTION_OPEN_URL = "ACTION_OPEN_URL";
		public static string ACTION_SAVE = "ACTION_SAVE";
		public static string ARG_TITLE = "TITLE";
		public static string ARG_ID = "ID";
		private string title = "";
		/// <summary>
		/// Stays empty unless the bundle has ARG_ID; OnViewCreated passes it to int.Parse, so it
		/// must hold an integer string by then.
		/// </summary>
		private string eventid = "";
		/// <summary>
		/// Set in EventLoaded only when the event has a contact address, and read by OnClick to
		/// build the mailto link.
		/// </summary>
		private string eventMail = "";
		/// <summary>
		/// Background view found once in OnViewCreated and tinted by event type in EventLoaded.
		/// </summary>
		private View bg;

		public static string Tag {
			get { 
				return "EventFragment";
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.event_item, container, false);
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Android.Util.Log.Info (Tag, "OnCreate ");
		}

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);
			if (bundle != null) {
				if (bundle.ContainsKey (ARG_ID)) {
					eventid = bundle.GetString (ARG_ID);
				}
				if (bundle.ContainsKey (ARG_TITLE)) {
					title = bundle.GetString (ARG_TITLE);
				}
			}
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			Android.Util.Log.Info (Tag, "OnViewCreated ");
			base.OnViewCreated (view, savedInstanceState);
			view.FindViewById<ImageButton> (Resource.Id.event_close_button).Click += delegate(object sender, EventArgs e) {
				((CalendarPagerActivity)Activity).HideOverlayFragment ();
			};
			// Bind click event to list background
			view.FindViewById<View> (Resource.Id.layout_bg).Click += delegate(object sender, EventArgs e) {
				((CalendarPagerActivity)Activity).HideOverlayFragment ();
			};
			// The bundle title is shown as HTML before the event loads, so the header is filled
			// while the rest of the layout stays hidden.
			GetTextView (Resource.Id.event_title).TextFormatted = Html.FromHtml (title);
			view.FindViewById (Resource.Id.detail_layout).Visibility = ViewStates.Invisible;
			view.FindViewById (Resource.Id.bottomOuterBar).Visibility = ViewStates.Invisible;
			((CalendarPagerActivity)Activity).SetProgressVisibility (true);

			bg = view.FindViewById (Android.Resource.Id.Background);
			// An empty or non-numeric eventid makes int.Parse throw here, before the lookup
			// starts. On a failed lookup the callback passes null, so EventLoaded only hides the
			// progress indicator and the details stay invisible.
			MonitorDB.GetEvent (int.Parse (eventid), (ev) => {
				EventLoaded (ev);
			
			}, ex => {
				EventLoaded (null);
			});
		
		}

		protected void EventLoaded (CaldaRel.Data.Models.Event ev)
		{
			if (ev != null) {
				// Track Page
				Bravobex.TrackPage ("app.de.caldarel.messekalender_weltweit.detailansicht." + ev.title, BravobexHelper.CreateContentGroups ("messekalender weltweit", "detailansicht", "not-categorized", "not-categorized"));

				// View Stuff
				View.FindViewById (Resource.Id.detail_layout).Visibility = ViewStates.Visible;
				View.FindViewById (Resource.Id.bottomOuterBar).Visibility = ViewStates.Visible;
				Color color;
				// A fair in DEU is blue, any concert red, a congress or conference light blue;
				// everything else, including a fair in another country, falls to violet blue.
				if (ev.type == "fair" && ev.country == "DEU") {
					color = Activity.Resources.GetColor (Resource.Color.blue);
				} else if (ev.type == "concert") {
					color = Activity.Resources.GetColor (Resource.Color.red);
				} else if (ev.type == "congress" || ev.type == "conference") {
					color = Activity.Resources.GetColor (Resource.Color.lightblue);
				} else {
					color = Activity.Resources.GetColor (Resource.Color.violetblue);
				}
				string datestring = ev.startDate.ToShortDateString ();
				// Compares the formatted dates, so an event starting and ending on the same day
				// shows one date, while a three-day event shows start - end.
				if (!ev.startDate.ToShortDateString ().Equals (ev.endDate.ToShortDateString ())) {
					datestring += " - " + ev.endDate.ToShortDateString ();
				}
				GetTextView (Resource.Id.event_date).Text = datestring;
				bg.SetBackgroundColor (color);
				ImageView imgView = (View.FindViewById<ImageView> (Resource.Id.left_icon));
				if (imgView != null) {
					Android.Util.Log.Info (Tag, "Image Url: " + ev.logoUrl);
					// The logo shows only for a non-empty URL other than the one excluded address;
					// otherwise the icon is set to Gone and takes no space.
					if (ev.logoUrl != null && !ev.logoUrl.Equals ("") && !ev.logoUrl.Equals ("http://www.fairorganizer.example")) {
						imgView.Visibility = ViewStates.Visible;
						imgView.SetUrlDrawable (ev.logoUrl, Android.Resource.Color.Transparent);
					} else {
						imgView.Visibility = ViewStates.Gone;
					}
				}
				//fill the view container layouts
				FillTextView (Resource.Id.location_label, Resource.Id.location_value, ev.city, false);
				FillTextView (Resource.Id.platz_label, Resource.Id.platz_value, ev.CountryName, false);
				FillTextView (Resource.Id.time_label, Resource.Id.time_value, ev.location, false);
				FillTextView (Resource.Id.interval_label, Resource.Id.interval_value, ev.frequency, false);
				FillTextView (Resource.Id.organizer_label, Resource.Id.organizer_value, ev.organizer, false);
				// Only a non-empty address gets the click listener and is stored for OnClick;
				// passing an empty string hides the mail label and value.
				if (ev.contactEmail != null && !ev.contactEmail.Equals ("")) {
					FillTextView (Resource.Id.mail_label, Resource.Id.mail_value, ev.contactEmail, true);
					eventMail = ev.contactEmail;
					GetTextView (Resource.Id.mail_value).SetOnClickListener (this);
				} else {
					FillTextView (Resource.Id.mail_label, Resource.Id.mail_value, "", true);
				}
				Button btnSave = View.FindViewById<Button> (Android.Resource.Id.Button1);
				Button btnAssociateUrl = View.FindViewById<Button> (Android.Resource.Id.Button2);

				// Each button sends the loaded event to the activity with its action name,
				// ACTION_SAVE or ACTION_OPEN_URL.
				btnSave.Click += (sender, e) => {
					((CalendarPagerActivity)Activity).OnEventClick (EventFragment.ACTION_SAVE, ev);
				};

				btnAssociateUrl.Click += (sender, e) => {
					((CalendarPagerActivity)Activity).OnEventClick (EventFragment.ACTION_OPEN_URL, ev);
				};
			}
			((CalendarPagerActivity)Activity).SetProgressVisibility (false);
		}

		/// <summary>
		/// Hides both label and value when text is null or empty, so empty fields take no space.
		/// Otherwise it shows both and sets the value as plain text, or, when formatedText is true,
		/// as parsed HTML with link clicks enabled. Nothing changes if either view is missing from
		/// the layout.
		/// </summary>
		private void FillTextView (int headlineviewId, int textviewId, string text, bool formatedText)
		{
			TextView posLabel = GetTextView (headlineviewId);
			TextView posValue = GetTextView (textviewId);
			if (posValue != null && posLabel != null) {
				if (text == null || text.Equals ("")) {
					posLabel.Visibility = ViewStates.Gone;
					posValue.Visibility = ViewStates.Gone;
				} else {
					posLabel.Visibility = ViewStates.Visible;
					posValue.Visibility = ViewStates.Visible;
					if (formatedText) {
						posValue.TextFormatted = Html.FromHtml (text);
						posValue.MovementMethod = LinkMovementMethod.Instance;
					} else {
						posValue.Text = text;
					}
				}
			}
		}

		/// <summary>
		/// Searches the fragment's own view, so it works only after OnCreateView has returned one.
		/// </summary>
		private TextView GetTextView (int id)
		{
			return View.FindViewById<TextView> (id);
		}

		public void OnClick (View v)
		{
			Android.Util.Log.Info (Tag, "Email " + eventMail);
			// Opens a chooser for a send-to mailto intent addressed to eventMail, with the bundle
			// title as the subject.
			var intent = new Intent (Intent.ActionSendto, Uri.Parse ("mailto:" + eventMail));
			intent.PutExtra (Intent.ExtraSubject, title);
			StartActivity (Intent.CreateChooser (intent, "E-Mail:"));
		}
	}
}
