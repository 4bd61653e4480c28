/*
 * A feed group stored in SQLite under groupid that loads RSS items per language and Twitter
 * statuses. Both results are cached and announced through events. Load clears HasError and runs
 * the start action. An exception thrown while starting and a failure reported by the adapter both
 * go to Failed, which sets HasError and raises DidFailLoadingItems. Success handlers store results
 * before raising their event, so listeners can also read them through the getters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CaldaRel.Shared;
using SQLite;

namespace CaldaRel.Data.Models
{
    public enum EventType
    {
        EventTypeUnknown = 0, 
        EventTypeFairGermany = 1, 
        EventTypeFairInternational = 2, 
        EventTypeCongress = 3, 
        EventTypeConcert = 4, 
    }

    public class FeedGroup
    {
        [PrimaryKey]
        public int groupid { get; set; }
        public int position { get; set; }
        public string title_de { get; set; }
        public string title_en { get; set; }
        public string rss_de { get; set; }
        public string rss_en { get; set; }
        public string twitter { get; set; }

        /// <summary>
        /// Public fields rather than properties, so sqlite-net does not store them; they exist only
        /// in memory.
        /// </summary>
        public bool expanded;
        public bool HasError;

        public event FeedGroupDidLoadItems DidLoadItems;
        public event FeedGroupDidLoadTwitterItems DidLoadTwitterItems;
        public event FeedGroupDidFailLoadingItems DidFailLoadingItems;

        Dictionary<string, List<RssItem>> newsItems = new Dictionary<string, List<RssItem>>();
        List<TwitterStatus> twitterItems;

        public List<RssItem> GetNewsItemsForLanguage(string lang)
        {
            List<RssItem> items;
            // Returns null for a language that has not loaded yet, since TryGetValue leaves items
            // null.
            newsItems.TryGetValue(lang, out items);
            return items;
        }

        public void LoadNewsItemsAsync(string lang)
        {
            // Any lang other than "de" uses the English feed, and the result is cached under that
            // lang key.
            Load(() => RssAdapter.GetFeedAsync(lang == "de" ? rss_de : rss_en, container =>
            {
                newsItems[lang] = container.channel.item;
                if (DidLoadItems != null)
                    DidLoadItems(this, lang, container.channel.item);
            }, Failed));
        }

        public List<TwitterStatus> GetTwitterItems()
        {
            return twitterItems;
        }

        public void LoadTwitterItemsAsync()
        {
            Load(() => TwitterAdapter.GetFeedAsync(twitter, container =>
            {
                // The same date format TwitterAdapter reads dates with, e.g. "Wed Aug 27 13:08:45 +0000 2008".
                foreach (var status in container.statuses)
                    status.created_at_date = DateTime.ParseExact(status.created_at, "ddd MMM dd HH:mm:ss zzzz yyyy", CultureInfo.InvariantCulture);
                twitterItems = container.statuses;
                if (DidLoadTwitterItems != null)
                    DidLoadTwitterItems(this, container.statuses);
            }, Failed));
        }

        /// <summary>Starts a load; one that cannot start (no or a bad address) fails like one that cannot finish.</summary>
        void Load(System.Action start)
        {
            HasError = false;
            try
            {
                start();
            }
            catch (Exception ex)
            {
                Failed(ex);
            }
        }

        void Failed(Exception ex)
        {
            HasError = true;
            if (DidFailLoadingItems != null)
                DidFailLoadingItems(this, ex);
        }
    }

    public delegate void FeedGroupDidLoadItems(FeedGroup feedgroup, string lang, List<CaldaRel.Shared.RssItem> items);
    public delegate void FeedGroupDidLoadTwitterItems(FeedGroup feedgroup, List<CaldaRel.Shared.TwitterStatus> items);
    public delegate void FeedGroupDidFailLoadingItems(FeedGroup feedgroup, Exception ex);
}
