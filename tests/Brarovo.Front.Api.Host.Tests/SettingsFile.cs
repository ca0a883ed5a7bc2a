/*
 * Writes a .config that declares one applicationSettings section of type ClientSettingsSection and
 * fills it with string settings, replacing any existing file. Names and values are inserted
 * without XML escaping, so callers pass text already escaped, such as "&amp;".
 */
using System.IO;
using System.Linq;

namespace Brarovo.Front.Api.Host.Tests
{
    /// <summary>Writes a .config file with one section of application settings.</summary>
    internal static class SettingsFile
    {
        /// <summary>
        /// The full name of the System assembly lets the configuration system resolve the section
        /// handler types.
        /// </summary>
        private const string SystemAssembly = "System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

        /// <summary>
        /// The section name is used as an XML element name, so it must be valid as one.
        /// </summary>
        public static void Write(string path, string sectionName, (string name, string value)[] applicationSettings)
        {
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
                $"<sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, {SystemAssembly}\">" +
                $"<section name=\"{sectionName}\" type=\"System.Configuration.ClientSettingsSection, {SystemAssembly}\" requirePermission=\"false\" /></sectionGroup>" +
                $"</configSections><applicationSettings><{sectionName}>" +
                string.Concat(applicationSettings.Select(s => $"<setting name=\"{s.name}\" serializeAs=\"String\"><value>{s.value}</value></setting>")) +
                $"</{sectionName}></applicationSettings></configuration>");
        }
    }
}
