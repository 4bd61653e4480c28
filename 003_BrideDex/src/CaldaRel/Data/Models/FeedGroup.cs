using System;
using System.Collections.Generic;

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

    public delegate void FeedGroupDidLoadItems(FeedGroup feedgroup, string lang, List<CaldaRel.Shared.RssItem> items);
    public delegate void FeedGroupDidLoadTwitterItems(FeedGroup feedgroup, List<CaldaRel.Shared.TwitterStatus> items);
    public delegate void FeedGroupDidFailLoadingItems(FeedGroup feedgroup, Exception ex);
}
