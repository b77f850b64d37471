using System;

public partial class Util
{
    /// <summary>
    /// Milliseconds since 1970-01-01 (the server's time format).
    /// </summary>
    public static double gettimeof64bit(DateTime time)
    {
        return (time - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    /// <summary>
    /// The inverse: a value below 1 means unset and gives default(DateTime).
    /// </summary>
    public static DateTime gettimeof64bit(double time)
    {
        if (1d > time)
        {
            return default(DateTime);
        }
        return new DateTime(1970, 1, 1).AddMilliseconds(time);
    }
}
