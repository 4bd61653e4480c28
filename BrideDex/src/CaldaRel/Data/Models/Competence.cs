/*
 * An SQLite row for a competence, keyed by competenceid, with a position and one title for each of
 * de and en.
 */
using SQLite;

namespace CaldaRel.Data.Models
{
    public class Competence
    {
        [PrimaryKey]
        public int competenceid { get; set; }
        public int position { get; set; }
        public string title_de { get; set; }
        public string title_en { get; set; }
    }
}
