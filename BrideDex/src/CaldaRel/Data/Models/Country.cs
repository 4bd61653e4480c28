/*
 * Country rows are keyed by their iso code string, which Event.country refers to. Continent rows
 * are keyed by an int id and carry a pos and two names. City is a keyless single-column result
 * row.
 */
using SQLite;

namespace CaldaRel.Data.Models
{
    public class Country
    {
        [PrimaryKey]
        public string iso { get; set; }
        public string name_de { get; set; }
        public string name_en { get; set; }
    }

    public class Continent
    {
        [PrimaryKey]
        public int id { get; set; }
        public int pos { get; set; }
        public string name_de { get; set; }
        public string name_en { get; set; }
    }

    /// <summary>A row of MonitorDB's distinct-city query on events.</summary>
    public class City
    {
        public string city { get; set; }
    }
}
