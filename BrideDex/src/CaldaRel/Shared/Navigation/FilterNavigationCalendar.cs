/*
 * Builds the calendar's five multi-choice filter groups (category, business field, continent,
 * country, city) and turns the user's selections into an EventFilter. On each Refresh it reads the
 * selected items from FilterGroups. For each dimension it then asks the CalendarAdapter for the
 * events that pass every other dimension's selection, and keeps only the values those events
 * carry. Options that drop out are unselected. Group positions in FilterGroups are fixed by the
 * order the constructor adds them, and Refresh writes back to those same indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaldaRel.Shared.Calendar;
using CaldaRel.Shared.Settings;
using CaldaRel.Data.Models;

namespace CaldaRel.Shared.Navigation
{
    public class FilterNavigationCalendar : FilterNavigation
    {

        /// <summary>
        /// Group keys; Refresh finds each group in FilterGroups by comparing against these.
        /// </summary>
        public const string KEY_CATEGORY = "filter_category";
        public const string KEY_COMPETENCE = "filter_competence";
        public const string KEY_CONTINENT = "filter_continent";
        public const string KEY_COUNTRY = "filter_country";
        public const string KEY_CITY = "filter_city";

        /// <summary>
        /// Source lists kept from the constructor; the groups' items are built from them once.
        /// </summary>
        List<Competence> competences = null;
        List<Continent> continents = null;
        List<Country> countries = null;
        List<City> cities = null;


		/// <summary>
		/// Master groups holding the full item lists. FilterGroups is given filtered clones of
		/// them, so each Refresh can narrow from the complete set again.
		/// </summary>
		FilterNavigationGroup filterCategories = new FilterNavigationGroup();
		FilterNavigationGroup filterCompetences = new FilterNavigationGroup();
		FilterNavigationGroup filterContinent = new FilterNavigationGroup();
		FilterNavigationGroup filterCountry = new FilterNavigationGroup();
		FilterNavigationGroup filterCity = new FilterNavigationGroup();

        public FilterNavigationCalendar(List<Competence> competences, List<Continent> continents, List<Country> countries, List<City> cities)
        {
            this.competences = competences;
            this.continents = continents;
            this.countries = countries;
            this.cities = cities;

            // The five groups are added in a fixed order: category 0, competence 1, continent 2,
            // country 3, city 4. Refresh replaces them by these indexes.
            FilterGroups = new List<FilterNavigationGroup>();

			filterCategories.Key = KEY_CATEGORY;
			filterCategories.FilterType = FilterNavigationGroupType.MultiChoice;
            // Only the group title follows the device language; the four category item titles are
            // always German.
            filterCategories.Title = Constants.DeviceLanguage == "de" ? "Veranstaltungsart" : "Category";
            // Value holds the enum member's name, which Refresh turns back into an EventType with
            // Enum.Parse.
            filterCategories.Items.Add(new FilterNavigationItem() { Title = "Messen in Deutschland", Value = CaldaRel.Data.Models.EventType.EventTypeFairGermany.ToString()});
			filterCategories.Items.Add(new FilterNavigationItem() { Title = "Messen International", Value = CaldaRel.Data.Models.EventType.EventTypeFairInternational.ToString() });
			filterCategories.Items.Add(new FilterNavigationItem() { Title = "Kongresse und Tagungen", Value = CaldaRel.Data.Models.EventType.EventTypeCongress.ToString() });
			filterCategories.Items.Add(new FilterNavigationItem() { Title = "Events und Konzerte in Frankfurt", Value = CaldaRel.Data.Models.EventType.EventTypeConcert.ToString() });
			FilterGroups.Add(filterCategories);

			filterCompetences.Key = KEY_COMPETENCE;
			filterCompetences.FilterType = FilterNavigationGroupType.MultiChoice;
            filterCompetences.Title = Constants.DeviceLanguage == "de" ? "Geschäftsfeld" : "Competence";
			foreach (Competence c in competences)
			{
                // Value is the competence id as text; Refresh converts it back with
                // Convert.ToInt32.
                filterCompetences.Items.Add(new FilterNavigationItem() { Title = Constants.DeviceLanguage == "de" ? c.title_de : c.title_en, Value = c.competenceid.ToString() });
			}
			FilterGroups.Add(filterCompetences);

			filterContinent.Key = KEY_CONTINENT;
			filterContinent.FilterType = FilterNavigationGroupType.MultiChoice;
            filterContinent.Title = Constants.DeviceLanguage == "de" ? "Kontinent" : "Continent";
			foreach (Continent c in continents)
			{
                filterContinent.Items.Add(new FilterNavigationItem() { Title = Constants.DeviceLanguage == "de" ? c.name_de : c.name_en, Value = c.id.ToString() });
			}
			FilterGroups.Add(filterContinent);

			filterCountry.Key = KEY_COUNTRY;
			filterCountry.FilterType = FilterNavigationGroupType.MultiChoice;
            filterCountry.Title = Constants.DeviceLanguage == "de" ? "Land" : "Country";
			foreach (Country c in countries)
			{
                // Country items are keyed by the iso code, which Refresh compares with each
                // event's country string.
                filterCountry.Items.Add(new FilterNavigationItem() { Title = Constants.DeviceLanguage == "de" ? c.name_de : c.name_en, Value = c.iso.ToString() });
			}
			FilterGroups.Add(filterCountry);

			filterCity.Key = KEY_CITY;
			filterCity.FilterType = FilterNavigationGroupType.MultiChoice;
            filterCity.Title = Constants.DeviceLanguage == "de" ? "Stadt" : "City";
			foreach (City c in cities)
			{
				// The city name is both title and value, so cities are matched by their exact
				// text.
				filterCity.Items.Add(new FilterNavigationItem() { Title = c.city, Value = c.city });
			}
			FilterGroups.Add(filterCity);
        }

        /// <summary>
        /// Collects the selections into an EventFilter, then narrows each group to the options
        /// still reachable. Each group is narrowed against the other groups' selections only, so a
        /// group's own selection never hides its siblings.
        /// </summary>
        public EventFilter Refresh(CalendarAdapter calendarAdapter, FilterNavigationGroup sender)
        {
            EventFilter filter = new EventFilter();
            // FirstOrDefault gives null when no group has this key, and the selection is then
            // skipped.
            var cityFilter = FilterGroups.Where(it => it.Key == KEY_CITY).FirstOrDefault();
            if (cityFilter != null && cityFilter.SelectedItems.Count > 0)
            {
                foreach (var item in cityFilter.SelectedItems)
                {
                    filter.Cities.Add(item.Value);
                }
            }

            var competenceFilter = FilterGroups.Where(it => it.Key == KEY_COMPETENCE).FirstOrDefault();
            if (competenceFilter != null && competenceFilter.SelectedItems.Count > 0)
            {
                foreach (var item in competenceFilter.SelectedItems)
                {
                    filter.Competences.Add(Convert.ToInt32(item.Value));
                }
            }

            var continentFilter = FilterGroups.Where(it => it.Key == KEY_CONTINENT).FirstOrDefault();
            if (continentFilter != null && continentFilter.SelectedItems.Count > 0)
            {
                foreach (var item in continentFilter.SelectedItems)
                {
                    filter.Continents.Add(Convert.ToInt32(item.Value));
                }
            }

            var countryFilter = FilterGroups.Where(it => it.Key == KEY_COUNTRY).FirstOrDefault();
            if (countryFilter != null && countryFilter.SelectedItems.Count > 0)
            {
                foreach (var item in countryFilter.SelectedItems)
                {
                    filter.Countries.Add(item.Value);
                }
            }

			var categoryFilter = FilterGroups.Where(it => it.Key == KEY_CATEGORY).FirstOrDefault();
			if (categoryFilter != null && categoryFilter.SelectedItems.Count > 0)
			{
				foreach (var item in categoryFilter.SelectedItems)
				{
					// Parses the stored enum name back into its EventType.
					var type = (CaldaRel.Data.Models.EventType)Enum.Parse(typeof(CaldaRel.Data.Models.EventType), item.Value);
					filter.EventTypes.Add(type);
				}
			}

            // Category
            var allEvents = calendarAdapter.getEventsWithFilter(null, filter.Competences, filter.Continents, filter.Countries, filter.Cities);
            // The events here ignore the category selection. If only congresses and concerts match
            // the other choices, just those two category values remain.
            var possibleEventTypes = allEvents.Select(it => it.EventType).Distinct();
            // Items whose EventType is not among the matching events are the ones to unselect.
            var irrelevantCategories = categoryFilter.Items.Where(it => !possibleEventTypes.Contains((CaldaRel.Data.Models.EventType)Enum.Parse(typeof(CaldaRel.Data.Models.EventType), it.Value)));
            // Index 0 gets a clone of the master category group holding only the reachable items;
            // the master keeps all four.
            FilterGroups[0] = filterCategories.Clone(filterCategories.Items.Where(it => possibleEventTypes.Contains((CaldaRel.Data.Models.EventType)Enum.Parse(typeof(CaldaRel.Data.Models.EventType), it.Value))).ToList());
            // Unselects hidden categories so that no selection stays active on an option the user
            // can no longer see.
            foreach (var item in irrelevantCategories)
            {
                item.IsSelected = false;
            }

            // Competence
            allEvents = calendarAdapter.getEventsWithFilter(filter.EventTypes, null, filter.Continents, filter.Countries, filter.Cities);
            // Business fields reachable under the category, continent, country and city
            // selections, with competence left open.
            var possibleCompetences = allEvents.Select(it => it.competenceID).Distinct();
            // Item values are parsed to int before comparing with the events' competenceID.
            var irrelevantCompetences = competenceFilter.Items.Where(it => !possibleCompetences.Contains(Convert.ToInt32(it.Value)));
            FilterGroups[1] = filterCompetences.Clone(filterCompetences.Items.Where(it => possibleCompetences.Contains(Convert.ToInt32(it.Value))).ToList());
            foreach (var item in irrelevantCompetences)
            {
                item.IsSelected = false;
            }

            // Continent
            allEvents = calendarAdapter.getEventsWithFilter(filter.EventTypes, filter.Competences, null, filter.Countries, filter.Cities);
            // Continents reachable with the continent selection left open, compared as int ids.
            var possibleContinents = allEvents.Select(it => it.continentID).Distinct();
            var irrelevantContinents = continentFilter.Items.Where(it => !possibleContinents.Contains(Convert.ToInt32(it.Value)));
            FilterGroups[2] = filterContinent.Clone(filterContinent.Items.Where(it => possibleContinents.Contains(Convert.ToInt32(it.Value))).ToList());
            foreach (var item in irrelevantContinents)
            {
                item.IsSelected = false;
            }

            // Country
            allEvents = calendarAdapter.getEventsWithFilter(filter.EventTypes, filter.Competences, filter.Continents, null, filter.Cities);
            // Country codes reachable with the country selection left open. For example, with only
            // cities in one country selected, only that country's code remains.
            var possibleCountries = allEvents.Select(it => it.country).Distinct();
            var irrelevantCountries = countryFilter.Items.Where(it => !possibleCountries.Contains(it.Value));
            FilterGroups[3] = filterCountry.Clone(filterCountry.Items.Where(it => possibleCountries.Contains(it.Value)).ToList());
            foreach (var item in irrelevantCountries)
            {
                item.IsSelected = false;
            }

            // City
            allEvents = calendarAdapter.getEventsWithFilter(filter.EventTypes, filter.Competences, filter.Continents, filter.Countries, null);
            // City names reachable under all other selections, compared as exact strings.
            var possibleCities = allEvents.Select(it => it.city).Distinct();
            var irrelevantCities = cityFilter.Items.Where(it => !possibleCities.Contains(it.Value));
            FilterGroups[4] = filterCity.Clone(filterCity.Items.Where(it => possibleCities.Contains(it.Value)).ToList());
            foreach(var item in irrelevantCities)
            {
                item.IsSelected = false;
            }

            // Options unselected above leave the returned filter too, so it matches the selection shown.
            filter.EventTypes.RemoveAll(it => irrelevantCategories.Any(c => c.Value == it.ToString()));
            filter.Competences.RemoveAll(it => irrelevantCompetences.Any(c => Convert.ToInt32(c.Value) == it));
            filter.Continents.RemoveAll(it => irrelevantContinents.Any(c => Convert.ToInt32(c.Value) == it));
            filter.Countries.RemoveAll(it => irrelevantCountries.Any(c => c.Value == it));
            filter.Cities.RemoveAll(it => irrelevantCities.Any(c => c.Value == it));
            return filter;
        }


        #region User Settings
        private void LoadFromUserSettings()
        {
        }

        public void SaveInUserSettings()
        {
        }
        #endregion
    }
}
