using System;
using System.Collections;
using System.IO;
using TimeSprite1;
using Xunit;

namespace TimeMonitor.Tests
{
	public class DatabaseTests
	{
		/// <summary>
		/// Observations before the start or at the end are left out: from minus one tick and from
		/// plus one hour do not count, so Notepad has 2 minutes and Meeting 1.
		/// </summary>
		[Fact]
		public void GetObsCountsMinutesFromTheStartUpToButNotTheEnd()
		{
			DateTime from = new DateTime(2026, 3, 2, 9, 0, 0);
			ArrayList obs;

			Store.NewDatabase();
			using(database db = new database())
			{
				db.AddObs("a.txt - Notepad", "notepad", from.AddTicks(-1));
				db.AddObs("a.txt - Notepad", "notepad", from);
				db.AddObs("a.txt - Notepad", "notepad", from.AddMinutes(1));
				// The overload without a process is how a chosen activity is recorded.
				db.AddObs("Meeting", from.AddMinutes(59));
				db.AddObs("Meeting", from.AddHours(1));
				obs = db.GetObs(from, from.AddHours(1));
			}

			Assert.Equal(2, obs.Count);
			Assert.Equal("Meeting", ((title)obs[0]).WindowTitle);
			Assert.Equal(1, ((title)obs[0]).Obs);
			Assert.Equal("a.txt - Notepad", ((title)obs[1]).WindowTitle);
			Assert.Equal(2, ((title)obs[1]).Obs);
		}

		[Fact]
		public void PickedActivitiesComeBackByRecencyAndAlphabetically()
		{
			Store.NewDatabase();
			using(database db = new database())
			{
				db.UpdateGroupLastPicked("beta");
				db.UpdateGroupLastPicked("Alpha");
				db.UpdateGroupLastPicked("gamma");
				// Picking "beta" again moves it to the front and does not list it twice.
				db.UpdateGroupLastPicked("beta");

				Assert.Equal(new object[] { "beta", "gamma", "Alpha" }, db.GetUserObs().ToArray());
				Assert.Equal(new object[] { "Alpha", "beta", "gamma" }, db.GetAllUserObs().ToArray());
			}
		}

		[Fact]
		public void SetCaseMarksTheObservationOfThatTime()
		{
			DateTime time = new DateTime(2026, 3, 2, 9, 0, 0);

			Store.NewDatabase();
			using(database db = new database())
			{
				db.AddObs("Support", time);
				db.AddObs("Support", time.AddMinutes(1));
				// Only the observation whose ticks match exactly is marked. The neighbour a minute
				// later stays NULL. SQLite integers come back as long, so the expected value is
				// 7L.
				db.SetCase(time.Ticks, 7);
			}

			Assert.Equal(7L, Store.Sql("SELECT FBCase FROM Obs WHERE Time = @p0", time.Ticks));
			Assert.Equal(DBNull.Value, Store.Sql("SELECT FBCase FROM Obs WHERE Time = @p0", time.AddMinutes(1).Ticks));
		}

		[Fact]
		public void AMappingIsFoundAndItsChangeSeenThroughGroupsUpdated()
		{
			DateTime before;

			Store.NewDatabase();
			using(database db = new database())
			{
				before = db.GroupsUpdated;
				// This insert goes through a connection of its own, yet GroupsUpdated must still
				// move forward.
				Store.Sql("INSERT INTO Mappings VALUES ('Notepad', 'Writing')");

				Assert.Equal("Writing", db.GetMappedGroup("Notepad"));
				Assert.Null(db.GetMappedGroup("Calc"));
				Assert.True(db.GroupsUpdated > before);
			}
		}

		[Fact]
		public void AReminderIsDueAtTheLimitAndNotAMinuteBefore()
		{
			GroupLimitInfo group;

			Store.NewDatabase();
			Store.Sql("INSERT INTO Groups (Name, ReminderLimit) VALUES ('Email', 30)");
			using(database db = new database())
			{
				group = db.GetGroupLimits("Email");
				// A group with no row still gives limits, only with no reminder due.
				Assert.False(db.GetGroupLimits("Other").ReminderDue);
			}

			// A reminder is due once Time minus LastReminder reaches ReminderLimit: 30 minus 0,
			// then 60 minus 30.
			group.Time = 29;
			Assert.False(group.ReminderDue);
			group.Time = 30;
			Assert.True(group.ReminderDue);
			group.LastReminder = 30;
			group.Time = 59;
			Assert.False(group.ReminderDue);
			group.Time = 60;
			Assert.True(group.ReminderDue);
		}

		[Fact]
		public void UpdateCasesReplacesTheActiveSet()
		{
			ArrayList active;

			Store.NewDatabase();
			using(database db = new database())
			{
				db.UpdateCases(new ArrayList { new FBCase(7, "Fix login"), new FBCase(8, "Old bug") });
				// The returned set is the new list, with case 7's title replaced. Case 8 drops out
				// of it but GetCase still finds it. A case never stored gives null.
				active = db.UpdateCases(new ArrayList { new FBCase(7, "Fix login page"), new FBCase(9, "New") });

				Assert.Equal(new[] { "7: Fix login page", "9: New" }, Array.ConvertAll(active.ToArray(), c => c.ToString()));
				Assert.Equal("8: Old bug", db.GetCase(8).ToString());
				Assert.Null(db.GetCase(10));
			}
		}

		[Fact]
		public void CreateOnAPathThatCantBeWrittenThrowsApplicationException()
		{
			// GetTempFileName creates a file, so no directory can be made beneath it, and Create
			// must report the failing path.
			string file = Path.GetTempFileName();

			database.Filename = Path.Combine(file, "x.db");
			ApplicationException e = Assert.Throws<ApplicationException>(() => database.Create());
			Assert.Contains(database.Filename, e.Message);
		}
	}
}
