using System;

namespace Brarovo.Front.Api.Tests.Framework
{
    /// <summary>The log handed to PluginContext by a test process: writes to the test output.</summary>
    public sealed class Logger : ILog
    {
        public void Info(string message) => Write("INFO", message);

        public void Warn(string message) => Write("WARN", message);

        public void Error(string message) => Write("ERROR", message);

        public void Error(string message, Exception exception) => Write("ERROR", message + Environment.NewLine + exception);

        private static void Write(string level, string message) => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} [{level}] {message}");
    }
}
