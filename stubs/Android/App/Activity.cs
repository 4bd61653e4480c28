// Stand-in for Android's android.app.Activity, its action bar (title, custom view, tabs) and the
// [Activity]/[Application] attributes. The stand-in device (Android.Device.Device) runs the
// activity lifecycle and the back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public string Icon { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }
	}

	public class Dialog : Java.Lang.Object
	{
		public string Title { get; private set; }

		public void SetTitle (string title) => Title = title;
	}

	// What the action bar's tab listener is handed; the stand-in's fragments are the support ones.
	public class FragmentTransaction : Java.Lang.Object
	{
	}

	public class Activity : Context
	{
		internal readonly FrameLayout Content;
		internal Menu OptionsMenu;
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		internal bool Resumed, Finishing;

		public Activity ()
		{
			Content = new FrameLayout (this);
			LayoutInflater = new LayoutInflater (this);
			MenuInflater = new MenuInflater (this);
			var attr = (ActivityAttribute) Attribute.GetCustomAttribute (GetType (), typeof (ActivityAttribute));
			ActionBar = new ActionBar (this) { Title = Resources.Resolve (attr?.Label) ?? GetType ().Name };
		}

		public Intent Intent { get; set; }
		public ActionBar ActionBar { get; }
		public LayoutInflater LayoutInflater { get; }
		public MenuInflater MenuInflater { get; }
		public IWindowManager WindowManager { get; } = new WindowManager ();

		protected virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart ()
		{
		}

		protected virtual void OnRestart ()
		{
		}

		protected virtual void OnResume ()
		{
		}

		protected virtual void OnPause ()
		{
		}

		protected virtual void OnStop ()
		{
		}

		protected virtual void OnDestroy ()
		{
		}

		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
		}

		/// <summary>
		/// This stub always passes a null bundle. Android passes the saved state when it recreates
		/// an activity.
		/// </summary>
		internal void PerformCreate () => OnCreate (null);
		internal void PerformStart () => OnStart ();
		internal void PerformRestart () => OnRestart ();
		internal void PerformResume () => OnResume ();
		internal void PerformPause () => OnPause ();
		internal void PerformStop () => OnStop ();
		internal void PerformDestroy () => OnDestroy ();
		internal void PerformActivityResult (int requestCode, Result resultCode, Intent data) => OnActivityResult (requestCode, resultCode, data);

		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;

		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;

		public virtual void OnBackPressed () => Finish ();

		public virtual bool OnKeyUp (Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back)
				return false;
			OnBackPressed ();
			return true;
		}

		public void Finish () => Device.Device.Finish (this);

		public void SetResult (Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public void SetContentView (int layoutResID)
		{
			Content.RemoveAllViews ();
			LayoutInflater.Inflate (layoutResID, Content);
		}

		public View FindViewById (int id) => Content.Find (id);

		public T FindViewById<T> (int id) where T : View => (T) Content.Find (id);

		public void RunOnUiThread (Action action) => Device.Device.RunOnUiThread (action);

		public override void StartActivity (Intent intent) => Device.Device.StartActivity (this, intent, -1);

		public void StartActivityForResult (Intent intent, int requestCode) => Device.Device.StartActivity (this, intent, requestCode);

		// Window transitions and the title bar's progress indicator: nothing to show on the stand-in.
		public void OverridePendingTransition (int enterAnim, int exitAnim)
		{
		}

		public void SetProgressBarVisibility (bool visible)
		{
		}
	}

	public enum ActionBarNavigationMode
	{
		Standard = 0,
		Tabs = 2,
	}

	public class ActionBar : Java.Lang.Object
	{
		public interface ITabListener
		{
			void OnTabReselected (Tab tab, FragmentTransaction ft);
			void OnTabSelected (Tab tab, FragmentTransaction ft);
			void OnTabUnselected (Tab tab, FragmentTransaction ft);
		}

		public class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}
		}

		public class Tab : Java.Lang.Object
		{
			internal ITabListener Listener;

			public string Text { get; private set; }
			public int Position { get; internal set; } = -1;

			public Tab SetText (string text)
			{
				Text = text;
				return this;
			}

			public Tab SetTabListener (ITabListener listener)
			{
				Listener = listener;
				return this;
			}
		}

		readonly Activity activity;
		internal readonly List<Tab> Tabs = new List<Tab> ();
		ActionBarNavigationMode mode;
		int savedTab = -1;

		internal ActionBar (Activity activity)
		{
			this.activity = activity;
		}

		public string Title { get; set; }
		internal bool HomeAsUp, ShowCustom, ShowTitle = true;
		internal View CustomView { get; private set; }
		internal Tab Selected { get; private set; }

		public void SetTitle (int resId) => Title = activity.Resources.GetString (resId);
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
		public void SetDisplayShowCustomEnabled (bool showCustom) => ShowCustom = showCustom;
		public void SetDisplayShowTitleEnabled (bool showTitle) => ShowTitle = showTitle;
		/// <summary>
		/// This stub ignores layoutParams and keeps only the view, unlike Android, which lays out
		/// the custom view with them.
		/// </summary>
		public void SetCustomView (View view, LayoutParams layoutParams) => CustomView = view;

		public ActionBarNavigationMode NavigationMode {
			get => mode;
			set {
				if (mode == value)
					return;
				if (mode == ActionBarNavigationMode.Tabs) {
					savedTab = Selected?.Position ?? -1;
					SelectTab (null);
				}
				mode = value;
				if (mode == ActionBarNavigationMode.Tabs && savedTab >= 0) {
					SetSelectedNavigationItem (savedTab);
					savedTab = -1;
				}
			}
		}

		public int TabCount => Tabs.Count;
		public Tab NewTab () => new Tab ();
		public Tab GetTabAt (int index) => Tabs [index];

		public void AddTab (Tab tab)
		{
			tab.Position = Tabs.Count;
			Tabs.Add (tab);
			if (Tabs.Count == 1)
				SelectTab (tab);
		}

		public void SetSelectedNavigationItem (int position)
		{
			// Outside tab mode this stub does nothing, unlike Android, which throws
			// IllegalStateException in standard mode and moves the drop-down selection in list
			// mode.
			if (mode == ActionBarNavigationMode.Tabs)
				SelectTab (Tabs [position]);
		}

		public void SelectTab (Tab tab)
		{
			if (mode != ActionBarNavigationMode.Tabs) {
				savedTab = tab?.Position ?? -1;
				return;
			}
			var ft = new FragmentTransaction ();
			if (Selected == tab) {
				tab?.Listener?.OnTabReselected (tab, ft);
				return;
			}
			Selected?.Listener?.OnTabUnselected (Selected, ft);
			Selected = tab;
			tab?.Listener?.OnTabSelected (tab, ft);
		}
	}
}
