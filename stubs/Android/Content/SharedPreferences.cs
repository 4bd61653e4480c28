// Stand-in for Android's android.content.SharedPreferences and Context.getSharedPreferences: string
// and string-set values kept per name in shared_prefs/<name>.xml (Android's own layout) under the
// app's home folder (Environment.SpecialFolder.Personal), written on Commit, so that a value
// outlives the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	public interface ISharedPreferences
	{
		string GetString (string key, string defValue);
		ICollection<string> GetStringSet (string key, ICollection<string> defValues);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutStringSet (string key, ICollection<string> values);
		bool Commit ();
	}

	public partial class Context
	{
		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
		{
			var folder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "shared_prefs");
			return new SharedPreferencesFile (Path.Combine (folder, name + ".xml"));
		}
	}

	class SharedPreferencesFile : ISharedPreferences, ISharedPreferencesEditor
	{
		static readonly object fileLock = new object ();
		readonly string path;
		readonly Dictionary<string, object> pending = new Dictionary<string, object> ();

		public SharedPreferencesFile (string path)
		{
			this.path = path;
		}

		// A string is kept as <string name="k">v</string>, a set as <set name="k"><string>v</string>...</set>.
		Dictionary<string, object> Read ()
		{
			if (!File.Exists (path))
				return new Dictionary<string, object> ();
			return XDocument.Load (path).Root.Elements ().ToDictionary (e => (string) e.Attribute ("name"),
				e => e.Name == "set" ? (object) e.Elements ().Select (s => s.Value).ToList () : e.Value);
		}

		public string GetString (string key, string defValue)
		{
			object value;
			// A value of another type gives defValue here; Android throws ClassCastException.
			return Read ().TryGetValue (key, out value) && value is string ? (string) value : defValue;
		}

		public ICollection<string> GetStringSet (string key, ICollection<string> defValues)
		{
			object value;
			return Read ().TryGetValue (key, out value) && value is List<string> ? (List<string>) value : defValues;
		}

		public ISharedPreferencesEditor Edit ()
		{
			return new SharedPreferencesFile (path);
		}

		public ISharedPreferencesEditor PutString (string key, string value)
		{
			pending [key] = value;
			return this;
		}

		public ISharedPreferencesEditor PutStringSet (string key, ICollection<string> values)
		{
			pending [key] = values == null ? null : values.Distinct ().ToList ();
			return this;
		}

		public bool Commit ()
		{
			lock (fileLock) {
				var values = Read ();
				foreach (var change in pending) {
					if (change.Value == null)
						values.Remove (change.Key);
					else
						values [change.Key] = change.Value;
				}
				Directory.CreateDirectory (Path.GetDirectoryName (path));
				new XElement ("map", values.Select (v => v.Value is string
					? new XElement ("string", new XAttribute ("name", v.Key), v.Value)
					: new XElement ("set", new XAttribute ("name", v.Key), ((List<string>) v.Value).Select (s => new XElement ("string", s))))).Save (path);
			}
			// Always true here: a failed write throws instead, whereas Android returns false.
			return true;
		}
	}
}
