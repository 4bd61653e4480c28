/*
 * Builds string dictionaries of tracking parameters. One method returns fixed content groups cg1
 * to cg3 plus four groups the caller supplies. The other returns a single filter parameter, chosen
 * by the tracker's first filter key.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CaldaRel.Shared.Navigation;

namespace BrideDex.Classes.Helper
{
	public class BravobexHelper
	{
		public const string TrackDomain = "http://analytics01.example";
		public const string TrackId = "YOUR_TRACK_ID";

		/// <summary>
		/// Each call returns a new dictionary with seven entries. Omitted arguments stay
		/// "not-categorized", so CreateContentGroups("news") gives cg4 "news" and cg5 to cg7
		/// "not-categorized".
		/// </summary>
		public static IDictionary<string, string> CreateContentGroups(
			string cg4 = "not-categorized",
			string cg5 = "not-categorized",
			string cg6 = "not-categorized",
			string cg7 = "not-categorized")
		{
			var customParameters = new Dictionary<string, string>();
			customParameters.Add("cg1", "app");
			customParameters.Add("cg2", "de");
			customParameters.Add("cg3", "mf monitor");
			customParameters.Add("cg4", cg4);
			customParameters.Add("cg5", cg5);
			customParameters.Add("cg6", cg6);
			customParameters.Add("cg7", cg7);
			return customParameters;
		}

		public static IDictionary<string, string> GetCustomParameterForFilter(Activities.FilterTracker filterTracker)
		{
			var customParameters = new Dictionary<string, string>();
			// At most one entry is added: ck1 to ck5, depending on which filter key FirstFilter
			// matches, with SecondFilter as its value. Any other FirstFilter returns an empty
			// dictionary.
			switch (filterTracker.FirstFilter)
			{
				case FilterNavigationCalendar.KEY_CATEGORY:
					customParameters.Add("ck1", filterTracker.SecondFilter);
					break;
				case FilterNavigationCalendar.KEY_COMPETENCE:
					customParameters.Add("ck2", filterTracker.SecondFilter);
					break;
				case FilterNavigationCalendar.KEY_CONTINENT:
					customParameters.Add("ck3", filterTracker.SecondFilter);
					break;
				case FilterNavigationCalendar.KEY_COUNTRY:
					customParameters.Add("ck4", filterTracker.SecondFilter);
					break;
				case FilterNavigationCalendar.KEY_CITY:
					customParameters.Add("ck5", filterTracker.SecondFilter);
					break;
			}

			return customParameters;
		}
	}
}
