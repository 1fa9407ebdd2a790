using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TimeSprite1
{
	/// <summary>
	/// The monitor's running time, the licence file, and the Windows calls that tell which window
	/// has the focus and when the user last gave input.
	/// </summary>
	public static class Module1
	{
		[StructLayout(LayoutKind.Sequential)]
		struct LASTINPUTINFO
		{
			public uint cbSize;
			public uint dwTime;
		}

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll")]
		static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		[DllImport("user32.dll")]
		static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		/// <summary>
		/// Whole minutes since the monitor started.
		/// </summary>
		public static int RunningMinutes()
		{
			return (int)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalMinutes;
		}

		/// <summary>
		/// The licence file, beside the default database.
		/// </summary>
		public static string GetLicFile()
		{
			return Path.Combine(Path.GetDirectoryName(database.DefaultFilename), "TimeSprite.lic");
		}

		public static string GetWindowTitle(IntPtr hWnd)
		{
			StringBuilder text = new StringBuilder(512);

			GetWindowText(hWnd, text, text.Capacity);

			return text.ToString();
		}

		/// <summary>
		/// The name of the process that owns the window, or "" when it can't be found.
		/// </summary>
		public static string GetProcessName(IntPtr hWnd)
		{
			uint pid;

			GetWindowThreadProcessId(hWnd, out pid);
			try
			{
				return Process.GetProcessById((int)pid).ProcessName;
			}
			catch(ArgumentException)
			{
				return "";
			}
		}

		/// <summary>
		/// The time of the user's last keyboard or mouse input.
		/// </summary>
		public static DateTime GetLastInputTime()
		{
			LASTINPUTINFO info = new LASTINPUTINFO();

			info.cbSize = (uint)Marshal.SizeOf(info);
			GetLastInputInfo(ref info);

			return DateTime.Now.AddMilliseconds((int)(info.dwTime - (uint)Environment.TickCount));
		}
	}
}
