// Stand-in for the Front plugin API: the log a plugin process hands to PluginContext.
using System;

namespace Brarovo.Front.Api
{
    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }
}
