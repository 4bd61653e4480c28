// Stand-in for Android's android.net.Uri: a parsed URI string.
using System;
using Android.OS;

namespace Android.Net
{
	public class Uri : Java.Lang.Object, IParcelable
	{
		readonly string uri;

		Uri (string uri)
		{
			this.uri = uri;
		}

		/// <summary>
		/// A null string throws ArgumentNullException here, where Android throws
		/// NullPointerException.
		/// </summary>
		public static Uri Parse (string uriString) => new Uri (uriString ?? throw new ArgumentNullException (nameof (uriString)));

		public static Uri FromFile (Java.IO.File file) => new Uri (new System.Uri (file.AbsolutePath).AbsoluteUri);

		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) => dest.WriteStringArray (new [] { uri });

		public override string ToString () => uri;
	}
}
