/*
 * Bridges Microsoft.Extensions.Logging to the host log. CreateLogger returns a logger per category
 * name, and each logger prefixes the category to the formatted message before passing it to the
 * shared SerializableLog. Trace, Debug and Information become INFO, Warning becomes WARN, and
 * Error and Critical become ERROR.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Brarovo.Front.Api.Host.Logging
{
    /// <summary>
    /// Routes Microsoft.Extensions.Logging output (of the RPC library) into the host log.
    /// </summary>
    internal sealed class SerializableLogProvider : ILoggerProvider
    {
        private readonly SerializableLog log;

        public SerializableLogProvider(SerializableLog log)
        {
            this.log = log ?? throw new ArgumentNullException(nameof(log));
        }

        public ILogger CreateLogger(string categoryName) => new Logger(log, categoryName);

        /// <summary>
        /// Nothing is released; the SerializableLog passed in is not touched.
        /// </summary>
        public void Dispose()
        {
        }

        private sealed class Logger : ILogger
        {
            private readonly SerializableLog log;
            private readonly string categoryName;

            public Logger(SerializableLog log, string categoryName)
            {
                this.log = log;
                this.categoryName = categoryName;
            }

            /// <summary>
            /// Scopes are not tracked. A using block over this null result is still valid C#.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => null;

            /// <summary>
            /// Every level except None is reported enabled, so no filtering happens here.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                var message = $"{categoryName}: {formatter(state, exception)}";
                // LogLevel.None matches no case and writes nothing.
                switch (logLevel)
                {
                    case LogLevel.Trace:
                    case LogLevel.Debug:
                    case LogLevel.Information:
                        log.Info(message);
                        break;
                    case LogLevel.Warning:
                        log.Warn(message);
                        break;
                    case LogLevel.Error:
                    case LogLevel.Critical:
                        // SerializableLog.Error appends the exception after a newline when it is
                        // not null. For example, "Cat: failed" plus an exception gives two or more
                        // lines.
                        log.Error(message, exception);
                        break;
                }
            }
        }
    }
}
