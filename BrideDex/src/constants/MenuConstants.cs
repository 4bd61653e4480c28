/*
 * Names two broadcast actions and builds one IntentFilter matching both, so a single receiver
 * hears menu refresh and remove.
 */
using Android.Content;

namespace constants
{
	public class MenuConstants
	{
		public static string ON_MENU_REMOVE = "ON_MENU_REMOVE";
		public static string ON_MENU_REFRESH = "ON_MENU_REFRESH";

		public MenuConstants ()
		{
		}

		/// <summary>
		/// Builds a new filter on each call, reading the action fields' current values.
		/// </summary>
		public static IntentFilter GetIntentFilter (){
			var filter = new IntentFilter ();
			filter.AddAction (ON_MENU_REFRESH);
			filter.AddAction (ON_MENU_REMOVE);

			return filter;
		}

	}
}
