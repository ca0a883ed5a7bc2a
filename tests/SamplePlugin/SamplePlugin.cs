/*
 * A minimal plugin: each construction raises a user-scoped start count and saves it. It then
 * traces that count with the application-scoped greeting and the current culture name. Dispose
 * only traces a warning.
 */
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using Brarovo.Front.Api;
using Brarovo.Front.Api.Attributes;

namespace SamplePlugin
{
    /// <summary>Traces its greeting setting and the culture, and counts its starts in a user setting.</summary>
    [PluginLicenseModuleId(4242)]
    public sealed class Plugin : IFrontPlugin
    {
        public Plugin()
        {
            Settings.Default.Starts++;
            Settings.Default.Save();
            Trace.TraceInformation($"SamplePlugin started: greeting={Settings.Default.Greeting}, culture={CultureInfo.CurrentCulture.Name}, starts={Settings.Default.Starts}");
        }

        public void Dispose()
        {
            Trace.TraceWarning("SamplePlugin disposed");
        }
    }

    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so the one shared Default can be used from several
        /// threads.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("built-in")]
        public string Greeting => (string)this[nameof(Greeting)];

        /// <summary>
        /// Greeting has no setter, while this user-scoped value is written and then persisted by
        /// Save in the constructor.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Starts
        {
            get => (int)this[nameof(Starts)];
            set => this[nameof(Starts)] = value;
        }
    }
}
