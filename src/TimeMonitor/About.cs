using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using TimeSprite1;

namespace TimeMonitor
{
	public partial class About : System.Windows.Forms.Form
	{
		public bool Licensed;
		public UInt16 LicenseSerial;
		public string LicenseProductInfo;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Label Date;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label CLRversion;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel EmailSupport;
		private System.Windows.Forms.LinkLabel WebSupport;
		private System.Windows.Forms.Label lblInfo;
		private System.ComponentModel.Container components;

		public About()
		{
			InitializeComponent();

			// About starts out unlicensed until a caller sets Licensed to true.
			Licensed = false;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = null;

			resources = new System.Resources.ResourceManager(typeof(About));
			this.Date = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.CLRversion = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.EmailSupport = new System.Windows.Forms.LinkLabel();
			this.WebSupport = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// Date
			// 
			this.Date.Location = new System.Drawing.Point(8, 8);
			this.Date.Name = "Date";
			this.Date.Size = new System.Drawing.Size(328, 23);
			this.Date.TabIndex = 1;
			this.Date.Text = "Date";
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OK.Location = new System.Drawing.Point(256, 304);
			this.OK.Name = "OK";
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OKClick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Copyright LorneLor 2006-2011";
			// 
			// CLRversion
			// 
			this.CLRversion.Location = new System.Drawing.Point(8, 56);
			this.CLRversion.Name = "CLRversion";
			this.CLRversion.Size = new System.Drawing.Size(328, 23);
			this.CLRversion.TabIndex = 8;
			this.CLRversion.Text = ".NET version";
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(8, 104);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(328, 72);
			this.lblInfo.TabIndex = 9;
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(8, 200);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(216, 23);
			this.linkLabel1.TabIndex = 10;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Purchase a licence for TimeSprite";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnBuyLinkClicked);
			// 
			// EmailSupport
			// 
			this.EmailSupport.Location = new System.Drawing.Point(8, 232);
			this.EmailSupport.Name = "EmailSupport";
			this.EmailSupport.Size = new System.Drawing.Size(216, 23);
			this.EmailSupport.TabIndex = 11;
			this.EmailSupport.TabStop = true;
			this.EmailSupport.Text = "Email TimeSprite Support";
			this.EmailSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailSupport_LinkClicked);
			// 
			// WebSupport
			// 
			this.WebSupport.Location = new System.Drawing.Point(8, 264);
			this.WebSupport.Name = "WebSupport";
			this.WebSupport.Size = new System.Drawing.Size(216, 23);
			this.WebSupport.TabIndex = 12;
			this.WebSupport.TabStop = true;
			this.WebSupport.Text = "TimeSprite Support web page";
			this.WebSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebSupport_LinkClicked);
			// 
			// About
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.OK;
			this.ClientSize = new System.Drawing.Size(344, 338);
			this.ControlBox = false;
			this.Controls.Add(this.WebSupport);
			this.Controls.Add(this.EmailSupport);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.CLRversion);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Date);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About TimeSprite Monitor";
			this.Load += new System.EventHandler(this.ShowData);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// OK is both the accept and cancel button and the form has no control box. OK, Enter or
		/// Esc therefore close it.
		/// </summary>
		private void OKClick(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
