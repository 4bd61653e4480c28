/*
 * Runs a month-by-month event calendar with an action-bar tab and a swipeable page for each month,
 * a two-level filter drawer, and an overlay area for a day's event list, one event's details or
 * search results. On resume, a worker thread builds the month items and tab captions, loads the
 * filters, wires the drawer adapters and adds the tabs; UI work is posted with RunOnUiThread.
 * Overlay state lives in overlayMode, TouchedDay, FoundEvents and CurrentContentFragment, so
 * closing an overlay can fall back to the touched day's list. Saving an event hands an all-day
 * entry to the device calendar through an edit intent; on return, the day list is shown again.
 * Filter choices toggle items in the loaded filter model, which recomputes userFilter and forces
 * every month page to be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Bravobex.Android.Tracking;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared;
using CaldaRel.Shared.Calendar;
using CaldaRel.Shared.Navigation;
using BrideDex.Classes.Helper;
using BrideDex.Data;
using BrideDex.Fragments;
using Math = Java.Lang.Math;
using Object = Java.Lang.Object;
using Thread = System.Threading.Thread;
using Timer = System.Timers.Timer;

namespace BrideDex.Activities
{
	/// <summary>
	/// ConfigurationChanges covers orientation and screen size, so rotating the device keeps this
	/// instance alive instead of recreating it. The loaded data, drawer state and overlay state
	/// therefore survive rotation.
	/// </summary>
	[Activity (Label = "CalendarPagerActivity", Icon = "@drawable/ic_actionbar", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@style/Theme.Messe_ffm_grey")]
	public class CalendarPagerActivity : PagerDrawerActivity
	{
		/// <summary>
		/// Request code passed to StartActivityForResult in SaveEvent; OnActivityResult compares
		/// against it to reopen the day list.
		/// </summary>
		public const int   REQUESTCODE_SAVE_EVENT = 5;
		/// <summary>
		/// Values of overlayMode, which records what the overlay container shows; -1 means nothing
		/// is shown.
		/// </summary>
		public const int   OVERLAY_MODE_LIST = 0;
		public const int   OVERLAY_MODE_EVENT = 1;
		public const int   OVERLAY_MODE_SEARCH = 2;


		public static String Tag { get { return "CalendarPagerActivity";} } 
		/// <summary>
		/// Month offsets from today that InitData generates, inclusive on both ends: -12 through
		/// 13, which is 26 months.
		/// </summary>
		public       const int  MONTH_RANGE_PAST =-12; 
		/// <summary>
		/// GetAdapter adds the absolute values of both bounds, 12 + 13 = 25, so the pager exposes
		/// offsets -12..12 and tabs exist for the same 25 months.
		/// </summary>
		public     const int  MONTH_RANGE_FUTURE =13;

		public int InitScrollPos = 0;

		protected ListView mDrawerList1;
		protected BaseAdapter mDrawerListAdapter1;
		protected BaseAdapter mDrawerListAdapter2;
		protected ListView mDrawerList2;
		protected bool SecondDrawerIsOpen;
		protected FilterNavigationGroup SelectedFilterGroup;

	    /// <summary>
	    /// Tab captions in pager order; a tab's position in this list is also its pager index,
	    /// which OnTabClick looks up by caption.
	    /// </summary>
	    private List<string> tabTexts = new List<string>();
	    /// <summary>
	    /// -1 means not yet set; OnTimerElapsed sets it to 12.
	    /// </summary>
	    private int InitTabIndex = -1;
		public ObservableCollection<MonthValue> MonthItems { get; set; }

		private int overlayMode = -1;
		public CalendarDay    TouchedDay;
		protected List<Event> FoundEvents;
		protected BaseFragment CurrentContentFragment;
		/// <summary>
		/// The same collection instances are handed to the drawer adapters. Clearing and refilling
		/// them, then calling NotifyDataSetChanged, updates the lists without replacing the
		/// adapters.
		/// </summary>
		protected ObservableCollection<JavaDictionary<string, string>> FirstLevelData = new ObservableCollection<JavaDictionary<string, string>>();
		protected ObservableCollection<JavaDictionary<string, string>> SecondLevelData = new ObservableCollection<JavaDictionary<string, string>>();
		public CalendarAdapter calendarAdapter = new CalendarAdapter();

		private FilterNavigationCalendar filter;
		public  EventFilter          userFilter;

		/// <summary>
		/// Holds the most recently tapped group key and item headline, which become the custom
		/// tracking parameters sent with each filter toggle.
		/// </summary>
		private FilterTracker filterTracker = new FilterTracker ();

		/// <summary>
		/// Records a tracking page view, sets a fade transition and inflates the pager-and-drawer
		/// layout. Data loading is left to OnResume, so the progress bar stays visible until
		/// UpdateViews hides it.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);


			Bravobex.TrackPage ("app.de.caldarel.messekalender_weltweit", BravobexHelper.CreateContentGroups("messekalender weltweit", "not-categorized", "not-categorized", "not-categorized"));

			Log.Debug ("CalendarPager", "OnCreate bundle : " + bundle);
			this.OverridePendingTransition (Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out);
			

			SetContentView (Resource.Layout.pager_with_drawer);
			InitViews (Resource.String.str_events);

			SetProgressBarVisibility (true);
			SetActionBarTitle (Resource.String.str_events);
		}


		protected override void OnPause ()
		{
			base.OnPause ();
			Log.Info ("CalendarPager", "OnPause: ");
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


		/// <summary>
		/// Sets the flag that makes OnResume skip its data load, so a return from a stopped state
		/// reuses the months, filters and tabs already built.
		/// </summary>
		protected override void OnRestart ()
		{
			base.OnRestart ();
			isRestarted = true;
			Log.Info ("CalendarPager", "OnRestart: isRestarted " + isRestarted.ToString ());
		}

		/// <summary>
		/// Never reset once set, so every resume after the first restart skips the reload.
		/// </summary>
		private bool isRestarted = false;
		protected override void OnResume ()
		{			
			base.OnResume ();
 
			Log.Info ("CalendarPager", "isFirstInit: " + (mDrawerListAdapter1 == null).ToString ());
			// Loads on the thread pool so building months and reading filters does not block the
			// UI thread. Drawer lists are refreshed and brought in front of the pager on the UI
			// thread afterwards.
			if(!isRestarted)
			{
				System.Threading.ThreadPool.QueueUserWorkItem (state =>
				{
					InitData ();	
					InitDrawerAdapter ();

					UpdateViews (true);
					RunOnUiThread (UpdateDrawerList);

					RunOnUiThread(() =>
						{
							mDrawerList1.BringToFront();
							mDrawerList2.BringToFront();
						});
				});
			}
		}


		/// <summary>
		/// Looks the drawer views up again on each call, but creates adapters, the drawer toggle
		/// and ItemClick subscriptions only when they are still null. A repeated call therefore
		/// never attaches a second click handler.
		/// </summary>
		protected void InitDrawerAdapter ()
		{
			mDrawerLayout = FindViewById<DrawerLayout> (Resource.Id.drawer_layout);
			mDrawerList1 = FindViewById<ListView> (Resource.Id.drawer_list_1);

			if (mDrawerListAdapter1 == null)
			{
				mDrawerListAdapter1 = new FirstDrawerAdapter (this, FirstLevelData);
				mDrawerList1.ItemClick += OnFirstLevelClick;
			}
			if (mDrawerToggle == null)
			{
				mDrawerToggle = new ActionBarDrawerToggle (this, mDrawerLayout, Resource.Drawable.ic_drawer, Resource.String.drawer_open, Resource.String.drawer_close);
				mDrawerLayout.SetDrawerListener (mDrawerToggle);
			}

			mDrawerList2 = FindViewById<ListView> (Resource.Id.drawer_list_2);
			if (mDrawerListAdapter2 == null)
			{
				mDrawerListAdapter2 = new SecondDrawerAdapter (this, SecondLevelData);
				mDrawerList2.ItemClick += OnSecondLevelClick;
			}


			// The adapters are assigned on the UI thread because this method runs from the worker
			// thread in OnResume.
			RunOnUiThread (() =>
				{
					mDrawerList1.Adapter = mDrawerListAdapter1;
					mDrawerList2.Adapter = mDrawerListAdapter2;
				});
		}

		/// <summary>
		/// One-shot timer handler: it posts a jump to pager item 11 and tab 11, only when the pager
		/// has more than 12 children. It then stops the timer that raised it and hides the progress
		/// indicator.
		/// </summary>
		protected void OnTimerElapsed (object o, System.Timers.ElapsedEventArgs e)	
		{			
			Console.WriteLine ("tick " + ActionBar.TabCount);

			if (InitTabIndex == -1)
			{
				InitTabIndex = 12;
			}

			InitTabIndex = 12;
			RunOnUiThread (() =>
				{
					if (mViewPager != null && InitTabIndex < mViewPager.ChildCount)
					{
						mViewPager.SetCurrentItem (11, false);
						ActionBar.SetSelectedNavigationItem (11);
					}
				});

			((Timer)o).Stop ();
			SetProgressBarVisibility (false);
		}

		protected void OnFilterUpdate (FilterNavigationGroup sender)
		{
			Log.Info ("CalendarPager", "OnFilterUpdate " + sender);
			RefreshFilter (sender);
		}


		/// <summary>
		/// Builds one MonthValue per offset from MONTH_RANGE_PAST to MONTH_RANGE_FUTURE. Each has
		/// an id such as "m-12" or "m0", month, year and a formatted timestamp. Since index =
		/// offset + 12, index 12 is the current month.
		/// </summary>
		protected void InitData ()
		{
			tabTexts = new List<string> ();
			MonthItems = new ObservableCollection<MonthValue> ();
			string today = DateUtils.GetDateByFormat (DateUtils.GetToday(), DateUtils.TIMESTAMP_MONTH_DE);
			Log.Info ("CalendarPager", "InitData " + today);
			string[] monthTags = this.Resources.GetStringArray (Resource.Array.calendar_month_short);

			for (var iter = MONTH_RANGE_PAST; iter <= MONTH_RANGE_FUTURE; iter++)
			{
				var date = DateTime.Today.AddMonths (iter);
				var item = new MonthValue ();
				item.Add (MonthValue.KEY_ID, "m" + iter.ToString ());

				var month = DateUtils.GetDateByFormat (date, DateUtils.TIMESTAMP_MONTH);
				var year = DateUtils.GetDateByFormat (date, DateUtils.TIMESTAMP_YEAR);

				item.Add (MonthValue.KEY_MONTH, month);
				item.Add (MonthValue.KEY_YEAR, year);


				item.Add (MonthValue.KEY_TS, DateUtils.GetDateByFormat (date, DateUtils.TIMESTAMP_MONTH_DE));
				// Offset 13 gets a MonthValue but no caption, so tabTexts ends with 25 entries
				// while MonthItems holds 26, matching the pager count of 25.
				if (iter <= 12)
				{
					// Month is 1-based, so January selects monthTags[0].
					tabTexts.Add (monthTags [date.Month - 1] + " " + year);	
				}
				MonthItems.Add (item);
			}
			// Replaces the filter model each time data is initialised; the drawer lists and
			// RefreshFilter all read from this instance.
			filter = MonitorDB.GetEventFilters ();
		}

	
		/// <summary>
		/// Supplies one MonthFragment per pager position, passing the month's id, position,
		/// timestamp, month and year as fragment arguments. Count is fixed at construction, so
		/// positions beyond it are never requested.
		/// </summary>
		public class MonthAdapter : FragmentStatePagerAdapter
		{
			private   int			  ItemCount;
			private   ObservableCollection<MonthValue> Items;
			public MonthAdapter (Android.Support.V4.App.FragmentManager fm, ObservableCollection<MonthValue> items, int count) : base (fm)
			{
				ItemCount = count;
				Items = items;
			}

			public override Android.Support.V4.App.Fragment GetItem (int position)
			{
				var             args = new Bundle ();
				var				item = Items[position];
				MonthFragment   fragment = new MonthFragment ();

				args.PutString (BaseFragment.ARG_ID, item [MonthValue.KEY_ID]);
				args.PutInt (BaseFragment.ARG_POS, position);
				args.PutString (MonthFragment.ARG_TS, item [MonthValue.KEY_TS]);
				args.PutString (MonthFragment.ARG_MONTH, item [MonthValue.KEY_MONTH]);
				args.PutString (MonthFragment.ARG_YEAR, item [MonthValue.KEY_YEAR]);		
				fragment.Arguments = args;
				return fragment;
			}

			/// <summary>
			/// Returning PositionNone makes the pager treat every page as stale on
			/// NotifyDataSetChanged. That recreates all month fragments, which is how RefreshFilter
			/// gets new filter results shown.
			/// </summary>
			public override int GetItemPosition (Object @object)
			{
				return PositionNone;
			}

			public override int  Count
			{
				get { return ItemCount; }
			}
		}


		/// <summary>
		/// Renders the first drawer level, one row per filter group. The row turns bold when its
		/// KEY_IS_SELECTED value is exactly "true", which UpdateDrawerList sets when the group has
		/// any selected items.
		/// </summary>
		public class FirstDrawerAdapter : BaseAdapter
		{
			protected LayoutInflater Inflater;
			protected Activity       Activity;
			public    ObservableCollection<JavaDictionary<string, string>>  ListData;

			public FirstDrawerAdapter (Activity activity, ObservableCollection<JavaDictionary<string, string>> data)
			{
				Activity   = activity;
				ListData   = data;
				Inflater   = Activity.LayoutInflater;
			}

			public override Object GetItem (int position)
			{
				return ListData [position];
			}

			public override long GetItemId (int position)
			{
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				// Every entry is expected to be an ItemValue; the cast throws for any other
				// dictionary type placed in ListData.
				var           item = (ItemValue)ListData [position];
				TextView      headline;

				// Recycled row views are reused and only inflated when the list passes none.
				if (convertView == null)
				{
					convertView = Inflater.Inflate (Resource.Layout.drawer_list_item, null);
				}

				headline = convertView.FindViewById<TextView> (Android.Resource.Id.Text1);
				if (item.ContainsKey(ItemValue.KEY_HEADLINE) && headline != null)
				{
					headline.SetText (item[ItemValue.KEY_HEADLINE], TextView.BufferType.Normal);
				}

				Log.Info ("FirstDrawerAdapter", "ItemValue.KEY_IS_SELECTED: " + item[ItemValue.KEY_IS_SELECTED]);
				if (item.ContainsKey (ItemValue.KEY_IS_SELECTED) && item [ItemValue.KEY_IS_SELECTED].Equals ("true"))
				{
					headline.SetTypeface (headline.Typeface, Android.Graphics.TypefaceStyle.Bold); 
				} else
				{
					headline.SetTypeface (headline.Typeface, Android.Graphics.TypefaceStyle.Normal);
				}

				return convertView;
			}

			public override int Count
			{
				get { return ListData.Count; }
			}
		}

		/// <summary>
		/// Renders the second drawer level, one row per item of the chosen filter group, with a
		/// checkmark shown or hidden. Only rows carrying KEY_IS_SELECTABLE have their checkmark
		/// touched at all.
		/// </summary>
		public class SecondDrawerAdapter : BaseAdapter
		{
			protected LayoutInflater Inflater;
			protected Activity       Activity;
			public    ObservableCollection<JavaDictionary<string, string>>  ListData;

			public SecondDrawerAdapter (Activity activity, ObservableCollection<JavaDictionary<string, string>> data)
			{
				Activity   = activity;
				ListData   = data;
				Inflater   = Activity.LayoutInflater;
			}

			public override Object GetItem (int position)
			{
				return ListData [position];
			}

			public override long GetItemId (int position)
			{
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				var           item = (ItemValue)ListData [position];
				TextView      headline;
				ImageView		checkmark;



				if (convertView == null)
				{
					convertView = Inflater.Inflate (Resource.Layout.drawer_list_item_checkable, null);
				}

				headline = convertView.FindViewById<TextView> (Android.Resource.Id.Text1);
				if (item.ContainsKey (ItemValue.KEY_HEADLINE) && headline != null)
				{
					headline.SetText (item [ItemValue.KEY_HEADLINE], TextView.BufferType.Normal);
				}

				checkmark = convertView.FindViewById<ImageView> (Android.Resource.Id.Checkbox);
				if (checkmark != null && item.ContainsKey (ItemValue.KEY_IS_SELECTABLE))
				{
					// Compares after lowercasing, so both "true" from UpdateDrawerSecondList and
					// "True" from bool.ToString in OnDrawerChildClickSecondLevel show the
					// checkmark.
					if (item.ContainsKey (ItemValue.KEY_IS_SELECTED) && item [ItemValue.KEY_IS_SELECTED].ToLower().Equals ("true")) 
					{
						checkmark.Visibility = ViewStates.Visible;
						Log.Info ("SecondDrawerAdapter", "+++ is Checked! " + item [ItemValue.KEY_HEADLINE]);
					} else
					{
						// Invisible rather than Gone keeps the checkmark's space, so headlines
						// stay aligned whether checked or not.
						checkmark.Visibility = ViewStates.Invisible;
						Log.Info ("SecondDrawerAdapter", "--- is Unchecked! " + item [ItemValue.KEY_HEADLINE]);
					}
				}

				return convertView;
			}

			public override int Count
			{
				get { return ListData.Count; }
			}
		}



		public void UpdateFragmentContent (int month, int year)
		{
		}

			
		/// <summary>
		/// Recomputes userFilter from the filter model for the changed group, then notifies the
		/// pager. Because MonthAdapter returns PositionNone, each month page is rebuilt with the
		/// new filter.
		/// </summary>
		public void RefreshFilter (FilterNavigationGroup sender)
		{
			userFilter = filter.Refresh (calendarAdapter, sender);
			RunOnUiThread (() =>
				{
					mPagerAdapter.NotifyDataSetChanged ();
				});
		}



		/// <summary>
		/// Handles taps from an event list. The detail action opens the event overlay, using
		/// KEY_TEXT1 as the title. The save action records a tracking event, then finds the event
		/// by id and passes it to SaveEvent. Search results are looked up in FoundEvents; other
		/// items are looked up in the touched day's slots.
		/// </summary>
		public void OnEventItemClick (string action, ItemValue item)
		{
			Log.Info (Tag, "OnEventItemClick action: " + action + " / item: " + item);
			if (item != null)
			{
				Log.Info (Tag, "OnEventItemClick " + item[ItemValue.KEY_ID]);
				if (EventListFragment.ACTION_SHOW_DETAIL.Equals (action))
				{
					try
					{
						ShowEvent (item[ItemValue.KEY_TEXT1], item [ItemValue.KEY_ID]);
					} catch (Exception ex)
					{
						Log.Error (Tag, "OnEventItemClick Error ShowEvent " + ex);
					}
				} else if (EventListFragment.ACTION_SAVE.Equals (action))
				{
					string pageName = "app.de.caldarel.messekalender_weltweit" + item[ItemValue.KEY_TEXT1];
					string buttonName = "ID_Button_EventSpeichern";
					IDictionary<String, String> bravobexCustomParams = new Dictionary<String, String>();
					bravobexCustomParams.Add("ck6", item[ItemValue.KEY_TEXT1]);
					bravobexCustomParams.Add("cb5", "event_gespeichert");
					Bravobex.TrackAction(pageName, buttonName, bravobexCustomParams);

					var                  isFoundEvent = false;
					// Search rows are marked with KEY_MODE "search"; rows without the key are
					// treated as day-list rows.
					if (item.ContainsKey (ItemValue.KEY_MODE) && item[ItemValue.KEY_MODE].Equals ("search"))
					{
						isFoundEvent = true;
					}

					if (isFoundEvent)
					{
						if (FoundEvents != null)
						{
							// Every event whose id string equals the row id triggers SaveEvent, so
							// the loop does not stop at the first match.
							foreach (var anEvent in FoundEvents)
							{
								if (anEvent.eventId.ToString ().Equals (item[ItemValue.KEY_ID]))
								{
									// Only year, month and day are passed, so the time of day is
									// dropped. This matches the allDay flag SaveEvent sends.
									long   beginInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (anEvent.startDate.Year, anEvent.startDate.Month, anEvent.startDate.Day);
									long   endInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (anEvent.endDate.Year, anEvent.endDate.Month, anEvent.endDate.Day);

									Log.Info (Tag, "OnEventClick " + beginInMillis + " / " + endInMillis);
									try
									{
										SaveEvent (anEvent.title, beginInMillis, endInMillis);
									} catch (Exception ex)
									{
										Log.Error (Tag, "OnEventItemClick Error SaveEvent " + ex);
									}
								}
							}
						}
					} else
					{
						// With no touched day, a day-list save does nothing beyond the tracking
						// call.
						if (TouchedDay != null)
						{
							foreach (var slotItem in TouchedDay.SlotItems)
							{
								if (slotItem.Event.eventId.ToString ().Equals (item[ItemValue.KEY_ID]))
								{
									long   beginInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (slotItem.Event.startDate.Year, slotItem.Event.startDate.Month, slotItem.Event.startDate.Day);
									long   endInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (slotItem.Event.endDate.Year, slotItem.Event.endDate.Month, slotItem.Event.endDate.Day);

									Log.Info (Tag, "OnEventClick " + beginInMillis + " / " + endInMillis);
									try
									{
										SaveEvent (slotItem.Event.title, beginInMillis, endInMillis);
									} catch (Exception ex)
									{
										Log.Error (Tag, "OnEventItemClick Error SaveEvent " + ex);
									}
								}
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Handles actions from the single-event overlay. Opening the URL sends ev.moreLink to
		/// whatever app handles ACTION_VIEW. Any exception, such as an unparsable link or no
		/// handler, becomes a short toast. Saving tracks the action and calls SaveEvent with the
		/// event's dates.
		/// </summary>
		public void OnEventClick (string action, Event ev)
		{
			Log.Info (Tag, "OnEventClick " + ev.title + " " + action);

			if (Fragments.EventFragment.ACTION_OPEN_URL.Equals (action))
			{
				string pageName = "app.de.caldarel.messekalender_weltweit" + ev.title;
				string buttonName = "ID_Button_WebseiteÖffnen";
				IDictionary<String, String> bravobexCustomParams = new Dictionary<String, String>();
				bravobexCustomParams.Add("ck14", ev.title);
				bravobexCustomParams.Add("cb5", "zur_webseite");
				Bravobex.TrackAction(pageName, buttonName, bravobexCustomParams);

				try
				{
					var     uri = Android.Net.Uri.Parse (ev.moreLink);
					var     intent = new Intent (Intent.ActionView, uri);
					StartActivity (intent);
				} catch (Exception)
				{
					Toast.MakeText (this, "Sorry, no URL defined.", ToastLength.Short).Show ();
				}
			} else if (Fragments.EventFragment.ACTION_SAVE.Equals (action))
			{
				string pageName = "app.de.caldarel.messekalender_weltweit" + ev.title;
				string buttonName = "ID_Button_EventSpeichern";
				IDictionary<String, String> bravobexCustomParams = new Dictionary<String, String>();
				bravobexCustomParams.Add("ck6", ev.title);
				bravobexCustomParams.Add("cb5", "event_gespeichert");
				Bravobex.TrackAction(pageName, buttonName, bravobexCustomParams);

				// Exceptions from SaveEvent are not caught on this path, unlike in
				// OnEventItemClick.
				long   beginInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (ev.startDate.Year, ev.startDate.Month, ev.startDate.Day);
				long   endInMillis = DateUtils.GetMillisecondsSinceUnixEpoch (ev.endDate.Year, ev.endDate.Month, ev.endDate.Day);
				Log.Info (Tag, "OnEventClick " + beginInMillis + " / " + endInMillis);

				SaveEvent (ev.title, beginInMillis, endInMillis);
			}
		}

		/// <summary>
		/// Shows the overlay container, closes both drawers, then puts the fragment into the
		/// container. It uses Add when nothing is tracked there and Replace otherwise, and always
		/// records the new fragment as CurrentContentFragment.
		/// </summary>
		protected void ShowOverlayFragment (BaseFragment newFragment)
		{
			View mainView = FindViewById (Resource.Id.overlay_fragment);
			if (mainView != null)
			{
				mainView.Visibility = ViewStates.Visible;
			}
			CloseDrawers ();

			var transaction = SupportFragmentManager.BeginTransaction ();
			if (CurrentContentFragment == null)
			{
				transaction.Add (Resource.Id.overlay_fragment, newFragment, "");
			} else
			{
				transaction.Replace (Resource.Id.overlay_fragment, newFragment, "");
			}
			CurrentContentFragment = newFragment;

			// Commit the transaction
			transaction.Commit ();
		}



		/// <summary>
		/// Removes the current overlay fragment; failures during removal are swallowed, and the
		/// reference is cleared either way. If a day is still touched, that day's list is shown
		/// again. Otherwise search results are cleared, overlayMode returns to -1 and the container
		/// is hidden.
		/// </summary>
		public void HideOverlayFragment ()
		{
			if (CurrentContentFragment != null)
			{
				try
				{
					SupportFragmentManager.BeginTransaction ().Remove (CurrentContentFragment).Commit ();
				} catch (Exception)
				{
				}
				CurrentContentFragment = null;
			}

			if (TouchedDay != null)
			{
				// This is why callers set TouchedDay to null first when the overlay should close
				// completely rather than step back to the day list.
				ShowEventList (TouchedDay);
			} else
			{
				if (FoundEvents != null)
				{
					FoundEvents.Clear ();
				}
				overlayMode = -1;
				View mainView = FindViewById (Resource.Id.overlay_fragment);
				if (mainView != null)
				{
					mainView.Visibility = ViewStates.Gone;
				}
			}
		}

		/// <summary>
		/// Days with no slot items are ignored: TouchedDay, overlayMode and the overlay stay as
		/// they were.
		/// </summary>
		public void ShowEventList (CalendarDay touchedDay)
		{
			if (touchedDay.SlotItems.Count > 0)
			{
				TouchedDay = touchedDay;
				EventListFragment    fragment = new Fragments.EventListFragment ();
				Bundle args = new Bundle ();
				args.PutString (EventListFragment.ARG_TITLE, touchedDay.Title);
				args.PutBoolean (EventListFragment.ARG_SEARCHING, false);
				args.PutString (BaseFragment.ARG_ID, EventListFragment.Tag);
				fragment.Arguments = args;
				overlayMode = OVERLAY_MODE_LIST;
				ShowOverlayFragment (fragment);
			}
		}

		public void ShowEvent (string title, string id)
		{
			EventFragment   fragment = new Fragments.EventFragment ();
			Bundle args = new Bundle ();
			args.PutString (EventFragment.ARG_TITLE, title);
			args.PutString (EventFragment.ARG_ID, id);
			fragment.Arguments = args;
			overlayMode = OVERLAY_MODE_EVENT;
			ShowOverlayFragment (fragment);
		}

		/// <summary>
		/// Opens the device calendar's edit screen for a new all-day event, using the standard
		/// calendar-provider extras for begin time, end time and title in milliseconds since the
		/// Unix epoch. The result comes back through OnActivityResult with REQUESTCODE_SAVE_EVENT.
		/// </summary>
		public void SaveEvent (string title, long beginInMillis, long endInMillis)
		{
			var                 intent = new Intent (Intent.ActionEdit);
			intent.SetType ("vnd.android.cursor.item/event");
			intent.PutExtra ("beginTime", beginInMillis);
			intent.PutExtra ("allDay", true);
			intent.PutExtra ("endTime", endInMillis);
			intent.PutExtra ("title", title);
			StartActivityForResult (intent, REQUESTCODE_SAVE_EVENT);
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			// The day list is reopened for any result code, whether the user saved or cancelled.
			if (requestCode == REQUESTCODE_SAVE_EVENT)
			{
				if (TouchedDay != null)
				{
					ShowEventList (TouchedDay);
				}
			}
		}


		/// <summary>
		/// Clearing TouchedDay first means a later HideOverlayFragment closes the search overlay
		/// instead of falling back to a day list. The search fragment starts empty; SubmitSearch
		/// fills it.
		/// </summary>
		public void ShowSearchFragment ()
		{
			overlayMode = OVERLAY_MODE_SEARCH;
			TouchedDay = null;
			EventListFragment fragment = new Fragments.EventListFragment ();
			Bundle args = new Bundle ();
			args.PutString (EventListFragment.ARG_TITLE, "");
			args.PutBoolean (EventListFragment.ARG_SEARCHING, true);

			args.PutString (BaseFragment.ARG_ID, EventListFragment.Tag);
			fragment.Arguments = args;
			ShowOverlayFragment (fragment);
		}

		/// <summary>
		/// Rebuilds the first drawer level from the filter groups, in their order, and marks a
		/// group "true" when at least one of its items is selected. Runs on the UI thread when
		/// posted from OnResume, and directly from OnSecondLevelClick.
		/// </summary>
		protected override void UpdateDrawerList ()
		{
			FirstLevelData.Clear ();
			for (var i = 0; i <  filter.FilterGroups.Count(); i++)
			{
				var      filterGroup = filter.FilterGroups[i];
				Log.Info ("CalendarPager", "UpdateDrawerList filterGroup.Title: " + filterGroup.Title + " -> " + filterGroup.SelectedItems.Count);
				var                      item = new ItemValue ();

				item.Add (ItemValue.KEY_HEADLINE, filterGroup.Title);
				item.Add (ItemValue.KEY_ID, filterGroup.Key);

				if (filterGroup.SelectedItems.Count > 0)
				{
					item.Add (ItemValue.KEY_IS_SELECTED, "true");
				} else
				{
					item.Add (ItemValue.KEY_IS_SELECTED, "false");
				}
				FirstLevelData.Add (item);
			}
			RunOnUiThread (() =>
				{
					mDrawerListAdapter1.NotifyDataSetChanged ();
				});
		}

		/// <summary>
		/// Finds the filter group whose title equals the tapped row's headline; only the first
		/// match is used. It then fills the second level with that group's items, remembers the
		/// group for OnSecondLevelClick and opens the second drawer.
		/// </summary>
		protected void OnFirstLevelClick (object sender, ListView.ItemClickEventArgs e)
		{
			var      item = (ItemValue)FirstLevelData [e.Position];
			this.filterTracker.FirstFilter = item [ItemValue.KEY_ID];

			Log.Info ("CalendarPager", "OnFirstLevelClick: ItemValue: " + item [ItemValue.KEY_HEADLINE] + " ID: " + item[ItemValue.KEY_ID]);
			for (var i = 0; i <  filter.FilterGroups.Count(); i++)
			{
				var         filterGroup = filter.FilterGroups[i];
				if (filterGroup.Title.Equals (item [ItemValue.KEY_HEADLINE]))
				{
					// Run, unlike Start, executes the body on the calling thread, so the second
					// list is filled before this handler returns.
					new Java.Lang.Thread (() =>
						{
							UpdateDrawerSecondList (filterGroup);
							SelectedFilterGroup = filterGroup;

							RunOnUiThread (() =>
								{
									mDrawerLayout.OpenDrawer (FindViewById (Resource.Id.drawer_list_2));
									SecondDrawerIsOpen = true;
								});
						}).Run ();


					break;
				}
			}
		}



		/// <summary>
		/// Toggles the filter item whose Value equals the tapped row's id and mirrors the new state
		/// into the row. It then tracks the choice, refreshes the filter and pages, and rebuilds
		/// the first level so the group's bold state follows.
		/// </summary>
		protected void OnSecondLevelClick (object sender, ListView.ItemClickEventArgs e)
		{
			Log.Info ("CalendarPager", "OnSecondLevelClick: gp/cp: " + e.Position);
			var          item = (ItemValue)SecondLevelData [e.Position];
			this.filterTracker.SecondFilter = item [ItemValue.KEY_HEADLINE];

			Log.Info ("CalendarPager", "OnSecondLevelClick: ItemValue: " + item [ItemValue.KEY_HEADLINE]);
			string val = item [ItemValue.KEY_ID];

			try
			{
				// If no item matches, or no group was chosen yet, the dereference throws. The
				// catch logs it, and the toggle is skipped while tracking and refresh still run.
				var          filterItem = SelectedFilterGroup.Items.Where(it => it.Value == val).FirstOrDefault();
				filterItem.IsSelected = !filterItem.IsSelected;
				Log.Info ("CalendarPager", "OnSecondLevelClick: item: " + filterItem.Title + " item.IsSelected: " + filterItem.IsSelected + " val: " + val);
				if (filterItem.IsSelected)
				{
					item [ItemValue.KEY_IS_SELECTED] = "true";
				} else
				{
					item [ItemValue.KEY_IS_SELECTED] = "false";
				}
			} catch (Exception exc)
			{
				Log.Error ("CalendarPager", "OnSecondLevelClick: Exception: " + exc);
			}			

			Log.Info ("FilterTracker", "FirstFilter: " + this.filterTracker.FirstFilter);
			Log.Info ("FilterTracker", "SecondFilter: " + this.filterTracker.SecondFilter);

			var customParams = BravobexHelper.GetCustomParameterForFilter (this.filterTracker);
			string pageName = "app.de.caldarel.messekalender_weltweit";
			string buttonName = "ID_Button_Filterauswahl";

			Bravobex.TrackAction(pageName, buttonName, customParams);

			OnFilterUpdate (SelectedFilterGroup);
			UpdateDrawerList ();


			RunOnUiThread (() =>
				{
					mDrawerListAdapter2.NotifyDataSetChanged ();
				});
		}

		/// <summary>
		/// Position-based variant of the first-level handler: it takes the group at the same index
		/// in FilterGroups instead of matching by title. An out-of-range index is swallowed,
		/// leaving SelectedFilterGroup unchanged.
		/// </summary>
		protected void OnDrawerFirstLevelClick (object sender, ListView.ItemClickEventArgs e)
		{
			Log.Info ("CalendarPager", "OnDrawerChildClick: gp/cp: " + e.Position);
			var             item = (ItemValue)FirstLevelData [e.Position];

			try
			{
				SelectedFilterGroup = filter.FilterGroups[e.Position];
				Log.Info("CalendarPager", "OnDrawerChildClick: FILTERITEM -------> " + SelectedFilterGroup);
			} catch (Exception)
			{
			}
			mDrawerLayout.OpenDrawer (FindViewById (Resource.Id.drawer_list_2));
			SecondDrawerIsOpen = true;

			UpdateDrawerSecondList (SelectedFilterGroup);
		}

		/// <summary>
		/// Toggles a second-level row by parsing its stored flag. Boolean.Parse accepts "true" and
		/// "True" alike, and the flag is written back as "True" or "False". Only the filter model
		/// and the second list are updated; no filter refresh runs here.
		/// </summary>
		protected void OnDrawerChildClickSecondLevel (object sender, ListView.ItemClickEventArgs e)
		{
			Log.Info ("CalendarPager", "OnDrawerChildClickSecondLevel: gp/cp: " + e.Position);
			var             itemValue = (ItemValue)SecondLevelData [e.Position];
			var				itemKey = itemValue.Where (it => it.Key == ItemValue.KEY_ID).First ();
			var             item = SelectedFilterGroup.Items.Where(it => it.Value == itemKey.Value).FirstOrDefault();

			Log.Info ("CalendarPager", "OnDrawerChildClickSecondLevel: ItemValue: " + itemValue [ItemValue.KEY_HEADLINE]);

			var			isChecked = !(Boolean.Parse (itemValue [ItemValue.KEY_IS_SELECTED]));
			itemValue [ItemValue.KEY_IS_SELECTED] = isChecked.ToString ();
			item.IsSelected				          = isChecked;

			RunOnUiThread (() =>
				{
					mDrawerListAdapter2.NotifyDataSetChanged ();
				});
		}


		/// <summary>
		/// Replaces the second-level rows with the group's items, in order, all selectable. A null
		/// group leaves the current rows untouched and only logs.
		/// </summary>
		protected void UpdateDrawerSecondList (FilterNavigationGroup clickedFilterGroup)
		{
			if (clickedFilterGroup != null)
			{
				SecondLevelData.Clear ();

				for (var i = 0; i < clickedFilterGroup.Items.Count; i++)
				{
					var   filterItem = clickedFilterGroup.Items[i];
					var                  item = new ItemValue ();

					item.Add (ItemValue.KEY_HEADLINE, filterItem.Title);
					item.Add (ItemValue.KEY_ID, filterItem.Value);
					item.Add (ItemValue.KEY_IS_SELECTABLE, "true");
					if (!filterItem.IsSelected)
					{
						item [ItemValue.KEY_IS_SELECTED] = "false";
					} else
					{
						item [ItemValue.KEY_IS_SELECTED] = "true";
					}

					SecondLevelData.Add (item);

					// A refresh is posted once per added item, so a group with 5 items queues 5
					// notifications.
					RunOnUiThread (() =>
						{
							mDrawerListAdapter2.NotifyDataSetChanged ();
						});
				}
			} else
			{
				Log.Info (Tag, "UpdateDrawerSecondList: clickedFilterGroup is null");
			}
		}


		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.event_list, menu);
			return base.OnCreateOptionsMenu (menu);
		}



		/// <summary>
		/// Home acts like Back. The month button clears the touched day and overlay, then closes
		/// the second drawer if open, else the first, else opens the first. The search button
		/// closes drawers and toggles the search overlay.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{		
			Log.Info ("PagerDrawer", "OnOptionsItemSelected: " + item.ItemId + " // " + Resource.Id.menu_calendar_month);

			switch (item.ItemId)
			{
			case Android.Resource.Id.Home:
				OnBackPressed ();
				return true;

			case Resource.Id.menu_calendar_month:
				TouchedDay = null;
				HideOverlayFragment ();

				if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_2)))
				{
					mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_2));
					SecondDrawerIsOpen = false;
				} else if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_1)))
				{
					mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_1));
				} else
				{
					mDrawerLayout.OpenDrawer (FindViewById (Resource.Id.drawer_list_1));
				}

				return true;
			case Resource.Id.menu_search:
				CloseDrawers ();
				if (overlayMode != OVERLAY_MODE_SEARCH)
				{
					HideOverlayFragment ();
					ShowSearchFragment ();
				} else
				{
					HideOverlayFragment ();
				}
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}

		/// <summary>
		/// Reads the search field from the current layout; when the field is not present, nothing
		/// is submitted.
		/// </summary>
		public void OnCommitSearchButtonClick ()
		{
			EditText edtSearchedStuff = FindViewById<EditText> (Resource.Id.searchtext);
			Log.Info (Tag, "OnCommitSearchButtonClick: " + edtSearchedStuff);
			if (edtSearchedStuff != null)
			{
				Log.Info (Tag, "OnCommitSearchButtonClick Search For: " + edtSearchedStuff.Text);
				SubmitSearch (edtSearchedStuff.Text);
			}
		}


        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            Log.Info(Tag, "OnKeyUp 1 : " + (keyCode == Keycode.Search) + " " + keyCode);
            Log.Info(Tag, "OnKeyUp 2 : " + (e.KeyCode == Keycode.Search) + " " + keyCode);


            // Enter in the search field submits its text; every key is still passed on to the base
            // handler.
            if (keyCode == Keycode.Enter)
            {
                EditText edtSearchedStuff = FindViewById<EditText>(Resource.Id.searchtext);
                Log.Info(Tag, "OnKeyUp: " + edtSearchedStuff);
                if (edtSearchedStuff != null)
                {
                    Log.Info(Tag, "OnKeyUp Search For: " + edtSearchedStuff.Text);
                    SubmitSearch(edtSearchedStuff.Text);
                }
            }
            return base.OnKeyUp(keyCode, e);
        }


		/// <summary>
		/// Empty text is ignored. When the search overlay is current, its fragment is told a search
		/// started; then the keyboard is hidden and the asynchronous search runs.
		/// </summary>
		private void SubmitSearch (string text)
		{

            Log.Info(Tag, "SubmitSearch  For: " + text);

			EditText edtSearchedStuff = FindViewById<EditText> (Resource.Id.searchtext);
			if (text.Equals (""))
			{
				return;
			}

			if (overlayMode == OVERLAY_MODE_SEARCH && CurrentContentFragment != null && CurrentContentFragment.GetFragmentId().Equals(Fragments.EventListFragment.Tag))
			{
				((EventListFragment)CurrentContentFragment).StartSearch (text);
			}

			InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            // Assumes the search field exists; a missing field makes edtSearchedStuff null here.
            inputManager.HideSoftInputFromWindow(edtSearchedStuff.WindowToken, HideSoftInputFlags.None);

			// The success callback stores the results in FoundEvents so a later save can find
			// them. It updates the list on the UI thread only if the search overlay is still the
			// current fragment when the results arrive. Errors become a toast.
			calendarAdapter.searchEventAsync (text, delegate(List<Event> foundEvents) 
                {
			          FoundEvents = foundEvents;
			       RunOnUiThread(() =>
						{
							Log.Info (Tag, "SearchEventAsync " + foundEvents.Count);
							Log.Info (Tag, "SearchEventAsync overlayMode: " + overlayMode);
							Log.Info (Tag, "SearchEventAsync CurrentContentFragment: " + (CurrentContentFragment != null ? CurrentContentFragment.GetFragmentId() : null));

						    if (overlayMode == CalendarPagerActivity.OVERLAY_MODE_SEARCH && CurrentContentFragment != null && CurrentContentFragment.GetFragmentId().Equals(Fragments.EventListFragment.Tag))
						    {
							    ((EventListFragment)CurrentContentFragment).UpdateList (foundEvents, text);
						    }
						});
			}, delegate (Exception ex) 
               {
				RunOnUiThread (() => Toast.MakeText (this, "Fehler: " + ex.Message, ToastLength.Short).Show ());
			});
		}

               
        /// <summary>
        /// 25 pages for the default range, positions 0..24 matching the 25 tab captions.
        /// </summary>
        protected override FragmentStatePagerAdapter GetAdapter ()
		{
			return new MonthAdapter (SupportFragmentManager, MonthItems, Math.Abs (MONTH_RANGE_PAST) + Math.Abs (MONTH_RANGE_FUTURE));
		}

		/// <summary>
		/// Adds one tab per caption only while the action bar has no tabs, so repeated calls do not
		/// duplicate them. It then selects tab 12, the current month, and hides the progress bar.
		/// Runs on the worker thread, hence the posted UI calls.
		/// </summary>
		protected override void UpdateViews (bool useTabNavigation)
		{
			base.UpdateViews (useTabNavigation);

			if (ActionBar.TabCount == 0)
			{
				for (var i = 0; i < tabTexts.Count; i++)
				{
					var tab = ActionBar.NewTab ()
	                    .SetText (tabTexts [i])
	                    .SetTabListener (this);

					RunOnUiThread (() =>
						{
							ActionBar.AddTab (tab);
						});
				}

				RunOnUiThread (() =>
					{
						ActionBar.SetSelectedNavigationItem (12);
						ActionBar.SelectTab (ActionBar.GetTabAt (12));
						mProgressBar.Visibility = ViewStates.Gone;
					});
			}
		}

		/// <summary>
		/// Maps the tab back to its pager index through its caption. Captions pair a month name
		/// with a year, so they are distinct across the 25 consecutive months. It then closes
		/// drawers and fully hides any overlay.
		/// </summary>
		public override void OnTabClick (ActionBar.Tab tab)
		{
            Log.Debug("CalendarPager", "OnTabClick : " + tab.Text);
			if (mViewPager != null && tabTexts.IndexOf (tab.Text) != -1)
			{
				mViewPager.SetCurrentItem (tabTexts.IndexOf (tab.Text), true);
			}
			RefreshTabContent (tabTexts.IndexOf (tab.Text));
			CloseDrawers ();

			TouchedDay = null;
			HideOverlayFragment ();
		}

		/// <summary>
		/// The second drawer is closed before the first, and SecondDrawerIsOpen is cleared even if
		/// it was already closed.
		/// </summary>
		protected override void CloseDrawers ()
		{
			if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_2)))
			{
				mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_2));
			}
			SecondDrawerIsOpen = false;
			if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_1)))
			{
				mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_1));
			}
		}

        public override void OnTabReselected(ActionBar.Tab tab)
        {


            Log.Debug("CalendarPager", "OnTabReselected " + tab.Text);
            RefreshTabContent(tabTexts.IndexOf(tab.Text));

			CloseDrawers ();
        }




		/// <summary>
		/// Only logs the index; tab selection itself changes no page content here.
		/// </summary>
		private void RefreshTabContent (int tabIndex)
		{
			Log.Debug ("CalendarPager", "RefreshTabContent " + tabIndex);
		}

		/// <summary>
		/// Back unwinds one layer at a time: overlay first, then the second drawer, then the first,
		/// and only then the activity. From a day list it clears TouchedDay so the overlay closes.
		/// From an event opened off that list, the list reappears.
		/// </summary>
		public override void OnBackPressed ()
		{
			Log.Debug (Tag, "OnBackPressed: CurrentContentFragment " + CurrentContentFragment);
			if (CurrentContentFragment != null)
			{
				if (overlayMode == OVERLAY_MODE_LIST)
				{
					TouchedDay = null;
				}
				HideOverlayFragment ();					
			} else if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_2)))
			{
				mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_2));
				SecondDrawerIsOpen = false;
			} else if (mDrawerLayout.IsDrawerOpen (FindViewById (Resource.Id.drawer_list_1)))
			{
				mDrawerLayout.CloseDrawer (FindViewById (Resource.Id.drawer_list_1));
			} else
			{
				base.OnBackPressed ();
			}
		}

		/// <summary>
		/// Dialog showing a list whose title comes from the "title" argument. The list holds
		/// "count" placeholder rows named "Event 0" up to "Event count-1"; a count of 0 gives an
		/// empty list.
		/// </summary>
		public class MyDialogFragment : Android.Support.V4.App.DialogFragment
		{
			public override void OnCreate (Bundle savedInstanceState)
			{
				base.OnCreate (savedInstanceState);
			}

			public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
			{
				base.OnCreate (savedInstanceState);

				View        layout = inflater.Inflate (Resource.Layout.filter_item_list, container, false);
				// set the title for the dialog
				Dialog.SetTitle (Arguments.GetString ("title"));

				// set count
				int         count = Arguments.GetInt ("count");
				Log.Info ("MyDialogFragment", "Count: " + count);
				var        listview = layout.FindViewById<ListView> (Android.Resource.Id.List);
				var        items = new string[count];
				for (var i = 0; i < count; i++)
				{
					items [i] =  "Event " + i;
				}
				var        arrayAdapter = new ArrayAdapter<string> (this.Activity, Android.Resource.Layout.SimpleListItem1, items);
				listview.Adapter = arrayAdapter;

				return layout;
			}
		}
		
	}

}
