using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utils
{
	public partial class SplitContainerSettings
	{
		private System.Windows.Forms.SplitContainer splitter;
		private string keyName;
		
		public SplitContainerSettings(string KeyName, SplitContainer Splitter)
		{
			splitter = Splitter;
			keyName = KeyName;

			splitter.Layout += new System.Windows.Forms.LayoutEventHandler(this.RestoreSettings);
		}
		
		/// <summary>
		/// The caller must attach this handler to the form's Closing. SplitterDistance is stored
		/// under the container's Name, so containers sharing a key need distinct names.
		/// </summary>
		public void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RegistryKey key = null;

			key = Registry.CurrentUser.CreateSubKey(keyName);

			key.SetValue(splitter.Name, splitter.SplitterDistance);
		}
	}
}
