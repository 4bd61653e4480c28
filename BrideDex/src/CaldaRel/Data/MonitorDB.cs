/*
 * Provides static read access to a local SQLite database of app content such as events, countries,
 * contacts, feed groups, imprint and info screen. Platform must be set through InitAsync before
 * any query runs, because the async connection and every short-lived synchronous connection are
 * built from it. The Async methods share one lazily created async connection and report results
 * through callbacks run as task continuations, so the callbacks may not run on the caller's
 * thread. The synchronous methods open a fresh connection on DatabasePath for each call and
 * dispose it before returning. Several queries filter rows by Constants.DeviceLanguage, so results
 * change with the device language.
 */
using CaldaRel.Data.Models;
using CaldaRel.Shared;
using SQLite.Net;
using SQLite.Net.Async;
using SQLite.Net.Interop;
using SQLiteNetExtensions.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CaldaRel.Shared.Settings;
using CaldaRel.Shared.Navigation;

namespace CaldaRel.Data
{
    public class MonitorDB
    {
        /// <summary>
        /// Platform abstraction that every connection in this class is built with; it is assigned
        /// only by InitAsync.
        /// </summary>
        public static ISQLitePlatform Platform;
        /// <summary>
        /// Underlying locked connection that the async connection's factory returns each time, so
        /// all async queries share this one connection.
        /// </summary>
        static SQLiteConnectionWithLock lockedConnection;
        static SQLiteAsyncConnection connection;

        /// <summary>
        /// Path is rebuilt on each read as monitor.db inside the user's Documents folder.
        /// </summary>
        public static string DatabasePath
        {
            get
            {
                var sqliteFilename = "monitor.db";
                var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var path = Path.Combine(documentsPath, sqliteFilename);
                return path;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards, so Platform has to be set before the
        /// first call.
        /// </summary>
        public static SQLiteAsyncConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    lockedConnection = new SQLiteConnectionWithLock(Platform, new SQLiteConnectionString(DatabasePath, true));
                    connection = new SQLiteAsyncConnection(() => lockedConnection);
                }
                return connection;
            }
        }

        /// <summary>
        /// Only stores the platform and then calls successAction; nothing is opened or checked at
        /// this point.
        /// </summary>
        public static void InitAsync(ISQLitePlatform platform, System.Action successAction, System.Action errorAction)
        {
            Platform = platform;
            successAction();
        }

        #region Async Methods

