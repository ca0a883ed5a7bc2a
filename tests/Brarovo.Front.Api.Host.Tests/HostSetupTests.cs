/*
 * Checks HostSetup.TryParse, the host's command-line parser, on every option, on help, on bad
 * input and on defaults drawn from the assembly. TryParse returns a setup, or null after writing
 * help or an error to the console; setup swaps the console for a StringWriter and teardown
 * restores it, so each test sees only its own output. A missing assembly path is the one case
 * expected to throw.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Brarovo.Front.Api.Host.Tests
{
    [TestFixture]
    public sealed class HostSetupTests
    {
        private StringWriter console;
        private TextWriter originalConsole;

        [SetUp]
        public void CaptureConsole()
        {
            originalConsole = Console.Out;
            console = new StringWriter();
            Console.SetOut(console);
        }

        [TearDown]
        public void RestoreConsole() => Console.SetOut(originalConsole);

        [Test]
        public void ParsesEveryOption()
        {
            // Mixes short options with "--name=value" forms; -n and -i are flags that take no
            // value and set HideWindow and UseIpc.
            var setup = HostSetup.TryParse(new[] { "-a", "/plugins/Tips/Tips.dll", "-c", "Tips.Plugin", "--plugin=TipsX", "-l", "/logs/tips.log", "-m", "17", "-n", "--version=2.1", "-i" });

            Assert.That(setup.AssemblyPath, Is.EqualTo("/plugins/Tips/Tips.dll"));
            Assert.That(setup.ClassName, Is.EqualTo("Tips.Plugin"));
            Assert.That(setup.PluginName, Is.EqualTo("TipsX"));
            Assert.That(setup.LogFilePath, Is.EqualTo("/logs/tips.log"));
            Assert.That(setup.LicenseModuleId, Is.EqualTo(17));
            Assert.That(setup.HideWindow, Is.True);
            Assert.That(setup.PluginVersion, Is.EqualTo("2.1"));
            Assert.That(setup.UseIpc, Is.True);
        }

        [Test]
        public void HelpPrintsTheOptionsAndStops()
        {
            // Help gives null so the caller stops without starting a plugin.
            Assert.That(HostSetup.TryParse(new[] { "--help" }), Is.Null);
            Assert.That(console.ToString(), Does.Contain("-a, --assembly=file").And.Contain("-m, --module=id            license module id"));
        }

        /// <summary>
        /// A non-numeric module id and an unknown option are both reported with the help hint; the
        /// unknown option is echoed together with the value after it.
        /// </summary>
        [TestCase("-m", "abc", "Could not convert string `abc' to type Int32 for option `-m'")]
        [TestCase("--unknown", "x", "Unknown argument: --unknown x")]
        public void BadCommandLineIsReportedWithHelpHint(string option, string value, string message)
        {
            Assert.That(HostSetup.TryParse(new[] { "-a", "/p/X/x.dll", "-c", "C", option, value }), Is.Null);
            Assert.That(console.ToString(), Does.Contain(message).And.Contain("Try '--help' for more information."));
        }

        [Test]
        public void MissingAssemblyIsAnError()
        {
            // Unlike the other errors, a missing -a is an exception and not null with a message.
            Assert.Throws<InvalidOperationException>(() => HostSetup.TryParse(new[] { "-c", "C" }));
        }

        [Test]
        public void PluginNameAndVersionDefaultToTheAssemblyFolderAndFileVersion()
        {
            var hostExe = typeof(HostSetup).Assembly.Location;
            var setup = HostSetup.TryParse(new[] { "-a", hostExe, "-c", "C" });
            Assert.That(setup.PluginName, Is.EqualTo(new FileInfo(hostExe).Directory.Name));
            Assert.That(setup.PluginVersion, Is.EqualTo("10.0.0.0"));

            // For a file that does not exist the name still comes from the folder, Tips, and the
            // version is empty instead of an error.
            var missing = HostSetup.TryParse(new[] { "-a", "/nowhere/Tips/Tips.dll", "-c", "C" });
            Assert.That(missing.PluginName, Is.EqualTo("Tips"));
            Assert.That(missing.PluginVersion, Is.Empty);
        }

        [Test]
        public void PluginNameWithInvalidFileNameCharsIsRefused()
        {
            // '/' is an invalid file-name character on both Windows and Unix, so the refusal is
            // expected on either.
            Assert.That(HostSetup.TryParse(new[] { "-a", "/p/X/x.dll", "-c", "C", "--plugin=a/b" }), Is.Null);
            Assert.That(console.ToString(), Does.Contain("Plugin name contains the following invalid chars: /"));
        }

        [Test]
        public void EnvironmentVariablesInTheLogPathAreExpanded()
        {
            // Setting null removes the variable; the expected path "/var/logs" + "" + "/host.log"
            // shows a set variable expanded and an unset one replaced by nothing.
            Environment.SetEnvironmentVariable("HOST_TESTS_LOGS", "/var/logs");
            Environment.SetEnvironmentVariable("HOST_TESTS_UNSET", null);

            var setup = HostSetup.TryParse(new[] { "-a", "/p/X/x.dll", "-c", "C", "-l", "%HOST_TESTS_LOGS%/%HOST_TESTS_UNSET%host.log" });

            Assert.That(setup.LogFilePath, Is.EqualTo("/var/logs/host.log"));
        }
    }
}
