using System;

namespace jalneLio.Common
{
    /// <summary>
    /// The one clock the code reads.
    /// </summary>
    public static class SystemTime
    {
        public static DateTimeOffset NowOffset => DateTimeOffset.Now;

        public static DateTime Now => DateTime.Now;

        public static DateTime UtcNow => DateTime.UtcNow;
    }
}
