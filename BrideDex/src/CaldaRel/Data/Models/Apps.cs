/*
 * A plain record of an app's title and its Android link, both strings.
 */
namespace CaldaRel.Data.Models
{
    public class Apps
    {
        public string title { get; set; }
        public string link_android { get; set; }
    }
}
