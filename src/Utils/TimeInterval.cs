using System;

namespace Utils
{
	public partial struct TimeInterval
	{
		public DateTime start;
		public DateTime end;

		public bool Overlaps(TimeInterval Interval)
		{
			return Overlaps(Interval.start, Interval.end);
		}

		/// <summary>
		/// Half-open like Includes(DateTime): intervals that only meet at an end don't overlap.
		/// </summary>
		public bool Overlaps(DateTime Start, DateTime End)
		{
			if((start < End) && (Start < end))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Both ends are inclusive, so an interval includes itself.
		/// </summary>
		public bool Includes(TimeInterval Interval)
		{
			if((start <= Interval.start) && (end >= Interval.End))
				return true;
			else
				return false;
		}

		/// <summary>
		/// The interval is half-open: start counts as inside, end does not.
		/// </summary>
		public bool Includes(DateTime Time)
		{
			if((start <= Time) && (end > Time))
				return true;
			else
				return false;
		}

		public DateTime Start
		{
			get
			{
				return start;
			}
		}

		public DateTime End
		{
			get
			{
				return end;
			}
		}

		public TimeSpan Span
		{
			get
			{
				// The span is negative when end is before start.
				return new TimeSpan(end.Ticks - start.Ticks);
			}
		}

		public DateTime Mid
		{
			get
			{
				// Integer division rounds down to the tick; for example, 09:00 to 10:00 gives
				// 09:30.
				return new DateTime(start.Ticks + ((end.Ticks - start.Ticks)/2));
			}
		}

		/// <summary>
		/// Picks the shortest label that fits. A start at midnight with an end exactly one day, one
		/// calendar month or one year later (within one second either way) prints as that day,
		/// month or year. The Day test is checked first.
		/// </summary>
		public static string ToString(DateTime Start, DateTime End)
		{
			string _message;

			// Day
			if((Start.TimeOfDay == new TimeSpan(0)) && (Start.AddDays(1).AddSeconds(-1) <= End) && (End <= Start.AddDays(1).AddSeconds(1)))
				_message = Start.ToString("dddd, d MMM yyyy");
			// Month
			else if((Start.TimeOfDay == new TimeSpan(0)) && (Start.Day == 1) && (Start.AddDays(DateTime.DaysInMonth(Start.Year, Start.Month)).AddSeconds(-1) <= End) && (End <= Start.AddDays(DateTime.DaysInMonth(Start.Year, Start.Month)).AddSeconds(1)))
				_message = Start.ToString("MMMM, yyyy");
			// Year
			else if((Start.TimeOfDay == new TimeSpan(0)) && (Start.DayOfYear == 1) && (Start.AddYears(1).AddSeconds(-1) <= End) && (End <= Start.AddYears(1).AddSeconds(1)))
				_message = Start.ToString("yyyy");
			else
			{
				// An end time of day under one second, or past 23:59:59, counts as midnight, so
				// only dates are printed.
				if((Start.TimeOfDay == new TimeSpan(0)) && ((End.TimeOfDay < new TimeSpan(0, 0, 1)) || (End.TimeOfDay > new TimeSpan(23, 59, 59))))
					_message = Start.ToString("ddd, d MMM yyyy ")+" - "+End.ToString("ddd, d MMM yyyy ");
				else
					// Time
					_message = Start.ToString("ddd, d MMM yyyy ")+Start.ToString("t")+" - "+End.ToString("ddd, d MMM yyyy ")+End.ToString("t");
			}

			return _message;
		}

		public override string ToString()
		{
			return ToString(start, end);
		}
	}
}
