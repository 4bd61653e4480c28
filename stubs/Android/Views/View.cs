// Stand-in for Android's android.view: View and ViewGroup keep their state (id, visibility, enabled,
// children, click handlers, size); LayoutInflater builds views from the app's layout files and
// MenuInflater menus from its menu files; menus, key events, the display and the input method.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	/// <summary>
	/// Views here only keep state: inflation turns layout XML into View objects by reflection,
	/// ViewGroup holds its children in order, and measuring, layout and drawing record sizes
	/// without the layout passes Android runs.
	/// </summary>
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum GravityFlags
	{
		Right = 5,
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 0x40000000,
		AtMost = int.MinValue,
	}

	public interface IViewParent
	{
	}

	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException (string message) : base (message)
		{
		}
	}

	public class View : Java.Lang.Object
	{
		public interface IOnClickListener
		{
			void OnClick (View v);
		}

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int) mode;
			public static int GetSize (int measureSpec) => measureSpec & 0x3fffffff;
			public static MeasureSpecMode GetMode (int measureSpec) => (MeasureSpecMode) (measureSpec & unchecked ((int) 0xc0000000));
		}

		/// <summary>
		/// Every view shares this one token, attached or not; Android gives null for a view that is
		/// not attached to a window.
		/// </summary>
		static readonly IBinder windowToken = new Token ();
		Bitmap drawingCache;

		public View (Context context)
		{
			Context = context;
		}

		public View (Context context, IAttributeSet attrs) : this (context)
		{
			if (attrs is AttributeSet a) {
				Attributes = a;
				if (a ["id"] != null)
					Id = Resources.ReferenceId (a ["id"]);
				Visibility = a ["visibility"] == "gone" ? ViewStates.Gone : a ["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
				Enabled = a ["enabled"] != "false";
			}
		}

		public View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal AttributeSet Attributes { get; set; }
		public Context Context { get; }
		public Resources Resources => Context.Resources;
		/// <summary>
		/// A view with no id reads 0 here, where Android gives View.NO_ID, which is -1.
		/// </summary>
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public Java.Lang.Object Tag { get; set; }
		public IViewParent Parent { get; internal set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public Drawable Background { get; set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public bool DrawingCacheEnabled { get; set; }
		public Bitmap DrawingCache => drawingCache;
		public IBinder WindowToken => windowToken;

		public event EventHandler Click;

		/// <summary>
		/// Each call adds another handler, so all of them run on a click; Android keeps only the
		/// latest listener.
		/// </summary>
		public void SetOnClickListener (IOnClickListener l) => Click += (s, e) => l.OnClick (this);

		public bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return Click != null;
		}

		internal bool HasClickHandler => Click != null;

		public View FindViewById (int id) => Find (id);

		public T FindViewById<T> (int id) where T : View => (T) Find (id);

		internal virtual View Find (int id) => Id == id ? this : null;

		internal virtual IEnumerable<View> Children => Enumerable.Empty<View> ();

		public void SetBackgroundColor (Color color) => Background = new ColorDrawable (color);

		/// <summary>
		/// Does nothing here; Android schedules a redraw.
		/// </summary>
		public void Invalidate ()
		{
		}

		public void BringToFront ()
		{
			if (Parent is ViewGroup g) {
				g.children.Remove (this);
				g.children.Add (this);
			}
		}

		protected virtual void OnDraw (Canvas canvas)
		{
		}

		internal bool DrawsItself => GetType ().GetMethod ("OnDraw", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof (View);

		internal Canvas Draw ()
		{
			var canvas = new Canvas (Width > 0 ? Width : 480, Height > 0 ? Height : 480);
			OnDraw (canvas);
			return canvas;
		}

		public void Measure (int widthMeasureSpec, int heightMeasureSpec) => OnMeasure (widthMeasureSpec, heightMeasureSpec);

		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// Uses 0 as the suggested minimum, where Android uses the larger of the minimum size
			// and the background's; so with an unspecified spec the measure is 0.
			SetMeasuredDimension (DefaultSize (0, widthMeasureSpec), DefaultSize (0, heightMeasureSpec));
		}

		internal static int DefaultSize (int size, int measureSpec) => MeasureSpec.GetMode (measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize (measureSpec);

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		/// <summary>
		/// Only records the size; Android also stores the position and, for a ViewGroup, lays out
		/// its children through OnLayout.
		/// </summary>
		public void Layout (int l, int t, int r, int b)
		{
			Width = r - l;
			Height = b - t;
		}

		public void BuildDrawingCache (bool autoScale) => drawingCache = Snapshot ();

		internal virtual Bitmap Snapshot () => Bitmap.CreateBitmap (Width, Height, null);

		// What the stand-in device shows of this view (its text, image, ...), or null.
		internal virtual string Describe () => null;

		class Token : Java.Lang.Object, IBinder
		{
		}
	}

	public class ViewGroup : View, IViewParent
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		internal readonly List<View> children = new List<View> ();

		public ViewGroup (Context context) : base (context)
		{
		}

		public ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public int ChildCount => children.Count;

		internal override IEnumerable<View> Children => children;

		public void AddView (View child) => AddView (child, -1);

		public void AddView (View child, ViewGroup.LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child, -1);
		}

		public virtual void AddView (View child, int index)
		{
			if (child.Parent != null)
				throw new Java.Lang.IllegalStateException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.Parent = this;
			children.Insert (index < 0 ? children.Count : index, child);
		}

		public virtual void RemoveView (View view)
		{
			if (children.Remove (view))
				view.Parent = null;
		}

		public void RemoveAllViews ()
		{
			foreach (var c in children.ToList ())
				RemoveView (c);
		}

		internal override View Find (int id) => base.Find (id) ?? children.ToList ().Select (c => c.Find (id)).FirstOrDefault (v => v != null);
	}

	public class LayoutInflater : Java.Lang.Object
	{
		static Dictionary<string, Type> types;
		readonly Context context;

		internal LayoutInflater (Context context)
		{
			this.context = context;
		}

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			if (resource == Android.Resource.Layout.SimpleListItem1)
				return Attach (new Widget.TextView (context) { Id = Android.Resource.Id.Text1 }, root, attachToRoot);
			var xml = context.Resources.Xml ("layout", resource);
			if (xml.Name.LocalName == "merge") {
				if (root == null || !attachToRoot)
					throw new InflateException ("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				AddChildren (xml, root);
				return root;
			}
			// A root given with attachToRoot false lends the view no LayoutParameters here, unlike
			// Android, which builds them from the root.
			return Attach (Create (xml), root, attachToRoot);
		}

		static View Attach (View view, ViewGroup root, bool attach)
		{
			if (root == null || !attach)
				return view;
			root.AddView (view);
			return root;
		}

		void AddChildren (XElement xml, ViewGroup parent)
		{
			foreach (var e in xml.Elements ()) {
				if (e.Name.LocalName == "requestFocus")
					continue;
				if (e.Name.LocalName == "include") {
					var layout = context.Resources.Xml ("layout", Resources.ReferenceId ((string) e.Attribute ("layout")));
					if (layout.Name.LocalName == "merge") {
						AddChildren (layout, parent);
						continue;
					}
					var view = Create (layout);
					// Only id and visibility carry over from the include element; Android also
					// applies its layout_ attributes.
					var attrs = new AttributeSet (e);
					if (attrs ["id"] != null)
						view.Id = Resources.ReferenceId (attrs ["id"]);
					if (attrs ["visibility"] != null)
						view.Visibility = attrs ["visibility"] == "gone" ? ViewStates.Gone : attrs ["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
					parent.AddView (view);
				} else {
					parent.AddView (Create (e));
				}
			}
		}

		View Create (XElement e)
		{
			var type = ViewType (e.Name.LocalName == "view" ? (string) e.Attribute ("class") : e.Name.LocalName)
				?? throw new InflateException ("Binary XML file: Error inflating class " + e.Name.LocalName);
			View view;
			try {
				view = type.GetConstructor (new [] { typeof (Context), typeof (IAttributeSet) }) != null
					? (View) Activator.CreateInstance (type, context, new AttributeSet (e))
					: (View) Activator.CreateInstance (type, context);
			} catch (TargetInvocationException ex) {
				throw new InflateException ("Binary XML file: Error inflating class " + type.FullName + ": " + ex.InnerException.Message);
			}
			if (view.Attributes == null)
				view.Attributes = new AttributeSet (e);
			if (view is ViewGroup g)
				AddChildren (e, g);
			return view;
		}

		// A layout element names a framework widget (TextView) or a class by its full name, Java style
		// (android.support.v4.view.ViewPager) or C# style (BrideDex.Views.MFTextView).
		internal static Type ViewType (string name)
		{
			if (!name.Contains ("."))
				name = new [] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select (ns => ns + name).FirstOrDefault (n => typeof (View).Assembly.GetType (n) != null);
			if (name == null)
				return null;
			// Full names match case-insensitively here, unlike Android's class loading.
			if (types == null || !types.ContainsKey (name.ToLowerInvariant ()))
				types = AppDomain.CurrentDomain.GetAssemblies ().Where (a => !a.IsDynamic).SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException) { return new Type [0]; } })
					.Where (t => t.FullName != null && !t.IsNested).GroupBy (t => t.FullName.ToLowerInvariant ()).ToDictionary (g => g.Key, g => g.First ());
			return types.TryGetValue (name.ToLowerInvariant (), out var type) ? type : null;
		}
	}

	public class ActionProvider : Java.Lang.Object
	{
		public ActionProvider (Context context)
		{
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		ActionProvider ActionProvider { get; }
	}

	public interface IMenu
	{
		IMenuItem FindItem (int id);
	}

	class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; set; }
		public ActionProvider ActionProvider { get; set; }
		public string Title { get; set; }
	}

	class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> Items = new List<MenuItem> ();

		public IMenuItem FindItem (int id) => Items.FirstOrDefault (i => i.ItemId == id);
	}

	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;

		internal MenuInflater (Context context)
		{
			this.context = context;
		}

		public void Inflate (int menuRes, IMenu menu)
		{
			foreach (var e in context.Resources.Xml ("menu", menuRes).Descendants ("item")) {
				var a = new AttributeSet (e);
				var provider = a ["actionProviderClass"] != null ? LayoutInflater.ViewType (a ["actionProviderClass"]) : null;
				((Menu) menu).Items.Add (new MenuItem {
					ItemId = a ["id"] != null ? Resources.ReferenceId (a ["id"]) : 0,
					Title = context.Resources.Resolve (a ["title"]),
					ActionProvider = provider == null ? null : (ActionProvider) Activator.CreateInstance (provider, context),
				});
			}
		}
	}

	public enum Keycode
	{
		Back = 4,
		Enter = 66,
		Search = 84,
	}

	public enum KeyEventActions
	{
		Up = 1,
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent (KeyEventActions action, Keycode code)
		{
			Action = action;
			KeyCode = code;
		}

		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	public class Display : Java.Lang.Object
	{
		public void GetSize (Point outSize)
		{
			var m = Resources.App.DisplayMetrics;
			(outSize.X, outSize.Y) = (m.WidthPixels, m.HeightPixels);
		}
	}

	public interface IWindowManager
	{
		Display DefaultDisplay { get; }
	}

	class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags
	{
		None = 0,
	}

	public class InputMethodManager : Java.Lang.Object
	{
		// The stand-in device has no soft keyboard showing.
		public bool HideSoftInputFromWindow (IBinder windowToken, HideSoftInputFlags flags) => false;
	}
}
