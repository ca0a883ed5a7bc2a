using System;
using System.Runtime.InteropServices;

namespace Brarovo.Front.Api.Host.ConsoleUtils
{
    /// <summary>
    /// The console window of the host process. Only Windows has one; elsewhere it neither exists nor hides.
    /// </summary>
    internal static class ConsoleWindow
    {
        private const int SwHide = 0;

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static bool Exists() => IsWindows && GetConsoleWindow() != IntPtr.Zero;

        public static void Hide()
        {
            if (IsWindows)
                ShowWindow(GetConsoleWindow(), SwHide);
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
