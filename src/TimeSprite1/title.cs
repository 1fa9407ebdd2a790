using System;

namespace TimeSprite1
{
	/// <summary>
	/// A window title split into phrases at " - ". ShortTitle is the part still to split: for
	/// "a.txt - Notepad - Work", StartPhrase is "a.txt" and StartRemainder "Notepad - Work",
	/// EndPhrase is "Work" and EndRemainder "a.txt - Notepad".
	/// </summary>
	public class title
	{
		const string Separator = " - ";

		string windowTitle;
		string shortTitle;
		int obs;

		public title(string text)
		{
			windowTitle = text;
			shortTitle = text;
		}

		public string WindowTitle
		{
			get
			{
				return windowTitle;
			}
		}

		public string ShortTitle
		{
			get
			{
				return shortTitle;
			}
			set
			{
				shortTitle = value;
			}
		}

		public string StartPhrase
		{
			get
			{
				int i = shortTitle.IndexOf(Separator, StringComparison.Ordinal);

				return (i < 0) ? shortTitle : shortTitle.Substring(0, i);
			}
		}

		public string StartRemainder
		{
			get
			{
				int i = shortTitle.IndexOf(Separator, StringComparison.Ordinal);

				return (i < 0) ? "" : shortTitle.Substring(i + Separator.Length);
			}
		}

		public string EndPhrase
		{
			get
			{
				int i = shortTitle.LastIndexOf(Separator, StringComparison.Ordinal);

				return (i < 0) ? shortTitle : shortTitle.Substring(i + Separator.Length);
			}
		}

		public string EndRemainder
		{
			get
			{
				int i = shortTitle.LastIndexOf(Separator, StringComparison.Ordinal);

				return (i < 0) ? "" : shortTitle.Substring(0, i);
			}
		}

		/// <summary>
		/// The number of observations (minutes), set by database.GetObs.
		/// </summary>
		public int Obs
		{
			get
			{
				return obs;
			}
			set
			{
				obs = value;
			}
		}
	}
}
