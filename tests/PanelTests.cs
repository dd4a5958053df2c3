/*
 * Exercises the panel end to end in the sample host: chosen properties and their values, document
 * activation, transactions, selection and host events, and the panel's buttons, links and menus.
 * Each test gets a new model, server and panel. The constructor fixes settings, empties the static
 * tables and activates the server; Dispose deactivates, disposes the panel and deletes the preset
 * files the Options dialog leaves. ChooseProperties opens Options and adds every name in Shown as
 * a user property, in order, feeding the nested name dialogs from a queue. Most tests therefore
 * start with ShowPart, which activates the part and then chooses the properties.
 */
using System;
using System.Collections.Generic;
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
using File = System.IO.File;
using Path = System.IO.Path;

// Forms and GDI+ under Mono are not safe to drive from two test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main panel as the add-in builds it in the stand-in host: properties are chosen the way a
/// user does it (wrench button, Options dialog, user-defined property names, OK).
/// </summary>
public class PanelTests : IDisposable
{
    /// <summary>
    /// Order matters: the grid must list exactly these names in this order, and Fehlt has no value
    /// in the part.
    /// </summary>
    private static readonly string[] Shown = { "Projekt", "Stückzahl", "Blechdicke", "Prüfdatum", "Zugekauft", "Ablageordner", "Oberfläche", "Fehlt" };
    private readonly Application app = SampleModel.Build();
    private readonly StandardAddInServer server = new StandardAddInServer();
    private readonly frmIPropBrowser panel;

    public PanelTests()
    {
        Settings.Default.IDWiPropsVonErstansicht = true;
        Settings.Default.MasseeigenschaftenInBG = 2;
        // Set true for every test; PathNameOpensAsLink sets it false for its own run.
        Settings.Default.KlickAufLinkÖffnetDatei = true;
        Settings.Default.AutoSync = false;
        PanelTables.Clear();
        ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
        panel = (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
    }

    public void Dispose()
    {
        server.Deactivate();
        panel.Dispose();
        PanelTables.Clear();
        // The Options dialog saves its presets beside the current directory.
        string prefix = frmIPropBrowser.GetConfigPath();
        foreach (string entry in Directory.GetFileSystemEntries(".", prefix + "*"))
        {
            if (Directory.Exists(entry))
            {
                Directory.Delete(entry, true);
            }
            else
            {
                File.Delete(entry);
            }
        }
    }

    private Document Doc(string name)
    {
        // Documents are found by file name; Single throws if none or more than one matches.
        return app.Documents.Cast<Document>().Single(d => Path.GetFileName(d.FullFileName) == name);
    }

    private PropertySet Custom(string document)
    {
        return Doc(document).PropertySets["Inventor User Defined Properties"];
    }

    private string Value(string name)
    {
        return (string)Row(name).Cells[1].Value;
    }

    private DataGridViewRow Row(string name)
    {
        // Single, so each chosen name must appear exactly once; an extra occurrence row would make
        // these lookups throw.
        return panel.propertyGrid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name);
    }

    /// <summary>
    /// Reads a private instance field by name; a wrong name gives null from GetField and then a
    /// NullReferenceException.
    /// </summary>
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Wrench button; in the Options dialog each name is added as a user-defined property, then OK.
    /// </summary>
    private List<Form> ChooseProperties()
    {
        // Holds the names in Shown order; each name dialog an add click opens dequeues the next
        // one.
        var pending = new Queue<string>(Shown);
        return ModalDialogs.Run(() => panel.optionsButton.PerformClick(), form =>
        {
            if (form is frmIPropsAuswählen options)
            {
                // BeginInvoke posts the clicks to the Options form's message loop, so they run
                // once the modal form is up; each add click opens a name dialog that comes back to
                // this same handler.
                options.BeginInvoke(new Action(() =>
                {
                    foreach (string name in Shown)
                    {
                        Field<Button>(options, "btnBenDefIPropHinzufügen").PerformClick();
                    }
                    Field<Button>(options, "btnOk").PerformClick();
                }));
            }
            else if (form is frmBenDefIpropDefinieren input)
            {
                // The name dialog has exactly one text box, and its AcceptButton confirms the
                // name.
                input.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = pending.Dequeue();
                input.AcceptButton.PerformClick();
            }
            else
            {
                // Any other dialog is closed unanswered.
                form.Close();
            }
        });
    }

