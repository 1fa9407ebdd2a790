using Infralution.Licensing;

namespace TimeSprite
{
	/// <summary>
	/// Derives from LicenseInstallForm. The only addition here is its own components container.
	/// </summary>
	public class LicenseForm : LicenseInstallForm
	{
		private System.ComponentModel.Container components;

		public LicenseForm()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes its own container first, then lets the base form release its resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
            base.Size = new System.Drawing.Size(300, 300);
			this.Text = "LicenseForm";
		}

		#endregion
	}
}
