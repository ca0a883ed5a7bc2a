// Stand-in for the product's shared framework library (Brarovo.Framework.*): namespace Brarovo.Framework.Common.Helpers,
// the state of the modifier keys (read with user32 GetKeyState where it exists, else no key is pressed).
using System;
using System.Runtime.InteropServices;

namespace Brarovo.Framework.Common.Helpers
{
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
    }

    public static class KeyboardHelper
    {
        private const int VkShift = 0x10, VkControl = 0x11, VkMenu = 0x12;

        [DllImport("user32.dll")]
        private static extern short GetKeyState(int virtualKey);

        private static bool IsDown(int virtualKey)
        {
            try
            {
                return GetKeyState(virtualKey) < 0;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return false;
            }
        }

        public static KeyModifiers Modifiers =>
            (IsDown(VkMenu) ? KeyModifiers.Alt : KeyModifiers.None)
            | (IsDown(VkControl) ? KeyModifiers.Control : KeyModifiers.None)
            | (IsDown(VkShift) ? KeyModifiers.Shift : KeyModifiers.None);

        public static bool IsCtrlPressed => IsDown(VkControl);

        public static bool IsAltPressed => IsDown(VkMenu);
    }
}
