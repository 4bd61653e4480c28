/*
 * Holds the selections that narrow an event list: cities, competence ids, continent ids, country
 * codes and event types. An empty list is a valid start value.
 */
using System.Collections.Generic;

namespace CaldaRel.Data.Models
{
    public class EventFilter
    {
        public List<string> Cities = new List<string>();
        public List<int> Competences = new List<int>();
        public List<int> Continents = new List<int>();
        public List<string> Countries = new List<string>();
        public List<EventType> EventTypes = new List<EventType>();

        public EventFilter()
        {
        }

        public EventFilter(List<EventType> eventTypes, List<int> competences, List<int> continents, List<string> countries, List<string> cities)
        {
            // A null argument keeps the empty list from the field initializer, so no list is null
            // after construction. A list that is passed in is stored as given and shared with the
            // caller, not copied.
            EventTypes = eventTypes ?? EventTypes;
            Competences = competences ?? Competences;
            Continents = continents ?? Continents;
            Countries = countries ?? Countries;
            Cities = cities ?? Cities;
        }
    }
}
