using System.IO;
using System.Linq;

namespace Brarovo.Front.Api.Host.Tests
{
    /// <summary>Writes a .config file with one section of application (and user) settings.</summary>
    internal static class SettingsFile
    {
        private const string SystemAssembly = "System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

        public static void Write(string path, string sectionName, (string name, string value)[] applicationSettings, (string name, string value)[] userSettings = null)
        {
            string Group(string group, (string name, string value)[] settings) => settings == null ? "" :
                $"<{group}><{sectionName}>" +
                string.Concat(settings.Select(s => $"<setting name=\"{s.name}\" serializeAs=\"String\"><value>{s.value}</value></setting>")) +
                $"</{sectionName}></{group}>";
            string Declaration(string group, string groupType, object settings) => settings == null ? "" :
                $"<sectionGroup name=\"{group}\" type=\"System.Configuration.{groupType}, {SystemAssembly}\">" +
                $"<section name=\"{sectionName}\" type=\"System.Configuration.ClientSettingsSection, {SystemAssembly}\" requirePermission=\"false\" /></sectionGroup>";

            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
                Declaration("applicationSettings", "ApplicationSettingsGroup", applicationSettings) +
                Declaration("userSettings", "UserSettingsGroup", userSettings) + "</configSections>" +
                Group("applicationSettings", applicationSettings) +
                Group("userSettings", userSettings) + "</configuration>");
        }
    }
}
