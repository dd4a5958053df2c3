using System;
using System.Runtime.InteropServices;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// Sends arrow key presses to move the selection in an open menu.
    /// </summary>
    public static class Keyboard
    {
        [DllImport("user32.dll")]
        private static extern UInt32 keybd_event(
            Byte bVk,
            Byte bScan,
            Int32 dwFlags,
            Int32 dwExtraInfo
            );
        private const Byte VK_UP = 0x26;
        private const Byte VK_DOWN = 0x28;
        private const Int32 KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const Int32 KEYEVENTF_KEYUP = 0x0002;

        /// <summary>
        /// https://docs.microsoft.com/en-us/windows/win32/inputdev/wm-keydown
        /// </summary>
        public static void KeyDown()
        {
            // KeyDown sends VK_DOWN and KeyUp sends VK_UP; each call sends a press then a
            // release of one key.
            keybd_event(VK_DOWN, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(VK_DOWN, 0, KEYEVENTF_KEYUP, 0);
        }

        public static void KeyUp()
        {
            keybd_event(VK_UP, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(VK_UP, 0, KEYEVENTF_KEYUP, 0);
        }
    }
}
