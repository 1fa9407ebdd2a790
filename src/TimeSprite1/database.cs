using System;
using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;

namespace TimeSprite1
{
	/// <summary>
	/// The store of all that the monitor records, one SQLite file. An instance opens its own
	/// connection when first used and closes it on Dispose; it holds no lock between calls.
	/// </summary>
	public class database : IDisposable
	{
		static string filename;
		static bool created;

		SqliteConnection connection;

		// Times are DateTime ticks. The triggers keep GroupsUpdated (in UTC ticks) for any change
		// to the mappings, whichever program makes it.
		const string Schema =
			"CREATE TABLE IF NOT EXISTS Obs (Time INTEGER NOT NULL, Title TEXT NOT NULL, Process TEXT, FBCase INTEGER);" +
			"CREATE INDEX IF NOT EXISTS ObsTime ON Obs (Time);" +
			"CREATE TABLE IF NOT EXISTS Groups (Name TEXT PRIMARY KEY, LastPicked INTEGER, ReminderLimit INTEGER NOT NULL DEFAULT 0);" +
			"CREATE TABLE IF NOT EXISTS Mappings (TitleKey TEXT PRIMARY KEY, GroupName TEXT NOT NULL);" +
			"CREATE TABLE IF NOT EXISTS Cases (CaseNo INTEGER PRIMARY KEY, Title TEXT NOT NULL, Active INTEGER NOT NULL);" +
			"CREATE TABLE IF NOT EXISTS Settings (Name TEXT PRIMARY KEY, Value TEXT);" +
			"CREATE TRIGGER IF NOT EXISTS MappingAdded AFTER INSERT ON Mappings BEGIN " + TouchGroups + " END;" +
			"CREATE TRIGGER IF NOT EXISTS MappingChanged AFTER UPDATE ON Mappings BEGIN " + TouchGroups + " END;" +
			"CREATE TRIGGER IF NOT EXISTS MappingRemoved AFTER DELETE ON Mappings BEGIN " + TouchGroups + " END;";

		const string TouchGroups =
			"INSERT OR REPLACE INTO Settings VALUES ('GroupsUpdated', CAST((julianday('now') - 1721425.5) * 864000000000 AS INTEGER));";

		public static string Filename
		{
			get
			{
				return filename;
			}
			set
			{
				filename = value;
			}
		}

		public static bool Created
		{
			get
			{
				return created;
			}
		}

