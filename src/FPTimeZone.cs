/*
 * Turns milliseconds since the Unix epoch into a DateTime shifted by the device's current UTC
 * offset, then formats it as a date-time or a time. For example, 0 at UTC+9 becomes "1970-01-01
 * 09:00".
 */
using System;

public static class FPTimeZone
{
	public static DateTime GetLocalZoneDateTime( long milli )
	{
	    DateTime dt = new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc);
	    dt = dt.AddMilliseconds(milli);

	    TimeZone curTZ = TimeZone.CurrentTimeZone;
	    TimeSpan span = curTZ.GetUtcOffset(DateTime.Now);
	    dt = dt.AddHours(span.Hours);
		dt = dt.AddMinutes(span.Minutes);

	    return dt;
	}

	public static string GetDate( long ldate )
	{
	    DateTime dt = GetLocalZoneDateTime( ldate );
	    return dt.ToString("yyyy-MM-dd HH:mm");
	}

	public static string GetTime( long ltime )
	{
	    DateTime dt = GetLocalZoneDateTime( ltime );
	    return dt.ToString("HH:mm");
	}
}
