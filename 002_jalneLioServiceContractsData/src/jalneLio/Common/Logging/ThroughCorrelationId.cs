using System;
using System.Threading;

namespace jalneLio.Common.Logging
{
    /// <summary>
    /// Correlation id that flows with the current call, across awaits.
    /// </summary>
    public static class ThroughCorrelationId
    {
        private static readonly AsyncLocal<Guid> Current = new AsyncLocal<Guid>();

        public static Guid CorrelationId
        {
            get => Current.Value;
            set => Current.Value = value;
        }
    }
}
