using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using NUnit.Framework;

namespace Brarovo.Front.Api.Host.Tests
{
    /// <summary>
    /// The stand-in Front and the plugin host run as processes under Mono with the sample plugin. The IPC port names
    /// are fixed, so these tests run one at a time and no other Front may run meanwhile.
    /// </summary>
    [TestFixture]
    [NonParallelizable]
    [Category("StartsOwnFront")]
    public sealed class EndToEndTests
    {
        /// <summary>
        /// Bound for every WaitFor poll and for every wait on a host process to exit.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// The output handler appends to this on another thread, so it is only touched under a lock
        /// on itself; FrontOutput reads it the same way.
        /// </summary>
        private readonly StringBuilder frontOutput = new StringBuilder();
        /// <summary>
        /// Folder holding the fixture-wide copy of the programs, set once in CopyPrograms and
        /// removed in DeletePrograms.
        /// </summary>
        private string programs;
        /// <summary>
        /// Per-test folder with the plugin, its configs and the host logs; StartFront replaces it
        /// before each test.
        /// </summary>
        private string work;
        private Process front;

        /// <summary>
        /// The plugin sits in a folder named Sample because the host takes the assembly's folder
        /// name as the plugin name when none is given, which is why the Front reports "Sample".
        /// </summary>
        private string PluginPath => Path.Combine(work, "Plugins", "Sample", "SamplePlugin.dll");
        /// <summary>
        /// The Front gets this file's folder through --configs; the plugin's Greeting is read from
        /// here and its saved values are written here.
        /// </summary>
        private string RedirectedConfig => Path.Combine(work, "Configs", "SamplePlugin.dll.config");

