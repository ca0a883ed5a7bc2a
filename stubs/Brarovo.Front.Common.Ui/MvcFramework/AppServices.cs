// Stand-in for the product's small application services: the navigation action log, the single-instance guard, the version helper and the theme brushes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Media;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    /// <summary>Keeps the last navigation steps for the debug popup and error reports.</summary>
    public sealed class ActionLog
    {
        private const int Capacity = 100;
        private readonly Queue<string> entries = new Queue<string>();

        public static ActionLog Instance { get; } = new ActionLog();

        public string[] GetLogStrings()
        {
            lock (entries)
                return entries.ToArray();
        }

        public void LogNavigationTo(Type state) => Add("Navigate to", state);
        public void LogNavigationFrom(Type state) => Add("Navigate from", state);
        public void LogNavigationBackTo(Type state) => Add("Navigate back to", state);
        public void LogNavigationBackFrom(Type state) => Add("Navigate back from", state);

        private void Add(string action, Type state)
        {
            lock (entries)
            {
                entries.Enqueue($"{DateTime.Now:HH:mm:ss} {action} {state?.Name ?? "-"}");
                while (entries.Count > Capacity)
                    entries.Dequeue();
            }
        }
    }

    /// <summary>One running instance per name, through a named mutex.</summary>
    public static class SingleInstance
    {
        private static readonly List<Mutex> ownedMutexes = new List<Mutex>();

        public static bool IsFirstInstance(string name)
        {
            var mutex = new Mutex(true, name, out var createdNew);
            if (createdNew)
                ownedMutexes.Add(mutex);
            else
                mutex.Dispose();
            return createdNew;
        }

        /// <summary>Waits until the instance holding the name has exited.</summary>
        public static void Wait(string name)
        {
            using (var mutex = new Mutex(false, name))
            {
                try
                {
                    mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
                mutex.ReleaseMutex();
            }
        }
    }

    public static class EnvironmentHelper
    {
        public static string GetMainVersion()
        {
            var version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            return $"{version.Major}.{version.Minor}";
        }
    }
}

namespace Brarovo.Front.Common.Ui.Resources.Theme
{
    /// <summary>The theme brushes, created once and dropped by ResetCache.</summary>
    public static class ThemeManager
    {
        private static readonly Dictionary<string, Brush> cache = new Dictionary<string, Brush>();

        public static Brush Window_Background => Get(nameof(Window_Background), Color.FromRgb(0x2B, 0x2B, 0x2B));
        public static Brush LoginView_Top_Background => Get(nameof(LoginView_Top_Background), Color.FromRgb(0x1E, 0x1E, 0x1E));

        public static void ResetCache() => cache.Clear();

        private static Brush Get(string key, Color color)
        {
            if (!cache.TryGetValue(key, out var brush))
                cache[key] = brush = new SolidColorBrush(color);
            return brush;
        }
    }
}
