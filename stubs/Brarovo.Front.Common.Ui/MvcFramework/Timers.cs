// Stand-in for the product's UI timers (Ticker, IdleTimer, IdleTimeHelper): wall-clock ticks on the UI dispatcher and the idle-time poll behind the auto-logout.
using System;
using System.Reactive.Disposables;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public sealed class TickerEventArgs : EventArgs
    {
        public TickerEventArgs(DateTime signalTime)
        {
            SignalTime = signalTime;
        }

        public DateTime SignalTime { get; }
    }

    /// <summary>Raises SecondElapsed every second and MinuteElapsed when the minute changes, on the dispatcher of the thread that first used it.</summary>
    public sealed class Ticker
    {
        private static Ticker instance;
        private readonly DispatcherTimer timer;
        private int lastMinute = -1;

        private Ticker()
        {
            timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (s, e) =>
            {
                var now = DateTime.Now;
                SecondElapsed?.Invoke(this, new TickerEventArgs(now));
                if (now.Minute != lastMinute)
                {
                    lastMinute = now.Minute;
                    MinuteElapsed?.Invoke(this, new TickerEventArgs(now));
                }
            };
            timer.Start();
        }

        public static Ticker Instance => instance ?? (instance = new Ticker());

        public event EventHandler<TickerEventArgs> SecondElapsed;
        public event EventHandler<TickerEventArgs> MinuteElapsed;

        public void Stop() => timer.Stop();
    }

    /// <summary>Calls the action every few seconds while started and not suspended; suspensions are counted.</summary>
    public sealed class IdleTimer
    {
        private readonly DispatcherTimer timer;
        private int suspendCount;

        public IdleTimer(Action onElapsed)
        {
            timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            timer.Tick += (s, e) =>
            {
                if (!IsSuspended)
                    onElapsed();
            };
        }

        public bool IsSuspended => suspendCount > 0;

        public void Start() => timer.Start();

        public void Stop() => timer.Stop();

        public IDisposable Suspend()
        {
            suspendCount++;
            return Disposable.Create(() => suspendCount--);
        }
    }

    public static class IdleTimeHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LastInputInfo
        {
            public uint Size;
            public uint Time;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LastInputInfo info);

        /// <summary>Time since the last keyboard or mouse input of the session.</summary>
        public static TimeSpan GetIdleTime()
        {
            var info = new LastInputInfo { Size = (uint)Marshal.SizeOf(typeof(LastInputInfo)) };
            if (!GetLastInputInfo(ref info))
                return TimeSpan.Zero;
            return TimeSpan.FromMilliseconds(unchecked((uint)Environment.TickCount - info.Time));
        }
    }
}
