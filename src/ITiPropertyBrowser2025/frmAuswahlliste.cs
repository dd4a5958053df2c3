/*
 * Edits an option list with one entry per line, either typed by hand or taken from one column of a
 * sheet in an .xlsx workbook. Show loads the caller's text, blocks in ShowDialog, then writes the
 * text box back. On the Excel path, btnExcelAuswahl_Click reads the workbook and keeps its
 * DataTableCollection in cboTab.Tag. Choosing a sheet prunes and renames that table's columns and
 * fills cboSpalte. btnVorschau_Click can set the column and row range from a preview grid.
 * btnOK_Click copies distinct sorted values from that range into the text box before closing, so a
 * file and sheet must be chosen before OK can import.
 */
using System;
using System.Windows.Forms;
using IT2023Translate;
using System.Data;
using System.IO;
using System.Collections.Generic;
using ExcelDataReader;

namespace ITiPropertyBrowser2025
{
    public partial class frmAuswahlliste : Form
    {
        /// <summary>
        /// Every caption and tooltip set by the designer is replaced with the Translator result, so
        /// the German literals serve as source text for translation.
        /// </summary>
        public frmAuswahlliste()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            txtHinweis.Text = Translator.Translate("Optionsliste (jeder Eintrag muss sich auf einer eigenen Zeile befinden):", 201, "", "");
            btnOK.Text = Translator.Translate("OK", 103, "", "");
            ttipAuswahlliste.SetToolTip(btnExcelAuswahl, Translator.Translate("Datei auswählen", 202, "", ""));
            rbAusExcel.Text = Translator.Translate("Optionsliste aus einer Excel Datei übernehmen", 203, "", "");
            rbEigeneEingabe.Text = Translator.Translate("Optionsliste per Hand eingeben:", 204, "", "");
            lblTabelle.Text = Translator.Translate("Tabelle", 205, "", "");
            rbColumn.Text = Translator.Translate("Spalte/Von", 206, "", "");
            rbPropertyBezeichnung.Text = Translator.Translate("Property-Bezeichnungen übernehmen", 207, "", "");
            ttipAuswahlliste.SetToolTip(btnVorschau, Translator.Translate("Vorschau der gültigen Werte", 208, "", ""));
            lblDateiname.Text = Translator.Translate("Datei", 209, "", "");
            ttipAuswahlliste.SetToolTip(nudZeileStart, Translator.Translate("Von Zeile", 210, "", ""));
            ttipAuswahlliste.SetToolTip(nudZeileEnde, Translator.Translate("Bis Zeile", 211, "", ""));
            Text = Translator.Translate("Optionsliste", 212, "", "");
        }

        /// <summary>
        /// Formular anzeigen
        /// </summary>
        /// <param name="Textliste">Optionsliste</param>
        public void Show(ref string Textliste)
        {
            string[] teile;

            string zeile;

            txtAuswahlliste.Text = Textliste;
            // The caret goes to the end so typing appends. The height is stretched to end 6 pixels
            // above OK: with OK at 404 and the box at 237 the height is 161.
            txtAuswahlliste.SelectionStart = txtAuswahlliste.TextLength;

            txtAuswahlliste.Height = btnOK.Top - 6 - txtAuswahlliste.Top;
            
            txtAuswahlliste.Focus();

            // The dialog result is ignored, so however the form closes, the current text is
            // written back below.
            base.ShowDialog();

            // The list is rebuilt with empty lines dropped and each kept line ending in a newline,
            // so "a", "", "b" becomes "a\r\nb\r\n".
            Textliste = "";

            teile = txtAuswahlliste.Lines;

            for (int z = 0; z < teile.Length; z++)
            {
                zeile = teile[z];
                if (zeile.Length > 0)
                {
                    Textliste += zeile + Environment.NewLine;
                }
            }
        }

        private void rbEigeneEingabe_CheckedChanged(object sender, System.EventArgs e)
        {
            // rbAusExcel and rbEigeneEingabe share a parent, so this handler runs whenever either
            // changes. The Excel panel and the hand-entry box are never enabled together.
            pnlExcelAuswahl.Enabled = rbAusExcel.Checked;
            txtAuswahlliste.Enabled = !rbAusExcel.Checked;
        }

        private void btnExcelAuswahl_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenfileDialog = new OpenFileDialog();

