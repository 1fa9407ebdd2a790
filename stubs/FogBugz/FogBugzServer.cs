// Stand-in for a FogBugz server (api.asp and ScoutSubmit.asp only), written for trying and testing TimeMonitor.
// The store is a tab-separated text file, one record a line ('#' and blank lines skipped):
//   user<TAB>email<TAB>password
//   case<TAB>number<TAB>open|closed<TAB>assignee-email<TAB>title
//   report<TAB>number<TAB>text        (one occurrence of a bug report for that case)
// Titles and report texts have backslash, newline, CR and tab escaped as \\ \n \r \t.
// It is loaded at Start; what ScoutSubmit adds is appended to it and kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace FogBugzStub
{
	public class FogBugzServer
	{
		class Case
		{
			public int Number;
			public bool Open;
			public string Assignee, Title;
			public List<string> Reports = new List<string>();
		}

		static readonly Encoding Utf8 = new UTF8Encoding(false);
		readonly string prefix;
		readonly string datafile;
		readonly object store = new object();
		readonly Dictionary<string, string> users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
		readonly SortedDictionary<int, Case> cases = new SortedDictionary<int, Case>();
		HttpListener listener;
		Thread thread;

		public FogBugzServer(string prefix, string datafile)
		{
			this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
			this.datafile = datafile;
		}

		public void Start()
		{
			Load();
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			listener.Stop();
			listener.Close();
			thread.Join(5000);
		}

		void Load()
		{
			string[] lines;
			string[] f;
			int i;

			lock(store)
			{
				users.Clear();
				tokens.Clear();
				cases.Clear();
				lines = File.Exists(datafile) ? File.ReadAllLines(datafile, Utf8) : new string[0];
				for(i = 0; i < lines.Length; i++)
				{
					if(lines[i].Trim() == "" || lines[i].StartsWith("#"))
						continue;
					f = lines[i].Split(new char[] { '\t' }, lines[i].StartsWith("case\t") ? 5 : 3);
					if(f[0] == "user" && f.Length == 3)
						users[f[1]] = f[2];
					else if(f[0] == "case" && f.Length == 5 && (f[2] == "open" || f[2] == "closed"))
						cases[int.Parse(f[1])] = new Case { Number = int.Parse(f[1]), Open = f[2] == "open", Assignee = f[3], Title = Unescape(f[4]) };
					else if(f[0] == "report" && f.Length == 3 && cases.ContainsKey(int.Parse(f[1])))
						cases[int.Parse(f[1])].Reports.Add(Unescape(f[2]));
					else
						throw new FormatException(datafile + " line " + (i + 1) + ": bad record");
				}
			}
		}

		void Serve()
		{
			HttpListenerContext ctx;

			while(listener.IsListening)
			{
				try
				{
					ctx = listener.GetContext();
				}
				catch(Exception)
				{
					return;
				}
				try
				{
					Handle(ctx);
				}
				catch(Exception e)
				{
					Console.Error.WriteLine(e);
					ctx.Response.Abort();
				}
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			string page;
			NameValueCollection fields;
			NameValueCollection form;
			XElement answer;
			byte[] bytes;

			page = ctx.Request.Url.AbsolutePath.Substring(new Uri(prefix).AbsolutePath.Length);
			fields = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
			if(ctx.Request.HasEntityBody)
			{
				using(StreamReader r = new StreamReader(ctx.Request.InputStream, Utf8))
					form = HttpUtility.ParseQueryString(r.ReadToEnd());
				foreach(string key in form.AllKeys)
					if(key != null)
						fields[key] = form[key];
			}
			if(page.Equals("api.asp", StringComparison.OrdinalIgnoreCase))
				answer = Api(fields);
			else if(page.Equals("ScoutSubmit.asp", StringComparison.OrdinalIgnoreCase) && ctx.Request.HttpMethod == "POST")
				answer = Scout(fields);
			else
			{
				ctx.Response.StatusCode = 404;
				ctx.Response.Close();
				return;
			}
			bytes = Utf8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + answer.ToString(SaveOptions.DisableFormatting));
			ctx.Response.ContentType = "text/xml; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		XElement Api(NameValueCollection f)
		{
			string cmd;
			string user;
			string q;
			string token;
			int number;
			int count;
			byte[] random;
			XElement list;

			cmd = f["cmd"];
			lock(store)
			{
				if(cmd == "logon")
				{
					if(f["email"] == null || !users.ContainsKey(f["email"]) || users[f["email"]] != f["password"])
						return Error(1, "Error 1: Incorrect password or username");
					random = new byte[16];
					using(RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
						rng.GetBytes(random);
					token = BitConverter.ToString(random).Replace("-", "").ToLowerInvariant();
					tokens[token] = f["email"];
					return new XElement("response", new XElement("token", token));
				}
				if(cmd == "logoff")
				{
					tokens.Remove(f["token"] ?? "");
					return new XElement("response", "");
				}
				if(cmd != "search")
					return Error(0, "Unknown command: " + cmd);
				if(!tokens.TryGetValue(f["token"] ?? "", out user))
					return Error(3, "Not logged on");
				q = (f["q"] ?? "").Trim();
				list = new XElement("cases", "");
				count = 0;
				foreach(Case c in cases.Values)
				{
					if(int.TryParse(q, out number) ? c.Number == number
						: q.Equals("assignedto:me", StringComparison.OrdinalIgnoreCase) && c.Open && c.Assignee.Equals(user, StringComparison.OrdinalIgnoreCase))
					{
						list.Add(new XElement("case", new XAttribute("ixBug", c.Number), new XElement("ixBug", c.Number), new XElement("sTitle", c.Title)));
						count++;
					}
				}
				list.SetAttributeValue("count", count);
				return new XElement("response", list);
			}
		}

		XElement Scout(NameValueCollection f)
		{
			string user;
			string title;
			string text;
			string line;
			Case found;
			int last;
			bool opened;

			user = f["ScoutUserName"] ?? "";
			title = f["Description"] ?? "";
			text = "Project: " + f["ScoutProject"] + "\nArea: " + f["ScoutArea"] + "\nEmail: " + f["Email"] + "\n\n" + f["Extra"];
			lock(store)
			{
				if(!users.ContainsKey(user))
					return new XElement("Error", "Unknown user: " + user);
				found = null;
				last = 0;
				foreach(Case c in cases.Values)
				{
					if(found == null && c.Open && c.Title == title)
						found = c;
					last = c.Number;
				}
				line = "";
				opened = found == null;
				if(opened)
				{
					found = new Case { Number = last + 1, Open = true, Assignee = user, Title = title };
					cases[found.Number] = found;
					line = "case\t" + found.Number + "\topen\t" + user + "\t" + Escape(title) + "\n";
				}
				found.Reports.Add(text);
				line += "report\t" + found.Number + "\t" + Escape(text) + "\n";
				using(FileStream fs = new FileStream(datafile, FileMode.OpenOrCreate, FileAccess.ReadWrite))
				{
					if(fs.Length > 0 && fs.Seek(-1, SeekOrigin.End) >= 0 && fs.ReadByte() != '\n')
						line = "\n" + line;
					fs.Seek(0, SeekOrigin.End);
					fs.Write(Utf8.GetBytes(line), 0, Utf8.GetByteCount(line));
				}
			}
			if(!string.IsNullOrEmpty(f["ScoutDefaultMessage"]))
				return new XElement("Success", f["ScoutDefaultMessage"]);
			return new XElement("Success", opened ? "Opened new case " + found.Number + "."
				: "Recorded another occurrence of case " + found.Number + ".");
		}

		static XElement Error(int code, string text)
		{
			return new XElement("response", new XElement("error", new XAttribute("code", code), text));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
		}

		static string Unescape(string s)
		{
			StringBuilder b;
			int i;
			int k;

			b = new StringBuilder();
			for(i = 0; i < s.Length; i++)
			{
				k = s[i] == '\\' && i + 1 < s.Length ? "\\ntr".IndexOf(s[i + 1]) : -1;
				b.Append(k < 0 ? s[i] : "\\\n\t\r"[k]);
				if(k >= 0)
					i++;
			}
			return b.ToString();
		}
	}
}
