/*
 * Parcelable image record holding a title, full URL, thumbnail URL and list position. It is
 * written as a three-string array in the order Title, Url, ThumbUrl, followed by Position, and the
 * private constructor reached through the exported CREATOR reads the same layout back. Both sides
 * must change together.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;

namespace BrideDex.Data
{
    public sealed class ImageValue : Java.Lang.Object, IParcelable
    {


        // Implementing an IParcelable
        public string Title { get; set; }
        public string Url { get; set; }
        public string ThumbUrl { get; set; }
        public int Position { get; set; }

        public ImageValue()
        {
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            string[] stringValues = new String[] { Title, Url, ThumbUrl };
            dest.WriteStringArray(stringValues);
            dest.WriteInt(Position);
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<ImageValue> GetCreator()
        {
            return _creator;
        }

        static readonly GenericParcelableCreator<ImageValue> _creator = new GenericParcelableCreator<ImageValue>((parcel) => new ImageValue(parcel));

        private ImageValue(Parcel parcel)
        {

            // Fill the property bag values.
            string[] stringValues = new String[3];
            // The array length of 3 must match the number of strings written, and the indices
            // follow the write order.
            parcel.ReadStringArray(stringValues);
            Title = stringValues[0];
            Url = stringValues[1];
            ThumbUrl = stringValues[2];
            Position = parcel.ReadInt();
        }


    }
}
