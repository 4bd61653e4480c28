/*
 * Article record that can travel in an Android Parcel. WriteToParcel and the private Parcel
 * constructor must agree on one layout: six strings as one array in the order Title, Date, Url,
 * ImageUrl, UrlWeb, Description, then Position as an int. The exported CREATOR field is what
 * Android calls to rebuild the object through that constructor.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;

namespace BrideDex.Data
{
    public sealed class ArticleValue : Java.Lang.Object, IParcelable
    {


        // Implementing an IParcelable
        public string Title { get; set; }
        public string Date { get; set; }
        public string Url { get; set; }
        public string UrlWeb { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }
        public int Position { get; set; }

        public ArticleValue()
        {
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            // This order differs from the property declaration order, with ImageUrl before UrlWeb.
            // The reading constructor mirrors it index by index.
            string[] stringValues = new String[] { Title, Date, Url, ImageUrl, UrlWeb, Description };
            dest.WriteStringArray(stringValues);
            dest.WriteInt(Position);
        }

        [ExportField("CREATOR")]
        public static GenericParcelableCreator<ArticleValue> GetCreator()
        {
            return _creator;
        }

        static readonly GenericParcelableCreator<ArticleValue> _creator = new GenericParcelableCreator<ArticleValue>((parcel) => new ArticleValue(parcel));

        private ArticleValue(Parcel parcel)
        {

            // Fill the property bag values.
            string[] stringValues = new String[6];
            // The array must have the same length as the one written, so the size 6 here has to
            // change together with the writer.
            parcel.ReadStringArray(stringValues);
            Title = stringValues[0];
            Date = stringValues[1];
            Url = stringValues[2];
            ImageUrl = stringValues[3];
            UrlWeb = stringValues[4];
            Description = stringValues[5];
            Position = parcel.ReadInt();
        }


    }
}
