using System;

namespace Brarovo.Front.Api.Host.Logging
{
    /// <summary>
    /// Log handle that crosses into the plugin domain and the plugin API; every write goes to the host's <see cref="Log"/>.
    /// </summary>
    [Serializable]
    internal sealed class SerializableLog : ILog
    {
        private readonly Log log;

        public SerializableLog(Log log)
        {
            this.log = log ?? throw new ArgumentNullException(nameof(log));
        }

        public void Info(string message) => log.Write("INFO", message);

        public void InfoFormat(string format, params object[] args) => Info(string.Format(format, args));

        public void Warn(string message) => log.Write("WARN", message);

        public void Error(string message) => log.Write("ERROR", message);

        public void Error(string message, Exception exception) => Error(exception == null ? message : message + Environment.NewLine + exception);

        public void ErrorFormat(string format, params object[] args) => Error(string.Format(format, args));
    }
}