    private void ShowPart()
    {
        Doc(SampleModel.PartName).Activate();
        ChooseProperties();
    }

    [Fact]
    public void AutomationRefreshesAndSuppressesThePanel()
    {
        ShowPart();
        // The server's Automation object is the server itself; Update and SupressUpdate are called
        // on it.
        var automation = Assert.IsType<StandardAddInServer>(server.Automation);
        Custom(SampleModel.PartName)["Projekt"].Value = "P-0815";
        // Writing a property does not refresh the grid on its own; the old value stays until
        // Update.
        Assert.Equal("P-4711", Value("Projekt"));

        automation.Update();
        Assert.Equal("P-0815", Value("Projekt"));

        // While suppressed, activating the assembly leaves the part's rows, so Blechdicke still
        // reads 12.5; after unsuppressing, the part and then the assembly are activated, and the
        // assembly's row shows the value missing.
        automation.SupressUpdate(true);
        Doc(SampleModel.AssemblyName).Activate();
        Assert.Equal(12.5.ToString(), Value("Blechdicke"));
        automation.SupressUpdate(false);
        Doc(SampleModel.PartName).Activate();
        Doc(SampleModel.AssemblyName).Activate();
        Assert.Equal("Wert fehlt", Value("Blechdicke"));
    }

    [Fact]
    public void FolderSyncOnLoadCopiesTheNamedFolderAndReportsAMissingOne()
    {
        // A unique temp folder, so runs cannot collide.
        string source = Path.Combine(Path.GetTempPath(), "vault-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(source);
        File.WriteAllText(Path.Combine(source, "a.txt"), "a");
        // Made read-only so the copy's flags can be checked below.
        File.SetAttributes(Path.Combine(source, "a.txt"), FileAttributes.ReadOnly);
        // Mono creates the fixed target "c:\Vault_Kopie" as one folder of that name but copies into
        // c:/Vault_Kopie below the current directory.
        Directory.CreateDirectory("c:/Vault_Kopie");
        try
        {
            // Two lines, the source folder last; the load below copies from that folder.
            File.WriteAllText("Pfad_Vault_Kopieren.txt", "alt" + Environment.NewLine + source);
            // Each load builds a panel of its own, which fills the static tables again.
            PanelTables.Clear();
            // A separate server on a fresh model, activated with false, so this load runs apart
            // from the test's own panel.
            ModalDialogs.Run(() => new StandardAddInServer().Activate(new ApplicationAddInSite(SampleModel.Build()), false));
            Assert.Equal("a", File.ReadAllText("c:/Vault_Kopie/a.txt"));
            // The copy drops the read-only flag: masking its attributes with ReadOnly gives 0.
            Assert.Equal(0, (int)(File.GetAttributes("c:/Vault_Kopie/a.txt") & FileAttributes.ReadOnly));

            File.WriteAllText("Pfad_Vault_Kopieren.txt", source + "-fehlt");
            PanelTables.Clear();
            var dialogs = ModalDialogs.Run(() => new StandardAddInServer().Activate(new ApplicationAddInSite(SampleModel.Build()), false));
            // A missing folder is reported in the first dialog the load opens, titled "Fehler".
            Assert.Equal("Fehler", dialogs.First().Text);
        }
        finally
        {
            File.Delete("Pfad_Vault_Kopieren.txt");
            // The read-only flag is cleared so deleting the source folder is not refused.
            File.SetAttributes(Path.Combine(source, "a.txt"), FileAttributes.Normal);
            Directory.Delete(source, true);
            // With MONO_IOMAP set, Mono's own delete maps the backslash and misses that folder.
            System.Diagnostics.Process.Start("rm", "-rf c: \"c:\\Vault_Kopie\"").WaitForExit();
        }
    }

    [Fact]
    public void ChosenPropertiesShowTheirValuesByType()
    {
        // Before any properties are chosen the grid is disabled.
        Assert.False(panel.propertyGrid.Enabled);
        ShowPart();

        Assert.True(panel.propertyGrid.Enabled);
        Assert.Equal(Shown, panel.propertyGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        Assert.Equal("P-4711", Value("Projekt"));
        Assert.Equal("4", Value("Stückzahl"));
        Assert.Equal(12.5.ToString(), Value("Blechdicke"));
        // Dates and numbers are formatted with the current culture, so the expected strings are
        // built the same way.
        Assert.Equal(new DateTime(2024, 3, 1).ToShortDateString(), Value("Prüfdatum"));
        // A false Yes/No value shows as "Nein".
        Assert.Equal("Nein", Value("Zugekauft"));
        Assert.Equal("Wert fehlt", Value("Fehlt"));
        Assert.False((bool)Row("Fehlt").Cells[3].Value);
        // An existing folder is shown as a link.
        Assert.True(Row("Ablageordner").Cells[0].Style.Font.Underline);
        Assert.False(Row("Projekt").Cells[0].Style.Font.Underline);
    }

    [Fact]
    public void ActivationTransactionsAndClosingFollowTheHost()
    {
        ShowPart();
        // The tool groups follow the document type: the paint button's group is on only for the
        // assembly, the drawing radio's group only for the drawing.
        Assert.False(panel.paintButton.Parent.Enabled);

        Doc(SampleModel.AssemblyName).Activate();
        Assert.Equal("Wert fehlt", Value("Blechdicke"));
        Assert.True(panel.paintButton.Parent.Enabled);
        Assert.False(panel.drawingRadio.Parent.Enabled);

        Doc(SampleModel.DrawingName).Activate();
        Assert.True(panel.drawingRadio.Parent.Enabled);
        Assert.False(panel.paintButton.Parent.Enabled);

        Doc(SampleModel.PartName).Activate();
        Custom(SampleModel.PartName)["Projekt"].Value = "P-0815";
        // A plain property write leaves the old value; ending a transaction rereads and shows
        // P-0815, and so does aborting one, which shows P-0816.
        Assert.Equal("P-4711", Value("Projekt"));
        app.TransactionManager.StartTransaction(Doc(SampleModel.PartName), "Commit").End();
        Assert.Equal("P-0815", Value("Projekt"));
        Custom(SampleModel.PartName)["Projekt"].Value = "P-0816";
        app.TransactionManager.StartTransaction(Doc(SampleModel.PartName), "Abort").Abort();
        Assert.Equal("P-0816", Value("Projekt"));

        string partFile = Doc(SampleModel.PartName).FullFileName;
        // ToList copies the collection first, since closing documents changes app.Documents during
        // the loop.
        foreach (Document document in app.Documents.Cast<Document>().ToList())
        {
            document.Close();
        }
        // With every document closed the grid is empty; reopening the part file shows its last
        // written value again.
        Assert.Equal(0, panel.propertyGrid.Rows.Count);
        app.Documents.Open(partFile);
        Assert.Equal("P-0816", Value("Projekt"));
    }

    [Fact]
    public void ModelingOccurrenceAndStyleEventsRefreshTheGrid()
    {
        ShowPart();
        var part = (PartDocument)Doc(SampleModel.PartName);
        // Each step writes a new value (P-1, P-2, …) just before its change, so each assert proves
        // that this change alone made the grid reread.
        int n = 0;
        foreach (Action change in new Action[]
        {
            () => part.ComponentDefinition.Features.Add("Bohrung"),
            () => part.ComponentDefinition.Features[1].Suppressed = true,
            () => part.ComponentDefinition.Parameters.UserParameters[1].Expression = "130 mm",
            () => part.ActiveAppearance = app.ActiveAppearanceLibrary.AppearanceAssets["Red"].CopyTo(part),
            () => part.Update(),
            () => part.Save(),
            () => app.CommandManager.ControlDefinitions.AddButtonDefinition("Leerlauf", "Inventor::Idle").Execute(),
        })
        {
            Custom(SampleModel.PartName)["Projekt"].Value = "P-" + ++n;
            change();
            Assert.Equal("P-" + n, Value("Projekt"));
        }

        var assembly = (AssemblyDocument)Doc(SampleModel.AssemblyName);
        assembly.Activate();
        Custom(SampleModel.AssemblyName)["Projekt"].Value = "B-1";
        // Grounding an occurrence is the assembly event here; the grid then shows B-1, written
        // just before.
        assembly.ComponentDefinition.Occurrences[1].Grounded = true;
        Assert.Equal("B-1", Value("Projekt"));
    }

    [Fact]
    public void SelectedOccurrenceShowsItsDocument()
    {
        ShowPart();
        var assembly = (AssemblyDocument)Doc(SampleModel.AssemblyName);
        assembly.Activate();
        // The assembly has no Blechdicke; selecting the occurrence shows its part's 12.5.
        Assert.Equal("Wert fehlt", Value("Blechdicke"));

        ComponentOccurrence occurrence = assembly.ComponentDefinition.Occurrences[1];
        assembly.SelectSet.Select(occurrence);
        Assert.Equal(12.5.ToString(), Value("Blechdicke"));

        // Hosts above 25 add component rows only for properties marked per instance; none of
        // these is.
        app.SoftwareVersion.Major = 26;
        // Cleared and selected again so the selection is handled under the new host version.
        assembly.SelectSet.Clear();
        assembly.SelectSet.Select(occurrence);
        // The row count equals Shown and the first row has no Tag, so no occurrence rows were
        // added.
        Assert.Equal(Shown.Length, panel.propertyGrid.Rows.Count);
        Assert.Null(panel.propertyGrid.Rows[0].Tag);
    }

    [Fact]
    public void DrawingShowsTheViewModelOrItselfAndKeepsTheChoice()
    {
        // With this setting on, the drawing's own rows gain one extra row at the top, whose value
        // is "M. Muster", as checked below.
        Settings.Default.AngeforderteEingabenAnzeigen = true;
        ShowPart();
        Custom(SampleModel.AssemblyName)["Projekt"].Value = "B-1";
        // The drawing and the assembly hold different Projekt values, so the shown value tells
        // which document the panel reads.
        Custom(SampleModel.DrawingName).Add("Z-1", "Projekt");
        Doc(SampleModel.DrawingName).Activate();
        // With IDWiPropsVonErstansicht set true, the drawing opens on the model view and shows the
        // assembly's B-1.
        Assert.True(panel.drawingRadio.Checked);
        Assert.Equal("B-1", Value("Projekt"));

        panel.CurrentModelRadio.PerformClick();
        Assert.Equal("Z-1", Value("Projekt"));
        // Switching the radio also saves the choice in IDWiPropsVonErstansicht, and switching back
        // sets it true again.
        Assert.False(Settings.Default.IDWiPropsVonErstansicht);
        Assert.Equal("M. Muster", (string)panel.propertyGrid.Rows[0].Cells[1].Value);
        Assert.Equal(Shown.Length + 1, panel.propertyGrid.Rows.Count);

        panel.drawingRadio.PerformClick();
        Assert.Equal("B-1", Value("Projekt"));
        Assert.True(Settings.Default.IDWiPropsVonErstansicht);
    }

    [Fact]
    public void PathNameOpensAsLink()
    {
        Settings.Default.KlickAufLinkÖffnetDatei = false;
        ShowPart();
        // A stand-in for the desktop's file browser records what the link hands it.
        string bin = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(bin);
        string log = Path.Combine(bin, "opened.txt");
        // A shell script named explorer.exe writes its arguments to the log; with its folder put
        // first on PATH, it is found before anything else of that name.
        File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$@\" > " + log + "\n");
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            InvokeGrid("OnCellContentClick", new DataGridViewCellEventArgs(0, Row("Ablageordner").Index));
            // The script runs in its own process, so the test polls up to 100 times 50 ms, five
            // seconds in all, for the log.
            for (int i = 0; i < 100 && !File.Exists(log); i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            // The panel hands over "/select," followed by the folder path.
            Assert.Equal("/select, " + Value("Ablageordner"), File.ReadAllText(log).Trim());
        }
        finally
        {
            // PATH is restored even when the assert fails, since it is shared by the whole
            // process.
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin, true);
        }
    }

