// Shared ground for the Core* tests: a temp HOME (where MonitorDB.DatabasePath and the shared
// preferences resolve), a database there with the rows the tests read, the stub servers on a free
// port over a data folder the tests fill, and the settings pointed at them.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using CaldaRel.Data;
using CaldaRel.Data.Models;
using CaldaRel.Shared.Settings;
using Servers;
using SQLite.Net.Platform.XamarinAndroid;
using Xunit;

namespace BrideDexTests
{
	/// <summary>
	/// Ties the "Core" collection name to Fixture. xUnit creates one Fixture for all Core test
	/// classes and disposes it after the last of them.
	/// </summary>
	[CollectionDefinition ("Core")]
	public class CoreCollection : ICollectionFixture<CoreEnv.Fixture>
	{
	}

	public static class CoreEnv
	{
		/// <summary>
		/// The constructor forces CoreEnv's static constructor to run before any Core test, because
		/// all setup lives there. Dispose stops the stub servers and deletes the whole temp root
		/// with everything under it.
		/// </summary>
		public sealed class Fixture : IDisposable
		{
			public Fixture ()
			{
				RuntimeHelpers.RunClassConstructor (typeof (CoreEnv).TypeHandle);
			}

			public void Dispose ()
			{
				Web.Dispose ();
				Directory.Delete (Root, true);
			}
		}

		/// <summary>
		/// A fresh GUID per run keeps leftover or concurrent runs from sharing a folder. Home, data
		/// and the update tests' app databases all live under it.
		/// </summary>
		public static readonly string Root = Path.Combine (Path.GetTempPath (), "bridedex-core-" + Guid.NewGuid ().ToString ("N"));
		public static readonly string Data = Path.Combine (Root, "data");
		public static readonly string L = Constants.DeviceLanguage;
		/// <summary>
		/// Other is whichever of "de" and "en" the device language is not. Rows written in it must
		/// stay out of every language-filtered read.
		/// </summary>
		public static readonly string Other = L == "de" ? "en" : "de";
		public static readonly StubServers Web;