		internal static string DefaultFilename
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TimeSprite", "TimeSprite.db");
			}
		}

		/// <summary>
		/// Takes Filename from the registry value "Database" or the default where it is null, then
		/// opens or creates the file and its tables. A failure is thrown as ApplicationException.
		/// </summary>
		public static void Create()
		{
			RegistryKey key;
			object o;

			try
			{
				if(filename == null)
				{
					key = Registry.CurrentUser.OpenSubKey(@"Software\TimeSprite");
					o = (key == null) ? null : key.GetValue("Database");

					if(o != null)
					{
						filename = o.ToString();
					}
					else
					{
						Directory.CreateDirectory(Path.GetDirectoryName(DefaultFilename));
						filename = DefaultFilename;
					}
				}

				using(database db = new database())
				{
					db.Execute(Schema);
				}
			}
			catch(Exception e)
			{
				throw new ApplicationException("Cannot open the database " + filename + ": " + e.Message, e);
			}

			created = true;
		}

		public void AddObs(string window, string process, DateTime time)
		{
			Execute("INSERT INTO Obs (Time, Title, Process) VALUES (@p0, @p1, @p2)", time.Ticks, window, process);
		}

		public void AddObs(string activity, DateTime time)
		{
			AddObs(activity, null, time);
		}

		public void SetCase(long ticks, long fbcase)
		{
			Execute("UPDATE Obs SET FBCase = @p1 WHERE Time = @p0", ticks, fbcase);
		}

		/// <summary>
		/// One title for each window or activity observed from 'from' up to but not including
		/// 'upto', with Obs its number of observations (minutes).
		/// </summary>
		public ArrayList GetObs(DateTime from, DateTime upto)
		{
			ArrayList retval = new ArrayList();
			title t;

			using(SqliteCommand cmd = Command("SELECT Title, COUNT(*) FROM Obs WHERE Time >= @p0 AND Time < @p1 GROUP BY Title ORDER BY Title", from.Ticks, upto.Ticks))
			using(SqliteDataReader reader = cmd.ExecuteReader())
			{
				while(reader.Read())
				{
					t = new title(reader.GetString(0));
					t.Obs = reader.GetInt32(1);
					retval.Add(t);
				}
			}

			return retval;
		}

		public void UpdateGroupLastPicked(string activity)
		{
			Execute("INSERT INTO Groups (Name, LastPicked) VALUES (@p0, @p1) ON CONFLICT (Name) DO UPDATE SET LastPicked = excluded.LastPicked", activity, DateTime.Now.Ticks);
		}

		public ArrayList GetUserObs()
		{
			return ReadNames("SELECT Name FROM Groups ORDER BY LastPicked DESC");
		}

		public ArrayList GetAllUserObs()
		{
			return ReadNames("SELECT Name FROM Groups ORDER BY Name COLLATE NOCASE");
		}

		public string GetMappedGroup(string key)
		{
			return (string)Scalar("SELECT GroupName FROM Mappings WHERE TitleKey = @p0", key);
		}

		public DateTime GroupsUpdated
		{
			get
			{
				string ticks = GetSetting("GroupsUpdated");

				return (ticks == null) ? DateTime.MinValue : new DateTime(Convert.ToInt64(ticks), DateTimeKind.Utc).ToLocalTime();
			}
		}

		public GroupLimitInfo GetGroupLimits(string group)
		{
			object limit = Scalar("SELECT ReminderLimit FROM Groups WHERE Name = @p0", group);

			return new GroupLimitInfo(group, (limit == null) ? 0 : Convert.ToInt32(limit));
		}

		public bool FogBugzActive
		{
			get
			{
				return !String.IsNullOrEmpty(GetSetting("FogBugzURL"));
			}
		}

		public FBCase GetCase(long caseno)
		{
			string casetitle = (string)Scalar("SELECT Title FROM Cases WHERE CaseNo = @p0", caseno);

			return (casetitle == null) ? null : new FBCase(caseno, casetitle);
		}

		public ArrayList GetActiveCases()
		{
			ArrayList retval = new ArrayList();

			using(SqliteCommand cmd = Command("SELECT CaseNo, Title FROM Cases WHERE Active = 1 ORDER BY CaseNo"))
			using(SqliteDataReader reader = cmd.ExecuteReader())
			{
				while(reader.Read())
				{
					retval.Add(new FBCase(reader.GetInt64(0), reader.GetString(1)));
				}
			}

			return retval;
		}

		/// <summary>
		/// Makes the given cases the active ones: new ones are added, titles updated and every other
		/// stored case is no longer active. Returns the active cases.
		/// </summary>
		public ArrayList UpdateCases(ArrayList cases)
		{
			Execute("BEGIN");
			try
			{
				Execute("UPDATE Cases SET Active = 0");
				foreach(FBCase fbcase in cases)
				{
					Execute("INSERT INTO Cases VALUES (@p0, @p1, 1) ON CONFLICT (CaseNo) DO UPDATE SET Title = excluded.Title, Active = 1", fbcase.Number, fbcase.Title);
				}
				Execute("COMMIT");
			}
			catch
			{
				Execute("ROLLBACK");
				throw;
			}

			return GetActiveCases();
		}

		internal string GetSetting(string name)
		{
			object value = Scalar("SELECT Value FROM Settings WHERE Name = @p0", name);

			return (value == null) ? null : value.ToString();
		}

		public void Dispose()
		{
			if(connection != null)
			{
				connection.Dispose();
				connection = null;
			}
		}

		SqliteCommand Command(string sql, params object[] values)
		{
			SqliteCommand cmd;

			if(connection == null)
			{
				connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = filename, Pooling = false }.ToString());
				connection.Open();
			}

			cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			for(int i = 0; i < values.Length; i++)
			{
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			}

			return cmd;
		}

		void Execute(string sql, params object[] values)
		{
			using(SqliteCommand cmd = Command(sql, values))
			{
				cmd.ExecuteNonQuery();
			}
		}

		object Scalar(string sql, params object[] values)
		{
			object value;

			using(SqliteCommand cmd = Command(sql, values))
			{
				value = cmd.ExecuteScalar();
			}

			return (value == DBNull.Value) ? null : value;
		}

		ArrayList ReadNames(string sql)
		{
			ArrayList retval = new ArrayList();

			using(SqliteCommand cmd = Command(sql))
			using(SqliteDataReader reader = cmd.ExecuteReader())
			{
				while(reader.Read())
				{
					retval.Add(reader.GetString(0));
				}
			}

			return retval;
		}
	}
}
