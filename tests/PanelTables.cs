using ITiPropertyBrowser2025;

/// <summary>
/// The panel's constructor fills these static tables and throws when they are filled already, as
/// happens once per host process; each test that builds a panel starts and ends with them empty.
/// </summary>
static class PanelTables
{
    public static void Clear()
    {
        InventorIProperties.InternalNameToDialogLabel.Clear();
        InventorIProperties.DialogLabelToInternalName.Clear();
        InventorIProperties.InternalNameToColumnheader.Clear();
    }
}
