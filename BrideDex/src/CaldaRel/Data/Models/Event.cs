/*
 * Maps one row of the SQLite table "events". The country column holds a Country key, its iso.
 * SQLiteNetExtensions fills the ManyToOne CountryObject only when the row is read with its
 * children. The read-only properties derive the rest from the stored columns: CountryName picks a
 * language, startDate and endDate parse the date strings to whole days, and EventType sorts the
 * free-text type into the app's categories.
 */
using System;
using System.Globalization;
using CaldaRel.Shared.Settings;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CaldaRel.Data.Models
{
    [Table("events")]
    public class Event
    {
        [PrimaryKey]
        public int eventId { get; set; }
        public string lang { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string city { get; set; }
        [ForeignKey(typeof(Country))]
        public string country { get; set; }
        public int continentID { get; set; }
        public int competenceID { get; set; }
        public string type { get; set; }
        public string startDateString { get; set; }
        public string endDateString { get; set; }
        public string location { get; set; }
        public string frequency { get; set; }
        public string organizer { get; set; }
        public string contactEmail { get; set; }
        public string logoUrl { get; set; }
        public string logo { get; set; }
        public string link { get; set; }
        public string moreLink { get; set; }

        [ManyToOne]
        public Country CountryObject { get; set; }

        public string CountryName
        {
            // Gives null when CountryObject was not loaded. It gives the German name only when
            // DeviceLanguage is exactly "de", and the English name for every other language.
            get { return CountryObject == null ? null : Constants.DeviceLanguage == "de" ? CountryObject.name_de : CountryObject.name_en; }
        }

        /// <summary>The day the event starts; the date strings are ISO dates ("yyyy-MM-dd", maybe with a time).</summary>
        public DateTime startDate
        {
            // DateTime.Parse throws on a null or malformed string. .Date cuts any time of day to
            // midnight, so two events on the same day compare equal.
            get { return DateTime.Parse(startDateString, CultureInfo.InvariantCulture).Date; }
        }

        /// <summary>The day the event ends: its start day when it has no end date.</summary>
        public DateTime endDate
        {
            // A null or empty end string falls back to startDate, so a one-day event has equal
            // start and end days.
            get { return string.IsNullOrEmpty(endDateString) ? startDate : DateTime.Parse(endDateString, CultureInfo.InvariantCulture).Date; }
        }

        public EventType EventType
        {
            get
            {
                // The comparisons are exact and case-sensitive, so a type of "Concert" or "Fair"
                // falls through to EventTypeUnknown.
                if (type == "concert" || type == "event")
                    return EventType.EventTypeConcert;
                if (type == "congress" || type == "conference")
                    return EventType.EventTypeCongress;
                // Fairs are split by the country code: "DEU" gives EventTypeFairGermany, and any
                // other code, including null, gives EventTypeFairInternational.
                if (type == "fair")
                    return country == "DEU" ? EventType.EventTypeFairGermany : EventType.EventTypeFairInternational;
                return EventType.EventTypeUnknown;
            }
        }
    }
}
