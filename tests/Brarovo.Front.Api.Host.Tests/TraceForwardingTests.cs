/*
 * Checks that a plugin runner built over the host log forwards System.Diagnostics.Trace output
 * into the log file, with each entry tagged by the level of the Trace call, and that a startup
 * line names the plugin taken from the setup arguments. The fixture is non-parallel because
 * Trace.Listeners is shared by the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Brarovo.Front.Api.Host.Logging;
using NUnit.Framework;

namespace Brarovo.Front.Api.Host.Tests
{
    [TestFixture]
    [NonParallelizable]
    public sealed class TraceForwardingTests
    {
        [Test]
        public void PluginTraceGoesToTheHostLogWithItsLevel()
        {
            var logPath = Path.Combine(Path.GetTempPath(), "host-trace-" + Guid.NewGuid().ToString("N") + ".log");
            var setup = HostSetup.TryParse(new[] { "-a", "/plugins/Traced/Traced.dll", "-c", "Traced.Plugin" });
            using (var log = new Log(logPath, false, setup))
            {
                // Building the runner adds the forwarding listener and writes the startup line, so
                // the Trace calls below must come after it.
                var runner = new PluginRunner(new SerializableLog(log), false);
                try
                {
                    Trace.TraceInformation("information {0}", 1);
                    Trace.TraceWarning("warning");
                    Trace.TraceError("error");
                    Trace.Write("raw write");
                }
                finally
                {
                    runner.Dispose();
                    // Trace.Listeners is process-wide, so any proxy listener still registered
                    // after Dispose is removed in finally; otherwise later tests would keep
                    // forwarding into this disposed log even when a Trace call fails.
                    foreach (var listener in Trace.Listeners.Cast<TraceListener>().Where(l => l.GetType().Name == "TraceLogProxyListner").ToList())
                        Trace.Listeners.Remove(listener);
                }
            }

            // The file is read only after the using block has disposed the log, so every entry has
            // been written.
            var lines = File.ReadAllText(logPath);
            File.Delete(logPath);
            Assert.That(lines, Does.Contain("[INFO] Plugin host started for \"Traced\""));
            Assert.That(lines, Does.Contain("[INFO] information 1"));
            Assert.That(lines, Does.Contain("[WARN] warning"));
            Assert.That(lines, Does.Contain("[ERROR] error"));
            // Trace.Write carries no level of its own and is logged as INFO.
            Assert.That(lines, Does.Contain("[INFO] raw write"));
        }
    }
}
