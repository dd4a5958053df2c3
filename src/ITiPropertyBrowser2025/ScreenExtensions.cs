using System.Drawing;

namespace System.Windows.Forms
{
    public enum DpiType
    {
        Effective = 0,
        Angular = 1,
        Raw = 2
    }

    public static class ScreenExtensions
    {
        /// <summary>
        /// DPI of the screen, read from a Graphics of the desktop; all screens share it.
        /// </summary>
        public static void GetDpi(this Screen screen, DpiType dpiType, out uint dpiX, out uint dpiY)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = (uint)graphics.DpiX;
                dpiY = (uint)graphics.DpiY;
            }
        }
    }
}
