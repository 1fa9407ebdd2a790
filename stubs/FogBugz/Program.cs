// Stand-in for a FogBugz server (api.asp and ScoutSubmit.asp only), written for trying and testing TimeMonitor.
// Usage: FogBugzStub.exe [prefix] [datafile], by default http://127.0.0.1:8089/ and fogbugz.txt.
using System;
using System.Threading;

namespace FogBugzStub
{
	static class Program
	{
		static void Main(string[] args)
		{
			string prefix;
			string datafile;
			FogBugzServer server;

			prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8089/";
			datafile = args.Length > 1 ? args[1] : "fogbugz.txt";
			server = new FogBugzServer(prefix, datafile);
			server.Start();
			Console.WriteLine("FogBugz stand-in listening on " + prefix + " with store " + datafile + "; press Enter to stop.");
			if(Console.ReadLine() == null)
				Thread.Sleep(Timeout.Infinite);
			server.Stop();
		}
	}
}
