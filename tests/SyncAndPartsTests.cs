/*
 * Drives the add-in's sync dialog, placement dialog, numeric box, theme and grid formatters,
 * translation tables, asset helper and small input controls against the model that SampleModel
 * builds. Most tests load the add-in through StandardAddInServer, find the panel through its
 * dockable window, press a button under ModalDialogs.Run and then read the result back from the
 * host documents. Some state is static and shared by every test in the process (the panel tables,
 * Settings.Default, Translator, the ColorDefintions styles, cSelect.bStillSelecting), so disposal
 * clears the panel tables and tests restore the setting and language they change. Private members
 * are reached by reflection through their names as strings, so renaming one in the add-in breaks
 * these tests only at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Inventor;
using InventorHost;
using IT2023Translate;
using ITiPropertyBrowser2025;
using ITiPropertyBrowser2025.DGV;
using ITiPropertyBrowser2025.InventorThemeFactory;
using ITiPropertyBrowser2025.Properties;
using Xunit;
using Application = Inventor.Application;
using TextBox = System.Windows.Forms.TextBox;
using Color = System.Drawing.Color;
using InventorTheme = ITiPropertyBrowser2025.frmIPropBrowser.InventorTheme;

public class SyncAndPartsTests : IDisposable
{
    /// <summary>
    /// Name of the drawing-side property set that the sync writes into; the model-side values
    /// asserted below come from the set named Projekt.
    /// </summary>
    private const string UserDefined = "Inventor User Defined Properties";

    public void Dispose()
    {
        // Runs after every test, so the next panel built in this process starts from empty tables,
        // whatever this test left behind.
        PanelTables.Clear();
    }

    [Fact]
    public void DeactivateReturnsTheLicenceAndChecksForUpdatesOnlyWhenSetTo()
    {
        // Settings.Default is process-wide, so the value is saved here and put back in finally,
        // even when an assertion fails inside the loop.
        bool saved = Settings.Default.AutoCheckForUpdates;
        try
        {
            // Runs the same deactivation once with update checks off and once on, so the check is
            // shown to depend on the setting and not on deactivation alone.
            foreach (bool check in new[] { false, true })
            {
                var server = new StandardAddInServer();
                Activate(SampleModel.Build(), server);
                Settings.Default.AutoCheckForUpdates = check;
                // Both counters are read after activation and just before Deactivate, so only
                // calls made during deactivation are counted: one licence check-in always, and one
                // update check only when check is true.
                int checkIns = LicenceApiClient.CheckLicense.CheckIns;
                int updateChecks = LicenceApiClient.UpdateManager.Checks;

                server.Deactivate();

                Assert.Equal(checkIns + 1, LicenceApiClient.CheckLicense.CheckIns);
                Assert.Equal(updateChecks + (check ? 1 : 0), LicenceApiClient.UpdateManager.Checks);
            }
        }
        finally
        {
            Settings.Default.AutoCheckForUpdates = saved;
        }
    }

    [Fact]
    public void SyncButtonWritesAnEditedSourceValueToModelAndDrawing()
    {
        Application app = SampleModel.Build();
        // Deleting the hints file first makes the dialog open without hints saved by an earlier
        // run; closing with OK must write the file again, which the assertion below checks.
        File.Delete(HintsFile(app));

        OpenSync(app, (sync, grid) =>
        {
            // The source cell is edited before the sync button is pressed, so the value written is
            // the edited one and not the one read from the model.
            Row(grid, "Part-Creator").Cells["Source"].Value = "M. Muster";
            sync.btnSync.PerformClick();
            Click(sync, "btnOk");
        });

        // One press writes the value to both sides: the assembly's Projekt set and the drawing's
        // user-defined set.
        Assert.Equal("M. Muster", Document<AssemblyDocument>(app).PropertySets["Projekt"]["Part-Creator"].Value);
        Assert.Equal("M. Muster", Document<DrawingDocument>(app).PropertySets[UserDefined]["Part-Creator"].Value);
        Assert.True(File.Exists(HintsFile(app)));
        File.Delete(HintsFile(app));
    }

    [Fact]
    public void SyncTicksDifferencesWritesWeightInTonnesSortsByNameAndKeepsHints()
    {
        Application app = SampleModel.Build();
        DrawingDocument drawing = Document<DrawingDocument>(app);
        File.Delete(HintsFile(app));
        // These locals are filled inside the dialog callbacks and asserted only after OpenSync
        // returns, so that a failed assertion cannot leave the modal dialog or the add-in open.
        bool[] ticked = null;
        bool[] tickedAfterUpdate = null;
        bool updateEnabledAfter = true;
        string firstByName = null;
        string lastByName = null;
        bool codeShown = true;
        string[] hinted = null;
        object weightTicked = null;

        OpenSync(app, (sync, grid) =>
        {
            // Nothing of the model is in the drawing yet: every row differs and is ticked.
            ticked = Rows(grid).Select(r => (bool)r.Cells["PostDummy"].Value).ToArray();
            sync.btnSync.PerformClick();
            // After the update a cell may hold something other than a bool, so the pattern counts
            // anything that is not true as unticked.
            tickedAfterUpdate = Rows(grid).Select(r => r.Cells["PostDummy"].Value is bool b && b).ToArray();
            updateEnabledAfter = sync.btnSync.Enabled;
            // The first header click sorts by name ascending and the second click descending; the
            // top row is read after each click.
            HeaderClick(sync, grid, grid.Columns["Name"].Index);
            firstByName = (string)grid.Rows[0].Cells["Name"].Value;
            HeaderClick(sync, grid, grid.Columns["Name"].Index);
            lastByName = (string)grid.Rows[0].Cells["Name"].Value;
            codeShown = grid.Columns["ProjectCode"].Visible;
            // Set before OK so that the hint is saved on closing; the second use reads it back
            // from the hints file.
            Row(grid, "Part-Creator").Cells["Hint"].Value = true;
            Click(sync, "btnOk");
        }, (sync, grid) =>
        {
            // The hints saved on closing mark the rows for the automatic sync; the weight written
            // in t no longer differs.
            hinted = Rows(grid).Where(r => r.Cells["Hint"].Value is true).Select(r => (string)r.Cells["ProjectCode"].Value).ToArray();
            // Read in the second dialog, after the first dialog's sync has already written the
            // weight to the drawing.
            weightTicked = Row(grid, "Weight").Cells["PostDummy"].Value;
        });

        // More than thirty rows, each ticked, because the drawing holds none of the model's values
        // before the first sync.
        Assert.True(ticked.Length > 30 && ticked.All(t => t));
        Assert.True(tickedAfterUpdate.All(t => !t));
        // The sync button is disabled once no row differs any more.
        Assert.False(updateEnabledAfter);
        // Two occurrences of 250 cm³ steel (7.85 g/cm³): 3.925 kg.
        Assert.Equal(0.004.ToString("0.###") + " t", drawing.PropertySets[UserDefined]["Assembly-Weight [t]"].Value);
        Assert.Equal("AssemblyOrderGeneratorGroups", firstByName);
        // A second click sorts the other way; the hidden column stays hidden.
        Assert.Equal("VersionTimestamp", lastByName);
        Assert.False(codeShown);
        Assert.Equal(new[] { "Part-Creator" }, hinted);
        Assert.NotEqual(true, weightTicked);
        File.Delete(HintsFile(app));
    }

    [Fact]
    public void SyncOfAModelThatLacksTheListedPropertiesSkipsThemAndWritesOneFoundByDisplayName()
    {
        Application app = SampleModel.Build();
        PartDocument part = Document<PartDocument>(app);
        // The sample drawing is closed and replaced by a new drawing with a base view of the part,
        // so the sync reads the part and not the assembly.
        Document<DrawingDocument>(app).Close();
        var drawing = (DrawingDocument)app.Documents.Add(DocumentTypeEnum.kDrawingDocumentObject, Path.ChangeExtension(part.FullFileName, ".idw"));
        drawing.ActiveSheet.DrawingViews.AddBaseView(part, app.TransientGeometry.CreatePoint2d(15, 12), 0.5);
        // The display name is changed so that the dialog can only find this property by its
        // display name and not by its internal name.
        part.PropertySets["Projekt"]["Description"].DisplayName = "Sheet-VTR";
        File.Delete(HintsFile(app));
        object ticked = null;

        OpenSync(app, (sync, grid) =>
        {
            // Missing in the part and in the drawing: equal, so not ticked.
            ticked = Row(grid, "Part-Creator").Cells["PostDummy"].Value;
            // Ticking the row by hand makes the sync try a property that neither document has; the
            // empty dialog list below shows that it is skipped without any message.
            Row(grid, "Part-Creator").Cells["PostDummy"].Value = true;
            Row(grid, "Sheet-VTR").Cells["Source"].Value = "Halter";
            Assert.Empty(ModalDialogs.Run(() => sync.btnSync.PerformClick()));
            Click(sync, "btnOk");
        });

        Assert.NotEqual(true, ticked);
        Assert.Equal("Halter", part.PropertySets["Projekt"]["Description"].Value);
        // A listed property that the part does have is still copied to the drawing during the same
        // sync.
        Assert.Equal("P-4711", drawing.PropertySets[UserDefined]["Projekt"].Value);
        File.Delete(HintsFile(app));
    }

    [Fact]
    public void BksMovesToAnAbsolutePositionAndAlignsAndRotatesAPickedOccurrence()
    {
        Application app = SampleModel.Build();
        var assembly = (AssemblyDocument)app.ActiveDocument;
        // The reference occurrence is handed to the dialog; the picked one is chosen later through
        // the interactive selection.
        ComponentOccurrence reference = assembly.ComponentDefinition.Occurrences[1];
        ComponentOccurrence picked = assembly.ComponentDefinition.Occurrences[2];
        var dialog = new BKS_Dialog(app, new List<ComponentOccurrence> { reference });
        using (Host(dialog))
        {
            // The fields show tenths: 250 places the reference at X = 25.
            var numX = Field<ExtendedNumericUpDown>(dialog, "num_X");
            numX.Value = "250";
            // Enter in the inner text box commits the typed value; only then does the reference
            // move.
            KeyPress(Field<TextBox>(numX, "TextBox1"), '\r');
            Assert.Equal(25.0, reference.Transformation.Translation.X, 6);

            // The align button starts a selection; Pick supplies the second occurrence while it
            // waits, and that occurrence takes the reference's X of 25.
            Pick(assembly, picked, () => Click(dialog, "btn_AlignX"));
            Assert.Equal(25.0, picked.Transformation.Translation.X, 6);

            Field<TextBox>(dialog, "txt_Z").Text = "90";
            // With 90 in the Z field, rotating the picked occurrence maps its X axis onto Y, so
            // cell (2,1) becomes 1 and cell (1,1) becomes 0, while its translation stays at X =
            // 25.
            Pick(assembly, picked, () => Click(dialog, "btn_DAuswahl_Z"));
            Matrix turned = picked.Transformation;
            Assert.Equal(1.0, turned.get_Cell(2, 1), 6);
            Assert.Equal(0.0, turned.get_Cell(1, 1), 6);
            Assert.Equal(25.0, turned.Translation.X, 6);
        }
    }

    [Fact]
    public void BksRotatesEveryGivenOccurrenceInPlaceResetsRotationAndKeepsThemSelected()
    {
        Application app = SampleModel.Build();
        var assembly = (AssemblyDocument)app.ActiveDocument;
        ComponentOccurrences occurrences = assembly.ComponentDefinition.Occurrences;
        Matrix at = occurrences[2].Transformation;
        string part = Document<PartDocument>(app).FullFileName;
        // The two added occurrences use the first one's matrix, so all three start at the same
        // place and orientation.
        var given = new List<ComponentOccurrence> { occurrences[2], occurrences.Add(part, at), occurrences.Add(part, at) };
        var dialog = new BKS_Dialog(app, given);
        using (Host(dialog))
        {
            Field<TextBox>(dialog, "txt_X").Text = "90";
            // 90 degrees about X maps Y onto Z, so cell (3,2) becomes 1 and cell (2,3) becomes −1
            // for each given occurrence; X stays at 10, which shows each one turned about its own
            // position.
            Click(dialog, "btn_PlusX");
            foreach (ComponentOccurrence occurrence in given)
            {
                Matrix m = occurrence.Transformation;
                Assert.Equal(1.0, m.get_Cell(3, 2), 6);
                Assert.Equal(-1.0, m.get_Cell(2, 3), 6);
                Assert.Equal(10.0, m.Translation.X, 6);
                Assert.Contains(occurrence, assembly.SelectSet.Cast<object>());
            }

            // Resets the rotation about X: cell (2,2) goes back to 1 and cell (3,2) to 0, while
            // the translation is kept.
            Click(dialog, "btn_VL_x");
            Matrix reset = given[2].Transformation;
            Assert.Equal(1.0, reset.get_Cell(2, 2), 6);
            Assert.Equal(0.0, reset.get_Cell(3, 2), 6);
            Assert.Equal(10.0, reset.Translation.X, 6);
        }
    }

    [Fact]
    public void NumericUpDownStepsRoundsHalfAwayFromZeroLimitsDigitsAndReportsEnter()
    {
        // With the steps at 0.5 and 2, one decimal, and a rounding value of 10 once rounding is
        // turned on.
        var box = new ExtendedNumericUpDown { SmallStep = 0.5, LargeStep = 2, Digits = 1, RundenWert = 10 };
        int changed = 0;
        int entered = 0;
        box.ValueChanged += (s, e) => changed++;
        box.EnterPressed += (s, e) => entered++;
        using (Host(box))
        {
            box.Value = "4";
            Click(box, "BtnPlusSmall");
            // The expected text is formatted with the current culture, so the test holds whatever
            // decimal separator that culture uses.
            Assert.Equal(4.5.ToString("#,##0.0"), box.Value);
            Click(box, "BtnMinusLarge");
            Assert.Equal(2.5.ToString("#,##0.0"), box.Value);
            // One ValueChanged per button click; setting Value directly does not add to the count
            // here.
            Assert.Equal(2, changed);

            box.Digits = 0;
            box.RundenAktiviert = true;
            box.Value = "23";
            Click(box, "BtnPlusLarge");
            // 23 + 2 = 25, and rounding to tens with halves going away from zero gives 30.
            Assert.Equal("30", box.Value);

            box.Digits = 1;
            box.RundenAktiviert = false;
            TextBox text = Field<TextBox>(box, "TextBox1");
            box.Value = "3,4";
            // The caret is put at the end of "3,4", so a further digit would be appended after the
            // existing text.
            text.SelectionStart = text.Text.Length;
            // true means the box refused the '5', and Enter is not refused but raises EnterPressed
            // exactly once.
            Assert.True(KeyPress(text, '5'));
            Assert.False(KeyPress(text, '\r'));
            Assert.Equal(1, entered);
        }
    }

    [Fact]
    public void ThemeFactoryPaintsControlsAndSetsImagesForLightAndDark()
    {
        var label = new Label();
        var text = new TextBox();
        var button = new Button();
        var grid = new DataGridView();
        var nested = new Panel();
        // The button sits inside a nested panel, so the colour assertion on it shows that painting
        // reaches child controls.
        nested.Controls.Add(button);
        using (var form = new Form())
        {
            form.Controls.AddRange(new Control[] { label, text, nested, grid });

            ColorDefintions.Initialize(form, InventorTheme.Dunkel);
            Assert.Equal(Color.FromArgb(59, 68, 83), form.BackColor);
            Assert.Equal(Color.FromArgb(59, 68, 83), label.BackColor);
            Assert.Equal(Color.FromArgb(100, 117, 142), text.BackColor);
            Assert.Equal(Color.FromArgb(69, 79, 97), button.BackColor);
            Assert.Equal(0, button.FlatAppearance.BorderSize);
            Assert.Equal(Color.FromArgb(59, 68, 83), grid.ColumnHeadersDefaultCellStyle.BackColor);

            // The same controls are painted again in the light theme, which puts back the system
            // colours and a button border of 1.
            ColorDefintions.Initialize(form, InventorTheme.Hell);
            Assert.Equal(SystemColors.Control, form.BackColor);
            Assert.Equal(SystemColors.Window, text.BackColor);
            Assert.Equal(1, button.FlatAppearance.BorderSize);
            Assert.Equal(SystemColors.Control, grid.ColumnHeadersDefaultCellStyle.BackColor);
        }

        var panel = NewPanel(() => new frmIPropBrowser(SampleModel.Build()));
        foreach (InventorTheme theme in new[] { InventorTheme.Dunkel, InventorTheme.Hell })
        {
            Images.Initialize(panel, theme);
            // Every public static image is non-null after each theme, and the panel's buttons hold
            // those same instances.
            Assert.All(typeof(Images).GetFields(BindingFlags.Public | BindingFlags.Static), f => Assert.NotNull(f.GetValue(null)));
            Assert.Same(Images.Übernehmen, panel.applyButton.Image);
            Assert.Same(Images.FormelZeigen, panel.flagCheckBox.Image);
        }
    }

    [Fact]
    public void GridFormattingMarksInstanceReadOnlyLinkAndModelStateRows()
    {
        Application app = SampleModel.Build();
        ComponentOccurrence occurrence = ((AssemblyDocument)app.ActiveDocument).ComponentDefinition.Occurrences[1];
        using (var form = new Form())
        {
            ColorDefintions.Initialize(form, InventorTheme.Hell);
            // The styles are replaced with fresh objects after Initialize, so each Assert.Same
            // shows exactly which style a formatter assigned to a row or cell.
            ColorDefintions.CellStyleNormal = new DataGridViewCellStyle();
            ColorDefintions.CellStyleInstanceProperties = new DataGridViewCellStyle();
            ColorDefintions.CellStyleReadOnly = new DataGridViewCellStyle();
            ColorDefintions.CellStyleURL = new DataGridViewCellStyle();
            ColorDefintions.CellStyleModelStateUnterschiedlich = new DataGridViewCellStyle();
            var grid = new DataGridView { AllowUserToAddRows = false, ColumnCount = 6 };
            // Six columns: name, value, read-only flag, two empty ones, and a model-state column
            // whose first line is a flag and whose further lines are shown as the tooltip.
            grid.Rows.Add("Projekt", "P-4711", false, "", "", "True\nHalter:1\nRohteil");
            grid.Rows.Add("Ablage", Path.GetTempPath(), false, "", "", "");
            grid.Rows.Add("Revisionsnummer", "B", false, "", "", "");
            grid.Rows.Add("Gesperrt", "x", true, "", "", "");
            // The Tag holding an occurrence is what marks row 0 as an instance property.
            grid.Rows[0].Tag = occurrence;

            Format.FormatiereInstanceProperties(grid);
            Assert.Same(ColorDefintions.CellStyleInstanceProperties, grid.Rows[0].DefaultCellStyle);
            Format.FormatiereSchreibschutz(grid);
            Assert.Same(ColorDefintions.CellStyleReadOnly, grid.Rows[2].DefaultCellStyle);
            // Revisionsnummer is marked read-only and its flag is ticked even though the row was
            // added with false.
            Assert.Equal(true, grid.Rows[2].Cells[2].Value);
            Assert.Same(ColorDefintions.CellStyleReadOnly, grid.Rows[3].DefaultCellStyle);
            Format.FormatiereLink(grid);
            // The value of row 1 is an existing temp directory, so its name cell gets the link
            // style, while row 2 keeps the normal style.
            Assert.Same(ColorDefintions.CellStyleURL, grid.Rows[1].Cells[0].Style);
            Assert.Same(ColorDefintions.CellStyleNormal, grid.Rows[2].Cells[0].Style);
            Format.FormatiereModelStateUnterschiede(grid);
            Assert.Same(ColorDefintions.CellStyleModelStateUnterschiedlich, grid.Rows[0].DefaultCellStyle);
            // The model-state formatter runs last and replaces row 0's instance style; the tooltip
            // joins the lines after the first with NewLine.
            Assert.Equal("Halter:1" + Environment.NewLine + "Rohteil", grid.Rows[0].Cells[1].ToolTipText);
        }
    }

    [Fact]
    public void TranslationCaptionsThePanelAndBuildsThePropertyTablesAlsoInGerman()
    {
        Application app = SampleModel.Build();
        var panel = NewPanel(() => new frmIPropBrowser(app));

        // Translator is static, so German is set here and the host's language is restored in
        // finally for the tests that run later.
        Translator.Initialize("de", StringTable.GetString(12453));
        try
        {
            ITiPropertyBrowser2025.Translation.GUI.Apply(panel);
            Assert.Equal(Translator.Translate(StringTable.GetString(11669), 2, "", ""), panel.ValueColumn.HeaderText);
            Assert.Equal(Settings.Default.AlleModellzuständeBearbeiten, panel.editAllCheckBox.Checked);

            ITiPropertyBrowser2025.Translation.IProperties.Create();
            Assert.Equal(32, ITiPropertyBrowser2025.Translation.IProperties.InternalNameToDialogLabel.Count);
            // This label maps to itself, so it is not translated.
            Assert.Equal("ItProtojahr", ITiPropertyBrowser2025.Translation.IProperties.DialogLabelToInternalName["ItProtojahr"]);
            // Every key of the column-header table must also be a key of the dialog-label table.
            Assert.Subset(new HashSet<string>(ITiPropertyBrowser2025.Translation.IProperties.InternalNameToDialogLabel.Keys),
                new HashSet<string>(ITiPropertyBrowser2025.Translation.IProperties.InternalNameToColumnheader.Keys));
        }
        finally
        {
            Translator.Initialize(app.LanguageCode, StringTable.GetString(12453));
        }
    }

    [Fact]
    public void AssetManagerOpensLibrariesAndSetsMaterialsAndAppearances()
    {
        Application app = SampleModel.Build();
        var part = Document<PartDocument>(app);
        var assembly = (AssemblyDocument)app.ActiveDocument;
        // The libraries have to be loaded first, so that ActiveMaterialLibrary has something to
        // resolve names against.
        AssetManager.LoadLibraries(app);
        AssetLibrary library = app.ActiveMaterialLibrary;

        AssetManager.SetMaterial("Aluminum 6061", part, library, true);
        Assert.Equal("Aluminum 6061", part.ActiveMaterial.Name);
        Assert.Equal(AppearanceSourceTypeEnum.kMaterialAppearance, part.AppearanceSourceType);
        // An unknown material shows one message and leaves the material that was set before.
        var dialogs = ModalDialogs.Run(() => AssetManager.SetMaterial("Unobtainium", part, library, false));
        Assert.Single(dialogs);
        Assert.Equal("Aluminum 6061", part.ActiveMaterial.Name);

        AssetManager.SetAppearance("Blue", part, library);
        Assert.Equal("Blue", part.ActiveAppearance.Name);
        // Passing RGB bytes sets the diffuse colour to 0, 200, 80 and the reflectivity to 0.
        AssetManager.SetAppearance("Signalgrün", part, library, new byte[] { 0, 200, 80 });
        var green = (ColorAssetValue)part.ActiveAppearance["generic_diffuse"];
        Assert.Equal(new[] { 0, 200, 80 }, new[] { (int)green.Value.Red, (int)green.Value.Green, (int)green.Value.Blue });
        Assert.Equal(0.0, ((FloatAssetValue)part.ActiveAppearance["generic_reflectivity_at_0deg"]).Value);

        ComponentOccurrence occurrence = assembly.ComponentDefinition.Occurrences[2];
        AssetManager.SetAppearance("Yellow", occurrence, library);
        Assert.Equal("Yellow", occurrence.Appearance.Name);

        // The listing is flat text, one line for each library, asset or value, so the test checks
        // single lines.
        List<string> listing = AssetManager.AlleBibliothekenAuflisten();
        Assert.Contains("FullFileName: " + library.FullFileName, listing);
        Assert.Contains("Name: Red", listing);
        Assert.Contains("............Value = True", listing);
    }

    [Fact]
    public void TextEntryFormTakesTypedKeysAndDialogCodeTextBoxAsksForAllKeys()
    {
        using (var form = new TextEntryForm())
        {
            // The form is shown so that its text box has a window before the key is sent.
            form.Show();
            TextBox box = form.Controls.OfType<TextBox>().Single();
            Assert.False(KeyPress(box, 'a'));
        }
        using (var box = new ProbeTextBox())
        {
            // Ask passes a raw message straight to WndProc, so the result is whatever the override
            // put into Result.
            Assert.Equal(new IntPtr(0x0004), box.Ask(0x0087));
        }
    }

    [Fact]
    public void KeyboardSendsTheArrowKeysThroughTheUser32StandIn()
    {
        // The test passes as long as neither call throws.
        Keyboard.KeyDown();
        Keyboard.KeyUp();
    }

    private class ProbeTextBox : DialogCodeTextBox
    {
        public IntPtr Ask(int message)
        {
            // Built on the box's own Handle, which creates the window on first use.
            Message m = Message.Create(Handle, message, IntPtr.Zero, IntPtr.Zero);
            WndProc(ref m);
            return m.Result;
        }
    }

    /// <summary>
    /// Every panel fills InventorIProperties' tables once, as the host loads the add-in once per
    /// session; a test that builds another panel in the same process empties them before and after.
    /// </summary>
    private static frmIPropBrowser NewPanel(Func<frmIPropBrowser> build)
    {
        PanelTables.Clear();
        return build();
    }

    private static frmIPropBrowser Activate(Application app, StandardAddInServer server)
    {
        return NewPanel(() =>
        {
            // Activation may show modal dialogs, so it runs under ModalDialogs.Run; the panel is
            // then found through the handle of the first child of the dockable window.
            ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
            return (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
        });
    }

    /// <summary>
    /// The sync dialog's hints file, named by the host language the panel passes to Translator.
    /// </summary>
    private static string HintsFile(Application app)
    {
        // For example, a language code "de_DE" gives the config path followed by
        // "de-DE_SyncProp.xml".
        return frmIPropBrowser.GetConfigPath() + app.LanguageCode.Replace('_', '-') + "_SyncProp.xml";
    }

    /// <summary>
    /// Loads the add-in, activates the sample drawing and presses the panel's sync button once for
    /// each use; the sync dialog is handed to it, then closed if still open.
    /// </summary>
    private static void OpenSync(Application app, params Action<frmIPropSync, DataGridView>[] uses)
    {
        var server = new StandardAddInServer();
        frmIPropBrowser panel = Activate(app, server);
        DrawingDocument drawing = Document<DrawingDocument>(app);
        drawing.Activate();
        // Shows the drawing in the panel before the sync button is pressed, so the dialog works on
        // the drawing.
        panel.NeuesDokumentAnzeigen(drawing);
        ExceptionDispatchInfo failure = null;
        foreach (var use in uses)
        {
            var dialogs = ModalDialogs.Run(() => panel.syncButton.PerformClick(), form =>
            {
                try
                {
                    // Only the first failure is kept; Close in finally ends the modal dialog even
                    // when the use throws, so the loop cannot hang.
                    use((frmIPropSync)form, (DataGridView)form.Controls.Find("dataGridView1", true)[0]);
                }
                catch (Exception e)
                {
                    failure = failure ?? ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    form.Close();
                }
            });
            // Exactly one dialog must open for each press, and it must be the sync dialog.
            Assert.IsType<frmIPropSync>(Assert.Single(dialogs));
        }
        server.Deactivate();
        panel.Dispose();
        // Rethrown only after the add-in is deactivated and the panel disposed;
        // ExceptionDispatchInfo keeps the original stack trace.
        failure?.Throw();
    }

    private static IEnumerable<DataGridViewRow> Rows(DataGridView grid)
    {
        return grid.Rows.Cast<DataGridViewRow>();
    }

    private static DataGridViewRow Row(DataGridView grid, string code)
    {
        // Single throws when no row, or more than one row, has this code, which the tests use as a
        // check.
        return Rows(grid).Single(r => (string)r.Cells["ProjectCode"].Value == code);
    }

    /// <summary>
    /// A click on a column header as the framework's grid reports it: CellClick with row -1 (Mono's
    /// grid raises only ColumnHeaderMouseClick there, so the dialog's handler is called directly).
    /// </summary>
    private static void HeaderClick(frmIPropSync sync, DataGridView grid, int column)
    {
        typeof(frmIPropSync).GetMethod("dataGridView1_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sync, new object[] { grid, new DataGridViewCellEventArgs(column, -1) });
    }

    private static T Document<T>(Application app) where T : Document
    {
        return app.Documents.Cast<Document>().OfType<T>().Single();
    }

    internal static Form Host(Control control)
    {
        var form = new Form { ClientSize = new Size(400, 250) };
        form.Controls.Add(control);
        form.Show();
        return form;
    }

    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    private static void Click(Control owner, string button)
    {
        // Controls.Find searches children by name; a button that is not found there is taken from
        // the private field of that name, and the cast throws if neither one exists.
        Control found = owner.Controls.Find(button, true).FirstOrDefault() ?? Field<Control>(owner, button);
        ((Button)found).PerformClick();
    }

    /// <summary>
    /// A typed character as the text box receives it; true when the box refuses it.
    /// </summary>
    internal static bool KeyPress(TextBox box, char key)
    {
        var args = new KeyPressEventArgs(key);
        // OnKeyPress is protected, so it is called by reflection; the box's own handling runs
        // without any window message.
        typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { args });
        return args.Handled;
    }

    /// <summary>
    /// Runs start and, while its interactive selection waits, picks the occurrence in the host.
    /// </summary>
    private static void Pick(AssemblyDocument assembly, ComponentOccurrence occurrence, Action start)
    {
        var timer = new Timer { Interval = 30 };
        timer.Tick += (s, e) =>
        {
            // Ticks that arrive while no selection is waiting do nothing, so starting the timer
            // before start does no harm.
            if (cSelect.bStillSelecting)
            {
                assembly.SelectSet.Select(occurrence);
            }
        };
        timer.Start();
        try
        {
            start();
        }
        finally
        {
            // The timer is disposed even when start throws, so it cannot pick in a later test.
            timer.Dispose();
        }
    }
}
