using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Utils
{
	public partial class FormSettings
	{
		private System.Windows.Forms.Form form;
		private string keyName;
		private Rectangle formbounds;
		private FormWindowState savedstate;

		/// <summary>
		/// Restores the form on Load and saves it on Closing. In between it keeps the last bounds
		/// seen in the normal state.
		/// </summary>
		public FormSettings(string KeyName, Form Form)
		{
			form = Form;
			keyName = KeyName;
			
			// Set defuault in unlikely event nothing is saved!
			savedstate = FormWindowState.Normal;

			// in case window is not moved or resized
			formbounds = form.DesktopBounds;

			form.Load += new System.EventHandler(this.RestoreSettings);
			form.Resize += new System.EventHandler(this.OnFormMoveResize);
			form.Move += new System.EventHandler(this.OnFormMoveResize);
			form.Closing += new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
		}

        public FormWindowState SavedState
        {
            get
            {
                return savedstate;
            }
        }

		/// <summary>
		/// Puts the form back at the bounds saved on closing, where present, and keeps the saved
		/// state in SavedState. A saved Maximized is applied here; the form applies a Minimized.
		/// </summary>
		public void RestoreSettings(object sender, System.EventArgs e)
		{
			RegistryKey key = null;
			object state, x, y, h, w;

			key = Registry.CurrentUser.OpenSubKey(keyName);
			if(key == null)
				return;

			state = key.GetValue(form.Name+"Window");
			x = key.GetValue(form.Name+"X");
			y = key.GetValue(form.Name+"Y");
			h = key.GetValue(form.Name+"H");
			w = key.GetValue(form.Name+"W");
			key.Close();

			if(x != null && y != null && h != null && w != null)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.DesktopBounds = new Rectangle(Convert.ToInt32(x), Convert.ToInt32(y), Convert.ToInt32(w), Convert.ToInt32(h));
				formbounds = form.DesktopBounds;
			}

			if(state != null)
			{
				savedstate = (FormWindowState)Enum.Parse(typeof(FormWindowState), state.ToString());
				if(savedstate == FormWindowState.Maximized)
					form.WindowState = FormWindowState.Maximized;
			}
		}

		public void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			RegistryKey key = null;
			string state;

			// CreateSubKey opens the key under HKCU if it already exists. Value names are prefixed
			// with form.Name, so several forms can share one key.
			key = Registry.CurrentUser.CreateSubKey(keyName);

			if(form.WindowState == FormWindowState.Maximized)
				state = "Maximized";
			else if(form.WindowState == FormWindowState.Minimized)
				state = "Minimized";
			else
				state = "Normal";

			key.SetValue(form.Name+"Window", state);
			// The last normal bounds are saved, not the current ones. A form closed maximized or
			// minimized therefore reopens at its earlier normal size.
			key.SetValue(form.Name+"X",formbounds.X);
			key.SetValue(form.Name+"Y",formbounds.Y);
			key.SetValue(form.Name+"H",formbounds.Height);
			key.SetValue(form.Name+"W",formbounds.Width);
			key.Close();
		}

		public void OnFormMoveResize(object sender, System.EventArgs e)
		{
			// Only a visible window in the normal state updates the bounds. Otherwise maximized,
			// minimized or hidden geometry would overwrite them.
			if(form.WindowState == FormWindowState.Normal && form.Visible)
			{
				formbounds = form.DesktopBounds;
			}
		}
	}
}
