// Stand-in for the data viewer TimeSprite.exe, which is not part of this project: a console
// program that prints today's minutes for each window or activity, through TimeMonitor's own
// database class.
using System;
using System.Collections;
using TimeSprite1;

namespace TimeSprite
{
	static class Program
	{
		static int Main()
		{
			ArrayList obs;

			try
			{
				database.Create();
			}
			catch(ApplicationException ae)
			{
				Console.Error.WriteLine(ae.Message);
				return 1;
			}

			using(database db = new database())
			{
				obs = db.GetObs(DateTime.Today, DateTime.Now);
			}

			Console.WriteLine("Today, " + DateTime.Today.ToString("d MMM yyyy") + ", in " + database.Filename + ":");
			foreach(title t in obs)
			{
				Console.WriteLine(t.Obs.ToString().PadLeft(6) + " min  " + t.WindowTitle);
			}

			return 0;
		}
	}
}
