using System;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;
using TimeSprite1;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TimeMonitor.Tests
{
	/// <summary>
	/// A fresh database file for each test, SQL straight into it, and reflection into the forms.
	/// </summary>
	static class Store
	{
		public static string NewDatabase()
		{
			// A new GUID name gives each test an empty file of its own.
			database.Filename = Path.Combine(Path.GetTempPath(), "tm-" + Guid.NewGuid().ToString("N") + ".db");
			database.Create();
			return database.Filename;
		}

		public static object Sql(string sql, params object[] values)
		{
			// With pooling off, disposing the connection closes the file.
			using(SqliteConnection c = new SqliteConnection("Data Source=" + database.Filename + ";Pooling=False"))
			{
				c.Open();
				SqliteCommand cmd = c.CreateCommand();
				cmd.CommandText = sql;
				for(int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
				return cmd.ExecuteScalar();
			}
		}

		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static object Call(object o, string method, params object[] args)
		{
			// The overload is chosen by the run-time types of the arguments, so null cannot be
			// passed.
			return o.GetType().GetMethod(method, All, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(o, args);
		}

		public static object Get(object o, string field)
		{
			// Only fields of the object's own type are found. Private fields of its base classes
			// are not.
			return o.GetType().GetField(field, All).GetValue(o);
		}

		public static void Set(object o, string field, object value)
		{
			o.GetType().GetField(field, All).SetValue(o, value);
		}
	}
}
