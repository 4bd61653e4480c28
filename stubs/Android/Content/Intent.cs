// Stand-in for Android's android.content.Intent, ComponentName, IntentFilter and
// ActivityNotFoundException. An intent naming an activity class of the app starts it on the stand-in
// device; a view intent whose URI has no scheme finds no activity; any other one leaves the app.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		ClearWhenTaskReset = 0x80000,
	}

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException (string message) : base (message)
		{
		}
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName (string pkg, string cls)
		{
			PackageName = pkg;
			ClassName = cls;
		}

		public string PackageName { get; }
		public string ClassName { get; }
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionEdit = "android.intent.action.EDIT";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		internal Bundle extras = new Bundle ();
		internal Type ActivityType;

		public Intent ()
		{
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Android.Net.Uri uri) : this (action)
		{
			Data = uri;
		}

		public Intent (Context packageContext, Type type)
		{
			ActivityType = type;
			Component = new ComponentName (packageContext.PackageName, type.FullName);
		}

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Type { get; private set; }
		public ComponentName Component { get; set; }
		public Bundle Extras => extras.Map.Count == 0 ? null : new Bundle (extras);

		public Intent SetType (string type)
		{
			Type = type;
			return this;
		}

		/// <summary>
		/// The flags are ignored in this stub, while Android adds them to the intent's flags.
		/// </summary>
		public Intent AddFlags (ActivityFlags flags) => this;

		Intent Put (string name, object value)
		{
			extras.Map [name] = value;
			return this;
		}

		public Intent PutExtra (string name, string value) => Put (name, value);
		public Intent PutExtra (string name, int value) => Put (name, value);
		public Intent PutExtra (string name, long value) => Put (name, value);
		public Intent PutExtra (string name, bool value) => Put (name, value);
		public Intent PutExtra (string name, IParcelable value) => Put (name, value);
		public Intent PutParcelableArrayListExtra (string name, IList<IParcelable> value) => Put (name, value?.ToList ());

		public string GetStringExtra (string name) => extras.GetString (name);
		public int GetIntExtra (string name, int defaultValue) => extras.GetInt (name, defaultValue);
		public IList GetParcelableArrayListExtra (string name) => extras.Map.TryGetValue (name, out var v) ? v as IList : null;

		public static Intent CreateChooser (Intent target, string title)
		{
			return new Intent (ActionChooser).Put (ExtraIntent, target).Put (ExtraTitle, title);
		}

		// A copy as the receiving activity sees it (extras parcelled).
		internal Intent Marshal ()
		{
			var copy = (Intent) MemberwiseClone ();
			copy.extras = extras.Marshal ();
			return copy;
		}

		/// <summary>
		/// Gives a short form (action suffix in lower case, then class, data, type and extras),
		/// unlike Android's "Intent { act=... }" form.
		/// </summary>
		public override string ToString ()
		{
			var s = Action == null ? "" : Action.StartsWith ("android.intent.action.") ? Action.Substring (22).ToLowerInvariant () : Action;
			if (Component != null)
				s += " " + Component.ClassName;
			if (Data != null)
				s += " " + Data;
			if (Type != null)
				s += " type=" + Type;
			foreach (var e in extras.Map)
				s += " " + (e.Key.StartsWith ("android.intent.extra.") ? e.Key.Substring (21).ToLowerInvariant () : e.Key) + "=" + (e.Value is Intent i ? "(" + i + ")" : e.Value is IList l && !(e.Value is string) ? "[" + l.Count + " items]" : e.Value);
			return s.Trim ();
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> actions = new List<string> ();

		public void AddAction (string action) => actions.Add (action);
	}
}
