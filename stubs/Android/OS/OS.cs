// Stand-in for Android's android.os: Bundle (extras), Parcel and the parcelable contract, Build,
// Environment and IBinder, as the app uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Java.Interop;

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Map = new Dictionary<string, object> ();

		public Bundle ()
		{
		}

		internal Bundle (Bundle other)
		{
			foreach (var e in other.Map)
				Map [e.Key] = e.Value;
		}

		public bool ContainsKey (string key) => Map.ContainsKey (key);
		public void PutString (string key, string value) => Map [key] = value;
		public void PutInt (string key, int value) => Map [key] = value;
		public void PutBoolean (string key, bool value) => Map [key] = value;
		public string GetString (string key) => Map.TryGetValue (key, out var v) ? v as string : null;
		public int GetInt (string key) => GetInt (key, 0);
		public int GetInt (string key, int defaultValue) => Map.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public bool GetBoolean (string key) => Map.TryGetValue (key, out var v) && v is bool b && b;

		// What a Bundle carried across to another activity is: parcelables are written to a parcel and
		// read back through their class's CREATOR, as Android does when an intent leaves the process.
		internal Bundle Marshal ()
		{
			var copy = new Bundle ();
			foreach (var e in Map)
				copy.Map [e.Key] = e.Value is IParcelable p ? Parcel.Copy (p)
					: e.Value is IList l && !(e.Value is string []) ? l.Cast<object> ().Select (o => o is IParcelable q ? Parcel.Copy (q) : o).ToList ()
					: e.Value;
			return copy;
		}

		public override string ToString () => string.Join (", ", Map.Select (e => e.Key + "=" + (e.Value is IList l && !(e.Value is string) ? "[" + l.Count + " items]" : e.Value)));
	}

	public enum ParcelableWriteFlags
	{
		None = 0,
	}

	public interface IParcelable
	{
		void WriteToParcel (Parcel dest, ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator
	{
		Java.Lang.Object CreateFromParcel (Parcel source);
	}

	public sealed class Parcel : Java.Lang.Object
	{
		readonly List<object> values = new List<object> ();
		int position;

		public static Parcel Obtain () => new Parcel ();
		public void SetDataPosition (int pos) => position = pos;

		public void WriteInt (int val) => values.Add (val);
		public int ReadInt () => (int) values [position++];
		public void WriteStringArray (string [] val) => values.Add (val?.ToArray ());
		public void ReadStringArray (string [] val) => Array.Copy ((string []) values [position++], val, val.Length);
		public void WriteIntArray (int [] val) => values.Add (val?.ToArray ());
		public void ReadIntArray (int [] val) => Array.Copy ((int []) values [position++], val, val.Length);

		// Writes the object to a parcel and makes a new one from it through the class's CREATOR field
		// (a static member marked [ExportField ("CREATOR")]); objects without one pass unchanged.
		internal static object Copy (IParcelable value)
		{
			var type = value.GetType ();
			var member = type.GetMethods (System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
				.FirstOrDefault (m => m.GetCustomAttributes (typeof (ExportFieldAttribute), false).Cast<ExportFieldAttribute> ().Any (a => a.Name == "CREATOR"));
			if (member == null)
				return value;
			var parcel = Obtain ();
			value.WriteToParcel (parcel, ParcelableWriteFlags.None);
			parcel.SetDataPosition (0);
			return ((IParcelableCreator) member.Invoke (null, null)).CreateFromParcel (parcel);
		}
	}

	public interface IBinder
	{
	}

	public enum BuildVersionCodes
	{
		Honeycomb = 11,
		Kitkat = 19,
	}

	public static class Build
	{
		public static class VERSION
		{
			// The stand-in device runs Android 4.4.
			public static BuildVersionCodes SdkInt => BuildVersionCodes.Kitkat;
		}
	}

	public static class Environment
	{
		// The shared storage: {HOME}/sdcard.
		public static Java.IO.File ExternalStorageDirectory {
			get {
				var dir = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.UserProfile), "sdcard");
				Directory.CreateDirectory (dir);
				return new Java.IO.File (dir);
			}
		}
	}
}