            OpenfileDialog.Title = Translator.Translate("Textliste", 202, "", "");
            OpenfileDialog.Filter = "Excel Datei (*.xlsx)|*.xlsx";

            // A previously loaded file is offered as the starting name.
            if (this.txtDateiname.Text.Length > 0)
            {
                OpenfileDialog.FileName = this.txtDateiname.Text;
            }

            if (OpenfileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using FileStream Stream = File.Open(OpenfileDialog.FileName, FileMode.Open, FileAccess.Read);

                    using IExcelDataReader Reader = ExcelReaderFactory.CreateOpenXmlReader(Stream);

                    // With no header row, sheet row 1 is DataTable row 0, which keeps the
                    // one-based numbers in nudZeileStart and nudZeileEnde aligned with DT.Rows[n -
                    // 1].
                    var result = Reader.AsDataSet(new ExcelDataSetConfiguration()
                    {
                        ConfigureDataTable = (tableReader) => new ExcelDataTableConfiguration()
                        {
                            UseHeaderRow = false
                        }
                    });

                    Reader.Close();
                    Stream.Close();

                    // Sheet names are only replaced after the workbook was read, so a failed read
                    // keeps the previous sheets and file name.
                    cboTab.Items.Clear();

                    foreach (DataTable item in result.Tables)
                    {
                        cboTab.Items.Add(item.TableName);
                    }
                    // The other handlers read the sheets from this Tag and expect a
                    // DataTableCollection there.
                    cboTab.Tag = result.Tables;

                    // A workbook with one sheet is selected at once, which runs
                    // cboTab_SelectedIndexChanged. With more sheets the user must pick one.
                    if (cboTab.Items.Count == 1)
                    {
                        cboTab.SelectedIndex = 0;
                    }

                    txtDateiname.Text = OpenfileDialog.FileName;
                }
                catch (System.Exception ex)
                {
                    // Fehlerbehandlung
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void rbPropertyBezeichnung_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnVorschau_Click(object sender, EventArgs e)
        {
            if (cboTab.SelectedIndex > -1)
            {
                DataTable DT;

                if (cboTab.Tag is DataTableCollection)
                {
                    DT = ((DataTableCollection)cboTab.Tag)[cboTab.SelectedItem.ToString()];

                    // Each preview uses a new form, and the previous one is disposed first.
                    frmExcelImportVorschau?.Dispose();
                    frmExcelImportVorschau = new frmExcelImportVorschau();
                    frmExcelImportVorschau.Spalte = "";

                    frmExcelImportVorschau.VonZeile = 100000;
                    frmExcelImportVorschau.BisZeile = 0;
                    frmExcelImportVorschau.Füllmodus = true;
                    // Füllmodus is true while the grid is bound and columns are configured, then
                    // it is set back to false before the form is shown.
                    frmExcelImportVorschau.PreviewGrid.DataSource = DT;

                    // Das SortMode Property in jeder Spalte der DataGrid auf NotSortable setzen
                    for (int i = 0; i < DT.Columns.Count; i++)
                    {
                        frmExcelImportVorschau.PreviewGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }

                    // Auswahlmodus der DataGrid einrichten
                    frmExcelImportVorschau.PreviewGrid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;

                    frmExcelImportVorschau.Füllmodus = false;

                    if (frmExcelImportVorschau.ShowDialog() == DialogResult.OK)
                    {
                        // The column is taken only if it survived the pruning in
                        // cboTab_SelectedIndexChanged.
                        if (cboSpalte.Items.Contains(frmExcelImportVorschau.Spalte))
                        {
                            cboSpalte.SelectedItem = frmExcelImportVorschau.Spalte;
                        }
                        
                        // rbColumn and rbPropertyBezeichnung share the panel, so this also clears
                        // rbColumn.
                        rbPropertyBezeichnung.Checked = true;

                        // Preview rows are zero-based and the boxes are one-based, so VonZeile 0
                        // becomes 1. Start is set first, which raises the end box's Minimum
                        // through nudZeileStart_ValueChanged.
                        nudZeileStart.Value = frmExcelImportVorschau.VonZeile + 1;
                        
                        nudZeileEnde.Value = frmExcelImportVorschau.BisZeile + 1;
                    }
                }
            }
        }

        private void cboTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboTab.SelectedIndex > -1)
            {
                // The cast needs no check, because cboTab only has items after Tag was set.
                DataTable DT = ((DataTableCollection)cboTab.Tag)[cboTab.SelectedItem.ToString()];

                List<string> lstLeereSpalten = new List<string>();

                cboSpalte.Items.Clear();

                bool spalteHatWert;

                // A column is kept only if at least one row holds a non-DBNull value. Kept columns
                // get the name that GetExcelColumnName gives for the one-based position x + 1.
                for (int x = 0; x < DT.Columns.Count; x++)
                {
                    spalteHatWert = false;

                    // Prüfen, ob die Spalte mindestens einen Wert enthält
                    foreach (DataRow ListRow in DT.Rows)
                    {
                        if (!(ListRow[x] is DBNull))
                        {
                            spalteHatWert = true;
                            break;
                        }
                    }

                    if (spalteHatWert)
                    {    
                        string columName = OpenXmlSharedFunctions.GetExcelColumnName(x + 1);
                        DT.Columns[x].ColumnName = columName;
                        cboSpalte.Items.Add(columName);
                    }
                    else
                    {
                        // Removal waits until after the loop, because removing here would shift
                        // the indexes x still being visited.
                        lstLeereSpalten.Add(DT.Columns[x].ColumnName);
                    }
                }

                // Leere Spalten entfernen
                foreach (string Columzname in lstLeereSpalten)
                {
                    // The table in Tag is changed in place, so the preview and OK see the renamed
                    // and pruned columns.
                    DT.Columns.Remove(Columzname);
                }

                // The start row can go up to the last row, where the end row may equal it.
                nudZeileStart.Maximum = DT.Rows.Count;
                // Both row boxes are capped at the sheet's row count, which is also passed to the
                // tooltip text.
                nudZeileEnde.Maximum = DT.Rows.Count;
                ttipAuswahlliste.SetToolTip(nudZeileEnde, Translator.Translate("Schoter Liste.{0,nl} graue Excelhintergründe sind Ungültig.", 213, nudZeileEnde.Maximum.ToString(), ""));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataTable DT = null;
            int i = 0;

            if(rbAusExcel.Checked)
            {
                // Import needs a loaded workbook and a chosen column. Without them the dialog
                // stays open.
                if (!(cboTab.Tag is DataTableCollection) || cboSpalte.SelectedItem == null)
                {
                    MessageBox.Show(this, Translator.Translate("Die Werte konnten nicht gelesen werden.", 214, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    try
                    {
                        List<String> Schonmaleingetragen = new List<String>();
                        DT = ((DataTableCollection)cboTab.Tag)[cboTab.SelectedItem.ToString()];
                        i = (int)nudZeileStart.Value;
                        // The range is inclusive and one-based: start 2 and end 4 read DT.Rows[1]
                        // through DT.Rows[3].
                        for (; i <= (int)nudZeileEnde.Value; i++)
                        {
                            DataRow rw = DT.Rows[i - 1];
                            if (!(rw[cboSpalte.SelectedItem.ToString()] is DBNull))
                            {
                                string wert = rw[cboSpalte.SelectedItem.ToString()].ToString();
                                // Values are stored with a trailing newline and duplicates are
                                // skipped.
                                if (!Schonmaleingetragen.Contains(wert + Environment.NewLine))
                                {
                                    Schonmaleingetragen.Add(wert + Environment.NewLine);
                                }
                            }
                        }

                        // Sorted with the default string comparer. Join adds a newline after each
                        // stored newline, so ["a\r\n", "b\r\n"] gives "a\r\n\r\nb\r\n", whose
                        // blank line Show drops.
                        Schonmaleingetragen.Sort();
                        txtAuswahlliste.Text = string.Join(Environment.NewLine, Schonmaleingetragen);
                    }
                    catch
                    {
                        // Any failure, such as an end row beyond the table, leaves the text box
                        // unchanged, and the form still closes below.
                        MessageBox.Show(this, Translator.Translate("Die Werte konnten nicht gelesen werden.", 214, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            // Closing ends ShowDialog in Show, which then copies the text box back to the caller.
            Close();
        }

        private void nudZeileEnde_ValueChanged(object sender, EventArgs e)
        {
        }

        private void nudZeileStart_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the end row at or past the start row. Setting Minimum above the current Value
            // raises Value along with it, so this also moves the end row.
            nudZeileEnde.Minimum = nudZeileStart.Value;
        }
    }
}
