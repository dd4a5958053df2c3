/*
 * Text box that answers the dialog-code query with want-all-keys, so keys like Tab and Enter reach
 * it rather than dialog navigation.
 */
using System;

class DialogCodeTextBox : System.Windows.Forms.TextBox
{
    private const int WM_GETDLGCODE = 0x0087;
    private const int DLGC_WANTALLKEYS = 0x0004;
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
        if (m.Msg == WM_GETDLGCODE)
        {
            m.Result = new IntPtr(DLGC_WANTALLKEYS);
            return;
        }
        base.WndProc(ref m);
    }
}
