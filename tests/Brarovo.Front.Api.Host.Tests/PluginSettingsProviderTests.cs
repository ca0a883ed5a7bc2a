/*
 * Checks PluginSettingsProvider, which makes a settings class read from and save to a redirected
 * config file before the plugin's own. Each test gets a temp folder where the plugin's own file
 * holds both application settings; the redirected file exists only where a test writes or saves
 * it, and Redirect builds a new settings object, initializes a provider and applies it to both
 * paths.
 */
using System;
using System.Configuration;
using System.IO;
using NUnit.Framework;

namespace Brarovo.Front.Api.Host.Tests
{
    /// <summary>
    /// Two application-scoped strings cover the lookup order, and one user-scoped int covers
    /// saving.
    /// </summary>
    public sealed class RedirectedSettings : ApplicationSettingsBase
    {
        [ApplicationScopedSetting]
        [DefaultSettingValue("built-in")]
        public string Greeting => (string)this[nameof(Greeting)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("built-in")]
        public string Farewell => (string)this[nameof(Farewell)];

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Counter
        {
            get => (int)this[nameof(Counter)];
            set => this[nameof(Counter)] = value;
        }
    }

    [TestFixture]
    public sealed class PluginSettingsProviderTests
    {
        /// <summary>
        /// The full type name of RedirectedSettings, which is the section name
        /// ApplicationSettingsBase looks for by default.
        /// </summary>
        private const string Section = "Brarovo.Front.Api.Host.Tests.RedirectedSettings";
        private string directory;
        private string redirected;
        private string pluginOwn;

        [SetUp]
        public void CreateFiles()
        {
            directory = Path.Combine(Path.GetTempPath(), "host-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            redirected = Path.Combine(directory, "redirected.config");
            pluginOwn = Path.Combine(directory, "plugin.dll.config");
            // Only the plugin's own file is written here; the redirected path may stay absent.
            SettingsFile.Write(pluginOwn, Section, new[] { ("Greeting", "plugin greeting"), ("Farewell", "plugin farewell") });
        }

        [TearDown]
        public void DeleteFiles() => Directory.Delete(directory, true);

        private RedirectedSettings Redirect()
        {
            var settings = new RedirectedSettings();
            var provider = new PluginSettingsProvider { ApplicationName = "Tests" };
            provider.Initialize(null, null);
            // Apply is expected to return true once it has attached the provider to the settings.
            Assert.That(provider.Apply(settings, redirected, pluginOwn), Is.True);
            return settings;
        }

        [Test]
        public void ValuesComeFromTheRedirectedFileThenThePluginFileThenTheDefaults()
        {
            // The value is written already XML-escaped because SettingsFile inserts it as is;
            // reading it gives "front & greeting".
            SettingsFile.Write(redirected, Section, new[] { ("Greeting", "front &amp; greeting") });

            var settings = Redirect();

            Assert.That(settings.Greeting, Is.EqualTo("front & greeting"));
            // Farewell is missing from the redirected file, so the plugin's file supplies it;
            // Counter is in neither, so its default 0 applies.
            Assert.That(settings.Farewell, Is.EqualTo("plugin farewell"));
            Assert.That(settings.Counter, Is.EqualTo(0));
        }

        [Test]
        public void SavedValuesAreWrittenToTheRedirectedFileAndReadBack()
        {
            var settings = Redirect();
            // Save writes the user-scoped Counter into the redirected file under userSettings,
            // creating it, and leaves the plugin's file without Counter.
            settings.Counter = 5;
            settings.Save();

            Assert.That(File.ReadAllText(redirected), Does.Contain("<userSettings>").And.Contain("<value>5</value>"));
            Assert.That(File.ReadAllText(pluginOwn), Does.Not.Contain("Counter"));
            // A second Redirect with a new provider must read 5 back from the file, not from
            // memory.
            Assert.That(Redirect().Counter, Is.EqualTo(5));
        }
    }
}
