// Stand-in for the product's shared framework library (Brarovo.Framework.Common): constants, exception helpers, the
// profiler and the requirements of plug-in settings pages.
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using log4net;

namespace Brarovo.Framework.Common
{
    public static class GlobalConsts
    {
        /// <summary>How long the warning before an automatic restart (for an update) stays on screen.</summary>
        public static readonly TimeSpan AutoRestartWarningMessageTimeout = TimeSpan.FromSeconds(30);
    }

    public class UnsupportedEnumValueException<T> : NotSupportedException
    {
        public UnsupportedEnumValueException(string name, T value)
            : base($"Value {value} of {name} ({typeof(T).Name}) is not supported.")
        {
            Value = value;
        }

        public T Value { get; }
    }

    public static class ExceptionHelper
    {
        /// <summary>Keeps the original stack trace of an exception that is thrown again (throw ExceptionHelper.PrepareForRethrow(e)).</summary>
        public static Exception PrepareForRethrow(this Exception exception)
        {
            try
            {
                ExceptionDispatchInfo.Capture(exception).Throw();
            }
            catch (Exception captured) when (ReferenceEquals(captured, exception))
            {
            }
            return exception;
        }
    }

    /// <summary>Logs how long a named piece of work took (at Debug level).</summary>
    public sealed class Profiler : IDisposable
    {
        private static readonly ILog Log = LogFactory.Instance.GetLogger<Profiler>();

        private readonly string name;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        private Profiler(string name)
        {
            this.name = name;
        }

        public TimeSpan Elapsed => stopwatch.Elapsed;

        public static Profiler Start(string name, bool checkRetailMode = true) => new Profiler(name);

        public void Dispose()
        {
            stopwatch.Stop();
            Log.DebugFormat("{0}: {1} ms", name, stopwatch.ElapsedMilliseconds);
        }
    }

    /// <summary>On which terminals a plug-in's settings page is offered.</summary>
    [Flags]
    public enum PluginConfigPageRequirements
    {
        None = 0,
        MainTerminal = 1,
        OtherTerminals = 2,
        All = MainTerminal | OtherTerminals,
    }

    public static class PluginConfigPageRequirementsExtensions
    {
        public static bool IsMatch(this PluginConfigPageRequirements requirements) =>
            (requirements & (CashServer.Services.ServiceFactory.Instance.MainCash.IsMainCash
                ? PluginConfigPageRequirements.MainTerminal
                : PluginConfigPageRequirements.OtherTerminals)) != 0;
    }
}
