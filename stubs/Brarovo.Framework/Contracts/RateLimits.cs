// Stand-in for the transport API rate-limit settings (Common.Data.Transport.Infrastructure.Options, Loyalty.Common.Limits).
using System.Collections.Generic;

namespace Loyalty.Common.Limits
{
    public class RateLimitsValue
    {
        /// <summary>Seconds during which the limit is lowered by the load factor.</summary>
        public int WarmupPeriod { get; set; }

        /// <summary>Requests per warm-up period.</summary>
        public int RateLimit { get; set; }
    }
}

namespace Common.Data.Transport.Infrastructure.Options
{
    using Loyalty.Common.Limits;

    public class RateLimitSettingsValue
    {
        public RateLimitsValue WebSocket { get; set; }
    }

    public class RateLimitsSettings
    {
        public bool Enabled { get; set; }

        public RateLimitSettingsValue GlobalLimits { get; set; }

        public double LoadFactorThreshold { get; set; }

        public Dictionary<string, RateLimitSettingsValue> LimitsByOrganizationId { get; set; }
    }
}