    [Fact]
    public void ALinkThatCannotBeOpenedIsReported()
    {
        // An address that no program on PATH can open.
        Custom(SampleModel.PartName)["Ablageordner"].Value = "http://example.invalid/ablage";
        ShowPart();
        // With no program to open it on the path, the shell cannot open the link.
        string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "empty-" + Guid.NewGuid().ToString("N"))).FullName;
        string path = Environment.GetEnvironmentVariable("PATH");
        // PATH holds only an empty folder, so the shell finds nothing to open the link with.
        Environment.SetEnvironmentVariable("PATH", bin);
        try
        {
            var dialogs = ModalDialogs.Run(() => InvokeGrid("OnCellContentClick", new DataGridViewCellEventArgs(0, Row("Ablageordner").Index)));
            // The failure is reported in exactly one dialog titled with the panel's name.
            Assert.Equal("ITi iProperty-Browser", Assert.Single(dialogs).Text);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(bin);
        }
    }

    private void InvokeGrid(string method, object args)
    {
        // Looks up the protected DataGridView method by name and exact argument type, then calls
        // it on the grid as the control itself would.
        typeof(DataGridView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
            .Invoke(panel.propertyGrid, new[] { args });
    }

    [Fact]
    public void OptionsOkFillsThePresetCombo()
    {
        var dialogs = ChooseProperties();
        var options = dialogs.OfType<frmIPropsAuswählen>().Single();
        // The panel's preset combo mirrors the Options dialog's table combo, in its items and in
        // its selection.
        Assert.Equal(options.tableComboBox.Items.Cast<object>(), panel.ConfigSelector.Items.Cast<object>());
        Assert.Equal(options.tableComboBox.SelectedIndex, panel.ConfigSelector.SelectedIndex);
    }

    [Fact]
    public void MassButtonSavesTheChoiceAndRereadsTheDocument()
    {
        ShowPart();
        Doc(SampleModel.AssemblyName).Activate();
        Custom(SampleModel.AssemblyName)["Projekt"].Value = "B-1";
        // Toggling the box stores its state in MasseeigenschaftZuletztAN and rereads the document,
        // so B-1 appears without any other refresh.
        panel.massCheckBox.Checked = !panel.massCheckBox.Checked;
        Assert.True(Settings.Default.MasseeigenschaftZuletztAN);
        Assert.Equal("B-1", Value("Projekt"));
        panel.massCheckBox.Checked = !panel.massCheckBox.Checked;
        Assert.False(Settings.Default.MasseeigenschaftZuletztAN);
    }

    [Fact]
    public void PriorityButtonsSetTheAssemblysSelectionPriority()
    {
        Doc(SampleModel.AssemblyName).Activate();
        panel.partPriorityRadio.PerformClick();
        // Each radio sets the active assembly's selection priority at once.
        Assert.Equal(SelectionPriorityEnum.kPartPriority, app.ActiveDocument.SelectionPriority);
        panel.componentPriorityRadio.PerformClick();
        Assert.Equal(SelectionPriorityEnum.kComponentPriority, app.ActiveDocument.SelectionPriority);
    }

    [Fact]
    public void ScopeComboActivatesTheStateAndEditAllSwitchesTheScope()
    {
        ShowPart();
        ModelStates states = ((PartDocument)Doc(SampleModel.PartName)).ComponentDefinition.ModelStates;
        // The combo lists the part's states in order, the second one named
        // SampleModel.SecondModelState.
        Assert.Equal(new[] { states[1].Name, SampleModel.SecondModelState }, panel.ScopeComboBox.Items.Cast<string>());
        Assert.True(panel.ScopeComboBox.Enabled);
        Assert.Equal("lackiert", Value("Oberfläche"));

        panel.ScopeComboBox.SelectedIndex = 1;
        Assert.Equal(SampleModel.SecondModelState, states.ActiveModelState.Name);
        // Oberfläche differs per state: "lackiert" in the first, "roh" in the second.
        Assert.Equal("roh", Value("Oberfläche"));

        // The box toggles the scope whichever way it starts, so the expected scope is derived from
        // the starting one.
        bool all = states.MemberEditScope == MemberEditScopeEnum.kEditAllMembers;
        panel.editAllCheckBox.Checked = !panel.editAllCheckBox.Checked;
        Assert.Equal(all ? MemberEditScopeEnum.kEditActiveMember : MemberEditScopeEnum.kEditAllMembers, states.MemberEditScope);
        panel.editAllCheckBox.Checked = !panel.editAllCheckBox.Checked;
        Assert.Equal(all ? MemberEditScopeEnum.kEditAllMembers : MemberEditScopeEnum.kEditActiveMember, states.MemberEditScope);

        // With an occurrence selected, the box shows and switches the scope of its document.
        var assembly = (AssemblyDocument)Doc(SampleModel.AssemblyName);
        assembly.Activate();
        // Part set to all members and assembly to active member: the box shows checked, the part's
        // scope, and unchecking it changes the part while the assembly keeps its own.
        states.MemberEditScope = MemberEditScopeEnum.kEditAllMembers;
        assembly.ComponentDefinition.ModelStates.MemberEditScope = MemberEditScopeEnum.kEditActiveMember;
        assembly.SelectSet.Select(assembly.ComponentDefinition.Occurrences[1]);
        Assert.True(panel.editAllCheckBox.Enabled && panel.editAllCheckBox.Checked);
        panel.editAllCheckBox.Checked = false;
        Assert.Equal(MemberEditScopeEnum.kEditActiveMember, states.MemberEditScope);
        Assert.Equal(MemberEditScopeEnum.kEditActiveMember, assembly.ComponentDefinition.ModelStates.MemberEditScope);
    }

    [Fact]
    public void SearchButtonOpensTheSearchDialog()
    {
        ShowPart();
        Doc(SampleModel.AssemblyName).Activate();
        // The search dialog first reports its preset file, whose path it builds differently.
        ModalDialogs.Run(() => panel.searchButton.PerformClick());
        // The search form stays open after Run returns, so it is found among the open forms and
        // closed by hand.
        Form search = System.Windows.Forms.Application.OpenForms.OfType<frmSuchen>().Single();
        search.Close();
    }

    [Fact]
    public void SyncButtonOpensTheSyncDialog()
    {
        ShowPart();
        Doc(SampleModel.DrawingName).Activate();
        // From a drawing, the sync button opens exactly one dialog, the sync form.
        var dialogs = ModalDialogs.Run(() => panel.syncButton.PerformClick());
        Assert.IsType<frmIPropSync>(Assert.Single(dialogs));
    }

    [Fact]
    public void SearchBoxMenuHasTheEditCommandsAndOpenFolder()
    {
        Assert.True(panel.SearchTextBox.Visible);
        // The search box shares the grid's context menu.
        Assert.Same(panel.GridContextMenu, panel.SearchTextBox.ContextMenuStrip);
        panel.SearchTextBox.Text = Path.GetTempPath();
        panel.GridContextMenu.Show(panel.SearchTextBox, 1, 1);
        // With a path typed and the menu shown, the menu holds ten items, and item 7 selects all
        // of the search text.
        Assert.Equal(10, panel.GridContextMenu.Items.Count);
        panel.GridContextMenu.Items[7].PerformClick();
        Assert.Equal(panel.SearchTextBox.TextLength, panel.SearchTextBox.SelectionLength);
        panel.GridContextMenu.Close();
    }

    [Fact]
    public void DoubleClickOnTheStateLabelShowsTheEventStatistics()
    {
        // OnDoubleClick is protected on Control, so it is raised by reflection on the state label;
        // exactly one dialog must open.
        var dialogs = ModalDialogs.Run(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(panel.MessageLabel, new object[] { EventArgs.Empty }));
        Assert.Single(dialogs);
    }
}
