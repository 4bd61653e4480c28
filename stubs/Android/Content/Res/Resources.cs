// Stand-in for Android's android.content.res.Resources and AssetManager: read the app's
// {Context.AppDirectory}/Resources (values/*.xml, layout/, menu/, drawable*/) and Assets/. Ids map to
// names through the app's Resource class (Resource.Designer.cs) and the framework's Android.Resource.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		public class NotFoundException : Exception
		{
			public NotFoundException (string message) : base (message)
			{
			}
		}

		static Resources app;
		public static Resources App => app?.dir == System.IO.Path.Combine (Content.Context.AppDirectory, "Resources") ? app : app = new Resources ();

		static readonly string [] kinds = { "String:string", "Array:array", "Color:color", "Drawable:drawable", "Layout:layout", "Menu:menu", "Id:id" };
		static Dictionary<int, (string kind, string name)> names;
		static Dictionary<(string, string), int> ids;

		readonly string dir = System.IO.Path.Combine (Content.Context.AppDirectory, "Resources");
		readonly Dictionary<string, XElement> values = new Dictionary<string, XElement> ();

		Resources ()
		{
			var folder = System.IO.Path.Combine (dir, "values");
			if (Directory.Exists (folder))
				foreach (var file in Directory.GetFiles (folder, "*.xml"))
					foreach (var e in XDocument.Load (file).Root.Elements ())
						values [Kind (e) + "/" + (string) e.Attribute ("name")] = e;
		}

		static string Kind (XElement e) => e.Name.LocalName == "item" ? (string) e.Attribute ("type") : e.Name.LocalName == "string-array" ? "array" : e.Name.LocalName;

		// The app's id class: the type named Resource with a nested Layout class.
		internal static Type AppResourceClass => (Device.Device.App != null ? new [] { Device.Device.App } : AppDomain.CurrentDomain.GetAssemblies ())
			.Where (a => a != typeof (Resources).Assembly && !a.IsDynamic).SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException) { return new Type [0]; } })
			.FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Layout") != null);

		static void LoadIds ()
		{
			if (names != null)
				return;
			var n = new Dictionary<int, (string, string)> ();
			var i = new Dictionary<(string, string), int> ();
			foreach (var (cls, framework) in new [] { (AppResourceClass, false), (typeof (Android.Resource), true) }) {
				foreach (var k in kinds) {
					var nested = cls?.GetNestedType (k.Split (':') [0]);
					if (nested == null)
						continue;
					foreach (var f in nested.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.FieldType == typeof (int))) {
						var name = framework ? "android:" + char.ToLowerInvariant (f.Name [0]) + f.Name.Substring (1) : f.Name;
						var value = (int) f.GetValue (null);
						n [value] = (k.Split (':') [1], name);
						i [(k.Split (':') [1], framework ? name.ToLowerInvariant ().Replace ("_", "") : name)] = value;
					}
				}
			}
			(names, ids) = (n, i);
		}

		// "string", "app_name" → id; framework names as "android:text1"; 0 if none.
		internal static int IdOf (string kind, string name)
		{
			LoadIds ();
			if (name.StartsWith ("android:"))
				name = name.ToLowerInvariant ().Replace ("_", "");
			return ids.TryGetValue ((kind, name), out var id) ? id : 0;
		}

		internal static string NameOf (int id, string kind = null)
		{
			LoadIds ();
			return names.TryGetValue (id, out var n) && (kind == null || n.kind == kind) ? n.name : null;
		}

		string Need (int id, string kind)
		{
			return NameOf (id, kind) ?? throw new NotFoundException ((kind == "string" ? "String resource" : "Resource") + " ID #0x" + id.ToString ("x"));
		}

		XElement Value (string kind, string name)
		{
			return values.TryGetValue (kind + "/" + name, out var e) ? e : throw new NotFoundException (kind + "/" + name);
		}

		public string GetString (int id) => Text (Value ("string", Need (id, "string")));

		public string [] GetStringArray (int id) => Value ("array", Need (id, "array")).Elements ("item").Select (Text).ToArray ();

		public Color GetColor (int id) => ParseColor ("@color/" + Need (id, "color"));

		public Drawable GetDrawable (int id)
		{
			var name = NameOf (id);
			if (name != null && NameOf (id, "color") != null)
				return new ColorDrawable (GetColor (id));
			return LoadDrawable (Need (id, "drawable"));
		}

		/// <summary>
		/// defPackage is ignored in this stub; Android uses it to choose which package's ids to
		/// search.
		/// </summary>
		public int GetIdentifier (string name, string defType, string defPackage) => IdOf (defType, name);

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();

		string Text (XElement e)
		{
			var s = e.Value.Trim ();
			if (s.StartsWith ("@"))
				return Resolve (s);
			if (s.Length > 1 && s [0] == '"' && s [s.Length - 1] == '"')
				s = s.Substring (1, s.Length - 2);
			return s.Replace ("\\n", "\n").Replace ("\\'", "'").Replace ("\\\"", "\"").Replace ("\\\\", "\\");
		}

		// An attribute value as written in a resource file, references resolved to strings.
		internal string Resolve (string value)
		{
			if (value == null || !value.StartsWith ("@"))
				return value;
			var (kind, name) = Reference (value);
			return kind == "string" ? Text (Value ("string", name)) : kind == "dimen" || kind == "color" ? Resolve (Value (kind, name).Value.Trim ()) : value;
		}

		static (string kind, string name) Reference (string value)
		{
			var parts = value.TrimStart ('@', '+').Split ('/');
			var kind = parts [0].Replace ("android:", "");
			return (kind, parts [0].StartsWith ("android:") ? "android:" + parts [1] : parts [1]);
		}

		internal static int ReferenceId (string value)
		{
			var (kind, name) = Reference (value);
			return IdOf (kind, name);
		}

		internal Color ParseColor (string value)
		{
			if (value.StartsWith ("@android:color/") || value.StartsWith ("@color/android:"))
				return value.EndsWith ("transparent") ? Color.Transparent : value.EndsWith ("white") ? Color.White : Color.Black;
			value = Resolve (value);
			if (value.StartsWith ("@"))
				return ParseColor (Resolve (Value ("color", Reference (value).name).Value.Trim ()));
			var hex = value.TrimStart ('#');
			if (hex.Length <= 4)
				hex = string.Concat (hex.Select (c => new string (c, 2)));
			var argb = uint.Parse (hex, NumberStyles.HexNumber);
			return new Color ((int) (hex.Length == 6 ? argb | 0xff000000 : argb));
		}

		// The file of a layout, menu or drawable: {Resources}/{kind}[-qualifiers]/{name}.*, names matched
		// without regard to case.
		internal string File (string kind, string name)
		{
			if (Directory.Exists (dir))
				foreach (var folder in Directory.GetDirectories (dir).Where (d => System.IO.Path.GetFileName (d) == kind || System.IO.Path.GetFileName (d).StartsWith (kind + "-")).OrderBy (d => d.Length))
					foreach (var file in Directory.GetFiles (folder))
						if (string.Equals (System.IO.Path.GetFileNameWithoutExtension (file).Replace (".9", ""), name, StringComparison.OrdinalIgnoreCase))
							return file;
			throw new NotFoundException ("File res/" + kind + "/" + name + " not found");
		}

		internal XElement Xml (string kind, int id) => XDocument.Load (File (kind, Need (id, kind))).Root;

		internal Drawable LoadDrawable (string name)
		{
			var file = File ("drawable", name);
			// An XML drawable gives a plain Drawable here with its shapes or selectors unread,
			// whereas Android inflates them.
			var drawable = file.EndsWith (".xml") ? new Drawable () : new BitmapDrawable (this, BitmapFactory.DecodeFile (file) ?? Bitmap.CreateBitmap (1, 1, null));
			drawable.Source = name;
			return drawable;
		}
	}

	public class AssetManager : Java.Lang.Object
	{
		public static AssetManager App { get; } = new AssetManager ();

		public Stream Open (string fileName)
		{
			var path = System.IO.Path.Combine (Content.Context.AppDirectory, "Assets", fileName);
			if (!System.IO.File.Exists (path))
				throw new Java.IO.IOException (fileName);
			return System.IO.File.OpenRead (path);
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static bool done;

		// Lets the app's Resource class hand its ids to the libraries' Resource classes, once.
		public static void UpdateIdValues ()
		{
			if (done)
				return;
			done = true;
			Android.Content.Res.Resources.AppResourceClass?.GetMethod ("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)?.Invoke (null, null);
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		// The stand-in device's screen: 480 x 800 pixels at density 1.
		public float Density { get; } = 1f;
		public int WidthPixels { get; } = 480;
		public int HeightPixels { get; } = 800;
	}
}

namespace Android
{
	// The framework's resource ids (android.R) that the app names.
	public static class Resource
	{
		public static class Id
		{
			public const int Background = 0x01020000;
			public const int Checkbox = 0x01020001;
			public const int Icon = 0x01020006;
			public const int List = 0x0102000a;
			public const int Message = 0x0102000b;
			public const int Text1 = 0x01020014;
			public const int Text2 = 0x01020015;
			public const int Title = 0x01020016;
			public const int Button1 = 0x01020019;
			public const int Button2 = 0x0102001a;
			public const int Button3 = 0x0102001b;
			public const int CloseButton = 0x0102001d;
			public const int Home = 0x0102002c;
		}

		public static class Color
		{
			public const int Transparent = 0x0106000d;
		}

		public static class Layout
		{
			public const int SimpleListItem1 = 0x01090003;
		}
	}
}
