using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

using TimeSprite1;

namespace TimeMonitor
{
    public partial class Form1
    {
        private void OpenHelpClick(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, Path.Combine(Application.StartupPath, "TimeSpriteHelp.html"));
        }

        private void menuFAQ_Click(object sender, System.EventArgs e)
        {
            About.OpenAddress(ConfigurationManager.AppSettings["FAQURL"]);
        }

        private void ChangeDatabase_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // The file may be new or existing, so picking an existing one asks nothing.
            dialog.Title = "Change Database Location";
            dialog.Filter = "TimeSprite database (*.db)|*.db|All files (*.*)|*.*";
            dialog.OverwritePrompt = false;
            dialog.FileName = database.Filename;

            if(dialog.ShowDialog(this) == DialogResult.OK)
            {
                ChangeDatabaseLocation(dialog.FileName);
            }
        }

        /// <summary>
        /// Records into filename from now on and keeps it for the next start. A file that can't be
        /// opened shows its error and the old location stays.
        /// </summary>
        private void ChangeDatabaseLocation(string filename)
        {
            string oldfilename = database.Filename;

            database.Filename = filename;
            try
            {
                database.Create();
            }
            catch(ApplicationException ae)
            {
                MessageBox.Show(ae.Message, "Failed to open database");
                database.Filename = oldfilename;
                return;
            }

            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\TimeSprite").SetValue("Database", filename);
            LoadActivities();
        }

        private void OpenTimeSprite(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "TimeSprite.exe"));
        }
    }
}
