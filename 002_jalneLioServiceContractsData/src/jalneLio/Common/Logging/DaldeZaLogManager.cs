/*
 * Adapts log4net to the ILog interface. GetLogger fetches the log4net logger for a type and wraps
 * it in a private adapter. The adapter forwards each call to the log4net method of the same level.
 */
using System;

namespace jalneLio.Common.Logging
{
    /// <summary>
    /// Hands out loggers that write through log4net.
    /// </summary>
    public static class DaldeZaLogManager
    {
        public static ILog GetLogger(Type type) => new Log4NetLog(log4net.LogManager.GetLogger(type));

        private sealed class Log4NetLog : ILog
        {
            private readonly log4net.ILog log;

            public Log4NetLog(log4net.ILog log) => this.log = log;

            public void Debug(string message) => log.Debug(message);
            public void Warn(string message) => log.Warn(message);
            public void Error(string message) => log.Error(message);
            /// <summary>
            /// log4net receives the exception object and formats it itself.
            /// </summary>
            public void Error(string message, Exception exception) => log.Error(message, exception);
        }
    }
}