        /// <summary>
        /// The programs run from a copy in a folder without dots: Mono drops the host's own folder from the plugin
        /// domain's probing path when the folder's path has a dot.
        /// </summary>
        [OneTimeSetUp]
        public void CopyPrograms()
        {
            // The "N" format gives 32 hex digits without dashes or dots, so the added folder name
            // brings no dot into the path.
            programs = Path.Combine(Path.GetTempPath(), "host-e2e-programs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(programs);
            // Only top-level files are copied; the SamplePlugin subfolder is taken from the test
            // directory itself in StartFront.
            foreach (var file in Directory.GetFiles(TestContext.CurrentContext.TestDirectory))
                File.Copy(file, Path.Combine(programs, Path.GetFileName(file)));
        }

        [OneTimeTearDown]
        public void DeletePrograms() => Directory.Delete(programs, true);

        [SetUp]
        public void StartFront()
        {
            // A new folder per test keeps one test's logs and saved settings out of the next.
            work = Path.Combine(Path.GetTempPath(), "host-e2e-" + Guid.NewGuid().ToString("N"));
            // CreateDirectory also makes the missing parents, so this creates the work folder
            // itself.
            Directory.CreateDirectory(Path.GetDirectoryName(PluginPath));
            Directory.CreateDirectory(Path.GetDirectoryName(RedirectedConfig));
            foreach (var file in Directory.GetFiles(Path.Combine(TestContext.CurrentContext.TestDirectory, "SamplePlugin")))
                File.Copy(file, Path.Combine(Path.GetDirectoryName(PluginPath), Path.GetFileName(file)));
            // The Greeting written here is expected in the plugin's start line, and after a run
            // the saved count lands in this same file.
            SettingsFile.Write(RedirectedConfig, "SamplePlugin.Settings", new[] { ("Greeting", "from Front configs") });

            // The builder is shared by all tests, so output of an earlier Front is cleared before
            // the new one starts writing.
            frontOutput.Clear();
            // The culture is checked in the plugin's log line as culture=de-DE.
            front = StartMono("Brarovo.Front.StandIn.exe", frontOutput, "--culture", "de-DE", "--configs", Path.GetDirectoryName(RedirectedConfig));
            // Hosts are started only after this line, since it shows the Front's service is
            // listening at that address.
            WaitFor(() => FrontOutput.Contains("Ready: ipc://Brarovo.Front.Api.Service/v10.0.0.0/PluginHostingService"), "the Front to start");
        }

        [TearDown]
        public void StopFront()
        {
            // The Front may already have ended after "stop" or a kill in the test; waiting for
            // exit before deleting frees the work folder.
            if (!front.HasExited)
                front.Kill();
            front.WaitForExit();
            Directory.Delete(work, true);
        }

        [TestCase(false, TestName = "PluginRunsUntilTheFrontStopsIt(Remoting)")]
        [TestCase(true, TestName = "PluginRunsUntilTheFrontStopsIt(CrossPlatformIpc)")]
        public void PluginRunsUntilTheFrontStopsIt(bool crossPlatformIpc)
        {
            // 4242 is the module id the sample plugin expects; -i switches the host to
            // cross-platform IPC instead of remoting.
            var host = StartHost("host.log", crossPlatformIpc ? new[] { "-m", "4242", "-i" } : new[] { "-m", "4242" });
            WaitFor(() => HostLog("host.log").Contains("Instance of \"SamplePlugin.Plugin\" created"), "the plugin to start");

            // host.Id ties the connection the Front reports to this very host process.
            Assert.That(FrontOutput, Does.Contain("Connected: Sample 1.2.3.4 (process " + host.Id + ", module 4242)"));
            // starts=1 because the work folder, and so the saved count, is new for each test.
            Assert.That(HostLog("host.log"), Does.Contain("Initialized as V10Preview1 plugin.")
                .And.Contain("[INFO] SamplePlugin started: greeting=from Front configs, culture=de-DE, starts=1"));

            front.StandardInput.WriteLine("stop");

            // The host log is passed as the failure message so a timeout shows what the host did.
            Assert.That(host.WaitForExit((int)Timeout.TotalMilliseconds), Is.True, HostLog("host.log"));
            Assert.That(host.ExitCode, Is.EqualTo(0));
            // "Service process exited." appears when the Front dies without a stop, as
            // PluginIsDisposedWhenTheFrontEnds shows; its absence here marks an orderly stop.
            Assert.That(HostLog("host.log"), Does.Contain("[WARN] SamplePlugin disposed").And.Contain("Shutdown completed")
                .And.Not.Contain("Service process exited."));
            // The saved value 1 goes to the redirected file next to the greeting, not to the
            // plugin's own config.
            Assert.That(File.ReadAllText(RedirectedConfig), Does.Contain("from Front configs").And.Contain("<value>1</value>"));
        }

        [Test]
        public void PluginOfAnotherModuleIsNotLoaded()
        {
            // Module 1 does not match the plugin's 4242, so the host refuses the plugin and exits
            // by itself.
            var host = StartHost("host.log", "-m", "1");

            Assert.That(host.WaitForExit((int)Timeout.TotalMilliseconds), Is.True);
            Assert.That(HostLog("host.log"), Does.Contain("[WARN] Cannot load \"Sample\", because of module id mismatch (expected 1, but actual 4242)")
                .And.Not.Contain("created"));
            Assert.That(FrontOutput, Does.Not.Contain("Connected"));
        }

        [Test]
        public void FrontRefusesASecondConnectionOfThePlugin()
        {
            var first = StartHost("first.log", "-m", "4242");
            WaitFor(() => HostLog("first.log").Contains("created"), "the first plugin to start");

            var second = StartHost("second.log", "-m", "4242");

            Assert.That(second.WaitForExit((int)Timeout.TotalMilliseconds), Is.True);
            Assert.That(second.ExitCode, Is.EqualTo(0));
            Assert.That(HostLog("second.log"), Does.Contain("[WARN] Plugin \"Sample\" is already connected.").And.Not.Contain("created"));
            // The refused second host must leave the first one running; "stop" then ends the first
            // so it does not outlive the test.
            Assert.That(first.HasExited, Is.False);
            front.StandardInput.WriteLine("stop");
            Assert.That(first.WaitForExit((int)Timeout.TotalMilliseconds), Is.True);
        }

        [Test]
        public void PluginIsDisposedWhenTheFrontEnds()
        {
            var host = StartHost("host.log", "-m", "4242");
            WaitFor(() => HostLog("host.log").Contains("created"), "the plugin to start");

            // Killing the Front skips the stop request; the host must notice the service's end,
            // dispose the plugin and still exit with 0.
            front.Kill();

            Assert.That(host.WaitForExit((int)Timeout.TotalMilliseconds), Is.True);
            Assert.That(host.ExitCode, Is.EqualTo(0));
            Assert.That(HostLog("host.log"), Does.Contain("Service process exited.").And.Contain("[WARN] SamplePlugin disposed")
                .And.Contain("Shutdown completed"));
        }

        private string FrontOutput
        {
            get { lock (frontOutput) return frontOutput.ToString(); }
        }

        /// <summary>
        /// Each host writes its own log in the work folder so tests with two hosts can read each
        /// one; its console output is collected into a builder no one reads.
        /// </summary>
        private Process StartHost(string logName, params string[] options)
        {
            var arguments = new[] { "-a", PluginPath, "-c", "SamplePlugin.Plugin", "-l", Path.Combine(work, logName) }.Concat(options).ToArray();
            return StartMono("Brarovo.Front.Api.Host.exe", new StringBuilder(), arguments);
        }

        /// <summary>
        /// Gives an empty string until the host creates the log, so polling conditions just stay
        /// false; FileShare.ReadWrite lets it read while the host still writes.
        /// </summary>
        private string HostLog(string logName)
        {
            var path = Path.Combine(work, logName);
            if (!File.Exists(path))
                return string.Empty;
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Runs the program from the dot-free copy under mono with each argument put in quotes;
        /// input is redirected so tests can send "stop".
        /// </summary>
        private Process StartMono(string program, StringBuilder output, params string[] arguments)
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo("mono")
                {
                    Arguments = string.Join(" ", new[] { Path.Combine(programs, program) }.Concat(arguments).Select(a => "\"" + a + "\"")),
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                }
            };
            // At the end of the stream the event comes with null Data, which AppendLine turns into
            // an empty line.
            process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
            process.Start();
            // Asynchronous reading must start after Start, and it keeps draining the pipe so the
            // child cannot block on a full buffer.
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>
        /// Polls every 100 ms; on timeout it fails with the Front's output and host.log, the only
        /// host log it shows.
        /// </summary>
        private void WaitFor(Func<bool> condition, string what)
        {
            var deadline = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                // The condition is checked before the deadline, so a condition met at the last
                // poll still passes.
                if (DateTime.UtcNow > deadline)
                    Assert.Fail($"Timed out waiting for {what}.\nFront:\n{FrontOutput}\nHost:\n{HostLog("host.log")}");
                Thread.Sleep(100);
            }
        }
    }
}
