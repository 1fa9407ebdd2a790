using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TimeMonitor
{
	public partial class About
	{
		/// <summary>
		/// Load: the version and build date, the CLR version and the licence state that the caller
		/// set.
		/// </summary>
		private void ShowData(object sender, System.EventArgs e)
		{
			Assembly assembly = typeof(About).Assembly;

			Date.Text = "Version " + assembly.GetName().Version.ToString() + ", built " + File.GetLastWriteTime(assembly.Location).ToString("d MMM yyyy");
			CLRversion.Text = ".NET version " + Environment.Version.ToString();

			if(Licensed)
			{
				lblInfo.Text = "Licensed: serial number " + LicenseSerial.ToString() + "\n" + LicenseProductInfo;
			}
			else
			{
				lblInfo.Text = "This copy of TimeSprite Monitor is unlicensed.";
			}
		}

		private void OnBuyLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenAddress(ConfigurationManager.AppSettings["BuyURL"]);
		}

		private void EmailSupport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenAddress("mailto:" + ConfigurationManager.AppSettings["SupportEmail"]);
		}

		private void WebSupport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			OpenAddress(ConfigurationManager.AppSettings["SupportURL"]);
		}

		/// <summary>
		/// Hands the address to the system; where nothing takes it, says so.
		/// </summary>
		internal static void OpenAddress(string address)
		{
			try
			{
				System.Diagnostics.Process.Start(address);
			}
			catch(System.ComponentModel.Win32Exception we)
			{
				MessageBox.Show("Could not open " + address + ": " + we.Message, "TimeSprite Monitor");
			}
		}
	}
}
