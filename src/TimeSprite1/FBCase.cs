namespace TimeSprite1
{
	/// <summary>
	/// A FogBugz case. Its text, "number: title", is the activity's text and the tray menu's item.
	/// </summary>
	public class FBCase
	{
		long number;
		string title;

		public FBCase(long Number, string Title)
		{
			number = Number;
			title = Title;
		}

		public long Number
		{
			get
			{
				return number;
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
		}

		public override string ToString()
		{
			return number.ToString() + ": " + title;
		}
	}
}
