// Stand-in for the Windows Phone plug-in WPPlugin: local time-zone ticks from the host's clock.
using System;

public static class WPPlugin
{
    // Ticks of 1970-01-01 00:00 UTC as local time, the base that Unix seconds are added to.
    public static long GetTimeZoneTick()
    {
        return new DateTime(1970, 1, 1).Ticks + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).Ticks;
    }
}
