/*
 * Loads countries and events once from the monitor database on a background thread, links each
 * event to its country by ISO code, then builds a month grid for a calendar view. The grid runs
 * Monday to Sunday in whole weeks, with one CalendarDay per date. Each event takes the lowest free
 * slot index on its start day and the same item is added to each later day it covers. Runs of days
 * linked by spanning events become CalendarSlotGroups. Events is only filled by
 * getEventsForMonthAsync, so getEventsWithFilter and searchEventAsync rely on it having run first,
 * and all callbacks run on the worker thread.
 */
using CaldaRel.Data.Models;
using CaldaRel.Shared.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CaldaRel.Shared.Calendar
{
    public class CalendarAdapter
    {
        /// <summary>
        /// Static, so it is shared by every adapter instance, while Events and Countries belong to
        /// each instance; it serializes loading and grid building.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Cached after the first load: the lang passed on later calls is ignored and the first
        /// language's list is reused.
        /// </summary>
        private List<Event> Events;
        private List<Country> Countries;

        public CalendarAdapter()
        {
        }

        public void getEventsForMonthAsync(int month, int year, string lang, EventFilter filter, Action<CalendarDataContainer> successAction, Action<Exception> errorAction)
        {
            new Thread(() =>
            {
                try
                {
                    // Loading and grid building share one lock so two concurrent month requests
                    // cannot both load, and successAction runs while the lock is held.
                    lock(lockObject)
                    {
                        if(Countries == null)
                            Countries = Data.MonitorDB.GetCountries();

                        if(Events == null)
                        {
                            Events = Data.MonitorDB.GetEvents(lang);

                            // A null or empty country code gives a null CountryObject, and so does
                            // a code with no matching country, through FirstOrDefault.
                            foreach(var ev in Events)
                                ev.CountryObject = ev.country != null && ev.country.Length > 0 ? Countries.Where(it => it.iso == ev.country).FirstOrDefault() : null;
                        }

                        successAction(getCalendarDataByMonthAndYear(month, year, filter));
                    }
                }
                catch (Exception ex)
                {
                    // Only one level of InnerException is unwrapped; errorAction is optional, but
                    // successAction is called without a null check.
                    if (ex.InnerException != null)
                        ex = ex.InnerException;

                    if (errorAction != null)
                        errorAction(ex);
                }
            }).Start();
        }

        /// <summary>
        /// Each non-empty list adds an AND condition, and an event passes a list if its field
        /// matches any entry; a null or empty list leaves that field unrestricted. The query stays
        /// lazy until the caller enumerates it.
        /// </summary>
        private IEnumerable<Event> applyFilter(IEnumerable<Event> query, EventFilter filter)
        {
            if (filter != null)
            {
                if (filter.Cities != null && filter.Cities.Count > 0)
                    query = query.Where(it => filter.Cities.Contains(it.city));

                if (filter.Competences != null && filter.Competences.Count > 0)
                    query = query.Where(it => filter.Competences.Contains(it.competenceID));

                if (filter.Continents != null && filter.Continents.Count > 0)
                    query = query.Where(it => filter.Continents.Contains(it.continentID));

                if (filter.Countries != null && filter.Countries.Count > 0)
                    query = query.Where(it => filter.Countries.Contains(it.country));

                if (filter.EventTypes != null && filter.EventTypes.Count > 0)
                    query = query.Where(it => filter.EventTypes.Contains(it.EventType));
            }

            return query;
        }

        public List<Event> getEventsWithFilter(List<EventType> eventTypes = null, List<int> competences = null, List<int> continents = null, List<string> countries = null, List<string> cities = null)
        {
            var filter = new EventFilter(eventTypes, competences, continents, countries, cities);
            return applyFilter(Events, filter).ToList();
        }

        private CalendarDataContainer getCalendarDataByMonthAndYear(int month, int year, EventFilter filter = null)
        {
            var container = new CalendarDataContainer();

            var firstOfMonth = new DateTime(year, month, 1);
            var lastOfMonth = new DateTime(year, month, DateTime.DaysInMonth(year, month));

            // DayOfWeek counts Sunday as 0, so adding 6 modulo 7 makes Monday 0 and Sunday 6; a
            // month that starts on a Wednesday (3) gives 2, so the grid starts two days earlier on
            // Monday.
            int dayInWeekOfFirst = ((int)firstOfMonth.DayOfWeek + 6) % 7;
            int dayInWeekOfLast = ((int)lastOfMonth.DayOfWeek + 6) % 7;
            int addToEnd = 0;

            // Pads the grid forward to the Sunday that ends the last week.
            if (lastOfMonth.DayOfWeek != DayOfWeek.Sunday)
                addToEnd = 6 - dayInWeekOfLast;

            var startDate = firstOfMonth.Subtract(new TimeSpan(dayInWeekOfFirst, 0, 0, 0));
            var endDate = lastOfMonth.AddDays(addToEnd);

            IEnumerable<Event> query = Events;

            if (filter != null)
                query = applyFilter(query, filter);

            var span = endDate - startDate;

            // The bound is inclusive: a five-week grid has TotalDays 34, so i runs 0 to 34 and
            // creates 35 days.
            for (int i = 0; i <= span.TotalDays; i++)
            {
                var calendarDay = new CalendarDay(startDate.AddDays(i));
                container.CalendarDays.Add(calendarDay);
            }

            CalendarSlotGroup grp = null;

            for (int i = 0; i <= span.TotalDays; i++)
            {
                var calendarDay = container.CalendarDays[i];

                IEnumerable<Event> calEvents;

                // Only the first grid day also takes events that started before it and are still
                // running; on later days such events already arrived by being copied forward, so
                // only events starting that day are added.
                if (i == 0)
                    calEvents = query.Where(it => it.startDate == calendarDay.Date || (it.startDate <= calendarDay.Date && it.endDate >= calendarDay.Date)).ToList();
                else
                    calEvents = query.Where(it => it.startDate == calendarDay.Date);

                // A day with no items yet is reached by no earlier event, so the open group is
                // closed. MaxParallelSlots is the highest slot index plus one, so indices 0, 1 and
                // 0 give 2.
                if (calendarDay.SlotItems.Count == 0)
                {
                    if (grp != null && grp.SlotItems != null && grp.SlotItems.Count() > 0)
                    {
                        grp.MaxParallelSlots = grp.SlotItems.Max(it => it.SlotIndex) + 1;
                        container.SlotGroups.Add(grp);
                    }

                    grp = new CalendarSlotGroup();
                }

                foreach (var e in calEvents)
                {
                    CalendarSlotItem slotItem = new CalendarSlotItem(e);
                    int slotIndex = 0;

                    if (calendarDay.SlotItems.Count > 0)
                    {
                        int newSlotIndex = 0;

                        bool assigned = false;
                        while (!assigned)
                        {
                            // Finds the smallest index not taken on this day: if the day holds
                            // indices 0 and 2, the new event gets 1.
                            if (calendarDay.SlotItems.Where(it => it.SlotIndex == newSlotIndex).FirstOrDefault() != null)
                                newSlotIndex += 1;
                            else
                                assigned = true;
                        }

                        slotIndex = newSlotIndex;
                    }

                    slotItem.SlotIndex = slotIndex;
                    calendarDay.SlotItems.Add(slotItem);
                    grp.SlotItems.Add(slotItem);

                    // The same item object is added to each later day up to EndDate, so its slot
                    // index stays reserved there; days past the end of the grid are skipped.
                    for (int j = 1; j <= (slotItem.EndDate - calendarDay.Date).Days; j++)
                    {
                        var next = i + j;

                        if (next < container.CalendarDays.Count)
                        {
                            container.CalendarDays[i + j].SlotItems.Add(slotItem);
                        }
                    }
                }
            }

            // Closes the last open group, which the loop never reaches a closing day for.
            if (grp != null && grp.SlotItems != null && grp.SlotItems.Count > 0)
            {
                grp.MaxParallelSlots = grp.SlotItems.Max(it => it.SlotIndex) + 1;
                container.SlotGroups.Add(grp);
            }

            return container;
        }

        public void searchEventAsync(string searchquery, Action<List<Event>> successAction, Action<Exception> errorAction)
        {
            new Thread(() =>
            {
                try
                {
                    // Reads the cached Events without taking the lock.
                    IEnumerable<Event> query = Events;

                    var search = searchquery.ToLower();
                    query = query.Where(it => it.lang == Constants.DeviceLanguage);
                    // Case-insensitive substring match on description, title or city, limited to
                    // events whose lang equals the device language.
                    query = query.Where(it => (it.description != null && it.description.ToLower().Contains(search)) || (it.title != null && it.title.ToLower().Contains(search)) || (it.city != null && it.city.ToLower().Contains(search)));

                    if (successAction != null)
                        successAction(query.ToList());
                }
                catch (Exception ex)
                {
                    if (ex.InnerException != null)
                        ex = ex.InnerException;

                    if (errorAction != null)
                        errorAction(ex);
                }
            }).Start();
        }

    }

    public class CalendarDataContainer
    {
        public int Month;
        public int Year;
        /// <summary>
        /// In grid order: index i holds the grid start date plus i days, which the slot loop relies
        /// on.
        /// </summary>
        public List<CalendarDay> CalendarDays = new List<CalendarDay>();

        public List<CalendarSlotGroup> SlotGroups = new List<CalendarSlotGroup>();
    }

    public class CalendarDay
    {
        public DateTime Date;
        public string Title { get { return Date.ToLongDateString(); } }

        public List<CalendarSlotItem> SlotItems = new List<CalendarSlotItem>();

        public CalendarDay(DateTime date)
        {
            Date = date;
        }
    }

    public class CalendarSlotGroup
    {
        public int MaxParallelSlots;
        public List<CalendarSlotItem> SlotItems = new List<CalendarSlotItem>();
    }

    public class CalendarSlotItem
    {
        public int DayCount;

        public DateTime StartDate;
        public DateTime EndDate;

        public Event Event;

        public int SlotIndex;

        public CalendarSlotItem(Event ev)
        {
            this.Event = ev;
            StartDate = ev.startDate;
            EndDate = ev.endDate;
            // Inclusive count: an event that starts and ends on the same day gives 1.
            DayCount = (ev.endDate - ev.startDate).Days + 1;
        }
    }
}
