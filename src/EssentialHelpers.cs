using System;

public static class EssentialHelpers
{
    /// <summary>
    /// Seconds since the Unix epoch.
    /// </summary>
    public static long CurrentTimeStamp
    {
        get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }
}
