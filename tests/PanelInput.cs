using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ITiPropertyBrowser2025;

/// <summary>
/// Input to the panel as a user gives it: a click on a row's value cell and a key press, each with
/// the modal dialogs it opens answered by the handler.
/// </summary>
static class PanelInput
{
    /// <summary>
    /// A click on the value cell of the first row of that name, raised by the grid itself.
    /// </summary>
    public static List<Form> Click(frmIPropBrowser panel, string name, Action<Form> handle = null)
    {
        int row = panel.propertyGrid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name).Index;
        return ModalDialogs.Run(() => typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(panel.propertyGrid, new object[] { new DataGridViewCellEventArgs(1, row) }), handle);
    }

    /// <summary>
    /// A key press as the message loop hands it to the panel's key filter.
    /// </summary>
    public static List<Form> Press(frmIPropBrowser panel, Keys key, Action<Form> handle = null)
    {
        var message = Message.Create(panel.valueTextBox.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
        return ModalDialogs.Run(() => ((KeyBindingManager)Field(panel, "controller")).PreFilterMessage(ref message), handle);
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
