using System;
using System.Diagnostics;
using System.Windows.Forms;
using TimeSprite1;
using Xunit;

namespace TimeMonitor.Tests
{
	public class RecordingTests
	{
		/// <summary>
		/// The monitor's form as Main starts it, with input since its last tick so a tick is active.
		/// </summary>
		internal static Form1 StartMonitor()
		{
			Form1 form = new Form1();

			// Showing the form and pumping messages creates its window, so that xdotool can find
			// it by title.
			form.Show();
			form.Activate();
			Application.DoEvents();
			Store.Set(form, "lastTick", DateTime.MinValue);

			return form;
		}

		static string Run(string program, string arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo(program, arguments);
			Process process;

			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			process.WaitForExit();

			// Only the first line of output is returned, such as a window id.
			return process.StandardOutput.ReadLine();
		}

		internal static void Tick(Form1 form)
		{
			Store.Call(form, "OnTimerTick", form, EventArgs.Empty);
		}

		internal static void Exit(Form1 form)
		{
			Store.Call(form, "menuExitClick", form, EventArgs.Empty);
		}

		[Fact]
		public void ATickRecordsTheFocusedWindowAndCountsTheActiveMinute()
		{
			Store.NewDatabase();
			Form1 form = StartMonitor();
			// The anchored pattern matches this exact title only.
			string window = Run("xdotool", "search --name \"^TimeSprite Monitor$\"");

			// What a window manager and toolkit do on a desktop: the focus, and the window's pid.
			Run("xprop", "-id " + window + " -f _NET_WM_PID 32c -set _NET_WM_PID " + Process.GetCurrentProcess().Id);
			Run("xdotool", "windowfocus --sync " + window);
			Tick(form);

			// One tick after input counts one active minute. The Process column takes this test's
			// own name from the pid set with xprop.
			Assert.Equal(1, Store.Get(form, "activeobs"));
			Assert.Equal(Process.GetCurrentProcess().ProcessName, Store.Sql("SELECT Process FROM Obs WHERE Title = 'TimeSprite Monitor'"));
			Exit(form);
		}

		[Fact]
		public void AChosenActivityIsRecordedWithNoProcessAndWithItsCase()
		{
			Store.NewDatabase();
			Form1 form = StartMonitor();

			Store.Call(form, "SetActivity", new FBCase(7, "Fix login page"));
			Tick(form);

			// The activity's text is FBCase's "7: Fix login page". The activity stands in for the
			// focused window, so there is only one row.
			Assert.Equal(1L, Store.Sql("SELECT COUNT(*) FROM Obs WHERE Title = '7: Fix login page' AND Process IS NULL AND FBCase = 7"));
			Assert.Equal(1L, Store.Sql("SELECT COUNT(*) FROM Obs"));
			Exit(form);
		}

		[Fact]
		public void APausedTickRecordsNothing()
		{
			Store.NewDatabase();
			Form1 form = StartMonitor();

			Store.Call(form, "pauseResume_Click", form, EventArgs.Empty);
			Tick(form);

			// While paused, a tick neither counts an active minute nor writes a row.
			Assert.Equal(0, Store.Get(form, "activeobs"));
			Assert.Equal(0L, Store.Sql("SELECT COUNT(*) FROM Obs"));
			Exit(form);
		}
	}
}
