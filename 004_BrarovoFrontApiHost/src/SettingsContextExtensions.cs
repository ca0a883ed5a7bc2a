/*
 * Reads a settings context entry as a string, throwing a ConfigurationErrorsException that names
 * the key when the entry is missing or null.
 */
using System.Configuration;

namespace Brarovo.Front.Api.Host
{
    internal static class SettingsContextExtensions
    {
        internal static string GetAsString(this SettingsContext context, object key)
        {
            return (string)context[key] ?? throw new ConfigurationErrorsException($"Configuration context property '{key}' is not set");
        }
    }
}
