/*
 * Holds app-wide settings: the device language, reduced to "de" or "en", plus fixed update and
 * news addresses, API credentials and timeouts.
 */
using System.Globalization;

namespace CaldaRel.Shared.Settings
{
	public static class Constants
	{
        private static string deviceLanguage;
        /// <summary>
        /// Read once from the current UI culture and then cached, so later culture changes are not
        /// picked up. Any language but German, such as "fr", becomes "en".
        /// </summary>
        public static string DeviceLanguage
        {
            get
            {
                if (deviceLanguage == null)
                {
                    deviceLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                    if (deviceLanguage != "de")
                    {
                        deviceLanguage = "en";
                    }
                }
                return deviceLanguage;
            }
        }

        public static string DBUpdateWeb = "http://updates.example/apps/monitorapp/v1.2/";
        public static string YouTubeWeb = "https://www.googleapis.com/youtube/v3/";
        public static string FlickrWeb = "https://api.flickr.com/services/rest/";
		public static string FlickrApiKey = "YOUR_FLICKR_API_KEY";
		public static string FlickrUserID = "YOUR_FLICKR_USER_ID";

		/// <summary>
		/// The bridge news detail address
		/// </summary>
		public static string BridgeNewsDetail = "http://news.example/apps/bridge/v7/newsdetail.aspx?Link=";

		public static int TimeoutRSS = 30000;
		public static int TimeoutTwitter = 30000;

	}
}
