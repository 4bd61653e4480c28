/*
 * Fetches photo albums and their photos from the Flickr REST API through one lazily created
 * RestSharp client, and maps the JSON replies onto plain response classes. Each public method
 * builds a query-string request relative to the client's base address and asks for bare JSON. It
 * then hands the typed response to the caller's action, either when an async call completes or
 * straight after a blocking one. Photoset and Photo carry the server, farm and secret fields used
 * to build image addresses.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Deserializers;

namespace CaldaRel.Shared
{
	public class FlickrAdapter
	{
		#region private

		/// <summary>
		/// The client is created on first use and then shared by every call, so the base address is
		/// read from settings only once.
		/// </summary>
		private static RestClient client {
			get {
				if (_client == null)
				{
                    _client = new RestClient(Settings.Constants.FlickrWeb);
				}

				return _client;
			}
		}

		private static RestClient _client;
		#endregion

		#region public

		public static void GetPhotosetsAsync(Action<IRestResponse<PhotosetListResponse>> action)
		{
			var request = new RestRequest("?method=flickr.photosets.getList&api_key=" + Settings.Constants.FlickrApiKey + "&user_id=" + Settings.Constants.FlickrUserID + "&privacy_filter=PRIVACY_FILTER_PLACEHOLDER&format=json&nojsoncallback=1");
			request.Method = RestSharp.Method.GET;
			request.RequestFormat = RestSharp.DataFormat.Json;

			try {
				client.ExecuteAsync<PhotosetListResponse>(request, action);
			} 
            catch (Exception ex)
			{
					
			}
		}

		public static void GetPhotos(string photosetID, Action<IRestResponse<PhotosetItemResponse>> action)
		{
			var request = new RestRequest("?method=flickr.photosets.getPhotos&api_key=" + Settings.Constants.FlickrApiKey + "&photoset_id=" + photosetID + "&privacy_filter=PRIVACY_FILTER_PLACEHOLDER&format=json&nojsoncallback=1");
			request.Method = RestSharp.Method.GET;
			request.RequestFormat = RestSharp.DataFormat.Json;

			// Blocks the calling thread until the reply arrives, then calls the action on that
			// same thread.
			IRestResponse<PhotosetItemResponse> response = client.Execute<PhotosetItemResponse>(request);
			action.Invoke(response);
		}

		public static void GetPhotosAsync(string photosetID, Action<IRestResponse<PhotosetItemResponse>> action)
		{
			var request = new RestRequest("?method=flickr.photosets.getPhotos&api_key=" + Settings.Constants.FlickrApiKey + "&photoset_id=" + photosetID + "&privacy_filter=PRIVACY_FILTER_PLACEHOLDER&format=json&nojsoncallback=1");
			request.Method = RestSharp.Method.GET;
			request.RequestFormat = RestSharp.DataFormat.Json;

			client.ExecuteAsync<PhotosetItemResponse>(request, action);
		}
        #endregion
	}



	public class PhotosetListResponse
	{
		public PhotosetListContainer photosets { get; set; }

		public string stat { get; set; }
	}

	public class PhotosetListContainer
	{
		public int total { get; set; }

		public List<Photoset> photoset { get; set; }
	}

	public class PhotosetItemResponse
	{
		public Photoset photoset { get; set; }

		public string stat { get; set; }
	}

	public class Photoset
	{
		public string id { get; set; }

		public List<Photo> photo { get; set; }

		public string title { get; set; }

		public FlickrText description { get; set; }

		public string primary { get; set; }

		public string server { get; set; }

		public string farm { get; set; }

		public string secret { get; set; }

		public string titleImageUrl
		{
			get
			{
				// For example farm "5", server "12", primary "34" and secret "ab" yield host farm5
				// and path /12/34_ab_m.jpg; a null field becomes an empty segment, since string
				// concatenation treats null as empty.
				return "http://farm" + farm + ".static.flickr.com/" + server + "/" + primary + "_" + secret + "_m.jpg";
			}
		}


	}

	public class FlickrText
	{
		public string content { get; set; }
	}

	public class Photo
	{
		public string id { get; set; }

		public string title { get; set; }

		public string server { get; set; }

		public string farm { get; set; }

		public string secret { get; set; }
	}


	public class FlickrTextItem
	{
		public string content { get; set; }
	}
}
