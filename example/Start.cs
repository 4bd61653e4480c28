// `start DATAFOLDER [PORT]`: does Android's part for the app and no more. Starts the stub servers on
// the data folder (port 8790 unless given: the demo database names its feeds and images there),
// points the app's settings and the device's web proxy at them, gives the app {temp}/bridedex-home
// as its own files folder (HOME: database, shared preferences; kept from run to run), starts the app
// on the stand-in device and reads device commands from standard input, one a line, printing the
// app's log, toasts, tracking hits and outgoing intents as they come and the screen after each.
using System;
using System.IO;
using System.Linq;
using Android.Device;
using CaldaRel.Shared.Settings;
using Servers;

namespace Example
{
	static class Start
	{
		const string Help = "commands: click ID [N] | item LIST I | group LIST G | child LIST G C | menu ID|TITLE | tab I | swipe PAGER I | type ID TEXT | key NAME | scroll LIST | back | wait | screen | quit";

		public static int Run (string [] args)
		{
			if (args.Length < 2 || !Directory.Exists (args [1])) {
				Console.WriteLine ("usage: dotnet run --project example -- start DATAFOLDER [PORT]");
				return 1;
			}
			var home = Path.Combine (Path.GetTempPath (), "bridedex-home");
			Directory.CreateDirectory (home);
			Environment.SetEnvironmentVariable ("HOME", home);
			// The app's files folder (on Android it always exists; .NET gives "" for a missing one).
			Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
			using (var servers = StubServers.Start (args [1], args.Length > 2 ? int.Parse (args [2]) : 8790)) {
				Constants.DBUpdateWeb = servers.UpdateUrl;
				Constants.YouTubeWeb = servers.YouTubeUrl;
				Constants.FlickrWeb = servers.FlickrUrl;
				// The device's network: addresses off this machine go to the stub servers' proxy.
				System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy (servers.ProxyUrl, true);
				Console.WriteLine ("servers at " + servers.BaseUrl + ", app files in " + home);
				Console.WriteLine (Help);
				Device.Output = Console.WriteLine;
				Device.Start (typeof (BrideDex.Resource).Assembly);
				Device.WaitIdle ();
				Console.Write (Device.Screen ());
				string line;
				while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
					if (line.Trim () == "")
						continue;
					Console.WriteLine ("> " + line);
					try {
						Command (line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries));
					} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
						Console.WriteLine ("error: " + e.Message);
						continue;
					}
					Device.WaitIdle ();
					Console.Write (Device.Screen ());
				}
			}
			return 0;
		}

		static void Command (string [] w)
		{
			int N (int i) => int.Parse (w [i]);
			switch (w [0]) {
			case "click": Device.Click (w [1], w.Length > 2 ? N (2) : 0); break;
			case "item": Device.ClickItem (w [1], N (2)); break;
			case "group": Device.ClickGroup (w [1], N (2)); break;
			case "child": Device.ClickChild (w [1], N (2), N (3)); break;
			case "menu": Device.Menu (string.Join (" ", w.Skip (1))); break;
			case "tab": Device.Tab (N (1)); break;
			case "swipe": Device.Swipe (w.Length > 2 ? w [1] : null, N (w.Length - 1)); break;
			case "type": Device.Type (w [1], string.Join (" ", w.Skip (2))); break;
			case "key": Device.Key (w [1]); break;
			case "scroll": Device.ScrollToEnd (w [1]); break;
			case "back": Device.Back (); break;
			case "wait": case "screen": break;
			default: throw new ArgumentException ("unknown command " + w [0] + "; " + Help);
			}
		}
	}
}
