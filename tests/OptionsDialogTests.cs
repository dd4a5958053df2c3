/*
 * Opens the Options dialog from a started panel and drives it through private controls reached by
 * reflection. Nested dialogs are answered through Answer, which posts each handler onto its form
 * and rethrows the first failure. The tests check what OK, cancel and the buttons for presets,
 * licence and update leave in the panel, the preset file and the per-user settings. They then test
 * the value-list editor and the Excel export and import classes directly, on files in the test's
 * folder. The constructor saves the settings and moves the current directory before a test runs;
 * Dispose undoes both after deactivating the add-in.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using CellValue = DocumentFormat.OpenXml.Spreadsheet.CellValue;
using InventorHost;
using ITiPropertyBrowser2025;
using ITiPropertyBrowser2025.Properties;
using Xunit;
using ApplicationAddInSite = Inventor.ApplicationAddInSite;

/// <summary>
/// The Options dialog (opened from the panel's wrench button), its presets, the value-list editor
/// and the Excel export and import below them. The preset file is written relative to the current
/// directory, so each test runs in a folder of its own; the per-user settings are restored.
/// </summary>
public class OptionsDialogTests : IDisposable
{
    /// <summary>
    /// A new folder per test instance, so the preset files of different tests never meet.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "Options-" + Guid.NewGuid().ToString("N"));
    readonly string oldDirectory = Environment.CurrentDirectory;
    /// <summary>
    /// Every setting's value at start, written back by Dispose.
    /// </summary>
    readonly Dictionary<string, object> oldSettings = new Dictionary<string, object>();
    /// <summary>
    /// Set by StartPanel; null when a test starts no panel, hence the ?. in Dispose.
    /// </summary>
    StandardAddInServer server;

    public OptionsDialogTests()
    {
        foreach (SettingsProperty property in Settings.Default.Properties)
        {
            oldSettings[property.Name] = Settings.Default[property.Name];
        }
        Directory.CreateDirectory(folder);
        // Switched before anything is written, since the preset file goes to the current
        // directory.
        Environment.CurrentDirectory = folder;
    }

    public void Dispose()
    {
        server?.Deactivate();
        PanelTables.Clear();
        // The old directory comes back before the delete, since Windows does not delete a
        // process's current directory.
        Environment.CurrentDirectory = oldDirectory;
        Directory.Delete(folder, true);
        foreach (var setting in oldSettings)
        {
            Settings.Default[setting.Key] = setting.Value;
        }
        // Saving makes the stored per-user settings match the start as well, not just the values
        // in memory.
        Settings.Default.Save();
    }

    static T Field<T>(object owner, string name)
    {
        // Looks up a private instance field by name; a wrong name ends in a
        // NullReferenceException, since GetField then returns null.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static void Click(object owner, string button)
    {
        Field<Button>(owner, button).PerformClick();
    }

    /// <summary>A click on a cell of the Options dialog's property table, as the grid raises it.</summary>
    static void ClickCell(frmIPropsAuswählen options, int column, int row)
    {
        // OnCellClick is protected; invoking it runs the dialog's cell-click handling without a
        // mouse.
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Field<DataGridView>(options, "dataGridView1"), new object[] { new DataGridViewCellEventArgs(column, row) });
    }

    static DataTable Shown(frmIPropsAuswählen options)
    {
        return (DataTable)Field<DataGridView>(options, "dataGridView1").DataSource;
    }

    /// <summary>Takes the first entry of the available list into the table.</summary>
    static void AddFirstAvailable(frmIPropsAuswählen options)
    {
        // Selecting the entry and pressing the add button moves it from the available list into
        // the table.
        Field<ListView>(options, "lstLetzteAuswahl").Items[0].Selected = true;
        Click(options, "btnVariableHinzufügen");
    }

    /// <summary>Types a path into a file dialog (a form under Mono) and accepts it.</summary>
    static void AnswerFileDialog(Form dialog, string path)
    {
        // The file-name box is the one plain ComboBox with DropDown style; the exact type check
        // leaves out subclasses.
        ComboBox name = dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
        // The folder is entered and accepted first, then the full path, so the dialog is in the
        // right directory when the file is taken.
        foreach (string entry in new[] { Path.GetDirectoryName(path), path })
        {
            name.Text = entry;
            ((Button)dialog.AcceptButton).PerformClick();
        }
    }

    frmIPropBrowser StartPanel()
    {
        PanelTables.Clear();
        Inventor.Application app = SampleModel.Build();
        server = new StandardAddInServer();
        // true marks a first load; dialogs opened on activation are closed.
        ModalDialogs.Run(() => server.Activate(new ApplicationAddInSite(app), true));
        return (frmIPropBrowser)Control.FromHandle(app.UserInterfaceManager.DockableWindows["ITi iProperty-Browser"].Children[0]);
    }

    /// <summary>
    /// Runs action; every modal dialog that opens meanwhile is handed to handle once it shows
    /// (posted, so that dialogs it opens in turn are answered too). Returns the dialogs seen.
    /// </summary>
    static List<Form> Answer(Action action, Action<Form> handle)
    {
        Exception failure = null;
        // Each handler is posted onto its dialog, so it runs inside that dialog's own message loop
        // once the dialog is up.
        var seen = ModalDialogs.Run(action, form => form.BeginInvoke(new Action(() =>
        {
            try
            {
                handle(form);
            }
            catch (Exception ex)
            {
                // Only the first failure is kept; the form is closed so that its modal call
                // returns and the action can finish.
                failure = failure ?? ex;
                form.Close();
            }
        })));
        if (failure != null)
        {
            // The failure is rethrown once the action has returned, with the original as inner
            // exception.
            throw new Exception("Dialog step failed", failure);
        }
        return seen;
    }

    /// <summary>
    /// Clicks the panel's wrench button; work runs on the Options dialog and must close it; other
    /// dialogs go to other (default: closed).
    /// </summary>
    static List<Form> Options(frmIPropBrowser panel, Action<frmIPropsAuswählen> work, Action<Form> other = null)
    {
        return Answer(() => panel.optionsButton.PerformClick(), form =>
        {
            if (form is frmIPropsAuswählen options)
            {
                work(options);
            }
            else if (other != null)
            {
                other(form);
            }
            else
            {
                form.Close();
            }
        });
    }

    /// <summary>
    /// Runs the value-list editor on a sheet: Excel mode, the file through the file dialog, the
    /// cells chosen in the preview, OK. Returns the list the editor hands back.
    /// </summary>
    static string ValueListFromExcel(string path, int fromRow, int toRow)
    {
        // The editor fills list through its ref parameter.
        string list = "";
        var editor = new frmAuswahlliste();
        Answer(() => editor.Show(ref list), form =>
        {
            if (form == editor)
            {
                Field<RadioButton>(editor, "rbAusExcel").Checked = true;
                // In the default mode the row spinners take input too.
                Assert.True(Field<NumericUpDown>(editor, "nudZeileStart").Enabled && Field<NumericUpDown>(editor, "nudZeileEnde").Enabled);
                // These clicks open the file dialog and then the preview, which the branches below
                // answer; OK then ends the editor.
                Click(editor, "btnExcelAuswahl");
                Click(editor, "btnVorschau");
                Click(editor, "btnOK");
                // Closing a still-open editor lets Show return, so a wrong list fails the
                // assertion instead of blocking the test.
                if (editor.Visible)
                {
                    editor.Close();
                }
            }
            else if (form is frmExcelImportVorschau preview)
            {
                preview.PreviewGrid.ClearSelection();
                // Preview row n is sheet row n + 1, with row 0 holding the header, and column B
                // holds the values; clearing the selection first makes only these cells count.
                for (int row = fromRow; row <= toRow; row++)
                {
                    preview.PreviewGrid.Rows[row].Cells["B"].Selected = true;
                }
                ((Button)preview.AcceptButton).PerformClick();
            }
            else if (form.GetType().Name == "DialogForm")
            {
                // Under Mono the file dialog is a form of this type name.
                AnswerFileDialog(form, path);
            }
            else
            {
                form.Close();
            }
        });
        return list;
    }

    [Fact]
    public void WrenchOpensOptionsAndOkHandsTheChosenPropertiesToThePanel()
    {
        frmIPropBrowser panel = StartPanel();
        var chosen = new List<string>();

        Options(panel, options =>
        {
            for (int n = 0; n < 3; n++)
            {
                chosen.Add(Field<ListView>(options, "lstLetzteAuswahl").Items[0].Text);
                // Each pass takes the current first entry, which then leaves the list, so chosen
                // holds the three names in the order they were added.
                AddFirstAvailable(options);
            }
            // The user-defined property becomes row 3; cell 6 is clicked before cell 7, since 7 is
            // refused while 6 is off (see the next test).
            Click(options, "btnBenDefIPropHinzufügen");
            ClickCell(options, 6, 3);
            ClickCell(options, 7, 3);
            Click(options, "btnOk");
        }, form =>
        {
            if (form is frmBenDefIpropDefinieren userDefined)
            {
                Field<System.Windows.Forms.TextBox>(userDefined, "txtName").Text = "Kostenstelle";
                ((Button)userDefined.AcceptButton).PerformClick();
            }
            else
            {
                form.Close();
            }
        });

        // OK enables the grid and hands over the rows in table order.
        Assert.True(panel.propertyGrid.Enabled);
        var infos = Field<List<iPropInfo>>(panel, "PropertyInfos");
        Assert.Equal(chosen.Concat(new[] { "Kostenstelle" }), infos.Select(i => i.iPropName));
        // The user-defined row arrives as a file, instance and unique property that is not a
        // system one.
        Assert.True(infos[3].Datei && infos[3].Exemplar && infos[3].Eindeutig && !infos[3].IstSystem);
    }

    [Fact]
    public void UniqueCanOnlyBeSetOnAnInstanceProperty()
    {
        frmIPropBrowser panel = StartPanel();
        string caption = null;

        var seen = Options(panel, options =>
        {
            caption = options.Text;
            AddFirstAvailable(options);
            // Column 7 is refused while column 6 is off: the value stays false and a message
            // appears.
            ClickCell(options, 7, 0);
            Assert.Equal(false, Shown(options).Rows[0][7]);
            ClickCell(options, 6, 0);
            // Once column 6 is set, column 7 toggles to true.
            ClickCell(options, 7, 0);
            Assert.Equal(true, Shown(options).Rows[0][7]);
            Click(options, "btnAbbruch");
        });

        // The refusal says why, in a message captioned like the dialog.
        Assert.Single(seen, f => f is not frmIPropsAuswählen && f.Text == caption);
    }

    [Fact]
    public void ALockedFileCellIgnoresTheClick()
    {
        frmIPropBrowser panel = StartPanel();

        Options(panel, options =>
        {
            AddFirstAvailable(options);
            // The lock that the special entries get (their names are hidden strings).
            Field<DataGridView>(options, "dataGridView1").Rows[0].Cells[5].ReadOnly = true;
            ClickCell(options, 5, 0);
            // The cell keeps true, since a read-only cell does not toggle.
            Assert.Equal(true, Shown(options).Rows[0][5]);
            Click(options, "btnAbbruch");
        });
    }

    [Fact]
    public void AFailingOkIsShown()
    {
        frmIPropBrowser panel = StartPanel();
        string caption = null;

        var seen = Options(panel, options =>
        {
            caption = options.Text;
            AddFirstAvailable(options);
            // A row with no type, as an imported sheet with an empty type cell leaves it.
            Shown(options).Rows[0][1] = DBNull.Value;
            // OK fails on the row with no type and reports it in a message, which Options closes.
            Click(options, "btnOk");
        });

        Assert.Single(seen, f => f is not frmIPropsAuswählen && f.Text == caption);
    }

    [Fact]
    public void PresetsAreMadeDeletedAndSavedAsXmlWithSchemaAndBackup()
    {
        frmIPropBrowser panel = StartPanel();

        Options(panel, options =>
        {
            ComboBox presets = options.tableComboBox;
            foreach (string name in new[] { "Zweite", "Dritte" })
            {
                Click(options, "btnEditIPropVorlage");
                Field<System.Windows.Forms.TextBox>(options, "txtNamePresetVendor").Text = name;
                // Saving takes the typed name and selects the new preset.
                Click(options, "btnSaveIpropVorlage");
                Assert.Equal(name, presets.SelectedItem);
            }
            // Deleting the selected preset, Dritte, returns the selection to the first preset.
            Click(options, "btnVorlageLoeschen");
            Assert.Equal(0, presets.SelectedIndex);
            presets.SelectedItem = "Zweite";
            AddFirstAvailable(options);
            // OK writes the preset file into the test's folder.
            Click(options, "btnOk");
        });

        // The dialog reads its presets from a path built with other hidden ids than the one it
        // writes, so the written file itself is checked.
        string saved = Directory.GetFiles(folder).Single();
        var read = new DataSet();
        read.ReadXml(saved);
        // The file holds the first preset and Zweite.
        Assert.Equal(2, read.Tables.Count);
        Assert.Equal(1, read.Tables["Zweite"].Rows.Count);
        // The column comes back as bool, which ReadXml gives only when the file carries its
        // schema.
        Assert.Equal(typeof(bool), read.Tables["Zweite"].Columns[2].DataType);
        // The panel's selector lists the preset names in file order and selects the one chosen at
        // OK.
        Assert.Equal(new object[] { read.Tables[0].TableName, "Zweite" }, panel.ConfigSelector.Items.Cast<object>());
        Assert.Equal("Zweite", panel.ConfigSelector.SelectedItem);

        string first = System.IO.File.ReadAllText(saved);
        Options(panel, options => Click(options, "btnOk"));
        // A second OK writes again; the other file in the folder is the backup, and it holds
        // exactly what the first OK wrote.
        Assert.Equal(first, System.IO.File.ReadAllText(Directory.GetFiles(folder).Single(f => f != saved)));
    }

    [Fact]
    public void SwitchingToAnEmptyPresetShowsAndReturnsItsEmptyList()
    {
        frmIPropBrowser panel = StartPanel();

        Options(panel, options =>
        {
            Click(options, "btnEditIPropVorlage");
            Field<System.Windows.Forms.TextBox>(options, "txtNamePresetVendor").Text = "Leer";
            Click(options, "btnSaveIpropVorlage");
            // The entry is added to the first preset, so switching to Leer must show zero rows and
            // not the other preset's rows.
            options.tableComboBox.SelectedIndex = 0;
            AddFirstAvailable(options);
            options.tableComboBox.SelectedItem = "Leer";
            Assert.Equal(0, Shown(options).Rows.Count);
            Click(options, "btnOk");
        });

        // OK on the empty preset hands the panel an empty list.
        Assert.Empty(Field<List<iPropInfo>>(panel, "PropertyInfos"));
    }

    [Fact]
    public void PresetsExportedToExcelAndChangedThereAreReadBack()
    {
        frmIPropBrowser panel = StartPanel();
        DataSet presets = null;
        Options(panel, options =>
        {
            AddFirstAvailable(options);
            AddFirstAvailable(options);
            // The grid's Tag holds the DataSet of all presets.
            presets = (DataSet)Field<DataGridView>(options, "dataGridView1").Tag;
            Click(options, "btnAbbruch");
        });
        string path = Path.Combine(folder, "Vorgaben.xlsx");

        // The dialog's export and import buttons stop at their file-dialog filters (hidden
        // strings), so the code below the dialogs runs on the dialog's presets here.
        ExcelExporter.ExportDataSet(presets, path);
        using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, true))
        {
            // D3 is column index 3, the value list, of the second data row; row 1 is the header.
            Cell cell = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Single(c => c.CellReference.Value == "D3");
            cell.CellValue = new CellValue("rot;grün");
        }
        var read = new DataSet();
        // Reading raises no dialog.
        Assert.Empty(ModalDialogs.Run(() => SpreadsheetReader.LoadWorkbookIntoDataSet(path, read)));

        DataTable table = read.Tables[presets.Tables[0].TableName];
        // All nine columns come back, with the names in the same order.
        Assert.Equal(9, table.Columns.Count);
        Assert.Equal(presets.Tables[0].Rows.Cast<DataRow>().Select(r => r[0]), table.Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.Equal("rot;grün", table.Rows[1][3]);
        // A boolean comes back as the text "True".
        Assert.Equal("True", table.Rows[1][8]);
    }

    [Fact]
    public void SettingsOnTheDialogAreWrittenAndReadBackOnTheNextOpening()
    {
        frmIPropBrowser panel = StartPanel();
        bool autoUpdate = !Settings.Default.AutoCheckForUpdates;

        Options(panel, options =>
        {
            // The changes are made and the dialog is cancelled; the test expects them to be stored
            // anyway.
            Field<NumericUpDown>(options, "numMaxExemplare").Value = 7;
            Field<Syncfusion.Windows.Forms.Tools.CheckBoxAdv>(options, "chkAutoUpdateCheck").Checked = autoUpdate;
            Field<RadioButton>(options, "Radio3MasseEigenschaftenInBG").Checked = true;
            Click(options, "btnAbbruch");
        });
        // Reload drops the values in memory and reads the stored ones, so the next opening sees
        // only what was saved.
        Settings.Default.Reload();

        Options(panel, options =>
        {
            Assert.Equal(7, Field<NumericUpDown>(options, "numMaxExemplare").Value);
            Assert.Equal(autoUpdate, Field<Syncfusion.Windows.Forms.Tools.CheckBoxAdv>(options, "chkAutoUpdateCheck").Checked);
            Assert.True(Field<RadioButton>(options, "Radio3MasseEigenschaftenInBG").Checked);
            Click(options, "btnAbbruch");
        });
    }

    [Fact]
    public void RefusedLicenceClosesWithNoAndDisablesTheGrid()
    {
        frmIPropBrowser panel = StartPanel();
        // A first OK enables the grid, so that the licence button's effect can be seen.
        Options(panel, options => Click(options, "btnOk"));
        Assert.True(panel.propertyGrid.Enabled);

        frmIPropsAuswählen dialog = null;
        Options(panel, options =>
        {
            dialog = options;
            // CheckOut in the licence stub returns false, so the licence is refused: the dialog
            // closes with No and the grid is disabled.
            Click(options, "btnLizenz");
        });

        Assert.Equal(DialogResult.No, dialog.DialogResult);
        Assert.False(panel.propertyGrid.Enabled);
    }

    [Fact]
    public void UpdateCheckWithoutServerSaysSo()
    {
        frmIPropBrowser panel = StartPanel();

        var seen = Options(panel, options =>
        {
            // The stubbed update check gives no answer and isCurrent false.
            Click(options, "btnUpdateCheck");
            Click(options, "btnAbbruch");
        });

        // The last dialog seen is the message about it; its text is looked up in the string table,
        // not written as a literal.
        Assert.Equal(StringTable.GetString(25715), seen.Last().Text);
    }

    [Fact]
    public void ValueListTypedAsLinesOrTakenFromAnExcelSheet()
    {
        string typed = "rot" + Environment.NewLine + Environment.NewLine + "blau";
        var editor = new frmAuswahlliste();
        ModalDialogs.Run(() => editor.Show(ref typed));
        // Typed mode drops the empty line and ends every kept line with NewLine.
        Assert.Equal("rot" + Environment.NewLine + "blau" + Environment.NewLine, typed);

        var colours = new DataTable("Farben");
        colours.Columns.Add("Nr");
        colours.Columns.Add("Farbe");
        foreach (string colour in new[] { "rot", "grün", "rot", "blau" })
        {
            // Nr gets 1 to 4, so the colours sit in column B, sheet rows 2 to 5.
            colours.Rows.Add(colours.Rows.Count + 1, colour);
        }
        var workbook = new DataSet();
        workbook.Tables.Add(colours);
        string path = Path.Combine(folder, "Farben.xlsx");
        ExcelExporter.ExportDataSet(workbook, path);
        // A number in the sheet is listed as its text.
        using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, true))
        {
            // B5 is the fourth data row, blau, which becomes a number cell.
            Cell cell = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Single(c => c.CellReference.Value == "B5");
            cell.DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.Number;
            cell.CellValue = new CellValue("4711");
        }

        // Rows 1 to 4 give rot, grün, rot, 4711; the list holds each value once, sorted: 4711,
        // grün, rot.
        Assert.Equal(string.Concat(new[] { "4711", "grün", "rot" }.Select(v => v + Environment.NewLine)), ValueListFromExcel(path, 1, 4));
        // Row 2 alone gives grün.
        Assert.Equal("grün" + Environment.NewLine, ValueListFromExcel(path, 2, 2));
    }

    [Fact]
    public void ExportDataTableIsReadBackByLoadWorkbookIntoDataSet()
    {
        var table = new DataTable("Teile");
        table.Columns.Add("Name");
        table.Columns.Add("Menge");
        table.Rows.Add("Halter", "");
        table.Rows.Add("Welle", "2");
        string path = Path.Combine(folder, "Teile.xlsx");

        // Any message from the export is closed.
        ModalDialogs.Run(() => ExcelExporter.ExportDataTable(table, path));
        var read = new DataSet();
        Assert.Empty(ModalDialogs.Run(() => SpreadsheetReader.LoadWorkbookIntoDataSet(path, read)));

        Assert.Equal(new[] { "Name", "Menge" }, read.Tables["Teile"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // The empty cell comes back as "", not as null.
        Assert.Equal(new object[] { "Halter", "", "Welle", "2" }, read.Tables["Teile"].Rows.Cast<DataRow>().SelectMany(r => r.ItemArray));

        // A file that cannot be written is reported.
        Assert.Equal("警告!", Assert.Single(ModalDialogs.Run(() => ExcelExporter.ExportDataTable(table, Path.Combine(folder, "fehlt", "Teile.xlsx")))).Text);
    }

    [Fact]
    public void SheetWithBlankAndMissingHeadersBesideAChartSheetIsRead()
    {
        var table = new DataTable("Teile");
        table.Columns.Add("Name");
        table.Columns.Add("Menge");
        table.Columns.Add("Ort");
        table.Columns.Add("Nr");
        table.Columns.Add("Notiz");
        table.Rows.Add("Halter", "1", "Lager", "7", "neu");
        string path = Path.Combine(folder, "Teile.xlsx");
        ModalDialogs.Run(() => ExcelExporter.ExportDataTable(table, path));
        using (SpreadsheetDocument document = SpreadsheetDocument.Open(path, true))
        {
            var cells = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().ToList();
            // B1 and E1 are not there, D1 is a cell with no value.
            cells.Single(c => c.CellReference.Value == "B1").Remove();
            cells.Single(c => c.CellReference.Value == "D1").CellValue = null;
            cells.Single(c => c.CellReference.Value == "E1").Remove();
            // A chart sheet is put ahead of the worksheet; it has no cells and must be skipped by
            // the reader.
            ChartsheetPart chart = document.WorkbookPart.AddNewPart<ChartsheetPart>();
            chart.Chartsheet = new DocumentFormat.OpenXml.Spreadsheet.Chartsheet();
            document.WorkbookPart.Workbook.Sheets.InsertAt(new DocumentFormat.OpenXml.Spreadsheet.Sheet { Name = "Diagramm", SheetId = 2, Id = document.WorkbookPart.GetIdOfPart(chart) }, 0);
        }

        var read = new DataSet();
        Assert.Empty(ModalDialogs.Run(() => SpreadsheetReader.LoadWorkbookIntoDataSet(path, read)));

        // Blank or missing headers get DataTable's default names in column order: B, D and E
        // become Column1, Column2 and Column3.
        Assert.Equal(new[] { "Name", "Column1", "Ort", "Column2", "Column3" }, read.Tables["Teile"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(new object[] { "Halter", "1", "Lager", "7", "neu" }, read.Tables["Teile"].Rows.Cast<DataRow>().Single().ItemArray);
    }

    [Fact]
    public void ExcelColumnNumbersAndNamesAgree()
    {
        // Worked: 27 = 1·26 + 1 gives AA, 702 = 26·26 + 26 gives ZZ, and 703 rolls over to AAA.
        foreach (var (number, name) in new[] { (1, "A"), (26, "Z"), (27, "AA"), (52, "AZ"), (702, "ZZ"), (703, "AAA") })
        {
            Assert.Equal(name, OpenXmlSharedFunctions.GetExcelColumnName(number));
            // GetColumnName takes the letters of a cell reference (AA12 gives AA), and
            // GetColumnIndexFromName is zero-based (AA gives 26).
            Assert.Equal(number - 1, OpenXmlSharedFunctions.GetColumnIndexFromName(OpenXmlSharedFunctions.GetColumnName(name + "12")));
        }
    }

    [Fact]
    public void MoveListViewItemsMovesItemsAndWrapsAtTheEnds()
    {
        var list = new ListView();
        list.Items.AddRange(new[] { "a", "b", "c" }.Select(t => new ListViewItem(t)).ToArray());

        // b moves up one place: bac.
        frmIPropsAuswählen.MoveListViewItems(list, new[] { list.Items[1] }, frmIPropsAuswählen.Direction.Up);
        Assert.Equal("bac", string.Concat(list.Items.Cast<ListViewItem>().Select(i => i.Text)));
        // Moving the first item up wraps it to the end: acb.
        frmIPropsAuswählen.MoveListViewItems(list, new[] { list.Items[0] }, frmIPropsAuswählen.Direction.Up);
        Assert.Equal("acb", string.Concat(list.Items.Cast<ListViewItem>().Select(i => i.Text)));
        // Moving the last item down wraps it to the start: bac.
        frmIPropsAuswählen.MoveListViewItems(list, new[] { list.Items[2] }, frmIPropsAuswählen.Direction.Down);
        Assert.Equal("bac", string.Concat(list.Items.Cast<ListViewItem>().Select(i => i.Text)));
    }
}