		static CoreEnv ()
		{
			// .NET on Linux resolves MyDocuments (= Personal) to $HOME/Documents, and to "" while that is missing.
			Environment.SetEnvironmentVariable ("HOME", Path.Combine (Root, "home"));
			Directory.CreateDirectory (Path.Combine (Root, "home", "Documents"));
			Directory.CreateDirectory (Data);
			// An existing Application.Context is kept; one is created only when none is set.
			if (Application.Context == null)
				Application.Context = new Application ();
			// The servers start over the Data folder, and the app's web constants are pointed at
			// them before any test calls out.
			Web = StubServers.Start (Data);
			Constants.DBUpdateWeb = Web.UpdateUrl;
			Constants.YouTubeWeb = Web.YouTubeUrl;
			Constants.FlickrWeb = Web.FlickrUrl;

			var platform = new SQLitePlatformAndroid ();
			// Checks the database path resolved inside the temp root before the tables are
			// written.
			Assert.StartsWith (Root, MonitorDB.DatabasePath);
			// The tables are filled through a separate connection, closed by the using block,
			// before MonitorDB.InitAsync opens the same file.
			using (var db = new SQLite.Net.SQLiteConnection (platform, MonitorDB.DatabasePath)) {
				db.CreateTable<Apps> ();
				db.InsertAll (new[] { new Apps { title = "Zeta", link_android = "market://z" }, new Apps { title = "Alpha", link_android = "market://a" },
					new Apps { title = "Beta" }, new Apps { title = "Gamma", link_android = "" } });
				db.CreateTable<Contact> ();
				db.InsertAll (new[] { new Contact { lang = L, name = "Press" }, new Contact { lang = L, name = "Sales" }, new Contact { lang = Other, name = "Other" } });
				db.CreateTable<Imprint> ();
				db.InsertAll (new[] { new Imprint { lang = Other, title = "other" }, new Imprint { lang = L, title = "imprint " + L } });
				db.CreateTable<Infoview> ();
				db.InsertAll (new[] { new Infoview { lang = Other, info_title = "other" }, new Infoview { lang = L, info_title = "info " + L } });
				db.CreateTable<FeedGroup> ();
				db.InsertAll (new[] { new FeedGroup { groupid = 7, position = 2, title_en = "Second" }, new FeedGroup { groupid = 3, position = 1, title_en = "First" } });
				db.CreateTable<Country> ();
				db.InsertAll (new[] { new Country { iso = "DEU", name_de = "Deutschland", name_en = "Germany" },
					new Country { iso = "USA", name_de = "Vereinigte Staaten", name_en = "United States" }, new Country { iso = "FRA", name_de = "Frankreich", name_en = "France" } });
				db.CreateTable<Continent> ();
				db.InsertAll (new[] { new Continent { id = 1, pos = 1, name_de = "Europa", name_en = "Europe" }, new Continent { id = 2, pos = 2, name_de = "Amerika", name_en = "America" } });
				db.CreateTable<Competence> ();
				db.InsertAll (new[] { new Competence { competenceid = 1, position = 1, title_en = "Light" }, new Competence { competenceid = 2, position = 2, title_en = "IT" },
					new Competence { competenceid = 3, position = 3, title_en = "Music" } });
				// March 2025's grid runs from Monday 24 February to Sunday 6 April.
				db.CreateTable<Event> ();
				// Events 1 and 2 overlap on 5 March, and 3 and 4 sit in the grid's leading and
				// trailing days. Events 5 and 6 fall outside the grid, and 7 copies 1 in the Other
				// language.
				db.InsertAll (new[] {
					Ev (1, L, "Light Fair", "fair", "DEU", "Frankfurt", 1, 1, "2025-03-04", "2025-03-06"),
					Ev (2, L, "Tech Congress", "congress", "USA", "Boston", 2, 2, "2025-03-05", null),
					Ev (3, L, "Paris Expo", "fair", "FRA", "Paris", 1, 1, "2025-02-26", "2025-02-27"),
					Ev (4, L, "Spring Concert", "concert", "DEU", "Frankfurt", 1, 3, "2025-04-05", "2025-04-05", "open air"),
					Ev (5, L, "Old Fair", "fair", "DEU", "Frankfurt", 1, 1, "2025-02-10", "2025-02-12"),
					Ev (6, L, "Late Fair", "fair", "DEU", "Frankfurt", 1, 1, "2025-04-20", "2025-04-22"),
					Ev (7, Other, "Light Fair", "fair", "DEU", "Frankfurt", 1, 1, "2025-03-04", "2025-03-06"),
				});
			}
			// Init gets an empty completion callback and null, and nothing here waits for it.
			MonitorDB.InitAsync (platform, () => { }, null);
		}

		static Event Ev (int id, string lang, string title, string type, string country, string city, int continent, int competence, string start, string end, string description = null)
		{
			return new Event { eventId = id, lang = lang, title = title, type = type, country = country, city = city, continentID = continent,
				competenceID = competence, startDateString = start, endDateString = end, description = description };
		}

		/// <summary>Starts a call that answers through a success or an error callback and waits for its answer.</summary>
		public static T Wait<T> (Action<Action<T>, Action<Exception>> call)
		{
			// RunContinuationsAsynchronously keeps waiters from running inline inside the
			// library's callback. The TrySet calls let a second answer be ignored rather than
			// throw.
			var done = new TaskCompletionSource<T> (TaskCreationOptions.RunContinuationsAsynchronously);
			call (r => done.TrySetResult (r), ex => done.TrySetException (ex));
			// After 30 seconds the test fails with "no answer" instead of hanging. A faulted task
			// makes Task.Wait throw AggregateException, and Result returns the value.
			Assert.True (done.Task.Wait (TimeSpan.FromSeconds (30)), "no answer");
			return done.Task.Result;
		}

		public static string WriteData (string relativePath, string text)
		{
			var path = Path.Combine (Data, relativePath);
			// Creates any subfolders in relativePath. The method returns the full path it wrote.
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllText (path, text);
			return path;
		}
	}
}
