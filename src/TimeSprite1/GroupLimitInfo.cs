namespace TimeSprite1
{
	/// <summary>
	/// A group's minutes today and its reminder limit in minutes (0: no reminders). A reminder is
	/// due each time Time reaches LastReminder plus the limit.
	/// </summary>
	public class GroupLimitInfo
	{
		string groupName;
		int limit;
		int time;
		int lastReminder;

		public GroupLimitInfo(string GroupName, int Limit)
		{
			groupName = GroupName;
			limit = Limit;
		}

		public string GroupName
		{
			get
			{
				return groupName;
			}
		}

		public int Time
		{
			get
			{
				return time;
			}
			set
			{
				time = value;
			}
		}

		public int LastReminder
		{
			get
			{
				return lastReminder;
			}
			set
			{
				lastReminder = value;
			}
		}

		public bool ReminderDue
		{
			get
			{
				return limit > 0 && time >= lastReminder + limit;
			}
		}
	}
}
