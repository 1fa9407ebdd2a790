using System;
using System.Windows.Forms;

using TimeSprite1;

namespace TimeMonitor
{
    public partial class Form1
    {
        /// <summary>
        /// Load: follows the active window, restores Tray and OnTop, shows the tray icon and starts
        /// the one-minute timer.
        /// </summary>
        private void StartTimer(object sender, System.EventArgs e)
        {
            object o;
            Microsoft.Win32.RegistryKey RKey;

            CurrentActivity = "Active Window";
            comboBox1.Text = CurrentActivity;

            RKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\TimeSprite\Monitor");
            o = RKey.GetValue("Tray");
            if(o != null)
            {
                menuTaskBar.Checked = o.ToString().Equals("1");
            }

            o = RKey.GetValue("OnTop");
            if(o != null)
            {
                menuOnTop.Checked = o.ToString().Equals("1");
                TopMost = menuOnTop.Checked;
            }

            notifyIcon1.Visible = true;
            UpdateSB();

            lastTick = DateTime.Now;
            timer = new System.Windows.Forms.Timer(this.components);
            timer.Interval = 60000;
            timer.Tick += new System.EventHandler(this.OnTimerTick);
            timer.Enabled = true;
        }

        /// <summary>
        /// Each minute, unless paused: a minute with keyboard or mouse input since the last tick is
        /// active and records the foreground window, or the chosen activity with its case. A minute
        /// with no input is idle and records nothing. A failed write leaves the records queued.
        /// </summary>
        private void OnTimerTick(object sender, System.EventArgs e)
        {
            IntPtr hWnd;
            string title;
            string failure = null;
            database db = null;
            DateTime now = DateTime.Now;

            if(paused == false)
            {
                if(Module1.GetLastInputTime() > lastTick)
                {
                    activeobs++;
                    currentobs++;

                    if(CurrentActivity.Equals("Active Window"))
                    {
                        hWnd = Module1.GetForegroundWindow();
                        title = Module1.GetWindowTitle(hWnd);
                        observations.Enqueue(new TimeRecord(title, Module1.GetProcessName(hWnd)));
                    }
                    else
                    {
                        title = CurrentActivity;
                        observations.Enqueue(new TimeRecord(CurrentActivity, null, (CurrentCase != null) ? CurrentCase.Number : 0));
                    }

                    try
                    {
                        if(!database.Created)
                        {
                            database.Create();
                        }

                        db = new database();
                        CheckGroup(title, db);
                        WriteObs(db);
                    }
                    catch(ApplicationException ae)
                    {
                        failure = ae.Message;
                    }
                    catch(System.Data.Common.DbException de)
                    {
                        failure = de.Message;
                    }
                    finally
                    {
                        if(db != null)
                        {
                            db.Dispose();
                        }
                    }

                    UpdateTitle();
                }

                UpdateSB();
                if(failure != null)
                {
                    statusBar1.Text = "Not yet saved: " + failure;
                }
            }

            lastTick = now;
        }

        private void ShowBalloonMessage(string title, string text, int timeout)
        {
            notifyIcon1.ShowBalloonTip(timeout, title, text, ToolTipIcon.Info);
        }
    }
}
