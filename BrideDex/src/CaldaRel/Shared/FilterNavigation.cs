/*
 * Describes filter navigation as titled, keyed groups of selectable items, with per-group flags
 * for requiring a selection and for storing the group in settings.
 */
using System.Collections.Generic;
using System.Linq;

namespace CaldaRel.Shared
{
	public class FilterNavigation
	{
		public List<FilterNavigationGroup> FilterGroups;

	}


	public class FilterNavigationGroup
	{
		public string Title;
		public List<FilterNavigationItem> Items = new List<FilterNavigationItem>();

		public List<FilterNavigationItem> SelectedItems
		{
			get { return Items.Where(it => it.IsSelected).ToList(); }
		}

		public FilterNavigationGroupType FilterType;
		public string Key;

		public bool RequiresAtLeastOneSelectedItem = true;
		public bool StoreInSettings = true;

		public FilterNavigationGroup Clone(List<FilterNavigationItem> items)
		{
			// A shallow copy keeps every other field as it is, and only Items is swapped for the
			// given list.
			FilterNavigationGroup result = (FilterNavigationGroup)this.MemberwiseClone();
			result.Items = items;
			return result;
		}
	}


	public class FilterNavigationItem
	{
		public string Title;
		public string Value;
		public bool IsSelected;

	}
}
