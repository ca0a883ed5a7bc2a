using System.Threading;

namespace jalneLio.Common.Logging
{
    /// <summary>
    /// X-Unique-Id of the request being served, flowing with the current call.
    /// </summary>
    public static class ThroughXUniqueId
    {
        private static readonly AsyncLocal<string> Current = new AsyncLocal<string>();

        public static string XUniqueId
        {
            get => Current.Value;
            set => Current.Value = value;
        }
    }
}
