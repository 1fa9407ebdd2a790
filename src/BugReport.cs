using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;
using System.Web.Mail;
using Microsoft.Win32;

public partial class BugReport : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Button btnSend;
	private System.Windows.Forms.Button btnDontSend;
	private System.Windows.Forms.Button btnViewReport;
	private System.Windows.Forms.Label lblUserInfo;
	public string strApplicationName;
	private BugzScoutReport	bug;
	string SubmitResult;

	private System.Windows.Forms.TextBox tbxUserInfo;
	private System.Windows.Forms.TextBox tbxUserEmail;
	private StatusBar statusBar1;
	private System.ComponentModel.Container components;

	/// <summary>
	/// Focus starts on Send, which is also the AcceptButton, so pressing Enter right away triggers
	/// Send.
	/// </summary>
	public BugReport(string application, BugzScoutReport bug)
	{
		InitializeComponent();

		this.bug = bug;
		strApplicationName = application;
		ActiveControl = btnSend;
	}

	public string Result 
	{
		get
		{
			return SubmitResult;
		}
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.lblUserInfo = new System.Windows.Forms.Label();
		this.tbxUserInfo = new System.Windows.Forms.TextBox();
		this.tbxUserEmail = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.btnSend = new System.Windows.Forms.Button();
		this.btnDontSend = new System.Windows.Forms.Button();
		this.btnViewReport = new System.Windows.Forms.Button();
		this.statusBar1 = new System.Windows.Forms.StatusBar();
		this.SuspendLayout();
		// 
		// lblUserInfo
		// 
		this.lblUserInfo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.lblUserInfo.Location = new System.Drawing.Point(8, 8);
		this.lblUserInfo.Name = "lblUserInfo";
		this.lblUserInfo.Size = new System.Drawing.Size(400, 148);
		this.lblUserInfo.TabIndex = 0;
		// 
		// tbxUserInfo
		// 
		this.tbxUserInfo.AcceptsReturn = true;
		this.tbxUserInfo.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.tbxUserInfo.Location = new System.Drawing.Point(8, 188);
		this.tbxUserInfo.Multiline = true;
		this.tbxUserInfo.Name = "tbxUserInfo";
		this.tbxUserInfo.Size = new System.Drawing.Size(400, 72);
		this.tbxUserInfo.TabIndex = 1;
		this.tbxUserInfo.Text = "";
		// 
		// tbxUserEmail
		// 
		this.tbxUserEmail.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right;
		this.tbxUserEmail.Location = new System.Drawing.Point(8, 300);
		this.tbxUserEmail.Name = "tbxUserEmail";
		this.tbxUserEmail.Size = new System.Drawing.Size(400, 20);
		this.tbxUserEmail.TabIndex = 2;
		this.tbxUserEmail.Text = "";
		// 
		// label2
		// 
		this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.label2.Location = new System.Drawing.Point(8, 276);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(200, 23);
		this.label2.TabIndex = 3;
		this.label2.Text = "Email address (optional):";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(8, 164);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(232, 23);
		this.label3.TabIndex = 4;
		this.label3.Text = "What were you doing when this happened?";
		// 
		// btnSend
		// 
		this.btnSend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.btnSend.Location = new System.Drawing.Point(240, 332);
		this.btnSend.Name = "btnSend";
		this.btnSend.TabIndex = 8;
		this.btnSend.Text = "Send";
		this.btnSend.Click += new System.EventHandler(this.OnBtnSendClick);
		// 
		// btnDontSend
		// 
		this.btnDontSend.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.btnDontSend.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnDontSend.Location = new System.Drawing.Point(328, 332);
		this.btnDontSend.Name = "btnDontSend";
		this.btnDontSend.TabIndex = 9;
		this.btnDontSend.Text = "Don\'t Send";
		this.btnDontSend.Click += new System.EventHandler(this.OnBtnDontSendClick);
		// 
		// btnViewReport
		// 
		this.btnViewReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.btnViewReport.Location = new System.Drawing.Point(152, 332);
		this.btnViewReport.Name = "btnViewReport";
		this.btnViewReport.TabIndex = 7;
		this.btnViewReport.Text = "View Report";
		this.btnViewReport.Click += new System.EventHandler(this.OnBtnViewReportClick);
		// 
		// statusBar1
		// 
		this.statusBar1.Location = new System.Drawing.Point(0, 361);
		this.statusBar1.Name = "statusBar1";
		this.statusBar1.Size = new System.Drawing.Size(416, 16);
		this.statusBar1.TabIndex = 8;
		// 
		// BugReport
		// 
		this.AcceptButton = this.btnSend;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.btnDontSend;
		this.ClientSize = new System.Drawing.Size(416, 377);
		this.Controls.Add(this.statusBar1);
		this.Controls.Add(this.btnViewReport);
		this.Controls.Add(this.btnDontSend);
		this.Controls.Add(this.btnSend);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.tbxUserEmail);
		this.Controls.Add(this.tbxUserInfo);
		this.Controls.Add(this.lblUserInfo);
		this.MinimumSize = new System.Drawing.Size(400, 340);
		this.Name = "BugReport";
		this.ShowInTaskbar = false;
		this.Text = "Bug Report";
		this.Load += new System.EventHandler(this.BugReport_Load);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Opens a modal ReportDetails window owned by this dialog, showing the full text from
	/// bug.Report.
	/// </summary>
	private void OnBtnViewReportClick(object sender, System.EventArgs e)
	{
		bugtest.ReportDetails Report = null;

		Report = new bugtest.ReportDetails();
		Report.strDetails = bug.Report;
		Report.ShowDialog(this);
		Report.Dispose();
	}

	private void OnBtnDontSendClick(object sender, System.EventArgs e)
	{
		Close();
	}

	private void BugReport_Load(object sender, System.EventArgs e)
	{
		string message = null;

		// Shows the exception's message when there is one; otherwise it falls back to the report's
		// Description.
		if(bug.Exception != null)
		{
			message = bug.Exception.Message;
		}
		else
		{
			message = bug.Description;
		}
		// The application name appears twice in the text, and the message is added last, after a
		// blank line.
		lblUserInfo.Text = strApplicationName+ " has encountered an unexpected problem.\n\nYou can help to improve "+strApplicationName+", and find out if a fix is available by submitting this report over the Internet. The report will be treated as confidential. No personal data is transmitted other than what you provide.\n\nClick \"View Report\" to see the report that will be submitted.\n\n"+message;
	}
}
