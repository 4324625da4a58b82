/*
 * Reports whether the local UTC offset is exactly +8 hours, and gives the current time as
 * fractional seconds since the Unix epoch.
 */
using System;

public class DateTimeUtil
{
	public static bool IsChinaTimeZone
	{
		get
		{
			long ticks = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Ticks;
			return ticks == TimeSpan.FromHours(8).Ticks;
		}
	}

	public static double UnixTimeSpan
	{
		get
		{
			return (DateTime.Now.ToUniversalTime().Ticks - DateTime.UnixEpoch.Ticks) / (double)TimeSpan.TicksPerSecond;
		}
	}
}
