// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.Log,
// the start-up trace listener and the Trace level of log4net loggers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using log4net;
using log4net.Core;

namespace Brarovo.Framework.Common.Log
{
    public static class Log
    {
        /// <summary>
        /// Collects what is written to <see cref="Trace"/> while logging is not configured yet and writes it to the log
        /// afterwards.
        /// </summary>
        public sealed class RedirectingTraceListner : TraceListener
        {
            private readonly List<string> lines = new List<string>();
            private string partialLine = string.Empty;

            public static void WithDeferredOutputToLog(Action action, Func<ILog> getLog)
            {
                var listener = new RedirectingTraceListner();
                Trace.Listeners.Add(listener);
                try
                {
                    action();
                }
                finally
                {
                    Trace.Listeners.Remove(listener);
                    var log = getLog();
                    lock (listener.lines)
                    {
                        if (listener.partialLine.Length > 0)
                            listener.lines.Add(listener.partialLine);
                        foreach (var line in listener.lines)
                            log.Info(line);
                    }
                }
            }

            public override void Write(string message)
            {
                lock (lines) partialLine += message;
            }

            public override void WriteLine(string message)
            {
                lock (lines)
                {
                    lines.Add(partialLine + message);
                    partialLine = string.Empty;
                }
            }
        }

    }

    public static class LogExtensions
    {
        public static void Trace(this ILog log, string message) => log.Logger.Log(typeof(LogExtensions), Level.Trace, message, null);

        /// <summary>The items for a log line, comma-separated; "null" for a missing sequence or item, and the error text for an
        /// item whose ToString fails.</summary>
        public static string ToDebugStringSafe<T>(this IEnumerable<T> items)
        {
            if (items == null)
                return "null";
            return string.Join(", ", items.Select(item =>
            {
                try
                {
                    return item?.ToString() ?? "null";
                }
                catch (Exception e)
                {
                    return "<" + e.Message + ">";
                }
            }));
        }
    }
}
