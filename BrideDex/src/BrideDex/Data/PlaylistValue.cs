/*
 * Parcelable playlist record. Unlike the other value types, Id is a string and travels as the
 * first element of the string array, written as Id, Title, Description, Url, with Position
 * following as an int. The private constructor behind the exported CREATOR reads that same order.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
namespace BrideDex.Data{

    public sealed class PlaylistValue : Java.Lang.Object, IParcelable
    {


        // Implementing an IParcelable
        public string Title { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public string Url { get; set; }
        public int Position { get; set; }

        public PlaylistValue()
        {
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            string[] stringValues = new String[] { Id, Title, Description, Url };
            dest.WriteStringArray(stringValues);
            dest.WriteInt(Position);
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<PlaylistValue> GetCreator()
        {
            return _creator;
        }

        static readonly GenericParcelableCreator<PlaylistValue> _creator = new GenericParcelableCreator<PlaylistValue>((parcel) => new PlaylistValue(parcel));

        private PlaylistValue(Parcel parcel)
        {

            // Fill the property bag values.
            string[] stringValues = new String[4];
            // Four slots match the writer, and index 0 is the Id.
            parcel.ReadStringArray(stringValues);
            Id = stringValues[0];
            Title = stringValues[1];
            Description = stringValues[2];
            Url = stringValues[3];
            Position = parcel.ReadInt();

        }
    }

}
