// The stand-in Android device: runs the app on one UI thread with a message queue, keeps the
// activity back stack, lays out list views after each message, and shows what the screen shows.
//
// API (all static; commands run on the UI thread and throw ArgumentException for a view or item
// that is not on the screen; an exception from the app's own code is a crash: printed, and the
// device goes on):
//   Start (appAssembly)            a fresh device (back stack emptied; may be called again),
//                                  then the app: the [Application] class (its (IntPtr,
//                                  JniHandleOwnership) constructor, Application.Context, OnCreate),
//                                  then the activity whose [Activity] says MainLauncher
//   Click (idName, n = 0)          the n-th visible view with that id (an item view of a list:
//                                  that list item; a text view with autoLink: then its link)
//   ClickItem (listIdName, i)      item i of a list or grid (of an expandable list: row i)
//   ClickGroup (listIdName, g)     group g of an expandable list; ClickChild (listIdName, g, c)
//   Menu (idNameOrTitle)           an options menu item ("home": the action bar's up button)
//   Tab (i)                        the action bar's tab i
//   Swipe (pagerIdName, i)         drag a ViewPager to page i (pagerIdName null: the first pager)
//   Type (idName, text)            the text of an EditText
//   Key (keycodeName)              a key press (Back, Enter, Search)
//   ScrollToEnd (listIdName)       fling a list to its end
//   Back ()                        the back key
//   WaitIdle (timeoutMs)           until the UI queue and the thread pool have been quiet a while
//                                  and no web request waits for its answer
//   Screen ()                      the current screen as text
//   Output is handed each log line, toast, tracking hit and intent that left the app as a line
//   when it happens; Current is the activity on top.
// Intents naming no activity of the app (view, send, edit, sendto, chooser) leave the app: they are
// printed and, when started for a result, answered with Result.Canceled; a view intent whose URI
// has no scheme finds no activity (ActivityNotFoundException).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
	public static class Device
	{
		static readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
		static readonly List<Activity> stack = new List<Activity> ();
		static Thread ui;
		static int pending, requests;

		public static Assembly App { get; private set; }
		public static Activity Current { get { lock (stack) return stack.LastOrDefault (); } }
		public static Action<string> Output { get; set; }

		internal static void Emit (string kind, string text) => Output?.Invoke (kind == "log" ? text : kind + ": " + text);

		static void Crash (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Emit ("log", "E/AndroidRuntime: FATAL EXCEPTION: main " + e);
		}

		static bool Safe (Action action)
		{
			try {
				action ();
				return true;
			} catch (Exception e) {
				Crash (e);
				return false;
			}
		}

		// The UI thread ------------------------------------------------------------------------------

		static void Loop ()
		{
			foreach (var action in queue.GetConsumingEnumerable ()) {
				Safe (action);
				if (queue.Count == 0)
					Safe (LayoutPass);
				Interlocked.Decrement (ref pending);
			}
		}

		internal static bool IsUiThread => Thread.CurrentThread == ui;

		internal static void Post (Action action)
		{
			Interlocked.Increment (ref pending);
			queue.Add (action);
		}

		internal static void RunOnUiThread (Action action)
		{
			if (IsUiThread)
				action ();
			else
				Post (action);
		}

		static T Run<T> (Func<T> f)
		{
			if (IsUiThread)
				return f ();
			T result = default;
			Exception error = null;
			using (var done = new ManualResetEventSlim ()) {
				Post (() => {
					try {
						result = f ();
					} catch (Exception e) {
						error = e;
					} finally {
						done.Set ();
					}
				});
				done.Wait ();
			}
			if (error != null)
				throw error;
			return result;
		}

		static void Run (Action action) => Run<object> (() => { action (); return null; });

		// List views build their item views when the queue has run dry, as a frame would.
		static void LayoutPass ()
		{
			void Layout (View v)
			{
				(v as AdapterView)?.LayoutIfNeeded ();
				foreach (var c in v.Children.ToList ())
					Layout (c);
			}
			var a = Current;
			if (a != null)
				Layout (a.Content);
		}

		// Idle: nothing queued or run on the UI thread or the thread pool for 300 ms, no pool thread
		// busy (a pool thread blocked that long in the app's own loop counts as idle after 2 s).
		public static bool WaitIdle (int timeoutMs = 30000)
		{
			long start = Environment.TickCount64, quiet = start, calm = start, done = -1;
			while (Environment.TickCount64 - start < timeoutMs) {
				Thread.Sleep (25);
				var now = Environment.TickCount64;
				var completed = ThreadPool.CompletedWorkItemCount;
				ThreadPool.GetMaxThreads (out var max, out _);
				ThreadPool.GetAvailableThreads (out var available, out _);
				if (Volatile.Read (ref pending) > 0 || Volatile.Read (ref requests) > 0 || ThreadPool.PendingWorkItemCount > 0 || completed != done)
					quiet = calm = now;
				if (max - available > 0)
					calm = now;
				done = completed;
				if (now - calm >= 300 || now - quiet >= 2000) {
					Run (LayoutPass);
					return true;
				}
			}
			return false;
		}

		// Activities --------------------------------------------------------------------------------

		// Counts the app's web requests in flight: a request that waits for its answer keeps the app busy.
		class Requests : System.Diagnostics.Tracing.EventListener
		{
			protected override void OnEventSourceCreated (System.Diagnostics.Tracing.EventSource source)
			{
				if (source.Name == "System.Net.Http")
					EnableEvents (source, System.Diagnostics.Tracing.EventLevel.Informational);
			}

			protected override void OnEventWritten (System.Diagnostics.Tracing.EventWrittenEventArgs e)
			{
				if (e.EventName == "RequestStart")
					Interlocked.Increment (ref requests);
				else if (e.EventName == "RequestStop")
					Interlocked.Decrement (ref requests);
			}
		}

		static Requests requestCounter;

		public static void Start (Assembly app)
		{
			App = app;
			if (ui == null) {
				requestCounter = new Requests ();
				ui = new Thread (Loop) { IsBackground = true, Name = "main" };
				ui.Start ();
			}
			Run (() => {
				lock (stack)
					stack.Clear ();
				var type = app.GetTypes ().FirstOrDefault (t => typeof (Application).IsAssignableFrom (t) && t.IsDefined (typeof (ApplicationAttribute)));
				var application = type == null ? new Application () : (Application) Activator.CreateInstance (type, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
				Application.Context = application;
				Safe (application.OnCreate);
				var main = app.GetTypes ().FirstOrDefault (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true)
					?? throw new ArgumentException ("the app has no MainLauncher activity");
				Launch (new Intent (application, main), null, -1);
			});
		}

		internal static void StartActivity (Context from, Intent intent, int requestCode)
		{
			var caller = from as Activity;
			var type = intent.ActivityType ?? (intent.Component != null ? App?.GetType (intent.Component.ClassName) : null);
			if (type != null) {
				Post (() => Launch (intent, caller, requestCode));
				return;
			}
			// As Android's resolver: no app views a URI without a scheme (empty or relative).
			if (intent.Action == Intent.ActionView && intent.Data != null && !System.Text.RegularExpressions.Regex.IsMatch (intent.Data.ToString (), "^[^:/?#]+:"))
				throw new ActivityNotFoundException ("No Activity found to handle Intent { act=" + intent.Action + " dat=" + intent.Data + " }");
			Leave (intent);
			if (caller == null)
				return;
			// Another app's activity comes in front (a chooser only as a dialog) and goes again.
			var covers = intent.Action != Intent.ActionChooser;
			Post (() => {
				Safe (caller.PerformPause);
				if (covers)
					Safe (caller.PerformStop);
				if (covers)
					Safe (caller.PerformRestart);
				if (covers)
					Safe (caller.PerformStart);
				if (requestCode >= 0)
					Safe (() => caller.PerformActivityResult (requestCode, Result.Canceled, null));
				Safe (caller.PerformResume);
			});
		}

		internal static void Leave (Intent intent) => Emit ("intent", intent.ToString ());

		static void Launch (Intent intent, Activity caller, int requestCode)
		{
			var type = intent.ActivityType ?? App.GetType (intent.Component.ClassName);
			var top = Current;
			if (top != null && top.Resumed) {
				top.Resumed = false;
				Safe (top.PerformPause);
			}
			Activity a = null;
			if (!Safe (() => a = (Activity) Activator.CreateInstance (type)))
				return;
			a.Intent = intent.Marshal ();
			a.Caller = caller;
			a.RequestCode = requestCode;
			lock (stack)
				stack.Add (a);
			Emit ("activity", type.Name);
			Safe (a.PerformCreate);
			Safe (a.PerformStart);
			Safe (a.PerformResume);
			a.Resumed = true;
			CreateMenu (a);
			if (top != null) {
				Safe (top.PerformStop);
				if (top.GetType ().GetCustomAttribute<ActivityAttribute> ()?.NoHistory == true)
					Destroy (top);
			}
		}

		static void CreateMenu (Activity a)
		{
			var menu = new Views.Menu ();
			if (a.OptionsMenu == null)
				Safe (() => a.OptionsMenu = a.OnCreateOptionsMenu (menu) ? menu : null);
		}

		static void Destroy (Activity a)
		{
			lock (stack)
				stack.Remove (a);
			Safe (a.PerformDestroy);
		}

		internal static void Finish (Activity a)
		{
			if (a.Finishing)
				return;
			a.Finishing = true;
			Post (() => {
				var top = Current == a;
				if (a.Resumed) {
					a.Resumed = false;
					Safe (a.PerformPause);
				}
				lock (stack)
					stack.Remove (a);
				var next = Current;
				var result = a.RequestCode >= 0 && a.Caller != null && stack.Contains (a.Caller);
				if (top && next != null) {
					Safe (next.PerformRestart);
					Safe (next.PerformStart);
				}
				if (result)
					Safe (() => a.Caller.PerformActivityResult (a.RequestCode, a.ResultCode, a.ResultData?.Marshal ()));
				if (top && next != null) {
					Safe (next.PerformResume);
					next.Resumed = true;
					CreateMenu (next);
				}
				Safe (a.PerformStop);
				Safe (a.PerformDestroy);
				Emit ("activity", next == null ? "(app closed)" : next.GetType ().Name);
			});
		}

		// Input -------------------------------------------------------------------------------------

		static Activity Top => Current ?? throw new ArgumentException ("no activity is showing");

		static int Id (string idName)
		{
			var id = Resources.IdOf ("id", idName);
			if (id == 0)
				id = Resources.IdOf ("id", "android:" + idName);
			return id != 0 ? id : throw new ArgumentException ("no id named " + idName);
		}

		static string IdName (View v) => v.Id == 0 ? null : Resources.NameOf (v.Id)?.Replace ("android:", "");

		// The views the user sees, in drawing order: only the current page of a pager, a drawer only
		// while it is open.
		static IEnumerable<View> Visible (View v)
		{
			if (v.Visibility != ViewStates.Visible)
				yield break;
			yield return v;
			IEnumerable<View> children = v.Children.ToList ();
			if (v is ViewPager p)
				children = p.CurrentPage == null ? new View [0] : new [] { p.CurrentPage };
			else if (v is DrawerLayout d)
				children = children.Where (c => !DrawerLayout.IsDrawer (c) || d.IsOpen (c));
			foreach (var c in children)
				foreach (var x in Visible (c))
					yield return x;
		}

		static IEnumerable<View> Screen (Activity a) => a.ActionBar.ShowCustom && a.ActionBar.CustomView != null ? Visible (a.ActionBar.CustomView).Concat (Visible (a.Content)) : Visible (a.Content);

		static T Find<T> (string idName, int n = 0) where T : View
		{
			var id = idName == null ? 0 : Id (idName);
			return Screen (Top).OfType<T> ().Where (v => id == 0 || v.Id == id).ElementAtOrDefault (n)
				?? throw new ArgumentException ("no " + typeof (T).Name + " " + idName + (n > 0 ? " #" + n : "") + " on the screen");
		}

		public static void Click (string idName, int n = 0) => Run (() => {
			var v = Find<View> (idName, n);
			if (!v.Enabled)
				return;
			if (!v.HasClickHandler && v.Parent is AbsListView list)
				Safe (() => list.ClickItem (list.children.IndexOf (v)));
			else
				Safe (() => {
					v.PerformClick ();
					(v as TextView)?.OpenLink ();
				});
		});

		public static void ClickItem (string listIdName, int position) => Run (() => {
			var list = Find<AbsListView> (listIdName);
			list.LayoutIfNeeded ();
			if (position < 0 || position >= list.ChildCount)
				throw new ArgumentException ("no item " + position + " in " + listIdName);
			Safe (() => list.ClickItem (position));
		});

		public static void ClickGroup (string listIdName, int groupPosition) => Run (() => {
			var list = Find<ExpandableListView> (listIdName);
			list.LayoutIfNeeded ();
			if (!list.Rows.Contains ((groupPosition, -1)))
				throw new ArgumentException ("no group " + groupPosition + " in " + listIdName);
			Safe (() => list.ClickGroup (groupPosition));
		});

		public static void ClickChild (string listIdName, int groupPosition, int childPosition) => Run (() => {
			var list = Find<ExpandableListView> (listIdName);
			list.LayoutIfNeeded ();
			if (!list.Rows.Contains ((groupPosition, childPosition)))
				throw new ArgumentException ("no child " + groupPosition + "." + childPosition + " showing in " + listIdName);
			Safe (() => list.ClickChild (groupPosition, childPosition));
		});

		public static void Menu (string idNameOrTitle) => Run (() => {
			var a = Top;
			IMenuItem item;
			if (idNameOrTitle == "home" && a.ActionBar.HomeAsUp)
				item = new Views.MenuItem { ItemId = Android.Resource.Id.Home };
			else
				item = a.OptionsMenu?.Items.FirstOrDefault (i => IdName (i.ItemId) == idNameOrTitle || string.Equals (i.Title, idNameOrTitle, StringComparison.OrdinalIgnoreCase))
					?? throw new ArgumentException ("no menu item " + idNameOrTitle);
			Safe (() => {
				if (!a.OnOptionsItemSelected (item) && item.ActionProvider is ShareActionProvider s && s.ShareIntent != null)
					s.Share (a);
			});
		});

		static string IdName (int id) => Resources.NameOf (id)?.Replace ("android:", "");

		public static void Tab (int index) => Run (() => {
			var bar = Top.ActionBar;
			if (bar.NavigationMode != ActionBarNavigationMode.Tabs || index < 0 || index >= bar.TabCount)
				throw new ArgumentException ("no tab " + index);
			Safe (() => bar.SelectTab (bar.GetTabAt (index)));
		});

		public static void Swipe (string pagerIdName, int index) => Run (() => {
			var pager = Find<ViewPager> (pagerIdName);
			if (pager.Adapter == null || index < 0 || index >= pager.Adapter.Count)
				throw new ArgumentException ("no page " + index);
			Safe (() => pager.Swipe (index));
		});

		public static void Type (string idName, string text) => Run (() => Find<EditText> (idName).Text = text);

		public static void Key (string keycodeName) => Run (() => {
			if (!Enum.TryParse<Keycode> (keycodeName, true, out var code))
				throw new ArgumentException ("no key " + keycodeName);
			var a = Top;
			Safe (() => a.OnKeyUp (code, new KeyEvent (KeyEventActions.Up, code)));
		});

		public static void Back () => Key ("Back");

		public static void ScrollToEnd (string listIdName) => Run (() => {
			var list = Find<AbsListView> (listIdName);
			list.LayoutIfNeeded ();
			Safe (list.ScrollToEnd);
		});

		// The screen -------------------------------------------------------------------------------

		public static string Screen () => Run (() => {
			LayoutPass ();
			var a = Current;
			if (a == null)
				return "(no activity)\n";
			var s = new StringBuilder ();
			var bar = a.ActionBar;
			s.Append ("== " + a.GetType ().Name + " ==");
			if (bar.HomeAsUp)
				s.Append (" [up]");
			if (bar.ShowTitle)
				s.Append (" title \"" + bar.Title + "\"");
			s.AppendLine ();
			if (bar.ShowCustom && bar.CustomView != null)
				Print (s, bar.CustomView, 1, "action bar: ");
			if (bar.NavigationMode == ActionBarNavigationMode.Tabs && bar.TabCount > 0)
				s.AppendLine ("  tabs: " + string.Join (" | ", bar.Tabs.Select (t => (t == bar.Selected ? "*" : "") + t.Text)));
			if (a.OptionsMenu?.Items.Count > 0)
				s.AppendLine ("  menu: " + string.Join (" | ", a.OptionsMenu.Items.Select (i => IdName (i.ItemId) + (i.Title != null ? " \"" + i.Title + "\"" : ""))));
			Print (s, a.Content, 1, null);
			return s.ToString ();
		});

		static void Print (StringBuilder s, View v, int depth, string prefix)
		{
			if (v.Visibility != ViewStates.Visible)
				return;
			var name = IdName (v);
			var text = v.Describe ();
			if (v.DrawsItself)
				text = (text == null ? "" : text + " ") + Drawn (v);
			var line = prefix != null || name != null || text != null || v is AdapterView || v is ViewPager;
			if (line) {
				s.Append (new string (' ', depth * 2)).Append (name == null && text == null ? prefix?.TrimEnd () : prefix);
				s.Append (name ?? (text == null && prefix == null ? v.GetType ().Name : ""));
				if (text != null)
					s.Append (name != null ? ": " : "").Append (text);
				if (!v.Enabled)
					s.Append (" (disabled)");
				if (v is ViewPager pp && pp.Adapter != null)
					s.Append (" page " + (pp.CurrentItem + 1) + "/" + pp.Adapter.Count);
				if (v is AdapterView av)
					s.Append (" (" + av.ChildCount + " items)");
				s.AppendLine ();
				depth++;
			}
			var children = v.Children.ToList ();
			if (v is ViewPager p)
				children = p.CurrentPage == null ? new List<View> () : new List<View> { p.CurrentPage };
			for (int i = 0; i < children.Count; i++) {
				var c = children [i];
				string pre = null;
				if (v is DrawerLayout d && DrawerLayout.IsDrawer (c)) {
					if (!d.IsOpen (c))
						continue;
					pre = "drawer (open) ";
				} else if (v is ExpandableListView e && i < e.Rows.Count) {
					pre = e.Rows [i].child < 0 ? "[" + e.Rows [i].group + "] " : "  [" + e.Rows [i].group + "." + e.Rows [i].child + "] ";
				} else if (v is AdapterView) {
					pre = "[" + i + "] ";
				}
				var item = new StringBuilder ();
				Print (item, c, depth, pre);
				if (!(v is AdapterView) || item.ToString ().Trim () != pre.Trim ())
					s.Append (item);
			}
		}

		static string Drawn (View v)
		{
			string text = null;
			Safe (() => {
				var drawn = v.Draw ().Drawn;
				// Texts, each run of one colour led by its colour.
				var texts = new List<string> ();
				string last = null;
				foreach (var d in drawn.Where (d => d.StartsWith ("text "))) {
					var color = d.Substring (d.LastIndexOf (' ') + 1);
					if (color != last)
						texts.Add (last = color);
					texts.Add (d.Substring (5, d.LastIndexOf ('"') - 4));
				}
				text = "drew " + string.Join (" ", texts.Count > 0 ? texts : drawn.Select (d => d.Substring (0, d.IndexOf (' ')) + " " + d.Substring (d.LastIndexOf (' ') + 1)));
			});
			return text ?? "(draw failed)";
		}
	}
}
