using System;

namespace Simplicity_Dashboard
{
    /// <summary>
    /// Converts between DateTime and the timer's Unix timestamps, whole seconds since 1970-01-01
    /// UTC.
    /// </summary>
    static class TimeUtils
    {
        private static readonly DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Returns the timestamp as local time.
        /// </summary>
        public static DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return unixEpoch.AddSeconds(timestamp).ToLocalTime();
        }

        /// <summary>
        /// Returns the seconds since the epoch, with any fraction of a second kept.
        /// </summary>
        public static double ConvertToUnixTimestamp(DateTime date)
        {
            return (date.ToUniversalTime() - unixEpoch).TotalSeconds;
        }
    }
}
