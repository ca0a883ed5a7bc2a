using System;
using System.IO;

namespace Brarovo.Front.Api.Host.Logging
{
    /// <summary>
    /// The host's log: lines go to the log file when one is given and to the console when it is visible.
    /// Lives in the host domain; the plugin domain writes to it by reference.
    /// </summary>
    internal sealed class Log : MarshalByRefObject, IDisposable
    {
        private readonly object sync = new object();
        private readonly bool isConsoleVisible;
        private StreamWriter file;
        private bool disposed;

        public Log(string logFilePath, bool isConsoleVisible, HostSetup settings)
        {
            this.isConsoleVisible = isConsoleVisible;
            if (!string.IsNullOrEmpty(logFilePath))
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(logFilePath));
                Directory.CreateDirectory(directory);
                file = new StreamWriter(logFilePath, true) { AutoFlush = true };
            }
            Write("INFO", $"Plugin host started for \"{settings.PluginName}\" {settings.PluginVersion}: {settings.ClassName} from {settings.AssemblyPath}");
        }

        public override object InitializeLifetimeService() => null;

        public void Write(string level, string message)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
            lock (sync)
            {
                // The host's last-chance exception handler may still write after the log is closed.
                if (disposed)
                    return;
                file?.WriteLine(line);
                if (isConsoleVisible)
                    Console.WriteLine(line);
            }
        }

        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                file?.Dispose();
                file = null;
            }
        }
    }
}
