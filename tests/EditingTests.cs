/*
 * Each test starts from a fresh sample model with the part active and the add-in activated as on
 * its first load. It then adds five user-defined properties of the four value types through the
 * Options dialog and gives the last one, which the part lacks, a value list. Tests click a
 * property's value cell, change the editor that opens and press a key through PanelInput. They
 * check the editor chosen, the value written to the part's user-defined property set and any
 * message box. Dispose deactivates the add-in and clears PanelTables, so no test sees another's
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using InventorHost;
using ITiPropertyBrowser2025;
using Xunit;
using Application = Inventor.Application;
using TextBox = System.Windows.Forms.TextBox;

/// <summary>
/// Editing in the panel, the new-property dialog, the value-list context menu and the asset
/// calls behind them. The panel is made editable through the Options
/// dialog as a user does it: user-defined properties of the sample part are added and OK pressed.
/// </summary>
public class EditingTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so every test gets its own model to change.
    /// </summary>
    private readonly Application app = SampleModel.Build();
    private readonly PartDocument part;
    private readonly PropertySet custom;
    private readonly StandardAddInServer server = new StandardAddInServer();
    private readonly frmIPropBrowser panel;

    public EditingTests()
    {
        // Documents[1] is the sample part; it is activated before the add-in starts so the panel
        // works on it.
        part = (PartDocument)app.Documents[1];
        custom = part.PropertySets["Inventor User Defined Properties"];
        part.Activate();
        PanelTables.Clear();
        // true is the first-load flag; ModalDialogs closes any dialog that activation opens.
        ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
        panel = (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
        // The Options dialog is answered in its handler: each property is added through
        // frmBenDefIpropDefinieren, then OK hands the rows to the panel, which makes the grid
        // editable.
        ModalDialogs.Run(() => panel.optionsButton.PerformClick(), form =>
        {
            var options = (frmIPropsAuswählen)form;
            // Name and type index in frmBenDefIpropDefinieren: text, date, number, yes/no.
            foreach (var (name, type) in new[] { ("Projekt", 0), ("Blechdicke", 2), ("Prüfdatum", 1), ("Zugekauft", 3), ("Neu", 0) })
            {
                // Each add button click opens its own modal input dialog, answered and confirmed
                // here.
                ModalDialogs.Run(() => ((Button)Field(options, "btnBenDefIPropHinzufügen")).PerformClick(), input =>
                {
                    if (input is frmBenDefIpropDefinieren)
                    {
                        input.Controls["txtName"].Text = name;
                        ((ComboBox)input.Controls["cbWertetyp"]).SelectedIndex = type;
                        ((Button)input.Controls["btnOK"]).PerformClick();
                    }
                });
            }
            // The value list of "Neu", as the list editor leaves it in the table.
            DataTable table = (DataTable)((DataGridView)Field(options, "dataGridView1")).DataSource;
            // Column 3 of the last row, the one for "Neu", takes the value list with entries
            // separated by '|'.
            table.Rows[table.Rows.Count - 1][3] = "Stahl|Guss";
            ((Button)Field(options, "btnOk")).PerformClick();
        });
    }

    [Fact]
    public void ClickOnAValueOpensTheEditorForItsType()
    {
        Click("Projekt");
        Assert.True(panel.valueTextBox.Visible);
        // P-4711 is the value the sample part holds for Projekt.
        Assert.Equal("P-4711", panel.valueTextBox.Text);

        Click("Blechdicke");
        Assert.True(panel.valueTextBox.Visible);
        // A number is edited in the text box, and the parsed value 12.5 is kept in its Tag.
        Assert.Equal(12.5, panel.valueTextBox.Tag);

        Click("Prüfdatum");
        Assert.True(panel.datePicker.Visible);
        Assert.Equal(new DateTime(2024, 3, 1), panel.datePicker.Value);

        Click("Zugekauft");
        Assert.True(panel.valueComboBox.Visible);
        Assert.Equal(ComboBoxStyle.DropDownList, panel.valueComboBox.DropDownStyle);
        // A yes/no property gets a drop-down list with just its two entries, so no free text can
        // be typed.
        Assert.Equal(2, panel.valueComboBox.Items.Count);
    }

    [Fact]
    public void EnterOrLeavingTheRowWritesTheValueToTheDocument()
    {
        Edit("Projekt", () => panel.valueTextBox.Text = "P-0815");
        // Enter writes a text value at once; the same goes for the number below.
        Press(Keys.Enter);
        Edit("Blechdicke", () => panel.valueTextBox.Text = "3.25");
        Press(Keys.Enter);
        Edit("Prüfdatum", () => panel.datePicker.Value = new DateTime(2025, 5, 6));
        // The date is committed by leaving the row: moving the current cell to row 0 does it,
        // inside ModalDialogs so that any dialog it raises is closed.
        ModalDialogs.Run(() => panel.propertyGrid.CurrentCell = panel.propertyGrid.Rows[0].Cells[0]);
        // The document is set to yes first, so choosing no is a real change.
        custom["Zugekauft"].Value = true;
        // The second entry is "no".
        Edit("Zugekauft", () => panel.valueComboBox.SelectedIndex = 1);
        Press(Keys.Enter);

        Assert.Equal("P-0815", custom["Projekt"].Value);
        // 3.25 is stored as a number, not as text.
        Assert.Equal(3.25, custom["Blechdicke"].Value);
        Assert.Equal(new DateTime(2025, 5, 6), custom["Prüfdatum"].Value);
        Assert.Equal(false, custom["Zugekauft"].Value);
        // After each write every editor is hidden again.
        Assert.False(panel.valueTextBox.Visible || panel.datePicker.Visible || panel.valueComboBox.Visible);
    }

    [Fact]
    public void ANumberThatDoesNotParseIsRefusedWithAMessage()
    {
        Click("Blechdicke");
        // The message comes while the text is set, so it is counted here and not by the Enter
        // below.
        var dialogs = ModalDialogs.Run(() => panel.valueTextBox.Text = "zwölf");
        Press(Keys.Enter);

        Assert.Single(dialogs);
        // The box falls back to 12.5, and the document keeps its value.
        Assert.Equal("12.5", panel.valueTextBox.Text);
        Assert.Equal(12.5, custom["Blechdicke"].Value);
    }

    [Fact]
    public void EscapeDropsTheEdit()
    {
        Edit("Projekt", () => panel.valueTextBox.Text = "P-0815");
        // Escape hides the editor and writes nothing.
        Press(Keys.Escape);

        Assert.False(panel.valueTextBox.Visible);
        Assert.Equal("P-4711", custom["Projekt"].Value);
    }

    [Fact]
    public void AReadOnlyFileAsksFirstAndRunsTheHostsEditCommand()
    {
        var file = new System.IO.FileInfo(part.FullFileName) { IsReadOnly = true };
        app.DesignProjectManager.ActiveDesignProject.ProjectType = DesignProjectTypeEnum.kVaultMode;
        // In a vault project a read-only file is asked about once on the click; Yes lets the panel
        // run the host's edit command, which here clears the read-only flag.
        var asked = Click("Projekt", form => form.DialogResult = DialogResult.Yes);
        // The text change runs under ModalDialogs so that a dialog it raises is closed.
        ModalDialogs.Run(() => panel.valueTextBox.Text = "P-0815");
        Press(Keys.Enter);

        Assert.Single(asked);
        file.Refresh();
        Assert.False(file.IsReadOnly);
        Assert.Equal("P-0815", custom["Projekt"].Value);

        // Outside a vault project a read-only file is refused with a message.
        file.IsReadOnly = true;
        app.DesignProjectManager.ActiveDesignProject.ProjectType = DesignProjectTypeEnum.kSingleUserMode;
        Edit("Projekt", () => panel.valueTextBox.Text = "P-0816");
        // In single-user mode the same read-only file gets one message on Enter, and the value
        // stays.
        var refused = Press(Keys.Enter);

        Assert.Single(refused);
        Assert.Equal("P-0815", custom["Projekt"].Value);
        // The refusal also leaves frmIPropBrowser.IsInitialized false.
        Assert.False(frmIPropBrowser.IsInitialized);
        file.IsReadOnly = false;
    }

    [Fact]
    public void AMissingPropertyOpensTheNewPropertyDialogWithItsValueList()
    {
        Click("Neu");
        frmIPropNeuAnlegen dialog = null;
        string[] menu = null;
        // Enter on "Neu", which the part lacks, opens frmIPropNeuAnlegen; its checks run in the
        // handler while it is modal.
        Press(Keys.Enter, form =>
        {
            dialog = (frmIPropNeuAnlegen)form;
            var values = (TextBox)Field(dialog, "tbWerte");
            // Showing the menu fills its entries; it is closed again before the dialog is
            // cancelled.
            values.ContextMenuStrip.Show(values, System.Drawing.Point.Empty);
            menu = values.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
            values.ContextMenuStrip.Close();
            Assert.Equal("Neu", ((TextBox)Field(dialog, "tbName")).Text);
            // The five value types and the yes/no pair, each once.
            Assert.Equal(new[] { 5, 2 }, new[] { "cbWertetypen", "cbWerte" }.Select(n => ((ComboBox)Field(dialog, n)).Items.Count));
            ((Button)Field(dialog, "bCancel")).PerformClick();
        });

        Assert.NotNull(dialog);
        // The first nine entries are the menu's own; the value list follows, split at '|'.
        Assert.Equal(new[] { "Stahl", "Guss" }, menu.Skip(9));
        // Cancel adds nothing, so the indexer still throws for the missing name.
        Assert.Throws<ArgumentException>(() => custom["Neu"]);
    }

    [Fact]
    public void TheValueBoxContextMenuEditsTheText()
    {
        Click("Projekt");
        ContextMenuStrip menu = panel.valueTextBox.ContextMenuStrip;
        menu.Show(panel.valueTextBox, System.Drawing.Point.Empty);
        // The nine entries match the value-list menu of CallerPartTests; entry 5 is the delete
        // entry and leaves the box empty here.
        Assert.Equal(9, menu.Items.Count);
        Assert.True(menu.Items[5].Enabled);
        menu.Items[5].PerformClick();
        menu.Close();

        Assert.Equal("", panel.valueTextBox.Text);
    }

    [Fact]
    public void AssetManagerSetsMaterialAndAppearance()
    {
        // The libraries are loaded before any asset is set by name.
        AssetManager.LoadLibraries(app);
        AssetManager.SetMaterial("Aluminum 6061", part, app.ActiveMaterialLibrary, true);
        AssetManager.SetAppearance("Blue", part, app.ActiveAppearanceLibrary);
        // Documents[2] is the assembly; an occurrence there takes its own appearance.
        app.Documents[2].Activate();
        ComponentOccurrence occurrence = ((AssemblyDocument)app.ActiveDocument).ComponentDefinition.Occurrences[1];
        AssetManager.SetAppearance("Yellow", occurrence, app.ActiveAppearanceLibrary);

        Assert.Equal("Aluminum 6061", part.ActiveMaterial.Name);
        Assert.Equal("Blue", part.ActiveAppearance.Name);
        Assert.Equal("Yellow", occurrence.Appearance.Name);
    }

    public void Dispose()
    {
        server.Deactivate();
        PanelTables.Clear();
    }

    /// <summary>
    /// Shorthands over PanelInput for clicking a named property's value cell, pressing keys and
    /// reading private fields; the lists returned are the dialogs seen.
    /// </summary>
    private List<Form> Click(string name, Action<Form> handle = null) => PanelInput.Click(panel, name, handle);

    /// <summary>
    /// The editor is opened first, then the change runs under ModalDialogs so that a dialog it
    /// raises is closed.
    /// </summary>
    private void Edit(string name, Action change)
    {
        Click(name);
        ModalDialogs.Run(change);
    }

    private List<Form> Press(Keys key, Action<Form> handle = null) => PanelInput.Press(panel, key, handle);

    private static object Field(object target, string name) => PanelInput.Field(target, name);
}
