/*
 * A minimal logging contract with debug, warning and error writes; error can also take an
 * exception.
 */
using System;

namespace jalneLio.Common.Logging
{
    public interface ILog
    {
        void Debug(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }
}
