using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;

namespace TimeMonitor
{
    static class Program
    {
        /// <summary>
        /// Reports what goes wrong through the bug-report dialog, then runs the monitor's form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            CustomExceptionHandler handler;
            Form1 form;

            handler = new CustomExceptionHandler(ConfigurationManager.AppSettings["BugzScoutURL"], ConfigurationManager.AppSettings["BugzScoutUser"], "TimeSprite Monitor", ConfigurationManager.AppSettings["BugzScoutArea"], null);
            Application.ThreadException += new ThreadExceptionEventHandler(handler.OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(handler.OnUnhandledException);

            form = new Form1();
            handler.ApplicationForm = form;
            Application.Run(form);
        }
    }
}
