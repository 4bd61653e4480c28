/*
 * Fetches a Twitter JSON timeline with a shared, lazily created RestSharp client and maps it to
 * TwitterFeedContainer, a list of statuses that each hold text, the posting user and an id.
 * GetFeedAsync points the client at the given address. On completion it passes the data to
 * actionSuccess, or, when no data came back or the success callback throws, it passes the
 * exception to actionFailure if one was given.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Deserializers;

namespace CaldaRel.Shared
{
	using Action = global::System.Action;

    public class TwitterAdapter
    {
        #region private

        private static RestClient client
        {
            get
            {
                if (_client == null)
                {
                    _client = new RestClient();
                    _client.AddHandler("*", new JsonDeserializer() { DateFormat = "ddd MMM dd HH:mm:ss zzzz yyyy" });
                }

                return _client;
            }

        }

        private static RestClient _client;

        #endregion
		
		#region public

		public static void GetFeedAsync(string feedUrl, Action<TwitterFeedContainer> actionSuccess, Action<Exception> actionFailure)
		{
			client.BaseUrl = new Uri(feedUrl); // RestSharp 105 takes the address from BaseUrl only
			var request = new RestRequest();
			request.Method = RestSharp.Method.GET;
			request.RequestFormat = RestSharp.DataFormat.Json;
			client.Timeout = Settings.Constants.TimeoutTwitter;

			client.ExecuteAsync<TwitterFeedContainer>(request, (arg1, arg2) => {
				try 
				{
					if (arg1.Data == null)
					{
						throw new Exception("No data");
					}

					actionSuccess.Invoke(arg1.Data);
				} 
				catch (Exception ex) 
				{
					if (actionFailure != null)
						actionFailure.Invoke (ex);
				}
			});
		}


		#endregion
    }

	public class TwitterFeedContainer
	{
		public List<TwitterStatus> statuses { get; set; }

	}

	public class TwitterStatus
	{
		public DateTime created_at_date;

		public string text { get; set; }
		public TwitterUser user { get; set; }
		public string created_at { get; set; }

		public string id_str { get; set; }

		public string link
		{
			get {
				if (user != null)
				{
					// The link is built from the user's screen name and the string id, so
					// screen_name "x" and id_str "42" give the path x/statuses/42; without a user
					// there is no link.
					return "http://twitter.com/" + user.screen_name + "/statuses/" + this.id_str;
				}
				return null;
			}
		}
	}

	public class TwitterUser
	{
		public string name { get; set; }
		public string profile_image_url { get; set; }
		public string screen_name { get; set; }

	}
}
