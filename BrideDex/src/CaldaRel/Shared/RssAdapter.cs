/*
 * Downloads an RSS feed with RestSharp, turns the XML into RssContainer, RssChannel and RssItem
 * objects, and fills each item's date from its pubDate text before handing the feed to a success
 * callback. The shared client is pointed at the requested address on each call. Any failure,
 * including a missing body or a date that does not parse, goes to the optional failure callback
 * instead.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Deserializers;

namespace CaldaRel.Shared
{
	using Action = global::System.Action;

    public class RssAdapter
    {
        #region private

        private static RestClient client
        {
            get
            {
                if (_client == null)
                {
                    _client = new RestClient();
                    _client.AddHandler("text/xml", new DotNetXmlDeserializer() { DateFormat = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'" });//How the RSS response will be parsed

                    // The "*" handler covers feeds served under any other content type, so they
                    // are read with the same XML rules.
                    _client.AddHandler("*", new DotNetXmlDeserializer() { DateFormat = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'" });//How the RSS response will be parsed       
                }

                return _client;
            }

        }

        private static RestClient _client;

        #endregion

        #region public

        public static void GetFeedAsync(string feedUrl, Action<RssContainer> actionSuccess, Action<Exception> actionFailure)
        {
            client.BaseUrl = new Uri(feedUrl); // RestSharp 105 takes the address from BaseUrl only
            var request = new RestRequest();
            request.Method = RestSharp.Method.GET;
            request.RequestFormat = RestSharp.DataFormat.Xml;
			client.Timeout = Settings.Constants.TimeoutRSS;

            client.ExecuteAsync<RssContainer>(request, (arg1, arg2) => {
                try 
				{
					if (arg1.Data == null)
					{
						throw new Exception("No data");
					}

					foreach (var item in arg1.Data.channel.item)
					{
						// ParseExact needs this exact pattern, so one item whose pubDate differs
						// stops the loop and sends the whole feed to actionFailure, and
						// actionSuccess is then never called.
						DateTime parsedDate = DateTime.ParseExact(item.pubDate,"ddd, dd MMM yyyy HH:mm:ss 'GMT'", System.Globalization.CultureInfo.InvariantCulture);
						item.date = parsedDate;
					}


					actionSuccess.Invoke(arg1.Data);
				} 
				catch (Exception ex) 
				{
					// With no failure callback, errors, including any thrown by actionSuccess
					// itself, are dropped here.
					if (actionFailure != null)
						actionFailure.Invoke (ex);
				}
            });
        }





        #endregion
    }

    [System.Xml.Serialization.XmlRootAttribute("rss")]
    public class RssContainer
    {
        public RssChannel channel { get; set; }

    }

    public class RssChannel
    {
        public string title { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("item")]
        public List<RssItem> item { get; set; }

        public string link { get; set; }

        public RssChannel()
        {
            // The list starts empty rather than null, so code reading a channel does not begin
            // from a null list.
            item = new List<RssItem>();
        }
    }

	public class RssItem
	{
		public DateTime date;

		public string title { get; set; }
		public string link { get; set; }

		public string detailLink
		{
			get 
			{
				// A null link becomes an empty string, leaving just the BridgeNewsDetail prefix;
				// otherwise the link is percent-escaped, so a space becomes %20.
				return Settings.Constants.BridgeNewsDetail + Uri.EscapeDataString(link ?? "");
			}
		}

		public string description { get; set; }
		public string pubDate { get; set; }
	}


}
