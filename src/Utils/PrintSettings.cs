using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utils
{
	public class PrintSettings
	{
		public PrintSettings()
		{
		
		}

		/// <summary>
		/// Writes the values under KeyName in HKCU. Landscape and Color are stored as the strings
		/// "True" or "False". Margins are in hundredths of an inch.
		/// </summary>
		public static void SaveSettings(string KeyName, PageSettings PageSettings)
		{
			RegistryKey key = null;

			key = Registry.CurrentUser.CreateSubKey(KeyName);

			key.SetValue("Landscape", PageSettings.Landscape);
			key.SetValue("Color", PageSettings.Color);
			
			key.SetValue("L", PageSettings.Margins.Left);
			key.SetValue("R", PageSettings.Margins.Right);
			key.SetValue("T", PageSettings.Margins.Top);
			key.SetValue("B", PageSettings.Margins.Bottom);
			key.Close();
		}
	}
}
