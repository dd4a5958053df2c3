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

public class SearchAndPickTests : System.IDisposable
{
    public void Dispose()
    {
        PanelTables.Clear();
    }

    private static frmIPropBrowser Start(Application app, StandardAddInServer server)
    {
        PanelTables.Clear();
        ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
        return (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
    }

    /// <summary>
    /// The panel with the wrench's Options dialog closed with OK, which binds a preset that the
    /// search dialog needs.
    /// </summary>
    private static frmIPropBrowser StartWithPreset(Application app, StandardAddInServer server)
    {
        frmIPropBrowser panel = Start(app, server);
        ModalDialogs.Run(() => panel.optionsButton.PerformClick(), f =>
        {
            if (f is frmIPropsAuswählen)
            {
                ((Button)f.Controls.Find(StringTable.GetString(26496), true)[0]).PerformClick();
            }
        });
        return panel;
    }

    private static ComponentOccurrence Occurrence(Application app, int index)
    {
        return ((AssemblyDocument)app.ActiveDocument).ComponentDefinition.Occurrences[index];
    }

    /// <summary>
    /// Runs DoSelection while a timer acts as the user: the first tick runs the pick, later ticks
    /// press the button of that text on the visible mini toolbar. A pick that never ends is
    /// stopped after two seconds, so the test fails instead of hanging.
    /// </summary>
    private static ObjectsEnumerator Pick(cSelect selector, System.Action pick, string button, out bool aborted)
    {
        int ticks = 0;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            if (++ticks == 1)
            {
                pick();
                return;
            }
            Button found = System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible)
                .SelectMany(f => f.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()))
                .FirstOrDefault(b => b.Text == button && b.Visible);
            if (found != null || ticks > 40)
            {
                timer.Stop();
                found?.PerformClick();
                cSelect.bStillSelecting = false;
            }
        };
        timer.Start();
        try
        {
            return selector.DoSelection(new List<SelectionFilterEnum> { SelectionFilterEnum.kAssemblyOccurrenceFilter }, false, true, true, "", "", null, out aborted);
        }
        finally
        {
            timer.Dispose();
        }
    }

    [Fact]
    public void SearchHighlightsTheChosenResultAndSelectsItOnClose()
    {
        Application app = SampleModel.Build();
        var server = new StandardAddInServer();
        frmIPropBrowser panel = StartWithPreset(app, server);
        // A result set kept from an earlier search (a search itself stops at the hidden
        // property-set name, so the kept set is laid in place as the last search left it).
        var kept = new DataTable("Suchresultat");
        kept.Columns.Add("Bauteil");
        kept.Columns.Add("i-Property");
        kept.Columns.Add("Wert / Operator");
        kept.Rows.Add("Halter:1", "Projekt", "P-4711");
        kept.Rows.Add("Halter:2", "Projekt", "P-4711");
        FieldInfo lastResults = typeof(frmIPropBrowser).GetField("LastSearchResults", BindingFlags.NonPublic | BindingFlags.Instance);
        lastResults.SetValue(panel, kept);

        ModalDialogs.Run(() => panel.searchButton.PerformClick());
        frmSuchen search = System.Windows.Forms.Application.OpenForms.OfType<frmSuchen>().Single();
        DataGridView results = search.Controls.OfType<DataGridView>().Single();
        Assert.Equal(2, results.Rows.Count);
        results.ClearSelection();
        results.Rows[1].Selected = true;

        HighlightSet highlight = app.ActiveDocument.HighlightSets.Cast<HighlightSet>().Single();
        Assert.Equal(new object[] { Occurrence(app, 2) }, highlight.Cast<object>());
        Assert.Equal(new[] { 255, 216, 0 }, new[] { highlight.Color.Red, highlight.Color.Green, highlight.Color.Blue });

        search.Controls.OfType<CheckBox>().Single(c => c.Text == "Auswahlsatz der letzten Suche beibehalten").Checked = true;
        search.Controls.OfType<Button>().Single(b => b.Text == "Bauteile markieren").PerformClick();
        Assert.Equal(new object[] { Occurrence(app, 2) }, app.ActiveDocument.SelectSet.Cast<object>());
        Assert.Empty(highlight.Cast<object>());
        Assert.Same(kept, lastResults.GetValue(panel));
        server.Deactivate();
    }

    [Fact]
    public void SearchWithoutPresetFileOffersOperatorsForAListedProperty()
    {
        Application app = SampleModel.Build();
        var server = new StandardAddInServer();
        frmIPropBrowser panel = StartWithPreset(app, server);
        // The preset file's path is hidden, so the dialog opens with its "no file" message.
        Assert.Single(ModalDialogs.Run(() => panel.searchButton.PerformClick()));
        frmSuchen search = System.Windows.Forms.Application.OpenForms.OfType<frmSuchen>().Single();
        // The drop-down reads the occurrences' property set by a hidden name, so the name it
        // lists and the value type it records are laid in place.
        var names = (ComboBox)Field(search, "comboBox1");
        names.Items.Add("Projekt");
        typeof(frmSuchen).GetField("propertyTypes", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(search, new Dictionary<string, System.Type> { { "Projekt", typeof(string) } });

        names.SelectedIndex = 0;

        var operators = (ComboBox)Field(search, "comboBox2");
        Assert.True(operators.Enabled);
        Assert.Equal(2, operators.Items.Count);
        // The operators that take a value are listed by hidden type names, so one is laid in place.
        operators.Items.Add("beinhaltet");
        operators.SelectedItem = "beinhaltet";
        Assert.True(((Control)Field(search, "tableLayoutValue")).Enabled);
        search.Close();
        server.Deactivate();
    }

    private static object Field(object owner, string name)
    {
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void DoSelectionReturnsThePickOnContinue()
    {
        Application app = SampleModel.Build();
        var selector = new cSelect(app);

        ObjectsEnumerator picked = Pick(selector, () => app.ActiveDocument.SelectSet.Select(Occurrence(app, 2)), "OK", out bool aborted);

        Assert.Equal(new object[] { Occurrence(app, 2) }, picked.Cast<object>());
        Assert.True(selector.ButtonWeiterGeklickt);
        Assert.False(aborted);
        // The pick went to the interaction, not into the document's selection.
        Assert.Equal(0, app.ActiveDocument.SelectSet.Count);
    }

    [Fact]
    public void DoSelectionReturnsNothingOnCancel()
    {
        Application app = SampleModel.Build();
        var selector = new cSelect(app);

        ObjectsEnumerator picked = Pick(selector, () => app.ActiveDocument.SelectSet.Select(Occurrence(app, 2)), "Cancel", out bool aborted);

        Assert.Equal(0, picked.Count);
        Assert.True(selector.ButtonAbbrechenGeklickt);
        Assert.True(aborted);
    }

    [Fact]
    public void PaintBrushListsTheInstancePropertyAndSaysNothingCanBeCopied()
    {
        Application app = SampleModel.Build();
        var server = new StandardAddInServer();
        frmIPropBrowser panel = Start(app, server);
        // The configured list as the Options dialog returns it: one writable instance property.
        var infos = (List<iPropInfo>)typeof(frmIPropBrowser).GetField("PropertyInfos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
        infos.Add(new iPropInfo { iPropName = "Projekt", iPropWerteTyp = "Wert-Text", Exemplar = true });
        app.SoftwareVersion.Major = 26;
        app.ActiveDocument.SelectSet.Select(Occurrence(app, 1));

        List<Form> dialogs = ModalDialogs.Run(() => panel.paintButton.PerformClick());

        // The occurrence's value is read from a property set with a hidden name, so the row is
        // listed struck out and the code's own message says there is nothing to copy.
        DataGridViewRow row = panel.PropertyValueGrid.Rows.Cast<DataGridViewRow>().Single();
        Assert.Equal("Projekt", row.Cells[0].Value);
        Assert.Equal(false, row.Cells[1].Value);
        Assert.True(row.DefaultCellStyle.Font.Strikeout);
        Assert.Single(dialogs);
        Assert.False(panel.LoadingPanel.Visible);
        Assert.Equal(new object[] { Occurrence(app, 1) }, app.ActiveDocument.SelectSet.Cast<object>());
        server.Deactivate();
    }

    [Fact]
    public void ChoiceGridTogglesOnlyTheCheckBoxOfAnOpenRow()
    {
        Application app = SampleModel.Build();
        var server = new StandardAddInServer();
        frmIPropBrowser panel = Start(app, server);
        DataGridView grid = panel.PropertyValueGrid;
        grid.Rows.Add("Projekt", true, "P-4711");
        grid.Rows.Add("Stückzahl", true, "4");
        grid.Rows[1].ReadOnly = true;
        MethodInfo click = typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance);

        click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
        click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 0) });
        click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 1) });

        Assert.Equal(false, grid.Rows[0].Cells[1].Value);
        Assert.Equal(true, grid.Rows[1].Cells[1].Value);
        server.Deactivate();
    }

    [Fact]
    public void HighlightColoursAreFixedAndWindowsColoursKeepTheirAlpha()
    {
        TransientObjects transient = new Application().TransientObjects;

        Inventor.Color red = InventorColorExtensions.CreateColorFromRGBO(transient, InventorColorExtensions.ColorRGBO.Rot);
        Inventor.Color white = InventorColorExtensions.CreateColorFromRGBO(transient, InventorColorExtensions.ColorRGBO.Weiss);
        Inventor.Color windows = InventorColorExtensions.CreateColorFromRGBO(transient, System.Drawing.Color.FromArgb(51, 10, 20, 30));

        Assert.Equal(new object[] { 255, 0, 0, 0.25 }, new object[] { red.Red, red.Green, red.Blue, red.Opacity });
        Assert.Equal(new object[] { 240, 240, 240, 0.5 }, new object[] { white.Red, white.Green, white.Blue, white.Opacity });
        Assert.Equal(new object[] { 10, 20, 30, 0.2 }, new object[] { windows.Red, windows.Green, windows.Blue, windows.Opacity });
    }
}
