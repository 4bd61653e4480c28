/*
 * Three plain text records, each tagged with a lang string: contact details (headline, name, mail,
 * phone), an imprint with a separate disclaimer title and text, and an info view whose app part
 * also carries a version string. None of them has an SQLite key or table attribute.
 */
namespace CaldaRel.Data.Models
{
    public class Contact
    {
        public string lang { get; set; }
        public string headline { get; set; }
        public string name { get; set; }
        public string mail { get; set; }
        public string phone { get; set; }
    }

    public class Imprint
    {
        public string lang { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string disclaimer_title { get; set; }
        public string disclaimer { get; set; }
    }

    public class Infoview
    {
        public string lang { get; set; }
        public string info_title { get; set; }
        public string info_text { get; set; }
        public string appinfo_title { get; set; }
        public string appinfo_text { get; set; }
        public string appinfo_version { get; set; }
    }
}
