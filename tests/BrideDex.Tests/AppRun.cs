// Runs the app as a new user does, through the README's start program (example) in a process of its
// own: the stub servers on a free port over a data folder the test fills, the app's files in a temp
// folder of the run's own (TMPDIR), commands on standard input, and what it printed back.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SQLite.Net;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

// One app on the device at a time: the device's idle wait reads the machine's quiet.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace BrideDexTests
{
	public sealed class AppRun : IDisposable
	{
		public readonly string Root = Path.Combine (Path.GetTempPath (), "bridedex-app-" + Guid.NewGuid ().ToString ("N"));
		public readonly int Port;

		public AppRun ()
		{
			Directory.CreateDirectory (Path.Combine (Root, "data"));
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			Port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop ();
		}

		public string Data (string relativePath) => Path.Combine (Root, "data", relativePath);
		public string Url (string relativePath) => "http://127.0.0.1:" + Port + "/" + relativePath;
		public string AppDatabase => Path.Combine (Root, "bridedex-home", "Documents", "monitor.db");

		/// <summary>The server's database: the app's empty schema, filled by the test.</summary>
		public void Database (Action<SQLiteConnection> fill)
		{
			File.Copy (Path.Combine (AppContext.BaseDirectory, "Assets", "monitor.db"), Data ("monitor.db"), true);
			using (var db = new SQLiteConnection (new SQLitePlatformAndroid (), Data ("monitor.db")))
				fill (db);
			// Made a while before the app runs: the update asks with a date in whole seconds.
			System.IO.File.SetLastWriteTimeUtc (Data ("monitor.db"), DateTime.UtcNow.AddMinutes (-1));
		}

		public void WriteFile (string relativePath, string text)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (Data (relativePath)));
			System.IO.File.WriteAllText (Data (relativePath), text);
		}

		/// <summary>Starts the app, waits until its update check has ended, runs the commands and gives all it printed.
		/// A step that is an Action runs once the app has done the commands before it (a "wait" is put in for that).</summary>
		public string Run (params object [] commands)
		{
			var info = new ProcessStartInfo ("dotnet", $"\"{Path.Combine (AppContext.BaseDirectory, "Example.dll")}\" start \"{Data ("")}\" {Port}") {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Root,
			};
			info.Environment ["TMPDIR"] = Root;
			info.Environment ["HOME"] = Root;
			info.Environment ["LANG"] = "en_US.UTF-8";
			using (var app = Process.Start (info)) {
				var error = app.StandardError.ReadToEndAsync ();
				var output = new StringBuilder ();
				var updated = new TaskCompletionSource<bool> ();
				app.OutputDataReceived += (sender, e) => {
					lock (output)
						output.AppendLine (e.Data);
					if (e.Data == "DB copied" || e.Data == "server has no update")
						updated.TrySetResult (true);
				};
				app.BeginOutputReadLine ();
				updated.Task.Wait (TimeSpan.FromSeconds (60));
				int waits = 0;
				foreach (var command in commands) {
					if (command is Action step) {
						app.StandardInput.WriteLine ("wait");
						waits++;
						for (int ms = 0; ms < 60000 && Regex.Matches (Printed (output), "^> wait", RegexOptions.Multiline).Count < waits; ms += 50)
							System.Threading.Thread.Sleep (50);
						step ();
						continue;
					}
					if ((string) command == "wait")
						waits++;
					app.StandardInput.WriteLine (command);
				}
				app.StandardInput.WriteLine ("quit");
				if (!app.WaitForExit (120000))
					app.Kill (true);
				app.WaitForExit ();
				lock (output)
					return output + error.Result;
			}
		}

		static string Printed (StringBuilder output)
		{
			lock (output)
				return output.ToString ();
		}

		public void Dispose ()
		{
			Directory.Delete (Root, true);
		}
	}
}
