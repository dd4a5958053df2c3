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
            Byte p0,
            Byte p1,
            Int32 p2,
            Int32 p3
            );
        private const Byte Key_DOWN = 0x26;
        private const Byte Key_UP = 0x28;
        private const Int32 KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const Int32 KEYEVENTF_KEYUP = 0x0002;

        /// <summary>
        /// https://docs.microsoft.com/en-us/windows/win32/inputdev/wm-keydown
        /// </summary>
        public static void KeyDown()
        {
            // KeyDown sends Key_UP and KeyUp sends Key_DOWN; each call sends a press then a
            // release of one key.
            keybd_event(Key_UP, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(Key_UP, 0, KEYEVENTF_KEYUP, 0);
        }

        public static void KeyUp()
        {
            keybd_event(Key_DOWN, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(Key_DOWN, 0, KEYEVENTF_KEYUP, 0);
        }
    }
}
