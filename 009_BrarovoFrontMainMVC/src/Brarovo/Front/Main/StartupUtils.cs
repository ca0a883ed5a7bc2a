/*
 * Loads the configuration file at startup and writes any load errors to the trace log. It then
 * picks the UI culture from how the load went, applies that culture to WPF language metadata, and
 * checks free disk space under the home path. PreloadConfig calls CheckConfig, which runs
 * InitCulture and then CheckFreeSpace. Several outcomes show an error dialog on a pool thread,
 * wait for it, and end the process with Environment.Exit(0). InitCulture overrides dependency
 * property metadata for fixed types, and WPF throws on a second override for the same type, so
 * this path can run only once per process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Brarovo.CashServer.Configs;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.Front.Common.Core;
using Brarovo.Framework.Common;
using Brarovo.Framework.Xml;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.Main
{
    public static class StartupUtils
    {
        public static SerializableConfig PreloadConfig(LogWrapper logWrapper)
        {
            SerializableConfig config;
            // Load problems come back as log events, not exceptions; the outcome in state decides
            // what CheckConfig does next.
            var (state, logs) = SafeObjectStateSaver.TryLoadFromFileSafeWithLogEvents(
                HomePathHelper.ConfigFile,
                out config);
            foreach (var log in logs)
                Trace.TraceError(log.MessageObject.ToString());

            CheckConfig(config, state);
            return config;
        }

        private static void CheckConfig(SerializableConfig config, LoadState state) {
            // Deserialized uses the culture from the file, NotFound falls back to ru-RU,
            // CorruptedAndResored asks the user, and Corrupted shuts down. Any other state throws.
            var cultureInfo = state switch {
                                  LoadState.Deserialized => config.LocalizationCultureInfo,
                                  LoadState.NotFound => CultureInfo.GetCultureInfo("ru-RU"),
                                  LoadState.CorruptedAndResored => WorkingWithCorruptedConfig(),
                                  LoadState.Corrupted => CorruptedAppShutdown(),
                                  var _ => throw new InvalidEnumArgumentException()
                              };
            InitCulture(cultureInfo);
            // When config is null, the threshold falls back to 100, which CheckFreeSpace reports
            // in MB.
            CheckFreeSpace(config?.MinimumFreeDiskSpaceError ?? 100);
        }

        private static void InitCulture(CultureInfo culture)
        {
            if (culture == null)
                throw new ArgumentNullException(nameof(culture));

            // http://www.codeproject.com/Articles/43729/WPF-localization-with-XAML-logical-values-xaml-dyn
            CultureHelper.UpdateCulture(culture);
            // Both overrides install CoerceXmlLanguage, so the Language of every element is forced
            // to the current UI culture without setting it in XAML.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), CreateLanguagePropertyMetadata());
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(System.Windows.Documents.TextElement), CreateLanguagePropertyMetadata());
        }
        
        private static CultureInfo CorruptedAppShutdown() {
            // The dialog runs on a pool thread and Wait blocks startup until the user closes it.
            Task.Run(() => MessageBox.Show(CommonLocalResources.CorruptedAppShutdownInfo,
                                           CommonLocalResources.Error,
                                           MessageBoxButton.OK, MessageBoxImage.Error))
                .Wait();
            Environment.Exit(0);
            // Environment.Exit does not return; this value only gives the switch arm a
            // CultureInfo.
            return CultureInfo.GetCultureInfo("ru-RU");
        }
        
        private static PropertyMetadata CreateLanguagePropertyMetadata()
        {
            // The default is XmlLanguage.Empty and there is no change callback; every value passes
            // through CoerceXmlLanguage.
            return new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.Empty, null, CoerceXmlLanguage);
        }

        /// <summary>
        /// Returns the stored value only when its tag matches the current UI culture, ignoring
        /// case. For example, with culture en-US, a value of "EN-us" is kept, while "ru-RU" or null
        /// becomes en-US.
        /// </summary>
        private static object CoerceXmlLanguage(DependencyObject _, object value)
        {
            var newLanguage = (System.Windows.Markup.XmlLanguage)value;

            var neutralCurrentUiCulture = CultureInfo.CurrentUICulture;

            // NOTE:
            // Временная затычка для языка "ar-SA".
            // В Windows Server 2012 и в Windows 8 в .NET Framework была добавлена поддержка алгоритма Umalqura,
            // применяющегося в Саудовской Аравии. Но начиная с Windows 10 и Windows Server 2016 в .NET перешли
            // на библиотеку ICU, используемую для культуры 'ar-SA', для которой этот алгоритм еще не поддерживается
            // (возможность появится с версией ICU 57).
            if (neutralCurrentUiCulture is { Name: "ar-SA" }) {
                var currentOsVersion = Environment.OSVersion;
                // ar-SA is swapped for ar-001 on NT with major version 10 or later, otherwise for
                // ar-AE; the swap only changes the name compared and returned below.
                if (currentOsVersion is { Platform: PlatformID.Win32NT, Version: { Major: >= 10 } })
                    neutralCurrentUiCulture = CultureInfo.GetCultureInfo("ar-001");
                else
                    neutralCurrentUiCulture = CultureInfo.GetCultureInfo("ar-AE");
            }

            if (newLanguage == null ||
                CultureInfo.InvariantCulture.CompareInfo.Compare(newLanguage.IetfLanguageTag,
                                                                 neutralCurrentUiCulture.Name,
                                                                 CompareOptions.IgnoreCase) != 0)
                return System.Windows.Markup.XmlLanguage.GetLanguage(neutralCurrentUiCulture.Name);
            return value;
        }
        
        private static void CheckFreeSpace(long minimumFreeDiskSpaceError)
        {
            try
            {
                // Passes the first element of HomePath and the threshold; the helper also returns
                // the current free space for the warning text.
                var (isExceeded, currentFreeDiskSpace) = DriveThresholdHelper.IsThresholdExceeded(
                    HomePathHelper.HomePath[0], minimumFreeDiskSpaceError);

                if (isExceeded)
                {
                    Trace.TraceWarning($"Minimal disk space threshold exceeded! Currently available: {currentFreeDiskSpace} MB, " +
                                       $"error threshold is: {minimumFreeDiskSpaceError} MB. Prepare for shutdown...");
                    Task.Run(() => MessageBox.Show(CommonUILocalResources.FreeSpaceError,
                                                   CommonLocalResources.Error,
                                                   MessageBoxButton.OK, MessageBoxImage.Error)).Wait();
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                // Any failure during the check is only traced, so startup continues without a disk
                // check.
                Trace.TraceError(e.ToString());
            }
        }

        private static CultureInfo WorkingWithCorruptedConfig() {
            // Result blocks until the user answers Yes or No.
            var result = Task.Run(() => MessageBox.Show(CommonLocalResources.ConfigFileRestoreConfirmation,
                                                        CommonLocalResources.Error,
                                                        MessageBoxButton.YesNo, MessageBoxImage.Error))
                             .Result;

            if (result == MessageBoxResult.Yes) {
                // Yes deletes both the file and its backup, then startup continues in ru-RU with
                // the config object that was already loaded.
                SafeObjectStateSaver.DeleteOriginalAndBackupFiles(HomePathHelper.ConfigFile);
            }
            else {
                // This second dialog runs on the calling thread before the process exits.
                MessageBox.Show(string.Format(CommonLocalResources.ConfigFileIsBrokenError, Path.GetFileName(HomePathHelper.ConfigFile)),
                                CommonLocalResources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                Environment.Exit(0);
            }

            return CultureInfo.GetCultureInfo("ru-RU");
        }
    }
}
