/*
 * Wall-clock helpers that give Unix-epoch milliseconds taken from UTC, plus local-time ticks,
 * formatted strings and deadline checks built on GetCurrentTime. The IsAfter overloads compare the
 * current time with a boundary computed from a given date. That date is cut back to midnight for
 * the day checks or to the first of the month for the month checks.
 */
using System;
using UnityEngine;

namespace ZenmeVo
{
	public class TimeUtil
	{
		private static DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Subtracts the Unix epoch from the current UTC time and drops the fractional milliseconds
		/// by casting to long.
		/// </summary>
		public static long CurrentTimeMillis()
		{
			double currentEpochTime = (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
			return (long)currentEpochTime;
		}

		public static long TickCount(GetTimeOption option = GetTimeOption.Local)
		{
			return GetCurrentTime(option).Ticks;
		}

		public static string NowToString(string format = "yyyy/MM/dd HH:mm:ss.fff")
		{
			return GetCurrentTime(GetTimeOption.Local).ToString(format);
		}

		public static string NowToString(GetTimeOption option, string format = "yyyy/MM/dd HH:mm:ss.fff")
		{
			return GetCurrentTime(option).ToString(format);
		}

		public static DateTime GetCurrentTime(GetTimeOption option = GetTimeOption.Local)
		{
			DateTime dt = DateTime.MinValue;
			dt = System.DateTime.Now;

			return dt;
		}

		public static bool IsAfter(DateTime dt, GetTimeOption option = GetTimeOption.Local)
		{
			return IsAfter(dt, GetCurrentTime(option));
		}

		/// <summary>
		/// True only when baseTime is strictly later than dt, so equal times give false.
		/// </summary>
		public static bool IsAfter(DateTime dt, DateTime baseTime)
		{
			return baseTime.CompareTo(dt) > 0;
		}

		/// <summary>
		/// Drops dt's time of day and adds `after` days, so a dt at 15:30 with after 2 becomes
		/// midnight two days later. The result turns true once the current time passes that
		/// midnight.
		/// </summary>
		public static bool IsAfterDay(DateTime dt, int after, GetTimeOption option = GetTimeOption.Local)
		{
			var tm = new DateTime(dt.Year, dt.Month, dt.Day);
			tm = tm.AddDays(after);
			return IsAfter(tm, option);
		}

		public static bool IsAfterDay(DateTime dt, GetTimeOption option = GetTimeOption.Local)
		{
			var tm = new DateTime(dt.Year, dt.Month, dt.Day);
			tm = tm.AddDays(1);
			return IsAfter(tm, option);
		}

		/// <summary>
		/// Moves to the first day of dt's month before adding months, so the check passes from the
		/// start of the month that lies `after` months on, whatever dt's day was.
		/// </summary>
		public static bool IsAfterMonth(DateTime dt, int after, GetTimeOption option = GetTimeOption.Local)
		{
			var tm = new DateTime(dt.Year, dt.Month, 1);
			tm = tm.AddMonths(after);
			return IsAfter(tm, option);
		}

		public static bool IsAfterMonth(DateTime dt, GetTimeOption option = GetTimeOption.Local)
		{
			var tm = new DateTime(dt.Year, dt.Month, 1);
			tm = tm.AddMonths(1);
			return IsAfter(tm, option);
		}

	}
}
