// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common, only the members the front-end calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using log4net;
using log4net.Core;

namespace Brarovo.Framework.Common
{
    /// <summary>Sets the culture of the current thread and of threads started later.</summary>
    public static class CultureHelper
    {
        public static void UpdateCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }

    /// <summary>Free space of a drive against a threshold in megabytes.</summary>
    public static class DriveThresholdHelper
    {
        public static (bool isExceeded, long currentFreeDiskSpace) IsThresholdExceeded(char driveLetter, long thresholdMegabytes)
        {
            var drive = DriveInfo.GetDrives().FirstOrDefault(d => d.Name.Length > 0 && char.ToUpperInvariant(d.Name[0]) == char.ToUpperInvariant(driveLetter))
                        ?? new DriveInfo(Path.GetPathRoot(HomePathHelper.HomePath));
            var freeMegabytes = drive.AvailableFreeSpace / (1024 * 1024);
            return (freeMegabytes < thresholdMegabytes, freeMegabytes);
        }
    }

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }

    /// <summary>The front-end's home folder (config, entities database, logs); BRAROVO_HOME overrides it.</summary>
    public static class HomePathHelper
    {
        private static string homePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Brarovo", "Front");

        public static string HomePath => homePath;

        public static string ConfigFile => Path.Combine(HomePath, "config.xml");

        public static string EntitiesDbPath => Path.Combine(HomePath, "entities.db");

        public static string LogsPath => Path.Combine(HomePath, "Logs");

        public static void InitOverridedHomePath(bool createIfMissing)
        {
            var overrided = Environment.GetEnvironmentVariable("BRAROVO_HOME");
            if (!string.IsNullOrEmpty(overrided))
                homePath = Path.GetFullPath(overrided);
            if (createIfMissing)
                Directory.CreateDirectory(homePath);
        }
    }

    public interface IApplicationHelper
    {
        bool UseUiAutomationPeer { get; }
    }

    public enum LoadState
    {
        NotFound,
        Deserialized,
        CorruptedAndResored,
        Corrupted,
    }

    /// <summary>A logger by category that exists before log4net is configured.</summary>
    public class LogWrapper
    {
        private readonly Type type;

        public LogWrapper(Type type)
        {
            this.type = type;
        }

        public ILog Log => LogFactory.Instance.GetLogger(type);
    }

    public class Maybe<T>
    {
        public static readonly Maybe<T> Empty = new Maybe<T>();

        private readonly T value;

        private Maybe() { }

        public Maybe(T value)
        {
            this.value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public bool IsEmpty => !HasValue;

        public T Value => HasValue ? value : throw new InvalidOperationException("Maybe has no value.");

        public T GetValueOrDefault(T defaultValue = default(T)) => HasValue ? value : defaultValue;

        public Maybe<TResult> Select<TResult>(Func<T, TResult> selector) => HasValue ? new Maybe<TResult>(selector(value)) : Maybe<TResult>.Empty;

        public static implicit operator Maybe<T>(T value) => new Maybe<T>(value);
    }

    public struct Pair<T1, T2>
    {
        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; }

        public T2 Second { get; }
    }

    public static class Tuples
    {
        public static Pair<T1, T2> Pair<T1, T2>(T1 first, T2 second) => new Pair<T1, T2>(first, second);
    }

    /// <summary>
    /// Loads an object saved as XML, falling back to the backup copy (file + ".bak") when the file is damaged;
    /// the log events of the load are handed back because logging may not be configured yet.
    /// </summary>
    public static class SafeObjectStateSaver
    {
        private static string BackupOf(string path) => path + ".bak";

        public static (LoadState state, IReadOnlyList<LoggingEvent> logs) TryLoadFromFileSafeWithLogEvents<T>(string path, out T value) where T : class
        {
            var logs = new List<LoggingEvent>();
            value = null;
            if (!File.Exists(path) && !File.Exists(BackupOf(path)))
                return (LoadState.NotFound, logs);
            if (TryLoad(path, logs, out value))
                return (LoadState.Deserialized, logs);
            if (TryLoad(BackupOf(path), logs, out value))
            {
                File.Copy(BackupOf(path), path, true);
                return (LoadState.CorruptedAndResored, logs);
            }
            return (LoadState.Corrupted, logs);
        }

        private static bool TryLoad<T>(string path, List<LoggingEvent> logs, out T value) where T : class
        {
            value = null;
            if (!File.Exists(path))
                return false;
            try
            {
                using (var stream = File.OpenRead(path))
                    value = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                return value != null;
            }
            catch (Exception e)
            {
                logs.Add(new LoggingEvent(typeof(SafeObjectStateSaver), null, typeof(SafeObjectStateSaver).FullName, Level.Error,
                    $"Cannot load {path}: {e.Message}", e));
                return false;
            }
        }

        public static void DeleteOriginalAndBackupFiles(string path)
        {
            File.Delete(path);
            File.Delete(BackupOf(path));
        }
    }

    /// <summary>The front-end's local settings file.</summary>
    public class SerializableConfig
    {
        [XmlIgnore]
        public CultureInfo LocalizationCultureInfo
        {
            get => CultureInfo.GetCultureInfo(LocalizationCulture);
            set => LocalizationCulture = value.Name;
        }

        public string LocalizationCulture { get; set; } = "ru-RU";

        public long MinimumFreeDiskSpaceError { get; set; } = 100;

        public bool EnableExperimentalInternalApi { get; set; }

        public bool EnableExperimentalExternalApi { get; set; }
    }

    /// <summary>Disposes the pushed objects in reverse order.</summary>
    public sealed class StackDisposable : IDisposable
    {
        private readonly Stack<IDisposable> disposables = new Stack<IDisposable>();

        public void Push(IDisposable disposable) => disposables.Push(disposable);

        public void Dispose()
        {
            while (disposables.Count > 0)
                disposables.Pop()?.Dispose();
        }
    }
}
