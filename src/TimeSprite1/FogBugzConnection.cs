using System;
using System.Collections;
using System.Net;
using System.Text;
using System.Xml;

namespace TimeSprite1
{
	/// <summary>
	/// A client of FogBugz's XML API over HTTP, with the address, e-mail and password from the
	/// database's settings. Each call logs on, searches and logs off; an error answer is thrown.
	/// </summary>
	public static class FogBugzConnection
	{
		/// <summary>
		/// The case with that number, or null when FogBugz has no such case.
		/// </summary>
		public static FBCase CaseInfo(long caseno)
		{
			foreach(FBCase fbcase in Search(caseno.ToString()))
			{
				if(fbcase.Number == caseno)
				{
					return fbcase;
				}
			}

			return null;
		}

		/// <summary>
		/// The open cases assigned to the user of the settings.
		/// </summary>
		public static ArrayList MyCases()
		{
			return Search("assignedto:me");
		}

		static ArrayList Search(string query)
		{
			string url;
			string email;
			string password;
			string token;
			WebClient client;
			ArrayList cases = new ArrayList();

			using(database db = new database())
			{
				url = db.GetSetting("FogBugzURL");
				email = db.GetSetting("FogBugzEmail");
				password = db.GetSetting("FogBugzPassword");
			}

			client = new WebClient();
			client.Encoding = Encoding.UTF8;

			token = Call(client, url + "api.asp?cmd=logon&email=" + Uri.EscapeDataString(email ?? "") + "&password=" + Uri.EscapeDataString(password ?? "")).SelectSingleNode("/response/token").InnerText;
			try
			{
				foreach(XmlNode node in Call(client, url + "api.asp?cmd=search&q=" + Uri.EscapeDataString(query) + "&cols=ixBug,sTitle&token=" + Uri.EscapeDataString(token)).SelectNodes("/response/cases/case"))
				{
					cases.Add(new FBCase(Int64.Parse(node.SelectSingleNode("ixBug").InnerText), node.SelectSingleNode("sTitle").InnerText));
				}
			}
			finally
			{
				Call(client, url + "api.asp?cmd=logoff&token=" + Uri.EscapeDataString(token));
			}

			return cases;
		}

		static XmlDocument Call(WebClient client, string address)
		{
			XmlDocument answer = new XmlDocument();
			XmlElement error;

			answer.LoadXml(client.DownloadString(address));
			error = (XmlElement)answer.SelectSingleNode("/response/error");
			if(error != null)
			{
				throw new ApplicationException("FogBugz error " + error.GetAttribute("code") + ": " + error.InnerText);
			}

			return answer;
		}
	}
}
