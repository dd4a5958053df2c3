/*
 * Drives the add-in's main panel through a sample host model to check which rows it shows, which
 * it locks and which edits reach the documents. xUnit builds a new instance per test, so each test
 * gets its own model and server from the field initializers. The constructor fixes the settings
 * these rules depend on, empties the static label tables and activates the server, then finds the
 * panel. Tests choose properties through the Options dialog with Choose, then act with Click and
 * Press, which answer the modal dialogs an action opens. Dispose deactivates the server and resets
 * the tables and the two settings tests change.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using InventorHost;
using ITiPropertyBrowser2025;
using ITiPropertyBrowser2025.Properties;
using Xunit;
using Application = Inventor.Application;

/// <summary>
/// The main panel's rules for what it shows and writes: the properties are chosen in
/// the Options dialog as a user does it, with their flags and value lists set in its table.
/// </summary>
public class PanelRuleTests : IDisposable
{
    /// <summary>
    /// Documents 1 and 2 of this model are taken below as the part and the assembly, and document 3
    /// as the drawing.
    /// </summary>
    private readonly Application app = SampleModel.Build();
    private readonly StandardAddInServer server = new StandardAddInServer();
    private readonly frmIPropBrowser panel;
    private readonly PartDocument part;
    private readonly AssemblyDocument assembly;

    public PanelRuleTests()
    {
        // Set before Activate so every panel starts from the same settings, whatever an earlier
        // test left in the shared settings store.
        Settings.Default.IDWiPropsVonErstansicht = true;
        Settings.Default.MasseeigenschaftenInBG = 2;
        Settings.Default.AutoSync = false;
        part = (PartDocument)app.Documents[1];
        assembly = (AssemblyDocument)app.Documents[2];
        // Must come before Activate, which builds the panel and fills these tables again.
        PanelTables.Clear();
        // Run inside ModalDialogs.Run so a modal dialog opened during activation does not block
        // the test thread.
        ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
        // The panel is reached the way the host exposes it: the first child handle of the dockable
        // window named "ITi iProperty-Browser", turned back into the form with Control.FromHandle.
        panel = (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
    }

    public void Dispose()
    {
        server.Deactivate();
        PanelTables.Clear();
        // Settings are a shared static store, so the two a test may change are put back here; the
        // others are set again by every constructor.
        Settings.Default.BibliotheksordnerEdit = false;
        Settings.Default.MaxExemplare = 50;
    }

    [Fact]
    public void DocumentRowsAreReadableAndFollowTheDocumentRules()
    {
        part.Activate();
        Choose(new[] { "Projekt", "Oberfläche", "VOF-POSITION" });

        // The search box covers no row.
        Assert.True(panel.SearchTextBox.Visible);
        foreach (DataGridViewRow row in panel.propertyGrid.Rows)
        {
            // With false, GetRowDisplayRectangle gives each row's rectangle without clipping, so
            // any overlap with the search box fails the test.
            Assert.False(panel.SearchTextBox.Bounds.IntersectsWith(panel.propertyGrid.GetRowDisplayRectangle(row.Index, false)));
        }
        // Every model state's value is collected for the highlight and the tooltip.
        Assert.Contains(SampleModel.SecondModelState, (string)Row("Oberfläche").Cells[5].Value);

        // In an assembly the position is shown as missing and cannot be changed.
        assembly.PropertySets["Inventor User Defined Properties"].Add("7", "VOF-POSITION");
        assembly.Activate();
        // The assembly does hold the value "7", yet its row reads "Wert fehlt", and cell 2 is set
        // for it.
        Assert.Equal("Wert fehlt", Value("VOF-POSITION"));
        Assert.True((bool)Row("VOF-POSITION").Cells[2].Value);
    }

    [Fact]
    public void OccurrenceRowsListTheInstancePropertiesAndTheirMass()
    {
        // Column 6 of the Options table is set for Projekt and Masse but not for Blechdicke, so
        // only those two may get occurrence rows.
        Choose(new[] { "Projekt", "Masse", "Blechdicke" }, ("Projekt", 6, true), ("Masse", 6, true));
        ComponentOccurrence occurrence = assembly.ComponentDefinition.Occurrences[1];
        occurrence.OccurrencePropertySetsEnabled = true;
        occurrence.OccurrencePropertySets["Kundendefiniert"].Add("O-1", "Projekt");
        occurrence.OccurrencePropertySets["Kundendefiniert"].Add("2,5", "Masse");
        // Set after Choose and before the selection below, which is when the panel builds the
        // occurrence rows.
        app.SoftwareVersion.Major = 26;

        assembly.SelectSet.Select(occurrence);

        // Occurrence rows carry the occurrence in their Tag; the names and values of those rows
        // are flattened pairwise in row order, and Blechdicke has none.
        Assert.Equal(new object[] { "Projekt", "O-1", "Masse", "2,5" }, panel.propertyGrid.Rows.Cast<DataGridViewRow>()
            .Where(r => r.Tag == occurrence).SelectMany(r => new[] { r.Cells[0].Value, r.Cells[1].Value }));
    }

    [Fact]
    public void AMassEditIsWrittenToTheDocument()
    {
        part.PropertySets["Inventor User Defined Properties"].Add("1", "Masse");
        part.Activate();
        Choose(new[] { "Masse" });

        // The edit follows a user's order: click the value cell, type into the value box, then
        // Enter, which the panel's key filter turns into the write.
        Click("Masse");
        ModalDialogs.Run(() => panel.valueTextBox.Text = "3");
        Press(Keys.Enter);

        // The typed "3" reaches the part's mass properties as 3.0, not only the user property.
        Assert.Equal(3.0, part.ComponentDefinition.MassProperties.Mass);
    }

    [Fact]
    public void ANoToTheEditQuestionRefusesTheEdit()
    {
        // Projekt is marked per instance so the occurrence gets a row of its own in the second
        // half.
        Choose(new[] { "Projekt" }, ("Projekt", 6, true));
        // With the project in Vault mode and both files read-only, the click and the Enter each
        // raise a question, and the handler no answers every one of them with No.
        app.DesignProjectManager.ActiveDesignProject.ProjectType = DesignProjectTypeEnum.kVaultMode;
        ComponentOccurrence occurrence = assembly.ComponentDefinition.Occurrences[1];
        occurrence.OccurrencePropertySetsEnabled = true;
        Inventor.Property instance = occurrence.OccurrencePropertySets["Kundendefiniert"].Add("O-1", "Projekt");
        Action<Form> no = form => form.DialogResult = DialogResult.No;
        foreach (string file in new[] { part.FullFileName, assembly.FullFileName })
        {
            new FileInfo(file).IsReadOnly = true;
        }

        // A row of the part, asked about the part.
        part.Activate();
        var asked = Click("Projekt", no);
        ModalDialogs.Run(() => panel.valueTextBox.Text = "P-0815");
        asked.AddRange(Press(Keys.Enter, no));
        // Two questions, one from the click and one from Enter; both are refused, so the part
        // keeps P-4711.
        Assert.Equal(2, asked.Count);
        Assert.Equal("P-4711", part.PropertySets["Inventor User Defined Properties"]["Projekt"].Value);

        // An occurrence row, asked about the assembly that holds the occurrence.
        app.SoftwareVersion.Major = 26;
        assembly.Activate();
        assembly.SelectSet.Select(occurrence);
        // Click takes the first row named Projekt, which here is the occurrence's and not the
        // assembly's.
        asked = Click("Projekt", no);
        ModalDialogs.Run(() => panel.valueTextBox.Text = "O-2");
        asked.AddRange(Press(Keys.Enter, no));
        Assert.Equal(2, asked.Count);
        // The instance property keeps O-1 after both refusals.
        Assert.Equal("O-1", instance.Value);
    }

    [Fact]
    public void TheReadOnlyRowWithATextValueSelectsThatEntry()
    {
        // Name and value come from the add-in's string table, so the test follows whatever text
        // that table holds.
        string name = StringTable.GetString(30014);
        part.PropertySets["Inventor User Defined Properties"].Add(StringTable.GetString(29707), name);
        part.Activate();
        Choose(new[] { name });

        Click(name);

        // For this row the click loads the combo box with the row's current value already
        // selected.
        Assert.Equal(StringTable.GetString(29707), panel.valueComboBox.SelectedItem);
    }

    [Fact]
    public void PickingAStateWithAFeatureSelectedActivatesIt()
    {
        part.Activate();
        Choose(new[] { "Projekt" });
        // A feature is selected before the scope changes; that selection is the case under test.
        part.SelectSet.Select(part.ComponentDefinition.Features.Add("Bohrung"));

        // Index 1 is the part's second model state.
        panel.ScopeComboBox.SelectedIndex = 1;

        Assert.Equal(SampleModel.SecondModelState, part.ComponentDefinition.ModelStates.ActiveModelState.Name);
    }

    [Fact]
    public void LibraryEditingIsSwitchedOffAgainOnAnX0Release()
    {
        Settings.Default.BibliotheksordnerEdit = true;
        part.PropertySets["Inventor User Defined Properties"].Add("Steel", "Material");
        part.Activate();
        // Column 3 of the Options table is the value list, so entry 0 of the combo below is
        // Aluminum 6061.
        Choose(new[] { "Material" }, ("Material", 3, "Aluminum 6061"));
        app.DesignProjectManager.ActiveDesignProject.LibraryPaths.Add(Path.GetDirectoryName(part.FullFileName));
        app.SoftwareVersion.Major = 25;
        app.SoftwareVersion.Minor = 0;
        Click("Material");
        ModalDialogs.Run(() => panel.valueComboBox.SelectedIndex = 0);
        Press(Keys.Enter);

        // The material change goes through, and afterwards the host's library-modifiable flag is
        // false again.
        Assert.Equal("Aluminum 6061", part.ActiveMaterial.Name);
        Assert.False(app._LibraryDocumentModifiable);
    }

    [Fact]
    public void TheMemberLimitCountsTheModelStates()
    {
        // The table's property columns are matched by headings with a hidden suffix, so the grid
        // cannot show the limit; the table is built directly.
        MethodInfo build = typeof(frmIPropBrowser).GetMethod("BuildPropertyTable", BindingFlags.NonPublic | BindingFlags.Instance);
        PropertySet custom = part.PropertySets["Inventor User Defined Properties"];
        ModelStates states = part.ComponentDefinition.ModelStates;
        // With a limit of 2, BuildPropertyTable returns the table within the limit and null beyond
        // it.
        Settings.Default.MaxExemplare = 2;
        // Two states and three differing properties (four table columns) stay within the limit.
        states[2].Activate();
        // Values set while the second state is active make these properties differ between the two
        // states.
        custom["Projekt"].Value = "P-2";
        custom["Stückzahl"].Value = 5;
        Assert.NotNull(build.Invoke(panel, new object[] { part }));

        // Three states against a limit of 2: the build returns null although the differing
        // properties are unchanged.
        states.Add("Drittes");
        Assert.Null(build.Invoke(panel, new object[] { part }));
    }

    [Fact]
    public void AComponentSelectedInTheDrawingsBrowserIsShown()
    {
        Choose(new[] { "Blechdicke" });
        var drawing = (DrawingDocument)app.Documents[3];
        drawing.Activate();
        // In the drawing, before anything is selected, the row has no value.
        Assert.Equal("Wert fehlt", Value("Blechdicke"));

        drawing.BrowserPanes.ActivePane.TopNode.BrowserNodes[1].BrowserNodes[1].DoSelect();

        // Compared through ToString so the decimal separator follows the current culture, as the
        // panel's text does.
        Assert.Equal(12.5.ToString(), Value("Blechdicke"));

        // A virtual component shows its own properties, not the drawing's.
        ComponentOccurrence screw = assembly.ComponentDefinition.Occurrences.AddVirtual("Schraube", app.TransientGeometry.CreateMatrix());
        ((VirtualComponentDefinition)screw.Definition).PropertySets["Inventor User Defined Properties"].Add(3.5, "Blechdicke");
        // The earlier selection is cleared so only the virtual component's node is selected.
        drawing.SelectSet.Clear();
        drawing.BrowserPanes.ActivePane.TopNode.BrowserNodes[1].BrowserNodes[3].DoSelect();
        Assert.Equal(3.5.ToString(), Value("Blechdicke"));
    }

    /// <summary>
    /// Wrench button; each name is added as a user-defined property, the given cells of its row
    /// in the dialog's table are set (3 value list, 6 per instance), then OK.
    /// </summary>
    private void Choose(string[] names, params (string Name, int Column, object Value)[] cells)
    {
        // The handler answers every dialog the wrench click opens: the Options form is filled and
        // confirmed, and any other form is closed unanswered.
        ModalDialogs.Run(() => panel.optionsButton.PerformClick(), form =>
        {
            if (!(form is frmIPropsAuswählen options))
            {
                form.Close();
                return;
            }
            foreach (string name in names)
            {
                // Each add click opens a nested modal name dialog, answered in its own
                // ModalDialogs.Run by typing the name and pressing OK.
                ModalDialogs.Run(() => ((Button)Field(options, "btnBenDefIPropHinzufügen")).PerformClick(), input =>
                {
                    if (input is frmBenDefIpropDefinieren)
                    {
                        input.Controls["txtName"].Text = name;
                        ((Button)input.Controls["btnOK"]).PerformClick();
                    }
                });
            }
            // The dialog's grid is bound to a DataTable, so cells are set in the table, with
            // column 0 holding the name; Single throws if a name is missing or repeated.
            DataTable table = (DataTable)((DataGridView)Field(options, "dataGridView1")).DataSource;
            foreach (var cell in cells)
            {
                table.Rows.Cast<DataRow>().Single(r => (string)r[0] == cell.Name)[cell.Column] = cell.Value;
            }
            ((Button)Field(options, "btnOk")).PerformClick();
        });
    }

    /// <summary>
    /// The first row of that name: an occurrence's rows come before its document's.
    /// </summary>
    private DataGridViewRow Row(string name)
    {
        // First rather than Single, because a name can have both an occurrence row and a document
        // row.
        return panel.propertyGrid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == name);
    }

    private string Value(string name)
    {
        return (string)Row(name).Cells[1].Value;
    }

    private System.Collections.Generic.List<Form> Click(string name, Action<Form> handle = null) => PanelInput.Click(panel, name, handle);

    private System.Collections.Generic.List<Form> Press(Keys key, Action<Form> handle = null) => PanelInput.Press(panel, key, handle);

    private static object Field(object target, string name) => PanelInput.Field(target, name);
}
