/*
 * Redirects ApplicationSettingsBase loading and saving to an explicitly chosen pair of config
 * files instead of the default locations. Apply attaches this provider to a settings class and to
 * each property not marked with its own provider, stores the active and fallback file paths in the
 * settings context, and reloads. GetPropertyValues reads each value from the active file first,
 * then the fallback file, then the property default; connection-string settings come only from the
 * active file's connectionStrings section. SetPropertyValues writes only dirty values back to the
 * active file, creating the applicationSettings or userSettings group and section when they are
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Settings provider that allows redirecting all load/save operations to file with specified path
    /// </summary>
    /// <seealso cref="System.Configuration.SettingsProvider"/>
    internal sealed class PluginSettingsProvider : SettingsProvider
    {
        public bool Apply(ApplicationSettingsBase settings, string activeConfigFile, string fallbackConfigFile)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }
            if (activeConfigFile == null)
            {
                throw new ArgumentNullException(nameof(activeConfigFile));
            }
            if (fallbackConfigFile == null)
            {
                throw new ArgumentNullException(nameof(fallbackConfigFile));
            }
            // Returning here leaves the settings context and every property provider untouched and
            // skips the reload.
            if (settings.GetType().GetCustomAttribute<SettingsProviderAttribute>() != null)
            {
                // Class is marked for using specified provider, we should not redirect settings provider for it
                return false;
            }

            // Name is set only by Initialize, so Initialize must run before Apply. Reusing a
            // provider already registered under this name keeps the collection from receiving a
            // second entry with the same name.
            var settingsProvider = settings.Providers[Name];
            if (settingsProvider == null)
            {
                settingsProvider = this;
                settings.Providers.Add(settingsProvider);
            }

            // GetPropertyValues and SetPropertyValues read these two context entries through
            // GetAsString and throw ConfigurationErrorsException without them. Only the target
            // path is ever written to.
            settings.Context[ConfigurationContextPropertyNames.BaseConfigFilePath] = fallbackConfigFile;
            settings.Context[ConfigurationContextPropertyNames.TargetConfigFilePath] = activeConfigFile;

            var anySettingsProviderIsModified = false;
            foreach (SettingsProperty setting in settings.Properties)
            {
                // The lookup by name and type finds the wrapper property on the settings class; a
                // provider attribute on that property means this one setting keeps its own
                // provider.
                var property = settings.GetType().GetProperty(setting.Name, setting.PropertyType);
                var customProviderAttribute = property?.GetCustomAttribute<SettingsProviderAttribute>(false);
                if (customProviderAttribute == null)
                {
                    setting.Provider = settingsProvider;
                    // The result is true if at least one setting was redirected. A class with no
                    // eligible settings returns false even though the context was changed and a
                    // reload still happens.
                    anySettingsProviderIsModified = true;
                }
            }

            // Reload discards cached values, so the next access goes through the newly assigned
            // provider and file paths.
            settings.Reload();

            return anySettingsProviderIsModified;
        }

        public override void Initialize(string name, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty name falls back to the class name, which is also the key Apply
                // looks up in settings.Providers.
                name = nameof(PluginSettingsProvider);
            }

            base.Initialize(name, values);
        }

        public override string ApplicationName { get; set; }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            var result = new SettingsPropertyValueCollection();

            // The section name and both file paths are resolved before any reading; a missing
            // GroupName or path entry throws here.
            var sectionName = GetSectionName(context);
            var targetConfigFilePath = context.GetAsString(ConfigurationContextPropertyNames.TargetConfigFilePath);
            var baseConfigFilePath = context.GetAsString(ConfigurationContextPropertyNames.BaseConfigFilePath);

            // Both scopes are read up front, each merging the active and fallback files, so the
            // loop below only has to pick the matching collection.
            var appSettings = GetSettingValuesFromFile(targetConfigFilePath, baseConfigFilePath, sectionName, false, properties);
            var userSettings = GetSettingValuesFromFile(targetConfigFilePath, baseConfigFilePath, sectionName, true, properties);
            // Connection strings are read from the active file only; the fallback file is never
            // consulted for them.
            var connectionStrings = ReadConnectionStringsFromFile(targetConfigFilePath);

            foreach (SettingsProperty property in properties)
            {
                var propertyName = property.Name;
                var propertyValue = new SettingsPropertyValue(property);
                var attributes = property.Attributes;
                if (attributes[typeof(SpecialSettingAttribute)] is SpecialSettingAttribute specialSetting && specialSetting.SpecialSetting == SpecialSetting.ConnectionString)
                {
                    // For section name A.B and property Db, the key is A.B.Db. If that entry is
                    // absent, the default value is used, and a null or non-string default becomes
                    // an empty string.
                    var connectionStringKey = sectionName + "." + propertyName;
                    propertyValue.PropertyValue = connectionStrings?[connectionStringKey]?.ConnectionString ?? property.DefaultValue as string ?? string.Empty;
                    propertyValue.IsDirty = false;
                    result.Add(propertyValue);
                    continue;
                }

                // Scope depends only on UserScopedSettingAttribute, so a property without it is
                // treated as application scoped.
                var settingStorage = IsUserSetting(property) ? userSettings : appSettings;
                if (settingStorage[propertyName] != null)
                {
                    // A value found in either file wins, then the declared default as serialized
                    // text; with neither, the value is set to null directly.
                    propertyValue.SerializedValue = settingStorage[propertyName].SerializedValue;
                }
                else if (property.DefaultValue != null)
                {
                    propertyValue.SerializedValue = property.DefaultValue;
                }
                else
                {
                    propertyValue.PropertyValue = null;
                }
                // Assigning PropertyValue marks a value dirty, and SetPropertyValues writes every
                // dirty value. Clearing the flag stops freshly loaded values from being saved
                // back.
                propertyValue.IsDirty = false;
                result.Add(propertyValue);
            }

            return result;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            // Only the target path is used, so saves always go to the active file and never touch
            // the fallback.
            var configFilePath = context.GetAsString(ConfigurationContextPropertyNames.TargetConfigFilePath);
            var sectionName = GetSectionName(context);

            var applicationSettingsMap = new Dictionary<string, (SettingsSerializeAs, XmlNode)>();
            var userSettingsMap = new Dictionary<string, (SettingsSerializeAs, XmlNode)>();
            // Values are grouped by scope so that each scope is written with one WriteSettings
            // call and one file save.
            foreach (SettingsPropertyValue value in values)
            {
                if (!value.IsDirty)
                {
                    continue;
                }

                var setting = value.Property;
                var isUserSetting = IsUserSetting(setting);

                var serializeAs = setting.SerializeAs;
                var node = (serializeAs, SerializeToXmlElement(setting, value));
                if (isUserSetting)
                {
                    userSettingsMap[setting.Name] = node;
                }
                else
                {
                    applicationSettingsMap[setting.Name] = node;
                }

                value.IsDirty = false;
            }

            // An empty map skips the write, so a scope with no dirty values neither opens nor
            // saves the file.
            if (applicationSettingsMap.Count > 0)
            {
                WriteSettings(configFilePath, sectionName, false, applicationSettingsMap);
            }
            if (userSettingsMap.Count > 0)
            {
                WriteSettings(configFilePath, sectionName, true, userSettingsMap);
            }
        }

        private static bool IsUserSetting(SettingsProperty setting)
        {
            return setting.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
        }

        private XmlNode SerializeToXmlElement(SettingsProperty setting, SettingsPropertyValue value)
        {
            var document = new XmlDocument();
            var valueNode = document.CreateElement("value");

            // SerializedValue is a string for String and Xml serialization. A byte array appears
            // for Binary and is stored as Base64. Any other case ends up as an empty string.
            string data = value.SerializedValue as string;
            if (data == null && setting.SerializeAs == SettingsSerializeAs.Binary && value.SerializedValue is byte[] bytes)
            {
                data = Convert.ToBase64String(bytes);
            }
            if (data == null)
            {
                data = string.Empty;
            }

            // String values are escaped so that InnerXml below stores them as text, while
            // Xml-serialized values are inserted as markup. For example, a<b is stored as a&lt;b.
            if (setting.SerializeAs == SettingsSerializeAs.String)
            {
                data = Escaper.Escape(data);
            }

            valueNode.InnerXml = data;

            // Any XML declaration node parsed from the serialized data is removed, so only the
            // value content is stored in the file.
            var nodeToRemove = valueNode.ChildNodes.Cast<XmlNode>().FirstOrDefault(node => node.NodeType == XmlNodeType.XmlDeclaration);
            if (nodeToRemove != null)
            {
                valueNode.RemoveChild(nodeToRemove);
            }

            return valueNode;
        }

        private static string GetSectionName(SettingsContext context)
        {
            // GroupName A.B with SettingsKey k gives A.B.k. EncodeLocalName then escapes
            // characters that are not allowed in an XML name, because the result is used as a
            // config section element name.
            var prefix = (string)context["GroupName"] ?? throw new NullReferenceException("SettingsContext did not have a GroupName!");
            var providerName = (string)context["SettingsKey"];
            if (!string.IsNullOrEmpty(providerName))
            {
                prefix = prefix + "." + providerName;
            }
            return XmlConvert.EncodeLocalName(prefix);
        }

        private static ConnectionStringSettingsCollection ReadConnectionStringsFromFile(string path)
        {
            var map = new ExeConfigurationFileMap
            {
                ExeConfigFilename = path
            };
            var configurationUserLevel = ConfigurationUserLevel.None;
            // ConfigurationUserLevel.None maps only the given exe config file, with no roaming or
            // local user file layered on top.
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, configurationUserLevel);
            return config.ConnectionStrings.ConnectionStrings;
        }

        private SettingsPropertyValueCollection GetSettingValuesFromFile(string configFileName, string fallbackFilePath, string sectionName, bool userScoped, SettingsPropertyCollection properties)
        {
            var result = new SettingsPropertyValueCollection();
            var settingsFromMainFile = ReadSettingsFromFile(configFileName, sectionName, userScoped);
            var settingsFromFallbackFile = ReadSettingsFromFile(fallbackFilePath, sectionName, userScoped);

            foreach (SettingsProperty property in properties)
            {
                var propertyName = property.Name;
                var propertyValue = new SettingsPropertyValue(property);
                // The active file has priority for each property, and the fallback is checked only
                // when the active file lacks that name. Properties found in neither file are left
                // out, which lets GetPropertyValues use their defaults.
                if (settingsFromMainFile.TryGetValue(propertyName, out var data) || settingsFromFallbackFile.TryGetValue(propertyName, out data))
                {
                    // Entries stored with String serialization were escaped on write and are
                    // unescaped here, so the original text comes back intact.
                    string serializedValue = data.Item2.InnerXml;
                    if (data.Item1 == SettingsSerializeAs.String)
                    {
                        serializedValue = Escaper.Unescape(serializedValue);
                    }

                    propertyValue.SerializedValue = serializedValue;
                    result.Add(propertyValue);
                }
            }

            return result;
        }

        private static IReadOnlyDictionary<string, (SettingsSerializeAs, XmlNode)> ReadSettingsFromFile(string configFileName, string sectionName, bool isUserScoped)
        {
            var settings = new Dictionary<string, (SettingsSerializeAs, XmlNode)>();

            string prefix = isUserScoped ? UserSettingsGroupPrefix : ApplicationSettingsGroupPrefix;
            var map = new ExeConfigurationFileMap()
            {
                ExeConfigFilename = configFileName
            };
            var configurationUserLevel = ConfigurationUserLevel.None;

            var config = ConfigurationManager.OpenMappedExeConfiguration(map, configurationUserLevel);
            // A missing section, or a section of another type, gives an empty dictionary rather
            // than an error.
            var clientSettingsSection = config.GetSection(prefix + sectionName) as ClientSettingsSection;

            if (clientSettingsSection != null)
            {
                Trace.TraceInformation($"Reading settings from file: {configFileName}, settings found: {clientSettingsSection.Settings.Count}.");

                foreach (SettingElement setting in clientSettingsSection.Settings)
                {
                    settings[setting.Name] = (setting.SerializeAs, setting.Value.ValueXml);
                }
            }

            return settings;
        }

        private static void WriteSettings(string configFileName, string sectionName, bool userScoped, IDictionary<string, (SettingsSerializeAs, XmlNode)> newSettings)
        {
            var loadedConfig = GetUserConfig(configFileName);

            // Because declare is true, a missing section is created instead of returning null;
            // null can only come from a null configuration.
            var configSection = GetConfigSection(loadedConfig, sectionName, userScoped, true);
            if (configSection == null)
            {
                throw new ConfigurationErrorsException("SettingsSaveFailedNoSection");
            }

            var currentSettings = configSection.Settings;

            Trace.TraceInformation($"Writing setting to file: {configFileName}");

            foreach (var newSettingEntry in newSettings)
            {
                // Existing entries are updated in place and new names are appended, so settings in
                // the file that are not being saved stay as they were.
                var setting = currentSettings.Get(newSettingEntry.Key);
                if (setting == null)
                {
                    setting = new SettingElement
                    {
                        Name = newSettingEntry.Key
                    };
                    currentSettings.Add(setting);
                }

                var node = newSettingEntry.Value;
                setting.SerializeAs = node.Item1;
                setting.Value.ValueXml = node.Item2;
            }

            try
            {
                // Save rewrites the mapped file. A ConfigurationErrorsException is rethrown with
                // its message prefixed and the original kept as the inner exception.
                loadedConfig.Save();
            }
            catch (ConfigurationErrorsException cee)
            {
                throw new ConfigurationErrorsException("Save Settings is failed: " + cee.Message, cee);
            }
        }

        private static ClientSettingsSection GetConfigSection(Configuration config, string sectionName, bool userScoped, bool declare)
        {
            string sectionGroupName = userScoped ? UserSettingsGroupPrefix : ApplicationSettingsGroupPrefix;
            string sectionFullName = sectionGroupName + sectionName;

            if (config == null)
            {
                return null;
            }

            var section = config.GetSection(sectionFullName) as ClientSettingsSection;

            if (section == null & declare)
            {
                section = DeclareSection(config, userScoped, sectionName);
            }

            return section;
        }

        private static ClientSettingsSection DeclareSection(Configuration config, bool userScoped, string sectionName)
        {
            string groupName = userScoped ? UserSettingsGroupName : ApplicationSettingsGroupName;

            // GroupName is always "applicationSettings" or "userSettings" that are known type names, 
            // so we can directly call the ConfigurationSectionGroup constructor
            var group = config.GetSectionGroup(groupName);
            if (group == null)
            {
                // The typed group class is created so the saved file declares the standard
                // settings group type.
                group = userScoped
                    ? (ConfigurationSectionGroup)new UserSettingsGroup()
                    : new ApplicationSettingsGroup();
                config.SectionGroups.Add(groupName, group);
            }

            // An existing declaration is returned as it is, so adding a second section under the
            // same name is avoided.
            if (group.Sections[sectionName] != null)
            {
                return group.Sections[sectionName] as ClientSettingsSection;
            }

            // MachineToLocalUser allows the section at any configuration level down to the local
            // user file, and RequirePermission false lets it be read without the configuration
            // permission demand.
            var section = new ClientSettingsSection()
            {
                SectionInformation =
                {
                    AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser,
                    RequirePermission = false,
                }
            };
            group.Sections.Add(sectionName, section);

            return section;
        }

        private static Configuration GetUserConfig(string configFilepath)
        {
            var mapping = new ExeConfigurationFileMap { ExeConfigFilename = configFilepath };
            return ConfigurationManager.OpenMappedExeConfiguration(mapping, ConfigurationUserLevel.None);
        }

        private const string ApplicationSettingsGroupName = "applicationSettings";
        private const string UserSettingsGroupName = "userSettings";
        private const string ApplicationSettingsGroupPrefix = ApplicationSettingsGroupName + "/";
        private const string UserSettingsGroupPrefix = UserSettingsGroupName + "/";

        /// <summary>
        /// Escapes and unescapes text by passing it through one reused element: setting InnerText
        /// and reading InnerXml escapes, and the reverse unescapes. Null or empty input is returned
        /// unchanged.
        /// </summary>
        private sealed class XmlEscaper
        {
            internal XmlEscaper()
            {
                document = new XmlDocument();
                tempElement = document.CreateElement("temp");
            }

            internal string Escape(string xmlString)
            {
                if (string.IsNullOrEmpty(xmlString))
                {
                    return xmlString;
                }

                tempElement.InnerText = xmlString;
                return tempElement.InnerXml;
            }

            internal string Unescape(string escapedString)
            {
                if (string.IsNullOrEmpty(escapedString))
                {
                    return escapedString;
                }

                tempElement.InnerXml = escapedString;
                return tempElement.InnerText;
            }

            private readonly XmlDocument document;
            private readonly XmlElement tempElement;
        }

        private XmlEscaper Escaper { get; } = new XmlEscaper();

        private static class ConfigurationContextPropertyNames
        {
            /// <summary>
            /// Inject this context property to redirect all load/save operations to file with that path
            /// </summary>
            public const string TargetConfigFilePath = "PluginSettingsProvider.TargetConfigFilePath";
            
            /// <summary>
            /// Path of the file read when a setting is missing from the target file; it is never
            /// written to.
            /// </summary>
            public const string BaseConfigFilePath = "PluginSettingsProvider.BaseConfigFilePath";
        }
    }
}
