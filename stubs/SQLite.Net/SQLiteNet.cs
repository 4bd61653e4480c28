// Stand-in for SQLite.Net-PCL, SQLite.Net.Platform.XamarinAndroid and SQLiteNetExtensions: the
// members MonitorDB and the app call, handing on to the served package sqlite-net-pcl (namespace
// SQLite). Models map with sqlite-net's own attributes; the relationship attributes below also
// keep a property out of the table.
using System;
using System.Linq;
using System.Reflection;
using SQLite.Net.Interop;

namespace SQLite.Net.Interop
{
	/// <summary>The platform's SQLite: here sqlite-net-pcl brings its own, so it is a marker.</summary>
	public interface ISQLitePlatform
	{
	}
}

namespace SQLite.Net.Platform.XamarinAndroid
{
	public class SQLitePlatformAndroid : ISQLitePlatform
	{
	}

	/// <summary>The library's resource ids, which the app's Resource.UpdateIdValues sets.</summary>
	public partial class Resource
	{
		public partial class String
		{
			public static int ApplicationName;
			public static int Hello;
		}
	}
}

namespace SQLite.Net
{
	public class SQLiteConnection : global::SQLite.SQLiteConnection
	{
		public SQLiteConnection (ISQLitePlatform platform, string databasePath, bool storeDateTimeAsTicks = true)
			: base (databasePath, storeDateTimeAsTicks)
		{
		}
	}

	public class SQLiteConnectionString : global::SQLite.SQLiteConnectionString
	{
		public SQLiteConnectionString (string databasePath, bool storeDateTimeAsTicks)
			: base (databasePath, storeDateTimeAsTicks)
		{
		}
	}

	public class SQLiteConnectionWithLock : global::SQLite.SQLiteConnectionWithLock
	{
		public SQLiteConnectionWithLock (ISQLitePlatform platform, SQLiteConnectionString connectionString)
			: base (connectionString)
		{
		}
	}
}

namespace SQLite.Net.Async
{
	public class SQLiteAsyncConnection
	{
		readonly Func<SQLiteConnectionWithLock> connectionFactory;

		public SQLiteAsyncConnection (Func<SQLiteConnectionWithLock> connectionFactory)
		{
			this.connectionFactory = connectionFactory;
		}

		/// <summary>A query whose Where/OrderBy chain and whose ToListAsync runs under the connection's lock.</summary>
		public global::SQLite.AsyncTableQuery<T> Table<T> () where T : new()
		{
			return new global::SQLite.AsyncTableQuery<T> (connectionFactory ().Table<T> ());
		}
	}
}

namespace SQLiteNetExtensions.Attributes
{
	/// <summary>The object whose primary key is held in this row's foreign key (not a column).</summary>
	[AttributeUsage (AttributeTargets.Property)]
	public class ManyToOneAttribute : global::SQLite.IgnoreAttribute
	{
	}

	/// <summary>This column holds the primary key of a row of the given type.</summary>
	[AttributeUsage (AttributeTargets.Property)]
	public class ForeignKeyAttribute : Attribute
	{
		public ForeignKeyAttribute (Type foreignType)
		{
			ForeignType = foreignType;
		}

		public Type ForeignType { get; private set; }
	}
}

namespace SQLiteNetExtensions.Extensions
{
	using SQLiteNetExtensions.Attributes;

	public static class ReadOperations
	{
		/// <summary>Reads the row with this primary key and fills its ManyToOne properties.</summary>
		public static T GetWithChildren<T> (this global::SQLite.SQLiteConnection conn, object pk) where T : new()
		{
			var element = conn.Get<T> (pk);
			var props = typeof (T).GetProperties ();
			foreach (var prop in props) {
				if (prop.GetCustomAttribute<ManyToOneAttribute> () == null)
					continue;
				var key = props.FirstOrDefault (p => p.GetCustomAttribute<ForeignKeyAttribute> ()?.ForeignType == prop.PropertyType);
				var keyValue = key?.GetValue (element);
				if (keyValue != null)
					prop.SetValue (element, conn.Find (keyValue, conn.GetMapping (prop.PropertyType)));
			}
			return element;
		}
	}
}
