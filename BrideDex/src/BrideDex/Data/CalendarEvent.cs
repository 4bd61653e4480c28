/*
 * Parcelable calendar event, created directly or from a CaldaRel event model through GetInstance.
 * Serialization writes a four-string array (Title, Description, Url, ImageUrl) and then a two-int
 * array (Id, Position). The private Parcel constructor behind the exported CREATOR reads them back
 * in that same order, using arrays of matching length.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using CaldaRel.Data.Models;
using AU = Android.Util;

namespace BrideDex.Data
{

    public class CalendarEvent : Java.Lang.Object, IParcelable
    {


        // Implementing an IParcelable
        public string Title { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public string Url { get; set; }
        public string ImageUrl { get; set; }
        public int Position { get; set; }

        public CalendarEvent()
        {

        }

        /// <summary>
        /// Copies the title, id, link and logo, leaving Description null and Position 0. The image
        /// URL is logged at info level.
        /// </summary>
        public static CalendarEvent GetInstance(CaldaRel.Data.Models.Event e)
        {
            var ce = new CalendarEvent();
            ce.Title = e.title;
            ce.Id = e.eventId;
            ce.Url = e.link;
            ce.ImageUrl = e.logo;
            AU.Log.Info("CalendarEvent", "ce.ImageUrl: " + ce.ImageUrl);
            return ce;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            string[] stringValues = new string[] { Title, Description, Url, ImageUrl };
            dest.WriteStringArray(stringValues);

            int[] intValues = new int[] { Id, Position };
            // The ints are grouped into an array, unlike in the other value types, so the reader
            // must use ReadIntArray with length 2.
            dest.WriteIntArray(intValues);
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<CalendarEvent> GetCreator()
        {
            return _creator;
        }

        static readonly GenericParcelableCreator<CalendarEvent> _creator = new GenericParcelableCreator<CalendarEvent>((parcel) => new CalendarEvent(parcel));

        private CalendarEvent(Parcel parcel)
        {

            // Fill the property bag values.
            string[] stringValues = new String[4];
            parcel.ReadStringArray(stringValues);
            Title = stringValues[0];
            Description = stringValues[1];
            Url = stringValues[2];
            ImageUrl = stringValues[3];

            // Id is at index 0 and Position at index 1, mirroring WriteToParcel.
            int[] intValues = new int[2];
            parcel.ReadIntArray(intValues);
            Id = intValues[0];
            Position = intValues[1];

        }
    }
}
