/*
 * Date helpers for ISO-8601 week numbers and for the start of the week, with Monday as the first
 * day, and the start of the month.
 */
using System;
using System.Globalization;

public static class DateTimeExtensions
{
  public static int WeekNumber(this DateTime dt)
  {
    int weekNum = 0;

    weekNum = GetIso8601WeekOfYear(dt);

    return weekNum;
  }

  public static int GetIso8601WeekOfYear(DateTime time)
  {
    System.Globalization.Calendar cal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
    
    DayOfWeek day = cal.GetDayOfWeek(time);
    
    // Monday through Wednesday are moved forward three days to that week's Thursday. The Thursday
    // decides which year an ISO week belongs to, so the FirstFourDayWeek rule then gives the ISO
    // number.
    if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
      time = time.AddDays(3);
    
    return cal.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
  }

  public static DateTime StartOfWeek(this DateTime dt)
  {
    // DayOfWeek counts Sunday as 0, so Sunday minus Monday is -1. Adding 7 gives 6, which steps
    // back to the Monday before.
    int diff = dt.DayOfWeek - FirstDayOfWeek();

    if (diff < 0)
      diff += 7;

    // .Date drops the time of day, so the result is midnight on that Monday.
    return dt.AddDays(-diff).Date;
  }

  public static DateTime StartOfMonth(this DateTime dt)
  {
    // The time of day is dropped and only the year and month are kept.
    return new DateTime(dt.Year, dt.Month, 1);
  }

  public static DayOfWeek FirstDayOfWeek(this DateTime dt)
  {
    return FirstDayOfWeek();
  }

  public static DayOfWeek FirstDayOfWeek()
  {
    return DayOfWeek.Monday;
  }
}
