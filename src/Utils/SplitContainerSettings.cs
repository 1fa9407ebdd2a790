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
		/// Puts back the saved SplitterDistance, once: later layouts keep what the user sets.
		/// </summary>
		public void RestoreSettings(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			RegistryKey key = null;
			object value;

			splitter.Layout -= new System.Windows.Forms.LayoutEventHandler(this.RestoreSettings);

			key = Registry.CurrentUser.OpenSubKey(keyName);
			if(key == null)
				return;

			value = key.GetValue(splitter.Name);
			if(value != null)
				splitter.SplitterDistance = System.Convert.ToInt32(value);
			key.Close();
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
			key.Close();
		}
	}
}