        /// <summary>
        /// Returns only apps whose link_android is neither null nor empty, sorted by title.
        /// </summary>
        public static void GetAppsAsync(Action<List<Apps>> successAction, Action<Exception> errorAction)
        {
            var task = Connection.Table<Apps>().Where(it => it.link_android != null && it.link_android != "").OrderBy(it => it.title).ToListAsync();
            task.ContinueWith(t =>
            {
                // A faulted task carries an AggregateException, so the first inner exception is
                // passed on when there is one.
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public static void GetContactsAsync(Action<List<Contact>> successAction, Action<Exception> errorAction)
        {
            // Returns only contacts whose lang matches the current device language.
            var task = Connection.Table<Contact>().Where(it => it.lang == Constants.DeviceLanguage).ToListAsync();
            task.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public static void GetCountriesAsync(Action<List<Country>> successAction, Action<Exception> errorAction)
        {
            var task = Connection.Table<Country>().ToListAsync();
            task.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Synchronous counterpart of GetCountriesAsync that reads through its own short-lived
        /// connection.
        /// </summary>
        public static List<Country> GetCountries()
        {
            using(var db = new SQLiteConnection(Platform, DatabasePath))
            {
                return db.Table<Country>().ToList();
            }
        }

        /// <summary>
        /// Gathers the option lists for the calendar filter: continents by pos, competences by
        /// position, countries sorted by their localized name, and cities taken from events.
        /// </summary>
        public static FilterNavigationCalendar GetEventFilters()
        {
            FilterNavigationCalendar result;
            using (var db = new SQLiteConnection(Platform, DatabasePath))
            {
                var cs = db.Table<Continent>().OrderBy(it => it.pos).ToList();
                var cmpts = db.Table<Competence>().OrderBy(it => it.position).ToList();
                // German devices sort by name_de and all others by name_en; countries with a null
                // or blank name in that language are dropped.
                var countries = Constants.DeviceLanguage == "de" ? db.Table<Country>().OrderBy(it => it.name_de).ToList().Where(it => it.name_de != null && it.name_de.Trim().Length > 0) : db.Table<Country>().OrderBy(it => it.name_en).ToList().Where(it => it.name_en != null && it.name_en.Trim().Length > 0);
                // Lists each city once, and only for events in the device language that have a
                // city, continent and country set.
                var citiesA = db.Query<City>("SELECT DISTINCT city FROM events WHERE city is not null AND continentID is not null AND country is not null AND lang = ? GROUP BY city", Constants.DeviceLanguage);
                
                result = new FilterNavigationCalendar(cmpts, cs, countries.ToList(), citiesA.ToList());
            }
            return result;
        }

        public static void GetFeedGroupsAsync(Action<List<FeedGroup>> successAction, Action<Exception> errorAction)
        {
            var task = Connection.Table<FeedGroup>().OrderBy(it => it.position).ToListAsync();
            task.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Loads the event with its related children. Both actions are called without null checks,
        /// so callers must pass both; an exception while loading goes to errorAction.
        /// </summary>
        public static void GetEvent(int eventID, Action<Event> successAction, Action<Exception> errorAction)
        {
            Event e = null;
            try
            {
                using (var db = new SQLiteConnection(Platform, DatabasePath))
                 {
                    e = db.GetWithChildren<Event>(eventID);
                }
                successAction(e);
            } catch (Exception ex)
            {
                errorAction(ex);
            }
            
        }

        public static List<Event> GetEvents(string lang)
        {
            using (var db = new SQLiteConnection(Platform, DatabasePath))
            {
                return db.Table<Event>().Where(it => it.lang == lang).ToList();
            }
        }

        /// <summary>
        /// Loads the events shown on a Monday-to-Sunday month grid, including the overflow days
        /// from the neighbouring months. SQL-side filters limit the rows by date prefix, city,
        /// competence, continent and country; event types and exact date bounds are applied in
        /// memory afterwards.
        /// </summary>
        public static void GetEventsForMonthAsync(int month, int year, string lang, Action<List<Event>> successAction, Action<Exception> errorAction, EventFilter filter = null)
        {
            var dateQuery = year + "-" + month.ToString("00");
            // fix overlaps on normal month grid (monday - sunday)!
            var monthStartDate = new DateTime(year, month, 1);
            // Converts .NET's Sunday-first DayOfWeek to a Monday-first index (Monday 0 … Sunday
            // 6), which is the number of days the grid shows before the 1st.
            var monthDow = ((int)monthStartDate.DayOfWeek + 6) % 7;

            var monthEndDate = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            var nmonthDow = ((int)monthEndDate.DayOfWeek + 6) % 7;

            // pm is the first day shown on the grid. For June 2021 the 1st is a Tuesday (index 1),
            // so pm is May 31 and prev is "2021-05".
            var pm = monthStartDate.Subtract(new TimeSpan(monthDow, 0, 0, 0));
            var prev = pm.Year + "-" + pm.Month.ToString("00");

            var nextPlus = 0;
            if (monthEndDate.DayOfWeek != DayOfWeek.Sunday)
            {
                // Days needed to reach the Sunday ending the grid. June 30, 2021 is a Wednesday
                // (index 2), so nextPlus is 4, nexM is July 4 and next is "2021-07".
                nextPlus = 6 - nmonthDow;
            }
            var nexM = monthEndDate.AddDays(nextPlus);
            var next = nexM.Year + "-" + nexM.Month.ToString("00");
            
            // Matches the year-month prefix of the start or end date string. Neighbouring months
            // are included only when the grid actually reaches into them, that is, when pm or nexM
            // lies in another month.
            var task = Connection.Table<Event>()
                .Where(it => it.lang == lang)
                .Where(it => it.startDateString.StartsWith(dateQuery) || it.endDateString.StartsWith(dateQuery) 
                || (pm.Month != month && (it.startDateString.StartsWith(prev) || it.endDateString.StartsWith(prev)))
                || (nexM.Month != month && (it.startDateString.StartsWith(next) || it.endDateString.StartsWith(next))));

            // Each non-empty list adds a restriction to the query before it runs; a null or empty
            // list leaves that field unrestricted.
            if (filter != null)
            {
                if (filter.Cities != null && filter.Cities.Count > 0)
                {
                    task = task.Where(it => filter.Cities.Contains(it.city));
                }
                if (filter.Competences != null && filter.Competences.Count > 0)
                {
                    task = task.Where(it => filter.Competences.Contains(it.competenceID));
                }
                if (filter.Continents != null && filter.Continents.Count > 0)
                {
                    task = task.Where(it => filter.Continents.Contains(it.continentID));
                }
                if (filter.Countries != null && filter.Countries.Count > 0)
                {
                    task = task.Where(it => filter.Countries.Contains(it.country));
                }
            }
            
            var listTask = task.ToListAsync();

            listTask.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);

            listTask.ContinueWith(t =>
            {
                // Countries are read on a separate synchronous connection inside the continuation
                // so each event can be given its country object.
                List<Country> countries;
                using (var db = new SQLiteConnection(Platform, DatabasePath))
                {
                    countries = db.Table<Country>().ToList();
                }

                // The prefix match takes in the whole previous month, so events that end before
                // the first day on the grid are dropped here.
                System.Collections.Generic.IEnumerable<Event> result = t.Result.Where(it => it.endDate >= pm);
                

                if (filter != null)
                {
                    if (filter.EventTypes != null && filter.EventTypes.Count > 0)
                    {
                        // Each selected type admits its own type strings: concert covers "concert"
                        // and "event", and congress covers "congress" and "conference". Fairs are
                        // split by whether the country is "DEU".
                        var tres = result.Where(it =>
                        {
                            return (filter.EventTypes.Contains(EventType.EventTypeConcert) && (it.type == "concert" || it.type == "event"))
                            || (filter.EventTypes.Contains(EventType.EventTypeCongress) && (it.type == "congress" || it.type == "conference"))
                            || (filter.EventTypes.Contains(EventType.EventTypeFairGermany) && it.type == "fair" && it.country == "DEU")
                            || (filter.EventTypes.Contains(EventType.EventTypeFairInternational) && it.type == "fair" && it.country != "DEU");
                        }).ToList();

                        result = tres;
                    }
                }

                // Drops events starting after the last grid day, then orders by the start date
                // string and by title.
                result = result.Where(it => it.startDate <= nexM)
                    .OrderBy(it => it.startDateString)
                    .ThenBy(it => it.title);

                // Only events with a non-empty country code are looked up by iso; without a match
                // CountryObject stays null. The deferred result yields the same Event objects
                // again when ToList runs, so these assignments are kept.
                foreach(var item in result.Where(it => it.country != null && it.country.Length > 0))
                {
                    item.CountryObject = countries.Where(it => it.iso == item.country).FirstOrDefault();
                }

                if (successAction != null)
                    successAction(result.ToList());
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

        }

        /// <summary>
        /// Passes the first imprint in the device language, or null when there is none.
        /// </summary>
        public static void GetImprintAsync(Action<Imprint> successAction, Action<Exception> errorAction)
        {
            var task = Connection.Table<Imprint>().Where(it => it.lang == Constants.DeviceLanguage).ToListAsync();
            task.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result.FirstOrDefault());
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Passes the first info view in the device language, or null when none exists.
        /// </summary>
        public static void GetInfoscreenAsync(Action<Infoview> successAction, Action<Exception> errorAction)
        {
            var task = Connection.Table<Infoview>().Where(it => it.lang == Constants.DeviceLanguage).ToListAsync();
            task.ContinueWith(t =>
            {
                Exception ex = t.Exception;
                if (ex.InnerException != null)
                    ex = ex.InnerException;
                if (errorAction != null)
                    errorAction(ex);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(t =>
            {
                if (successAction != null)
                    successAction(t.Result.FirstOrDefault());
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        #endregion
    }
}
