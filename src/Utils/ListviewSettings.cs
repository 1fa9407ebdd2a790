using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utils
{
	public partial class ListviewSettings
	{
		private System.Windows.Forms.ListView listview;
		private string keyName;
		
		public ListviewSettings(string KeyName, ListView Listview)
		{
			listview = Listview;
			keyName = KeyName;

			listview.Layout += new System.Windows.Forms.LayoutEventHandler(this.RestoreSettings);
		}
		
		/// <summary>
		/// Puts back each column's saved width, once: later layouts keep what the user sets.
		/// </summary>
		public void RestoreSettings(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			RegistryKey key = null;
			object width;

			listview.Layout -= new System.Windows.Forms.LayoutEventHandler(this.RestoreSettings);

			key = Registry.CurrentUser.OpenSubKey(keyName);
			if(key == null)
				return;

			for(int i = 0; i < listview.Columns.Count; i++)
			{
				width = key.GetValue(listview.Name+"C"+i.ToString());
				if(width != null)
					listview.Columns[i].Width = System.Convert.ToInt32(width);
			}
			key.Close();
		}

		/// <summary>
		/// The constructor subscribes only to Layout, so the caller has to attach this handler to
		/// the form's Closing.
		/// </summary>
		public void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RegistryKey key = null;

			key = Registry.CurrentUser.CreateSubKey(keyName);

			for(int i = 0; i < listview.Columns.Count; i++)
			{
				// Stores one width per column position. A list named list1 writes list1C0,
				// list1C1, and so on.
				key.SetValue(listview.Name+"C"+i.ToString(), listview.Columns[i].Width);
			}
			key.Close();
		}
	}
}
