using System;
using System.Windows.Forms;

/// <summary>
/// Shows a BugReport dialog for exceptions that reach the UI thread or go unhandled. After the
/// dialog it exits the application unless built with CloseApp false.
/// </summary>
internal class CustomExceptionHandler
{
	private Form applicationForm;
	private string url;
	private string userid;
	private string appName;
	private string area;
	private bool closeapp;
	
	public CustomExceptionHandler(string Url, string Userid, string AppName, string Area, Form ApplicationForm, bool CloseApp)
	{
		url = Url; userid = Userid; appName = AppName; area = Area; applicationForm = ApplicationForm; closeapp = CloseApp;
	}

	/// <summary>
	/// This overload always closes the application after the report.
	/// </summary>
	public CustomExceptionHandler(string Url, string Userid, string AppName, string Area, Form ApplicationForm)
	{
		url = Url; userid = Userid; appName = AppName; area = Area; applicationForm = ApplicationForm; closeapp = true;
	}

	public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
	{
		BugReport bug_report = null;
		BugzScoutReport err= null;

		err = new BugzScoutReport(url, userid, t.Exception, appName, area);
		bug_report = new BugReport(appName, err);

		// ShowDialog blocks, so Application.Exit runs only after the user sends or dismisses the
		// report.
		bug_report.ShowDialog(applicationForm);

		if(closeapp)
		{
			Application.Exit();
		}
	}

	public void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
	{
		BugReport dlg = null;
		BugzScoutReport err = null;

		// When e is null, the report describes the sender instead of the exception.
		if(e != null)
		{
			err = new BugzScoutReport(url, userid, "Unhandled Exception "+
                                                "Exception = "+e.ExceptionObject.GetType().ToString()+" "+
                                                "Message = "+e.ExceptionObject.ToString()+" "+
                                                "FullText = "+e.ToString(), appName, area);
			dlg = new BugReport(appName, err);

			// Shows the exception thrown in the e.ExceptionObject.
			dlg.ShowDialog(applicationForm);
		}
		else
		{
			err = new BugzScoutReport(url, userid, "Unhandled Exception "+
																						"Exception = "+sender.GetType().ToString()+" "+
																						"FullText = "+sender.ToString(), appName, area);
			dlg = new BugReport(appName, err);
			
			dlg.ShowDialog(applicationForm);
		}

		if(closeapp)
		{
			Application.Exit();
		}
	}

	/// <summary>
	/// Sets the owner for later report dialogs. It can be replaced after construction.
	/// </summary>
	public Form ApplicationForm
	{
		set
		{
			applicationForm = value;
		}
	}
}
