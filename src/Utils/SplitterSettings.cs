using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utils
{
	public partial class SplitterSettings
	{
		private System.Windows.Forms.Splitter splitter;
		private string keyName;
		
		public SplitterSettings(string KeyName, Splitter Splitter)
		{
			splitter = Splitter;
			keyName = KeyName;

			splitter.Layout += new System.Windows.Forms.LayoutEventHandler(this.RestoreSettings);
		}
		
		/// <summary>
		/// Puts back the saved SplitPosition, once: later layouts keep what the user sets.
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
				splitter.SplitPosition = System.Convert.ToInt32(value);
			key.Close();
		}

		/// <summary>
		/// The caller must attach this handler to the form's Closing. SplitPosition is stored under
		/// the splitter's Name, so splitters sharing a key need distinct names.
		/// </summary>
		public void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RegistryKey key = null;

			key = Registry.CurrentUser.CreateSubKey(keyName);

			key.SetValue(splitter.Name, splitter.SplitPosition);
			key.Close();
		}
	}
}
