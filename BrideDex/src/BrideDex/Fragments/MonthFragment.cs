/*
 * Draws one calendar month. The arguments give month and year. OnViewCreated asks the hosting
 * CalendarPagerActivity's calendar adapter for that month's events under the user filter, and the
 * result feeds both the month grid view and an overlay GridView of day cells. DayAdapter turns
 * each CalendarDay into a vertical stack of fixed-height bars, one per slot row, coloured by
 * GetEventColor and shaped by whether the day starts, ends or continues the event. A tap on an
 * overlay cell passes that day to the activity's ShowEventList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using CaldaRel.Data.Models;
using CaldaRel.Shared.Calendar;
using BrideDex.Activities;
using BrideDex.Views;

namespace BrideDex.Fragments
{
	/// <summary>
	/// One month page of the calendar: the month grid (MFCalendarView) and over it a cell per day with the bars of
	/// the events that day belongs to, one row per parallel slot; a tapped day shows its events.
	/// </summary>
	public class MonthFragment : BaseFragment
	{
		public static string ARG_TS = "ts";
		public static string ARG_MONTH = "month";
		public static string ARG_YEAR = "year";

		/// <summary>
		/// Bar height in dp, multiplied by density: 20 dp at density 2.0 gives 40 pixels.
		/// </summary>
		const int BAR_HEIGHT_DP = 20;

		private int month;
		private int year;
		private float density = 1f;
		private MFCalendarView calendarView;
		private GridView overlay;
		private List<CalendarDay> days = new List<CalendarDay> ();

		protected override void ParseBundle (Bundle bundle)
		{
			base.ParseBundle (bundle);
			if (bundle != null && bundle.ContainsKey (ARG_MONTH)) {
				// Month and year arrive as strings, and int.Parse throws if either is not a
				// number. Both are read whenever ARG_MONTH is present.
				month = int.Parse (bundle.GetString (ARG_MONTH));
				year = int.Parse (bundle.GetString (ARG_YEAR));
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.fragment_month, container, false);
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);

			density = Resources.DisplayMetrics.Density;
			calendarView = view.FindViewById<MFCalendarView> (Resource.Id.calendarView);
			overlay = view.FindViewById<GridView> (Resource.Id.calendarOverlay);
			overlay.ItemClick += (sender, e) => {
				var activity = Activity as CalendarPagerActivity;
				// Taps beyond the loaded days, or before any have loaded, are ignored.
				if (activity != null && e.Position < days.Count)
					activity.ShowEventList (days [e.Position]);
			};

			// The host must be a CalendarPagerActivity; this cast throws otherwise.
			var pager = (CalendarPagerActivity)Activity;
			pager.calendarAdapter.getEventsForMonthAsync (month, year, CaldaRel.Shared.Settings.Constants.DeviceLanguage, pager.userFilter, (container) => {
				var activity = Activity;
				// A fragment detached before the result arrives has no activity, and the result is
				// dropped.
				if (activity == null)
					return;
				activity.RunOnUiThread (() => {
					// days, the month view and the overlay adapter are updated together on the UI
					// thread, so taps index the same list the cells were built from.
					days = container.CalendarDays;
					calendarView.SetCalendarItems (month, container, density);
					overlay.Adapter = new DayAdapter (activity, days, density);
				});
			}, (ex) => {
				Log.Error ("MonthFragment", "getEventsForMonthAsync " + ex);
			});
		}

		public static Color GetEventColor (Activity activity, Event ev)
		{
			// Checked in order: a fair in DEU is blue, a concert red, and a congress or conference
			// light blue. Anything else, including a fair in another country, is violet blue.
			if (ev.type == "fair" && ev.country == "DEU")
				return activity.Resources.GetColor (Resource.Color.blue);
			if (ev.type == "concert")
				return activity.Resources.GetColor (Resource.Color.red);
			if (ev.type == "congress" || ev.type == "conference")
				return activity.Resources.GetColor (Resource.Color.lightblue);
			return activity.Resources.GetColor (Resource.Color.violetblue);
		}

		class DayAdapter : BaseAdapter
		{
			readonly Activity activity;
			readonly List<CalendarDay> days;
			readonly float density;

			public DayAdapter (Activity activity, List<CalendarDay> days, float density)
			{
				this.activity = activity;
				this.days = days;
				this.density = density;
			}

			public override int Count {
				get { return days.Count; }
			}

			public override Java.Lang.Object GetItem (int position)
			{
				// Cells are built from days directly, so no item object is exposed.
				return null;
			}

			public override long GetItemId (int position)
			{
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				var day = days [position];
				// A new cell is built on every call; convertView is not reused.
				var cell = new LinearLayout (activity);
				cell.Orientation = Orientation.Vertical;
				int barHeight = (int)(BAR_HEIGHT_DP * density);
				// The number of rows reaches the highest slot index. Slots 0 and 2 give three
				// rows, and row 1 stays an empty bar so bars line up with those of neighbouring
				// days.
				int rows = day.SlotItems.Count == 0 ? 0 : day.SlotItems.Max (it => it.SlotIndex) + 1;

				for (int row = 0; row < rows; row++) {
					// Only the first slot with a given index is drawn in its row.
					var slot = day.SlotItems.FirstOrDefault (it => it.SlotIndex == row);
					var bar = new FrameLayout (activity);
					cell.AddView (bar, new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, barHeight));
					if (slot == null)
						continue;

					// Only the date parts are compared. An event that starts and ends on this day
					// is StartAndEnd; one that passes through it is Middle.
					bool isStart = slot.StartDate.Date == day.Date.Date;
					bool isEnd = slot.EndDate.Date == day.Date.Date;
					var type = isStart && isEnd ? MFCalendarItemViewType.StartAndEnd
						: isStart ? MFCalendarItemViewType.Start
						: isEnd ? MFCalendarItemViewType.End
						: MFCalendarItemViewType.Middle;
					bar.AddView (new MFCalendarItemView (activity, type, GetEventColor (activity, slot.Event), density),
						new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
					// The title starts the bar on its first day and again at the start of each week.
					if (isStart || position % 7 == 0)
						bar.AddView (new MFCalendarItemText (activity, slot.Event.title, density),
							new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
				}
				return cell;
			}
		}
	}
}
