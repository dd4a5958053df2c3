using System.Collections.Generic;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// Watches the key presses of the application's message loop and raises KeyPressed for the
    /// keys in WatchedKeys. A handler that sets Handled keeps the key from its control.
    /// </summary>
    public class KeyBindingManager : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;

        private bool watching;

        public List<Keys> WatchedKeys { get; } = new List<Keys>();

        public event KeyEventHandler KeyPressed;

        public void Start()
        {
            StartWatching();
        }

        /// <summary>
        /// Starts watching.
        /// </summary>
        public void StartWatching()
        {
            if (!watching)
            {
                Application.AddMessageFilter(this);
                watching = true;
            }
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void StopWatching()
        {
            if (watching)
            {
                Application.RemoveMessageFilter(this);
                watching = false;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN)
            {
                return false;
            }
            Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
            if (!WatchedKeys.Contains(key) || KeyPressed == null)
            {
                return false;
            }
            KeyEventArgs e = new KeyEventArgs(key | Control.ModifierKeys);
            KeyPressed(this, e);
            return e.Handled;
        }
    }
}
