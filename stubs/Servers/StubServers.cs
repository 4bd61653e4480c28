/*
 * Stand-in for the web servers the app fetches from: the news and Twitter feed hosts and image
 * hosts, the YouTube Data API v3, the Flickr REST API and the database update server. One
 * HttpListener on 127.0.0.1 (the port given, or a free one) answers all of them from a data folder;
 * every answer is computed from the folder's files.
 *
 * Use:  var servers = StubServers.Start(dataFolder);   // or Start(dataFolder, port)
 *       Constants.DBUpdateWeb = servers.UpdateUrl; Constants.YouTubeWeb = servers.YouTubeUrl;
 *       Constants.FlickrWeb = servers.FlickrUrl; ...  servers.Dispose();
 *   FeedsUrl   http://127.0.0.1:<port>/feeds/                  files of feeds/ as they are
 *              http://127.0.0.1:<port>/images/                 files of images/ as they are
 *   YouTubeUrl http://127.0.0.1:<port>/youtube/v3/             playlistItems, playlists
 *   FlickrUrl  http://127.0.0.1:<port>/flickr/services/rest/   ?method=flickr.photosets.getList|getPhotos
 *   UpdateUrl  http://127.0.0.1:<port>/update/                 UpdateDB.aspx?dbdate=, monitor.db
 *   ProxyUrl   http://127.0.0.1:<another port>/   the device's web proxy: proxy-form GETs for the Flickr
 *              image hosts (http://farmN.static.flickr.com/<server>/<file>) answered from
 *              images/flickr/<server>/<file>; any other address gets 404, so nothing leaves the machine
 *
 * Data folder layout:
 *   feeds/...      RSS feeds (.xml, .rss) and Twitter feeds ({"statuses":[...]}, .json)
 *   images/...     images (.jpg, .png, .gif)
 *   youtube/playlistItems/<playlistId>.json   JSON array of the playlist's items
 *                  ({"id", "snippet": {"title", "description", "thumbnails", "resourceId": {"videoId"}}})
 *   youtube/playlists/<channelId>.json        JSON array of the channel's playlists ({"id", "snippet"});
 *                  each is given "contentDetails": {"itemCount"} counted from its playlistItems file.
 *                  Both answer {"totalItems", "items", "nextPageToken"}: maxResults items (default 5)
 *                  from pageToken (the index of the first item), nextPageToken while more remain.
 *   flickr/<userId>/<photosetId>.json         one photo set: {"title", "description", "primary",
 *                  "server", "farm", "secret", "photo": [{"id", "title", "server", "farm", "secret"}]}
 *                  photosets.getList&user_id=U  the user's sets, each with "description": {"_content"}
 *                                               and its photo count, without the photos
 *                  photosets.getPhotos&photoset_id=S  the set with its photos; stat "fail" if none
 *   monitor.db     the newest database: UpdateDB.aspx?dbdate=D answers "noupdate" unless the file's
 *                  last write (UTC) is after D (invariant culture, as the app writes it), else
 *                  "update"; monitor.db serves the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Globalization;
using System.Threading.Tasks;

namespace Servers
{
	public class StubServers : IDisposable
	{
		readonly HttpListener listener = new HttpListener ();
		readonly TcpListener proxy = new TcpListener (IPAddress.Loopback, 0);
		readonly string data;

		public string BaseUrl { get; private set; }
		public string FeedsUrl { get { return BaseUrl + "feeds/"; } }
		public string YouTubeUrl { get { return BaseUrl + "youtube/v3/"; } }
		public string FlickrUrl { get { return BaseUrl + "flickr/services/rest/"; } }
		public string UpdateUrl { get { return BaseUrl + "update/"; } }
		public string ProxyUrl { get; private set; }

		StubServers (string dataFolder, int port)
		{
			data = Path.GetFullPath (dataFolder);
			if (port == 0) {
				var probe = new TcpListener (IPAddress.Loopback, 0);
				probe.Start ();
				port = ((IPEndPoint) probe.LocalEndpoint).Port;
				probe.Stop ();
			}
			BaseUrl = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add (BaseUrl);
			listener.Start ();
			Task.Run (Serve);
			// HttpListener refuses absolute-form requests for other hosts, so the proxy reads them itself.
			proxy.Start ();
			ProxyUrl = "http://127.0.0.1:" + ((IPEndPoint) proxy.LocalEndpoint).Port + "/";
			Task.Run (ServeProxy);
		}

		public static StubServers Start (string dataFolder, int port = 0)
		{
			return new StubServers (dataFolder, port);
		}

		public void Dispose ()
		{
			listener.Close ();
			proxy.Stop ();
		}

		async Task Serve ()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync ();
				} catch (Exception) {
					return;
				}
				_ = Task.Run (() => Answer (context));
			}
		}

		void Answer (HttpListenerContext context)
		{
			var response = context.Response;
			try {
				var path = Uri.UnescapeDataString (context.Request.Url.AbsolutePath).TrimStart ('/');
				var query = context.Request.QueryString;
				byte[] body = null;
				string type = "application/json";
				if (path.StartsWith ("feeds/") || path.StartsWith ("images/") || path == "update/monitor.db") {
					var file = Path.Combine (data, path == "update/monitor.db" ? "monitor.db" : path);
					if (File.Exists (file)) {
						body = File.ReadAllBytes (file);
						type = ContentType (file);
					}
				} else if (path == "youtube/v3/playlistItems") {
					body = YouTubePage (ReadArray ("youtube", "playlistItems", query ["playlistId"]), query);
				} else if (path == "youtube/v3/playlists") {
					var lists = ReadArray ("youtube", "playlists", query ["channelId"]);
					if (lists != null)
						foreach (var list in lists)
							list ["contentDetails"] = new JsonObject { ["itemCount"] = (ReadArray ("youtube", "playlistItems", (string) list ["id"]) ?? new JsonArray ()).Count };
					body = YouTubePage (lists, query);
				} else if (path == "flickr/services/rest/") {
					body = Flickr (query ["method"], query);
				} else if (path == "update/UpdateDB.aspx") {
					var dbdate = DateTime.Parse (query ["dbdate"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
					var db = Path.Combine (data, "monitor.db");
					body = Encoding.UTF8.GetBytes (File.Exists (db) && File.GetLastWriteTimeUtc (db) > dbdate ? "update" : "noupdate");
					type = "text/plain";
				}
				if (body == null) {
					response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes ("not found");
					type = "text/plain";
				}
				response.ContentType = type;
				response.ContentLength64 = body.Length;
				response.OutputStream.Write (body, 0, body.Length);
			} catch (Exception ex) {
				response.StatusCode = 500;
				Console.WriteLine ("StubServers: " + ex.Message);
			}
			response.Close ();
		}

		async Task ServeProxy ()
		{
			while (true) {
				TcpClient client;
				try {
					client = await proxy.AcceptTcpClientAsync ();
				} catch (Exception) {
					return;
				}
				_ = Task.Run (() => AnswerProxy (client));
			}
		}

		void AnswerProxy (TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream ()) {
				try {
					var reader = new StreamReader (stream, Encoding.ASCII);
					var request = (reader.ReadLine () ?? "").Split (' ');
					while (!string.IsNullOrEmpty (reader.ReadLine ())) { }
					Uri uri;
					string file = null;
					if (request.Length == 3 && request [0] == "GET" && Uri.TryCreate (request [1], UriKind.Absolute, out uri)
						&& System.Text.RegularExpressions.Regex.IsMatch (uri.Host, @"^farm\d+\.static\.flickr\.com$"))
						file = Path.Combine (data, "images", "flickr", Uri.UnescapeDataString (uri.AbsolutePath).TrimStart ('/'));
					var found = file != null && File.Exists (file);
					var body = found ? File.ReadAllBytes (file) : Encoding.UTF8.GetBytes ("not found");
					var head = (found ? "HTTP/1.1 200 OK\r\nContent-Type: " + ContentType (file) : "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain")
						+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write (Encoding.ASCII.GetBytes (head));
					stream.Write (body);
				} catch (IOException) {
				}
			}
		}

		static string ContentType (string file)
		{
			switch (Path.GetExtension (file).ToLowerInvariant ()) {
			case ".xml": case ".rss": return "text/xml";
			case ".json": return "application/json";
			case ".jpg": case ".jpeg": return "image/jpeg";
			case ".png": return "image/png";
			case ".gif": return "image/gif";
			default: return "application/octet-stream";
			}
		}

		JsonArray ReadArray (params string[] parts)
		{
			if (parts.Last () == null)
				return null;
			var file = Path.Combine (data, Path.Combine (parts) + ".json");
			return File.Exists (file) ? JsonNode.Parse (File.ReadAllText (file)).AsArray () : null;
		}

		static byte[] YouTubePage (JsonArray all, System.Collections.Specialized.NameValueCollection query)
		{
			if (all == null)
				return null;
			int start = query ["pageToken"] == null ? 0 : int.Parse (query ["pageToken"]);
			int max = query ["maxResults"] == null ? 5 : int.Parse (query ["maxResults"]);
			var page = new JsonObject {
				["totalItems"] = all.Count.ToString (),
				["items"] = new JsonArray (all.Skip (start).Take (max).Select (it => it.DeepClone ()).ToArray ()),
			};
			if (start + max < all.Count)
				page ["nextPageToken"] = (start + max).ToString ();
			return Encoding.UTF8.GetBytes (page.ToJsonString ());
		}

		byte[] Flickr (string method, System.Collections.Specialized.NameValueCollection query)
		{
			JsonObject answer;
			if (method == "flickr.photosets.getList") {
				var folder = Path.Combine (data, "flickr", query ["user_id"] ?? "");
				var sets = new JsonArray ();
				if (Directory.Exists (folder)) {
					foreach (var file in Directory.GetFiles (folder, "*.json").OrderBy (f => f, StringComparer.Ordinal)) {
						var set = JsonNode.Parse (File.ReadAllText (file)).AsObject ();
						set ["id"] = Path.GetFileNameWithoutExtension (file);
						set ["photos"] = set ["photo"].AsArray ().Count;
						set ["description"] = new JsonObject { ["_content"] = set ["description"]?.DeepClone () };
						set.Remove ("photo");
						sets.Add (set);
					}
				}
				answer = new JsonObject { ["photosets"] = new JsonObject { ["total"] = sets.Count, ["photoset"] = sets }, ["stat"] = "ok" };
			} else if (method == "flickr.photosets.getPhotos") {
				var id = query ["photoset_id"];
				var file = Directory.Exists (Path.Combine (data, "flickr")) ? Directory.GetFiles (Path.Combine (data, "flickr"), id + ".json", SearchOption.AllDirectories).FirstOrDefault () : null;
				if (file == null)
					answer = new JsonObject { ["stat"] = "fail", ["code"] = 1, ["message"] = "Photoset not found" };
				else {
					var set = JsonNode.Parse (File.ReadAllText (file)).AsObject ();
					set ["id"] = id;
					set.Remove ("description");
					answer = new JsonObject { ["photoset"] = set, ["stat"] = "ok" };
				}
			} else
				answer = new JsonObject { ["stat"] = "fail", ["code"] = 112, ["message"] = "Method \"" + method + "\" not found" };
			return Encoding.UTF8.GetBytes (answer.ToJsonString ());
		}
	}
}
