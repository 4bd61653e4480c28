/*
 * Fetches pages of YouTube Data API results: the items of the uploads playlist, the channel's
 * playlists, or the items of any playlist. A single RestSharp client, created lazily, sends every
 * request. Each loader builds a relative query URL, adds the page token, runs the request
 * asynchronously and hands the deserialized body to the caller's action. The classes after the
 * adapter are the shapes RestSharp fills from the JSON, matched by property name. Paging works by
 * token. Pass null for the first page, then a response's nextPageToken. An empty string calls
 * action(null) at once and sends no request.
 */
using System;
using System.Collections.Generic;
using RestSharp;

namespace CaldaRel.Shared
{
	using Action = global::System.Action;

    public static class YouTubeAdapter
    {
        #region private

        private const string API_KEY = "YOUR_YOUTUBE_API_KEY";
        private const string UPLOADS_PLAYLIST_ID = "YOUR_UPLOADS_PLAYLIST_ID";
        private const string CHANNEL_ID = "YOUR_CHANNEL_ID";
        /// <summary>
        /// The page size, sent as maxResults on every request.
        /// </summary>
        private const int MAX_RESULTS = 10;

        /// <summary>
        /// Built on first use from Settings.Constants.YouTubeWeb. A later change to YouTubeWeb has
        /// no effect once the client exists.
        /// </summary>
        private static RestClient client
        {
            get
            {
                if (_client == null)
                {
                    _client = new RestClient(Settings.Constants.YouTubeWeb);
                }

                return _client;
            }
        }

        private static RestClient _client;

        #endregion



        public static void LoadUploadsAsync(Action<YouTubePlaylistListResponse> action, string nextPageToken)
        {
            // An empty token answers synchronously with null, before any URL is built.
            if (nextPageToken == string.Empty)
            {
                action(null);
                return;
            }

            // For example, with no token this gives
            // "playlistItems?part=snippet&playlistId=…&maxResults=10&key=…", resolved against the
            // client's base URL.
            string URL = "playlistItems?part=snippet&playlistId=" + UPLOADS_PLAYLIST_ID + "&maxResults=" + MAX_RESULTS + "&key=" + YouTubeAdapter.API_KEY;

            // A null token asks for the first page, so no pageToken parameter is added.
            if (nextPageToken != null)
                URL += "&pageToken=" + nextPageToken;

            var request = new RestRequest(URL);
            request.Method = RestSharp.Method.GET;
            request.RequestFormat = RestSharp.DataFormat.Json;
            request.RootElement = "data";

            // Runs when the request completes. The action receives response.Data, the body
            // deserialized into the response type.
            client.ExecuteAsync<YouTubePlaylistListResponse>(request, response => {
                if (action != null)
                    action(response.Data);
            });
        }

        /// <summary>
        /// Lists the channel's playlists rather than videos, one page of MAX_RESULTS at a time,
        /// with the same token rules as LoadUploadsAsync.
        /// </summary>
        public static void LoadPlaylistsOverviewAsync(Action<YouTubePlaylistOverviewResponse> action, string nextPageToken)
        {
            if (nextPageToken == string.Empty)
            {
                action(null);
                return;
            }

            // "snippet%2CcontentDetails" is the URL-encoded form of "snippet,contentDetails", so
            // each playlist also carries contentDetails.itemCount.
            string URL = "playlists?part=snippet%2CcontentDetails&channelId=" + CHANNEL_ID + "&maxResults=" + MAX_RESULTS + "&key=" + YouTubeAdapter.API_KEY;

            if (nextPageToken != null)
                URL += "&pageToken=" + nextPageToken;

            var request = new RestRequest(URL);
            request.Method = RestSharp.Method.GET;
            request.RequestFormat = RestSharp.DataFormat.Json;
            request.RootElement = "data";

            client.ExecuteAsync<YouTubePlaylistOverviewResponse>(request, response => {
                if (action != null)
                    action(response.Data);
            });
        }

        /// <summary>
        /// The same request as LoadUploadsAsync, but for the caller's playlistId. LoadUploadsAsync
        /// is this call with UPLOADS_PLAYLIST_ID.
        /// </summary>
        public static void LoadPlaylistAsync(string playlistId, Action<YouTubePlaylistListResponse> action, string nextPageToken)
        {
            if (nextPageToken == string.Empty)
            {
                action(null);
                return;
            }

            string URL = "playlistItems?part=snippet&playlistId=" + playlistId + "&maxResults=" + MAX_RESULTS + "&key=" + YouTubeAdapter.API_KEY;

            if (nextPageToken != null)
                URL += "&pageToken=" + nextPageToken;

            var request = new RestRequest(URL);
            request.Method = RestSharp.Method.GET;
            request.RequestFormat = RestSharp.DataFormat.Json;
            request.RootElement = "data";

            client.ExecuteAsync<YouTubePlaylistListResponse>(request, response => {
                if (action != null)
                    action(response.Data);
            });
        }
    }

    /// <summary>
    /// The page of playlists from LoadPlaylistsOverviewAsync. Its items use YouTubePlaylistItem,
    /// which has contentDetails, rather than the video item type.
    /// </summary>
    public class YouTubePlaylistOverviewResponse
    {
        public string totalItems { get; set; }

        public string nextPageToken { get; set; }

        public List<YouTubePlaylistItem> items { get; set; }
    }

    /// <summary>
    /// One playlist. Its id is the playlist id that LoadPlaylistAsync takes.
    /// </summary>
    public class YouTubePlaylistItem
    {
        public string id { get; set; }

        public YouTubeItemSnippet snippet { get; set; }

        public YouTubePlaylistItemContentDetails contentDetails { get; set; }
    }

    public class YouTubePlaylistItemContentDetails
    {
        public int itemCount { get; set; }
    }

    public class YouTubePlaylistListResponse
    {
        public string totalItems { get; set; }

        public string nextPageToken { get; set; }

        public List<YouTubeVideoItem> items { get; set; }
    }

    /// <summary>
    /// One entry of a playlistItems page. For these entries the API's id is the playlist item's id,
    /// and the video's own id is in snippet.resourceId.videoId.
    /// </summary>
    public class YouTubeVideoItem
    {
        public string id { get; set; }

        public YouTubeItemSnippet snippet { get; set; }

        public byte[] thumbnailImageData { get; set; }

        public string duration { get; set; }

        public int viewCount { get; set; }

        public int commentCount { get; set; }
    }

    public class YouTubeItemSnippet
    {
        public string title { get; set; }

        public string description { get; set; }

        public YouTubeVideoItemSnippetThumbnail thumbnails { get; set; }

        public YouTubeVideoItemSnippetResourceID resourceId { get; set; }
    }

    public class YouTubeVideoItemSnippetResourceID
    {
        public string kind { get; set; }

        public string videoId { get; set; }
    }

    /// <summary>
    /// One property per thumbnail size key in the JSON. A size that is missing from the response
    /// stays null.
    /// </summary>
    public class YouTubeVideoItemSnippetThumbnail
    {
        public YouTubeVideoItemSnippetThumbnailItem medium { get; set; }

        public YouTubeVideoItemSnippetThumbnailItem high { get; set; }

        public YouTubeVideoItemSnippetThumbnailItem standard { get; set; }

        public YouTubeVideoItemSnippetThumbnailItem maxres { get; set; }
    }

    public class YouTubeVideoItemSnippetThumbnailItem
    {
        public string url { get; set; }

        public int width { get; set; }

        public int height { get; set; }
    }
}
