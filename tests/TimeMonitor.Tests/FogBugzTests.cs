using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using FogBugzStub;
using TimeSprite1;
using Xunit;

namespace TimeMonitor.Tests
{
	/// <summary>
	/// FogBugz and BugzScout against the stand-in, started here on a free local port.
	/// </summary>
	public class FogBugzTests : IDisposable
	{
		FogBugzServer server;
		string url;
		string data;

		public FogBugzTests()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);

			probe.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();

			data = Path.GetTempFileName();
			// Tab-separated: a user with a password, an open case 7 assigned to that user, and a
			// closed case 8.
			File.WriteAllText(data, "user\tme@example.com\tsecret\ncase\t7\topen\tme@example.com\tFix login page\ncase\t8\tclosed\tme@example.com\tOld bug\n");
			server = new FogBugzServer(url, data);
			server.Start();

			Store.NewDatabase();
			// FogBugzConnection takes its URL and credentials from the Settings table.
			Store.Sql("INSERT INTO Settings VALUES ('FogBugzURL', @p0), ('FogBugzEmail', 'me@example.com'), ('FogBugzPassword', 'secret')", url);
		}

		public void Dispose()
		{
			server.Stop();
		}

		[Fact]
		public void TheTrayMenuOffersMyOpenCasesFromTheNextPopupOn()
		{
			Form1 form = RecordingTests.StartMonitor();
			MenuItem fogbugz = (MenuItem)Store.Get(form, "cmFogBugz");

			Store.Call(form, "contextMenu1_Popup", form, EventArgs.Empty);
			// The first popup shows only a placeholder while the cases are fetched. The loop waits
			// up to 100 × 50 ms for them to be stored and pumps messages so the result can arrive.
			Assert.Equal("Case #...", fogbugz.MenuItems[0].Text);
			for(int i = 0; i < 100 && new database().GetActiveCases().Count == 0; i++)
			{
				System.Threading.Thread.Sleep(50);
				Application.DoEvents();
			}
			Store.Call(form, "contextMenu1_Popup", form, EventArgs.Empty);

			// The placeholder stays first, and only the open case assigned to me follows it.
			Assert.Equal(2, fogbugz.MenuItems.Count);
			Assert.Equal("7: Fix login page", fogbugz.MenuItems[1].Text);
			// Lets this popup's refresh call back before the form goes.
			for(int i = 0; i < 20; i++)
			{
				System.Threading.Thread.Sleep(50);
				Application.DoEvents();
			}
			RecordingTests.Exit(form);
		}

		[Fact]
		public void CaseInfoFindsACaseOrNone()
		{
			// Closed cases are found too.
			Assert.Equal("8: Old bug", FogBugzConnection.CaseInfo(8).ToString());
			Assert.Null(FogBugzConnection.CaseInfo(99));
		}

		[Fact]
		public void MyCasesAreTheOpenOnesAssignedToMe()
		{
			ArrayList cases = FogBugzConnection.MyCases();

			Assert.Equal(new[] { "7: Fix login page" }, Array.ConvertAll(cases.ToArray(), c => c.ToString()));
		}

		[Fact]
		public void AWrongPasswordIsThrown()
		{
			Store.Sql("UPDATE Settings SET Value = 'wrong' WHERE Name = 'FogBugzPassword'");

			Assert.Throws<ApplicationException>(() => FogBugzConnection.MyCases());
		}

		BugReport Send(string userid)
		{
			BugzScoutReport report = null;
			BugReport dialog;

			try
			{
				// The exception is thrown so it carries a stack trace, which the report must
				// include.
				throw new ApplicationException("Test exception for bug reporting");
			}
			catch(ApplicationException e)
			{
				report = new BugzScoutReport(url + "ScoutSubmit.asp", userid, e, "TimeSprite Monitor", "Misc");
			}
			dialog = new BugReport("TimeSprite Monitor", report);

			// The dialog is shown before its fields are filled and Send is pressed.
			dialog.Show();
			((TextBox)Store.Get(dialog, "tbxUserEmail")).Text = "user@example.org";
			((TextBox)Store.Get(dialog, "tbxUserInfo")).Text = "I pressed Ctrl+Alt+1.";
			Store.Call(dialog, "OnBtnSendClick", dialog, EventArgs.Empty);

			return dialog;
		}

		[Fact]
		public void SendSubmitsTheReportAndClosesTheDialog()
		{
			BugReport dialog = Send("me@example.com");

			Assert.False(dialog.Visible);
			// Case 9 is the next number after cases 7 and 8 in the data file.
			Assert.Equal("9: System.ApplicationException: Test exception for bug reporting", FogBugzConnection.CaseInfo(9).ToString());
			Assert.Contains("I pressed Ctrl+Alt+1.", File.ReadAllText(data));
			Assert.Contains("at TimeMonitor.Tests.FogBugzTests.Send", File.ReadAllText(data));
		}

		[Fact]
		public void AnErrorAnswerShowsInTheStatusBarAndTheDialogStaysOpen()
		{
			BugReport dialog = Send("nobody@example.com");

			// When the server answers with an error, the dialog stays open and its Result holds
			// the message.
			Assert.True(dialog.Visible);
			Assert.Contains("Unknown user", ((StatusBar)Store.Get(dialog, "statusBar1")).Text);
			Assert.Contains("Unknown user", dialog.Result);
			dialog.Close();
		}
	}
}
