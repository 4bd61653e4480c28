/*
 * Builds the news filter menu as one multi-choice group of feed channels, titled in German or
 * English by device language, with the first channel preselected. The constructor then calls
 * LoadFromUserSettings, so saved choices replace that default. LoadFromUserSettings and
 * SaveInUserSettings store the selected item values under each group's Key, only for groups whose
 * StoreInSettings is set.
 */
using CaldaRel.Data.Models;
using CaldaRel.Shared.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldaRel.Shared.Navigation
{
    public class FilterNavigationNews : FilterNavigation
    {
        /// <summary>
        /// Key of the feed group, under which its selected group ids are stored.
        /// </summary>
        public const string KEY_FILTER = "filterfeeds_news";
        public const string KEY_LANG = "filterlang_news";

        public FilterNavigationNews(List<FeedGroup> feedGroups)
        { 
            FilterGroups = new List<FilterNavigationGroup>();

            var feeds = new FilterNavigationGroup();
            feeds.Key = KEY_FILTER;
            feeds.FilterType = FilterNavigationGroupType.MultiChoice;
            feeds.Title = Constants.DeviceLanguage == "de" ? "Nachrichtenkanäle" : "Newschannels";

            foreach(var feedGroup in feedGroups)
                feeds.Items.Add(new FilterNavigationItem() { Title = Constants.DeviceLanguage == "de" ? feedGroup.title_de : feedGroup.title_en, Value = feedGroup.groupid.ToString() });

            // Guards against an empty feed list before preselecting the first channel.
            if (feeds.Items.FirstOrDefault() != null)
                feeds.Items.First().IsSelected = true;

            FilterGroups.Add(feeds);
            
            LoadFromUserSettings();
        }

        private void LoadFromUserSettings()
        {
            foreach (var filterNavigationGroup in FilterGroups.Where(it => it.StoreInSettings))
            {
                if (filterNavigationGroup.FilterType == FilterNavigationGroupType.MultiChoice)
                {
                    var values = UserSettings.LoadStringArray(filterNavigationGroup.Key);

                    // Null means nothing was saved and the default stays. A saved list selects
                    // exactly the listed values and ignores ids no longer present, and a saved
                    // empty array deselects every item.
                    if (values != null)
                    {
                        var deselect = filterNavigationGroup.Items.Where(it => !values.Contains(it.Value));
                        var select = filterNavigationGroup.Items.Where(it => values.Contains(it.Value));

                        foreach (var dItem in deselect)
                            dItem.IsSelected = false;

                        foreach (var sItem in select)
                            sItem.IsSelected = true;
                    }
                }
                else
                {
                    var value = UserSettings.LoadString(filterNavigationGroup.Key);

                    if (value != null)
                    {
                        var itemToSelect = filterNavigationGroup.Items.Where(it => it.Value == value).FirstOrDefault();

                        // A saved value that matches no item leaves the current selection as it
                        // is.
                        if (itemToSelect != null)
                        {
                            itemToSelect.IsSelected = true;

                            var deselect = filterNavigationGroup.Items.Where(it => it != itemToSelect);

                            foreach (var dItem in deselect)
                                dItem.IsSelected = false;
                        }
                    }
                }
            }
        }

        public void SaveInUserSettings()
        {
            foreach (var filterNavigationGroup in FilterGroups.Where(it => it.StoreInSettings))
            {
                if (filterNavigationGroup.FilterType == FilterNavigationGroupType.MultiChoice)
                {
                    var values = filterNavigationGroup.SelectedItems.Select(it => it.Value).ToArray();
                    UserSettings.SaveStringArray(filterNavigationGroup.Key, values);
                }
                else if (filterNavigationGroup.FilterType == FilterNavigationGroupType.SingleChoice)
                {
                    // First() throws if nothing is selected, so a single-choice group needs at
                    // least one selected item before saving.
                    var value = filterNavigationGroup.SelectedItems.Select(it => it.Value).First();
                    UserSettings.SaveString(filterNavigationGroup.Key, value);
                }
            }
        }
    }
}
