using System;

/// <summary>
/// Local and server clock in milliseconds since 1970 (UTC). The server clock is the local clock
/// moved by the gap taken from the login reply; until then isServerTimeValid is false.
/// </summary>
public class TimeUtil
{
    private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static long timeGapMills = 0;

    public static bool isServerTimeValid = false;

    /// <summary>
    /// Local times at which the login request left and its reply came back.
    /// </summary>
    public static long startTime;
    public static long endTime;

    public static long CurrentTimeMills()
    {
        return (long)(DateTime.UtcNow - EPOCH).TotalMilliseconds;
    }

    public static long CurrentTimeSeconds()
    {
        return CurrentTimeMills() / 1000;
    }

    public static void UpdateTimeGapMills(long serverTimeMills)
    {
        timeGapMills = serverTimeMills - CurrentTimeMills();
        isServerTimeValid = true;
    }

    public static long CurrentTimeMills_Server()
    {
        return CurrentTimeMills() + timeGapMills;
    }

    public static long Get48Hour_Mills()
    {
        return 48L * 3600 * 1000;
    }

    /// <summary>
    /// Seconds as h:mm:ss, e.g. 3725 gives 1:02:05.
    /// </summary>
    public static string GetTimeString_hms(long seconds)
    {
        long h = seconds / 3600;
        long m = seconds % 3600 / 60;
        long s = seconds % 60;
        return h + ":" + m.ToString("00") + ":" + s.ToString("00");
    }

    /// <summary>
    /// Seconds as m:ss, e.g. 125 gives 2:05.
    /// </summary>
    public static string GetTimeString_ms(float seconds)
    {
        int total = (int)seconds;
        int m = total / 60;
        int s = total % 60;
        return m + ":" + s.ToString("00");
    }
}
