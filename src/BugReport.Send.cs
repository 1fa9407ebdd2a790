using System;
using System.Windows.Forms;

public partial class BugReport
{
	/// <summary>
	/// Submits the report and closes when BugzScout took it; otherwise the reason shows in the
	/// status bar and the dialog stays open, to Send again or Don't Send.
	/// </summary>
	private void OnBtnSendClick(object sender, System.EventArgs e)
	{
		statusBar1.Text = "Sending...";
		Update();

		try
		{
			SubmitResult = bug.Submit(tbxUserEmail.Text, tbxUserInfo.Text);
		}
		catch(Exception ex)
		{
			// An <Error> answer, no answer or one that isn't BugzScout's.
			SubmitResult = ex.Message;
			statusBar1.Text = "Not sent: " + ex.Message;
			return;
		}

		DialogResult = DialogResult.OK;
		Close();
	}
}
