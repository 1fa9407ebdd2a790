using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Xml;

/// <summary>
/// A bug report for BugzScout: an exception, or a description, with the application, the
/// versions and the time. Submit posts it; BugzScout answers &lt;Success&gt; or &lt;Error&gt;.
/// </summary>
public class BugzScoutReport
{
	private string url;
	private string userid;
	private string appName;
	private string area;
	private string description;
	private Exception exception;
	private DateTime time;

	public BugzScoutReport(string url, string userid, Exception exception, string appName, string area)
		: this(url, userid, exception.GetType().FullName + ": " + exception.Message, appName, area)
	{
		this.exception = exception;
	}

	public BugzScoutReport(string url, string userid, string description, string appName, string area)
	{
		this.url = url;
		this.userid = userid;
		this.description = description;
		this.appName = appName;
		this.area = area;
		time = DateTime.Now;
	}

	public Exception Exception
	{
		get
		{
			return exception;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
	}

	/// <summary>
	/// The full text that is submitted.
	/// </summary>
	public string Report
	{
		get
		{
			return "Application: " + appName + " " + typeof(BugzScoutReport).Assembly.GetName().Version.ToString() + "\r\n" +
				"OS: " + Environment.OSVersion.ToString() + "\r\n" +
				"CLR: " + Environment.Version.ToString() + "\r\n" +
				"Time: " + time.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n\r\n" +
				((exception != null) ? exception.ToString() : description);
		}
	}

	/// <summary>
	/// Posts the report with what the user typed, and returns BugzScout's message. An &lt;Error&gt;
	/// answer, or one that is neither, is thrown as ApplicationException.
	/// </summary>
	public string Submit(string email, string userInfo)
	{
		WebClient client = new WebClient();
		NameValueCollection fields = new NameValueCollection();
		XmlDocument answer = new XmlDocument();

		fields.Add("ScoutUserName", userid);
		fields.Add("ScoutProject", appName);
		fields.Add("ScoutArea", area);
		fields.Add("Description", description);
		fields.Add("Extra", Report + "\r\n\r\nWhat the user was doing:\r\n" + userInfo);
		fields.Add("Email", email);
		fields.Add("ScoutDefaultMessage", "Thank you for your report.");
		fields.Add("FriendlyResponse", "0");

		answer.LoadXml(Encoding.UTF8.GetString(client.UploadValues(url, "POST", fields)));
		if(answer.DocumentElement.Name != "Success")
		{
			throw new ApplicationException(answer.DocumentElement.InnerText);
		}

		return answer.DocumentElement.InnerText;
	}
}
