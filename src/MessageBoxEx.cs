/*
 * Passes each of its seven Show overloads straight to the MessageBox.Show overload with the same
 * parameters and returns that DialogResult, adding no behaviour of its own.
 */
using System.Windows.Forms;

/// <summary>
/// Message box with the Show overloads the add-in calls, handed on to MessageBox.
/// </summary>
internal static class MessageBoxEx
{
    /// <summary>
    /// Without an owner, MessageBox.Show takes the currently active window as owner.
    /// </summary>
    public static DialogResult Show(string text, string caption)
    {
        return MessageBox.Show(text, caption);
    }

    public static DialogResult Show(IWin32Window owner, string text, string caption)
    {
        return MessageBox.Show(owner, text, caption);
    }

    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return MessageBox.Show(text, caption, buttons, icon);
    }

    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
    {
        return MessageBox.Show(owner, text, caption, buttons);
    }

    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return MessageBox.Show(owner, text, caption, buttons, icon);
    }

    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
    {
        return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    /// <summary>
    /// The only overload with MessageBoxOptions, such as right-aligned or right-to-left text; it
    /// takes no owner.
    /// </summary>
    public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
    {
        return MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
    }
}
