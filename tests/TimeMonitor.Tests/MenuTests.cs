using System;
using System.Windows.Forms;
using Microsoft.Win32;
using TimeSprite1;
using Xunit;

namespace TimeMonitor.Tests
{
	public class MenuTests
	{
		[Fact]
		public void ChangeDatabaseLocationMovesRecordingAndIsKeptForTheNextStart()
		{
			// The monitor keeps its database path under this key. The value is restored afterwards
			// so the user's setting survives the test.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TimeSprite");
			object saved = key.GetValue("Database");
			string oldfile = Store.NewDatabase();
			string newfile = oldfile + ".new.db";
			Form1 form = RecordingTests.StartMonitor();

			try
			{
				Store.Call(form, "ChangeDatabaseLocation", newfile);
				RecordingTests.Tick(form);

				Assert.Equal(newfile, key.GetValue("Database"));
				// database.Filename now names the new file, and the tick after the move is
				// recorded there. The old file gets nothing.
				Assert.Equal(1L, Store.Sql("SELECT COUNT(*) FROM Obs"));
				database.Filename = oldfile;
				Assert.Equal(0L, Store.Sql("SELECT COUNT(*) FROM Obs"));
			}
			finally
			{
				if(saved != null)
					key.SetValue("Database", saved);
				else
					key.DeleteValue("Database");
				RecordingTests.Exit(form);
			}
		}

		[Fact]
		public void TheAboutBoxSaysThisCopyIsUnlicensed()
		{
			Form1 form = RecordingTests.StartMonitor();
			Timer timer = new Timer();
			string info = null;

			timer.Interval = 100;
			// The click handler returns only after the About box closes. This timer reads the
			// label and closes the box from inside that wait.
			timer.Tick += (sender, e) =>
			{
				foreach(Form open in Application.OpenForms)
				{
					if(open is About)
					{
						timer.Stop();
						info = ((Label)Store.Get(open, "lblInfo")).Text;
						open.Close();
						return;
					}
				}
			};
			timer.Start();
			Store.Call(form, "menuAbout_Click", form, EventArgs.Empty);

			// The licence provider never gives a licence, so the box always reports an unlicensed
			// copy.
			Assert.Equal("This copy of TimeSprite Monitor is unlicensed.", info);
			RecordingTests.Exit(form);
		}
	}
}
