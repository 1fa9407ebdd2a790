using System.Windows.Forms;

namespace bugtest
{
	/// <summary>
	/// Shows the full text of a bug report, read-only and scrollable.
	/// </summary>
	public class ReportDetails : System.Windows.Forms.Form
	{
		public string strDetails;
		private System.Windows.Forms.TextBox tbxDetails;
		private System.Windows.Forms.Button btnClose;

		public ReportDetails()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.tbxDetails = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbxDetails
			// 
			this.tbxDetails.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbxDetails.Location = new System.Drawing.Point(8, 8);
			this.tbxDetails.Multiline = true;
			this.tbxDetails.Name = "tbxDetails";
			this.tbxDetails.ReadOnly = true;
			this.tbxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbxDetails.Size = new System.Drawing.Size(520, 320);
			this.tbxDetails.TabIndex = 0;
			this.tbxDetails.WordWrap = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(453, 336);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			// 
			// ReportDetails
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(536, 367);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tbxDetails);
			this.Name = "ReportDetails";
			this.ShowInTaskbar = false;
			this.Text = "Report Details";
			this.Load += new System.EventHandler(this.ReportDetails_Load);
			this.ResumeLayout(false);
		}

		private void ReportDetails_Load(object sender, System.EventArgs e)
		{
			tbxDetails.Text = strDetails;
		}
	}
}
