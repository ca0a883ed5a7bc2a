// Stand-in for the product's telemetry library (Brarovo.Telemetry): keeps the configuration, the running activities
// and the metric counters in memory; nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Framework.Common;

namespace Brarovo.Telemetry
{
    public class TelemetryConfig
    {
        public string ServiceName { get; set; }

        public string ServiceVersion { get; set; }

        public string CollectorEndpoint { get; set; }

        public string AuthToken { get; set; }

        public TimeSpan? EventFlushTimeInterval { get; set; }

        public Dictionary<string, object> AdditionalAttributes { get; set; }
    }

    public interface ITelemetryService
    {
        bool IsTelemetryActive { get; }

        void LogTelemetryState();

        TelemetryConfig BuildTelemetryConfig();
    }

    public static class BrarovoTelemetry
    {
        public static string ApplicationName { get; private set; }

        public static TelemetryConfig Config { get; private set; }

        public static void BeforeInit(string applicationName) => ApplicationName = applicationName;

        public static void Init(TelemetryConfig config) => Config = config;

        public static void Close()
        {
            BrarovoMetrics.Flush();
            Config = null;
        }
    }

    /// <summary>Counts the recorded metrics by name and tag; Flush logs and resets them.</summary>
    public static class BrarovoMetrics
    {
        private static readonly Dictionary<string, int> Counters = new Dictionary<string, int>();

        public static IReadOnlyDictionary<string, int> Snapshot
        {
            get { lock (Counters) return new Dictionary<string, int>(Counters); }
        }

        public static void Record(string name) => Count(name);

        public static void RecordWithTag(string name, string tagName, string tagValue) => Count($"{name}[{tagName}={tagValue}]");

        private static void Count(string key)
        {
            lock (Counters)
                Counters[key] = Counters.TryGetValue(key, out var count) ? count + 1 : 1;
        }

        public static void Flush()
        {
            Dictionary<string, int> flushed;
            lock (Counters)
            {
                flushed = new Dictionary<string, int>(Counters);
                Counters.Clear();
            }
            if (flushed.Count > 0)
                LogFactory.Instance.GetLogger(typeof(BrarovoMetrics)).Info("Metrics: " + string.Join(", ", flushed.Select(x => $"{x.Key}={x.Value}")));
        }
    }

    /// <summary>A named span of work; the last one started is the current one.</summary>
    public sealed class BrarovoActivity : IDisposable
    {
        private static readonly List<BrarovoActivity> Running = new List<BrarovoActivity>();

        private BrarovoActivity(string name, bool isRoot)
        {
            Name = name;
            Started = DateTime.UtcNow;
        }

        public string Name { get; }

        public DateTime Started { get; }

        public Enum Status { get; private set; }

        public Exception Exception { get; private set; }

        public static BrarovoActivity Current
        {
            get { lock (Running) return Running.LastOrDefault(); }
        }

        public static BrarovoActivity TryStartActivity(string name, bool isRoot = false)
        {
            var activity = new BrarovoActivity(name, isRoot);
            lock (Running) Running.Add(activity);
            return activity;
        }

        /// <summary>Nothing here reads the failure reasons: they are dropped.</summary>
        public static void SetFailureReason(string reason)
        {
        }

        public static void StopActivityByName(string name, Enum status, string description)
        {
            BrarovoActivity activity;
            lock (Running) activity = Running.LastOrDefault(a => a.Name == name);
            if (activity == null)
                return;
            activity.Status = status;
            activity.Dispose();
        }

        public Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();

        public void SetTag(string name, string value) => Tags[name] = value;

        public void RecordException(Exception exception) => Exception = exception;

        public void Dispose()
        {
            lock (Running) Running.Remove(this);
        }
    }
}
