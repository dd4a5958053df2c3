using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IT2023Translate;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// Compares iProperties of the model referenced by the first view of the active sheet with
    /// those of the drawing, and copies the marked rows into the drawing inside one transaction.
    /// </summary>
    public class frmIPropSync : Form
    {
        public frmIPropSync(Inventor.Application _oApp, bool _manuellGestartet, Inventor.Document _onSyncDoc)
        {
            iApp = _oApp;
            manuellGestartet = _manuellGestartet;
            onSyncDoc = _onSyncDoc;
            InitializeComponent();
            // The splitter leaves room below the grid for btnSync, checkBox1 and four splitter
            // widths. For example, height 436, splitter width 4, button 41 and checkbox 17 give
            // 362.
            splitContainer1.SplitterDistance = splitContainer1.Height - 4 * splitContainer1.SplitterWidth - btnSync.Height - checkBox1.Height;
            checkBox1.Text = Translator.Translate("Synchronize automatically", 601, "", "");
            btnSync.Text = Translator.Translate("Update", 602, "", "");
            btnOk.Text = Translator.Translate("Close", 603, "", "");
            btnClose.Text = Translator.Translate("Close", 603, "", "");
            btnColors.Text = Translator.Translate("Colors", 605, "", "");
            Text = Translator.Translate("Syncing iProperties using iTi PropertyBrowser", 606, "", "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer();
            dataGridView1 = new DataGridView();
            checkBox1 = new CheckBox();
            btnSync = new Button();
            btnOk = new Button();
            btnClose = new Button();
            btnColors = new Button();
            linkLabel1 = new LinkLabel();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(dataGridView1);
            splitContainer1.Panel2.Controls.Add(checkBox1);
            splitContainer1.Panel2.Controls.Add(btnSync);
            splitContainer1.Panel2.Controls.Add(btnOk);
            splitContainer1.Panel2.Controls.Add(btnClose);
            splitContainer1.Panel2.Controls.Add(btnColors);
            splitContainer1.Panel2.Padding = new Padding(3);
            splitContainer1.Panel2MinSize = 75;
            splitContainer1.Size = new System.Drawing.Size(454, 436);
            splitContainer1.SplitterDistance = 359;
            splitContainer1.TabIndex = 0;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new System.Drawing.Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.Size = new System.Drawing.Size(454, 359);
            dataGridView1.TabIndex = 1;
            dataGridView1.CellClick += dataGridView1_CellClick;
            dataGridView1.CellFormatting += dataGridView1_CellFormatting;
            dataGridView1.CellValueChanged += dataGridView1_CellValueChanged;
            checkBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBox1.AutoSize = true;
            checkBox1.CheckAlign = ContentAlignment.TopLeft;
            checkBox1.Location = new System.Drawing.Point(7, 50);
            checkBox1.Margin = new Padding(4, 3, 3, 3);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(257, 17);
            checkBox1.TabIndex = 4;
            checkBox1.Text = "Synchronize automatically";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            btnSync.Location = new System.Drawing.Point(194, 3);
            btnSync.Name = "btnSync";
            btnSync.Size = new System.Drawing.Size(118, 41);
            btnSync.TabIndex = 1;
            btnSync.Text = "Update";
            btnSync.UseVisualStyleBackColor = true;
            btnSync.Click += btnSync_Click;
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOk.Location = new System.Drawing.Point(376, 12);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 0;
            btnOk.Text = "Close";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            btnClose.Location = new System.Drawing.Point(12, 25);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(86, 23);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Visible = false;
            btnClose.Click += btnClose_Click;
            btnColors.Location = new System.Drawing.Point(12, 3);
            btnColors.Name = "btnColors";
            btnColors.Size = new System.Drawing.Size(86, 23);
            btnColors.TabIndex = 2;
            btnColors.Text = "Colors";
            btnColors.UseVisualStyleBackColor = true;
            btnColors.Visible = false;
            btnColors.Click += btnColors_Click;
            linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new System.Drawing.Point(4, 436);
            linkLabel1.Margin = new Padding(0);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(126, 13);
            linkLabel1.TabIndex = 33;
            linkLabel1.TabStop = true;
            linkLabel1.Text = @"github.com/propbrowser-dev/iTi_PropertyBrowser";
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(454, 451);
            Controls.Add(linkLabel1);
            Controls.Add(splitContainer1);
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HelpButton = true;
            MinimumSize = new System.Drawing.Size(470, 300);
            Name = "frmIPropSync";
            Padding = new Padding(0, 0, 0, 12);
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Syncing iProperties using iTi PropertyBrowser";
            HelpButtonClicked += new CancelEventHandler(frmIPropertySync_HelpButtonClicked);
            Load += new EventHandler(frmIPropertySync_Load);
            HelpRequested += new HelpEventHandler(frm_Help);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void frmIPropertySync_Load(object sender, EventArgs e)
        {
            // When started automatically, a drawing must be passed in, otherwise the form closes.
            if (!manuellGestartet)
            {
                if (onSyncDoc == null)
                {
                    MessageBoxEx.Show("Invalid document (no drawing)", "Informaton");
                    Close();
                    return;
                }
            }

            Inventor.Document activeDoc;
            if (onSyncDoc != null)
            {
                activeDoc = onSyncDoc;
            }
            else
            {
                activeDoc = iApp.ActiveDocument;
            }

            // A document that is not a drawing, or a sheet without views, closes the form before
            // any table is built.
            if (activeDoc.DocumentType != Inventor.DocumentTypeEnum.kDrawingDocumentObject)
            {
                Close();
                return;
            }

            drawDoc = (Inventor.DrawingDocument)activeDoc;
            if (drawDoc.ActiveSheet.DrawingViews.Count == 0)
            {
                Close();
                return;
            }

            // The form is placed 15 pixels in from the active view's corner. If the active view
            // cannot be read, the main window position is used instead.
            try
            {
                Top = iApp.ActiveView.Top + 15;
            }
            catch
            {
                Top = iApp.Top;
            }

            try
            {
                Left = iApp.ActiveView.Left + 15;
            }
            catch
            {
                Left = iApp.Left;
            }

            expandedWidth = Width;
            expandedHight = Height;
            checkBox1.Checked = Properties.Settings.Default.AutoSync;
            // btnSync starts disabled, and syncIProperty enables it according to the start mode.
            btnSync.Enabled = false;
            syncIProperty(true);
        }

        private void frmIPropertySync_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://github.com/propbrowser-dev/iTi-PropertyBrowser") { UseShellExecute = true });
            // Cancel stops the form from switching into context help mode after the page has
            // opened.
            e.Cancel = true;
        }        
        
        private void frm_Help(object sender, HelpEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://patents.google.com/?inventor=Jane+Doe") { UseShellExecute = true });
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only header clicks on columns 1, 3 and 4 (Name, Source, Target) sort. The column Tag
            // keeps the last direction, and null or DESC switches to ASC.
            if (e.RowIndex == -1 && (e.ColumnIndex == 1 || e.ColumnIndex == 3 || e.ColumnIndex == 4))
            {
                var dataGridViewColumn = dataGridView1.Columns[e.ColumnIndex];
                var dataTable = dataGridView1.DataSource as DataTable;
                if (dataGridViewColumn.Tag == null || (string)dataGridViewColumn.Tag == "DESC")
                {
                    dataTable.DefaultView.Sort = dataGridViewColumn.Name + " ASC";
                    dataGridViewColumn.Tag = "ASC";
                }
                else
                {
                    dataTable.DefaultView.Sort = dataGridViewColumn.Name + " DESC";
                    dataGridViewColumn.Tag = "DESC";
                }

                // ToTable copies the rows in sorted order, so the bound table itself is sorted and
                // row index equals grid index again.
                dataTable = dataTable.DefaultView.ToTable();
                dataGridView1.DataSource = dataTable;
                // The new table's columns are made anew, so the sort order and the settings of
                // syncIProperty are set on them again.
                dataGridView1.Columns[e.ColumnIndex].Tag = dataGridViewColumn.Tag;
                dataGridView1.Columns[Translator.Translate("Name", 501, "", "")].ReadOnly = true;
                dataGridView1.Columns[Translator.Translate("Target", 610, "", "")].ReadOnly = true;
                dataGridView1.Columns[Translator.Translate("ProjectCode", 611, "", "")].Visible = false;
                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;
                }
                foreach (var dataGridViewRow in dataGridView1.Rows.Cast<DataGridViewRow>())
                {
                    // The rebuilt rows lose their colour, so differing rows are marked again here.
                    if (!((string)dataGridViewRow.Cells[3].Value == (string)dataGridViewRow.Cells[4].Value))
                    {
                        dataGridViewRow.DefaultCellStyle.BackColor = Color.NavajoWhite;
                    }
                }
            }
        }

        private void syncIProperty(bool Init)
        {
            if (drawDoc == null)
            {
                return;
            }

            // Only the first view of the active sheet defines the model. DrawingViews is 1-based.
            var referencedDocumentDescriptor = drawDoc.ActiveSheet.DrawingViews[1].ReferencedDocumentDescriptor;
            modelDoc = (Inventor.Document)referencedDocumentDescriptor.ReferencedDocument;
            if (modelDoc == null)
            {
                return;
            }

            var dataTable = new DataTable("tbliProps");
            // The column order is PostDummy 0, Name 1, Hint 2, Source 3, Target 4, ProjectCode 5,
            // and the sorting and colouring code uses indices 3 and 4. Column names are
            // translated, so every lookup must use the same Translate call.
            dataTable.Columns.Add("PostDummy", typeof(bool)).Caption = Translator.Translate("Sync", 607, "", "");
            dataTable.Columns.Add(Translator.Translate("Name", 501, "", ""), typeof(string));
            dataTable.Columns.Add("Hint", typeof(bool)).Caption = Translator.Translate("Auto sync", 608, "", "");
            dataTable.Columns.Add(Translator.Translate("Source", 609, "", ""), typeof(string));
            dataTable.Columns.Add(Translator.Translate("Target", 610, "", ""), typeof(string));
            dataTable.Columns.Add(Translator.Translate("ProjectCode", 611, "", ""), typeof(string));
            // The fixed rows come first, in this order. The running index assumes grid rows and
            // table rows are in the same order, which holds right after binding.
            AddRow(dataTable, Translator.Translate("PartCreator", 1001, "", ""), "Part-Creator");
            AddRow(dataTable, Translator.Translate("GroupCopyTool", 1002, "", ""), "Sheet-VTR");
            AddRow(dataTable, Translator.Translate("PartNumberImporter", 1003, "", ""), "Part-Number-Importer");
            AddRow(dataTable, Translator.Translate("Part-Number-Code-Path", 1004, "", ""), "Part-Number-Code-Path");
            AddRow(dataTable, Translator.Translate("ToleranceManager", 1005, "", ""), "Tolerance-Manager");
            AddRow(dataTable, Translator.Translate("AssemblyOrderGeneratorGroups", 1006, "", ""), "Order-Generator-Groups");
            AddRow(dataTable, Translator.Translate("AssemblyOrderGeneratorPositions", 1007, "", ""), "Order-Generator-Positions");
            AddRow(dataTable, Translator.Translate("AssemblyOrderGeneratorReferences", 1008, "", ""), "Order-Generator-References");
            AddRow(dataTable, Translator.Translate("DrawingNumberPath", 1009, "", ""), "Drawing-Number-Code-Path");
            AddRow(dataTable, Translator.Translate("PartsListReferences", 1010, "", ""), "BOM-References");
            AddRow(dataTable, Translator.Translate("PartsListItemNumbers", 1011, "", ""), "BOM-Item-Numbers");
            AddRow(dataTable, Translator.Translate("PartsListPartNumbers", 1012, "", ""), "BOM-Part-Numbers");
            AddRow(dataTable, Translator.Translate("PartsListMaterial", 1013, "", ""), "BOM-Material");
            AddRow(dataTable, Translator.Translate("PartsListCoatingAreaTop", 1014, "", ""), "BOM-Coating-Area-TOP");
            AddRow(dataTable, Translator.Translate("PartsListCoatingAreaBottom", 1015, "", ""), "BOM-Coating-Area-BOTTOM");
            AddRow(dataTable, Translator.Translate("PartsListRollingDirection", 1016, "", ""), "BOM-Rolling-Direction");
            AddRow(dataTable, Translator.Translate("PartsListUnfoldMode", 1017, "", ""), "BOM-Unfold-Mode");
            AddRow(dataTable, Translator.Translate("UnfoldToleranceChecker", 1018, "", ""), "Unfold-Tolerance-Checker");
            AddRow(dataTable, Translator.Translate("VersionTimestamp", 1019, "", ""), "Version-Timestamp");
            AddRow(dataTable, Translator.Translate("VersionHash", 1020, "", ""), "Version-Hash");
            AddRow(dataTable, Translator.Translate("StateName", 1021, "", ""), "Model-State-Name");
            AddRow(dataTable, Translator.Translate("Property22", 1022, "", ""), "Property-22");
            AddRow(dataTable, Translator.Translate("Property23", 1023, "", ""), "Property-23");
            AddRow(dataTable, Translator.Translate("Property24", 1024, "", ""), "Property-24");
            AddRow(dataTable, Translator.Translate("Property25", 1025, "", ""), "Property-25");
            AddRow(dataTable, Translator.Translate("Property26", 1026, "", ""), "Property-26");
            AddRow(dataTable, Translator.Translate("Property27", 1027, "", ""), "Property-27");
            AddRow(dataTable, Translator.Translate("Property28", 1028, "", ""), "Property-28");
            AddRow(dataTable, Translator.Translate("AssemblyWeight", 1029, "", ""), "Weight");
            AddRow(dataTable, Translator.Translate("Property-30", 1030, "", ""), "Property-30");
            AddRow(dataTable, Translator.Translate("Property31", 1031, "", ""), "Property-31");
            dataGridView1.DataSource = dataTable;
            dataGridView1.Columns[Translator.Translate("Name", 501, "", "")].ReadOnly = true;
            dataGridView1.Columns[Translator.Translate("Target", 610, "", "")].ReadOnly = true;
            dataGridView1.Columns[Translator.Translate("ProjectCode", 611, "", "")].Visible = false;
            foreach (DataGridViewColumn dataGridViewColumn in dataGridView1.Columns)
            {
                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            var anyDifference = false;
            var index = -1;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                index++;
                var code = (string)dataRow[Translator.Translate("ProjectCode", 611, "", "")];
                object sourceValue;
                object targetValue;
                // The model weight is divided by 1000 and formatted in "t". For example, 2500
                // becomes the string for 2.5 t. Mass is recalculated only on the first fill.
                if (code == "Weight")
                {
                    var unitsOfMeasure = modelDoc.UnitsOfMeasure;
                    if (Init)
                    {
                        frmIPropBrowser.MassFromDocument(modelDoc, true, false);
                    }

                    sourceValue = GetProp(modelDoc.PropertySets, code);
                    sourceValue = unitsOfMeasure.GetStringFromValue((double)sourceValue / 1000.0, "t");

                    targetValue = GetProp(drawDoc.PropertySets, "Assembly-Weight [t]");
                }
                else
                {
                    sourceValue = GetProp(modelDoc.PropertySets, code);
                    targetValue = GetProp(drawDoc.PropertySets, code);
                }

                // Missing values become the translated MISSING text, so a value missing on both
                // sides counts as equal.
                if (sourceValue == null)
                {
                    sourceValue = Translator.Translate("MISSING", 21, "", "");
                }

                if (targetValue == null)
                {
                    targetValue = Translator.Translate("MISSING", 21, "", "");
                }

                dataRow[Translator.Translate("Source", 609, "", "")] = sourceValue.ToString();
                dataRow[Translator.Translate("Target", 610, "", "")] = targetValue.ToString();
                if (sourceValue.ToString() != targetValue.ToString())
                {
                    dataRow["PostDummy"] = true;
                    anyDifference = true;
                    dataGridView1.Rows[index].DefaultCellStyle.BackColor = Color.NavajoWhite;
                }
            }

            // The model's user-defined properties are appended after the fixed rows, and index
            // continues counting from them.
            foreach (Inventor.Property property in modelDoc.PropertySets["Inventor User Defined Properties"])
            {
                index++;
                AddRow(dataTable, property.Name, property.Name);
                var dataRow2 = dataTable.Rows[dataTable.Rows.Count - 1];
                var sourceText = property.Value.ToString();
                dataRow2[Translator.Translate("Source", 609, "", "")] = property.Value.ToString();
                object value = GetProp(drawDoc.PropertySets, property.Name);
                string targetText;
                if (value != null)
                {
                    targetText = value.ToString();
                    dataRow2[Translator.Translate("Target", 610, "", "")] = targetText;
                }
                else
                {
                    targetText = Translator.Translate("MISSING", 21, "", "");
                    dataRow2[Translator.Translate("Target", 610, "", "")] = targetText;
                }

                // True and False are shown as translated text. The difference test below uses
                // sourceText and targetText, which were read before this translation.
                if ((string)dataRow2[Translator.Translate("Source", 609, "", "")] == "True")
                {
                    dataRow2[Translator.Translate("Source", 609, "", "")] = Translator.Translate("TRUE", 612, "", "");
                }
                else if ((string)dataRow2[Translator.Translate("Source", 609, "", "")] == "False")
                {
                    dataRow2[Translator.Translate("Source", 609, "", "")] = Translator.Translate("FALSE", 613, "", "");
                }

                if ((string)dataRow2[Translator.Translate("Target", 610, "", "")] == "True")
                {
                    dataRow2[Translator.Translate("Target", 610, "", "")] = Translator.Translate("TRUE", 612, "", "");
                }
                else if ((string)dataRow2[Translator.Translate("Target", 610, "", "")] == "False")
                {
                    dataRow2[Translator.Translate("Target", 610, "", "")] = Translator.Translate("FALSE", 613, "", "");
                }

                if (sourceText != targetText)
                {
                    dataRow2["PostDummy"] = true;
                    anyDifference = true;
                    dataGridView1.Rows[index].DefaultCellStyle.BackColor = Color.NavajoWhite;
                }
            }

            // The settings file depends on the Inventor language, with "_" turned into "-". For
            // example, "de_DE" gives "de-DE_SyncProp.xml" after the config path.
            var settingsPath = frmIPropBrowser.GetConfigPath() + Translator.InventorLanguage.Replace('_', '-') + "_SyncProp.xml";
            if (File.Exists(settingsPath))
            {
                var dataTable2 = new DataTable("tbliProps");
                dataTable2.Columns.Add(Translator.Translate("Name", 501, "", ""), typeof(string));
                dataTable2.Columns.Add(Translator.Translate("ProjectCode", 611, "", ""), typeof(string));
                dataTable2.Columns.Add("PostDummy", typeof(bool));
                dataTable2.Columns.Add(Translator.Translate("Source", 609, "", ""), typeof(string));
                dataTable2.Columns.Add(Translator.Translate("Target", 610, "", ""), typeof(string));
                dataTable2.Columns.Add("Hint", typeof(bool));
                dataTable2.ReadXml(settingsPath);
                foreach (DataRow dataRow3 in dataTable.Rows)
                {
                    // Only the Hint flag is restored, matched by ProjectCode. Single quotes are
                    // doubled for the filter expression. Rows without a saved entry get Hint
                    // false.
                    var savedRows = dataTable2.Select(Translator.Translate("ProjectCode", 611, "", "") + "='" + dataRow3[Translator.Translate("ProjectCode", 611, "", "")].ToString().Replace("'", "''") + "'");
                    dataRow3["Hint"] = savedRows.Length > 0 && savedRows[0]["Hint"] is true;
                }
            }

            // When started manually, sync is possible only when something differs. When started
            // automatically it stays enabled so the Hint rows can be synced.
            if (manuellGestartet)
            {
                if (anyDifference)
                {
                    btnSync.Enabled = true;
                }
                else
                {
                    btnSync.Enabled = false;
                }
            }
            else
            {
                btnSync.Enabled = true;
            }
        }

        private void AddRow(DataTable tbl, string name, string code)
        {
            var dataRow = tbl.NewRow();
            dataRow[Translator.Translate("Name", 501, "", "")] = name;
            dataRow[Translator.Translate("ProjectCode", 611, "", "")] = code;
            tbl.Rows.Add(dataRow);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The caller reads AutoSyncSelected after the dialog has closed.
            AutoSyncSelected = checkBox1.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            WriteSettings();
            Close();
        }

        /// <summary>
        /// The whole table, with its Hint flags, is written without schema. syncIProperty reads it
        /// back with its own column list.
        /// </summary>
        private void WriteSettings()
        {
            var dataTable = (DataTable)dataGridView1.DataSource;
            var settingsPath = frmIPropBrowser.GetConfigPath() + Translator.InventorLanguage.Replace('_', '-') + "_SyncProp.xml";
            dataTable.WriteXml(settingsPath, XmlWriteMode.IgnoreSchema);
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var dataTable = (DataTable)dataGridView1.DataSource;

            // Editing Source marks the row for sync. Every cell change, including the check boxes,
            // writes the settings file.
            if (dataTable.Columns[e.ColumnIndex].ColumnName == Translator.Translate("Source", 609, "", ""))
            {
                dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.NavajoWhite;
                dataTable.Rows[e.RowIndex]["PostDummy"] = true;
                btnSync.Enabled = true;
            }

            WriteSettings();
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Read-only columns are drawn grey.
            if (dataGridView1.Columns[e.ColumnIndex].ReadOnly)
            {
                e.CellStyle.BackColor = Color.WhiteSmoke;
            }
        }

        private void btnSync_Click(object sender, EventArgs e)
        {
            if (drawDoc == null)
            {
                return;
            }

            if (modelDoc == null)
            {
                return;
            }

            var unitsOfMeasure = modelDoc.UnitsOfMeasure;
            // All writes happen in one transaction. An exception aborts all of them and ends the
            // click.
            var transaction = iApp.TransactionManager.StartTransaction((Inventor._Document)drawDoc, "SyncDrawingProperties");
            var dataTable = (DataTable)dataGridView1.DataSource;
            var checkColumn = "PostDummy";
            // Automatic sync copies the rows marked in Hint, and manual sync copies the rows
            // marked in PostDummy. DBNull rows are skipped.
            if (DoAutoSync)
            {
                checkColumn = "Hint";
            }

            try
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (!(dataRow[checkColumn] is DBNull) && (bool)dataRow[checkColumn])
                    {
                        var name = (string)dataRow[Translator.Translate("Name", 501, "", "")];
                        var code = (string)dataRow[Translator.Translate("ProjectCode", 611, "", "")];
                        // The lookup matches only the code, ignoring case. A row without a model
                        // property is skipped.
                        var prop = GetProp(modelDoc.PropertySets, name, code);
                        if (prop == null)
                        {
                            continue;
                        }

                        var sourceText = (string)dataRow[Translator.Translate("Source", 609, "", "")];
                        // The edited Source text is first written back into the model. Strings are
                        // written only when they differ, and dates only when they differ by more
                        // than 2 seconds. Other types are left alone.
                        if (prop.Value is string)
                        {
                            if ((string)prop.Value != sourceText)
                            {
                                prop.Value = sourceText;
                            }
                        }
                        else if (prop.Value is DateTime && DateTime.TryParse(sourceText, out var dateTime))
                        {
                            if (Math.Abs(((DateTime)prop.Value - dateTime).TotalSeconds) > 2.0)
                            {
                                prop.Value = dateTime;
                            }
                        }

                        // The weight goes to the drawing as formatted text. If the property does
                        // not exist, the indexer throws and the catch adds it with its display
                        // name set.
                        if (code == "Weight")
                        {
                            var weightProp = modelDoc.PropertySets[3]["Weight"];
                            var assemblyWeight = unitsOfMeasure.GetStringFromValue((double)weightProp.Value / 1000.0, "t");
                            try
                            {
                                var drawingWeightProp = drawDoc.PropertySets["Inventor User Defined Properties"]["Assembly-Weight" + Translator.Translate(" [t]", 18, "", "")];
                                drawingWeightProp.Value = assemblyWeight;
                            }
                            catch
                            {
                                var addedWeightProp = drawDoc.PropertySets["Inventor User Defined Properties"].Add(assemblyWeight, "Assembly-Weight" + Translator.Translate(" [t]", 18, "", ""));
                                if (addedWeightProp.DisplayName != "Assembly-Weight" + Translator.Translate(" [t]", 18, "", ""))
                                {
                                    addedWeightProp.DisplayName = "Assembly-Weight" + Translator.Translate(" [t]", 18, "", "");
                                }
                            }

                            continue;
                        }

                        // The short model name is copied only when it differs, or is added under
                        // the code with the row name as display name.
                        if (code == Translator.Translate("ShortModelname", 20, "", ""))
                        {
                            var modelNameProp = modelDoc.PropertySets[3][Translator.Translate("ShortModelname", 20, "", "")];
                            try
                            {
                                var drawingNameProp = drawDoc.PropertySets["Inventor User Defined Properties"][Translator.Translate("ShortModelname", 20, "", "")];
                                if ((string)drawingNameProp.Value != (string)modelNameProp.Value)
                                {
                                    drawingNameProp.Value = (string)modelNameProp.Value;
                                }
                            }
                            catch
                            {
                                var addedNameProp = drawDoc.PropertySets["Inventor User Defined Properties"].Add(modelNameProp.Value, code);
                                if (addedNameProp.DisplayName != name)
                                {
                                    addedNameProp.DisplayName = name;
                                }
                            }

                            continue;
                        }

                        // A missing drawing property is added to the user-defined set under the
                        // model property's name. Existing values are copied only when both sides
                        // are strings or both are dates.
                        var drawingProp = GetProp(drawDoc.PropertySets, name, code);
                        if (drawingProp == null)
                        {
                            drawDoc.PropertySets["Inventor User Defined Properties"].Add(prop.Value, prop.Name);
                        }
                        else if (prop.Value is string && drawingProp.Value is string)
                        {
                            if ((string)prop.Value != (string)drawingProp.Value)
                            {
                                drawingProp.Value = prop.Value;
                            }
                        }
                        else if (prop.Value is DateTime && drawingProp.Value is DateTime && ((DateTime)prop.Value != (DateTime)drawingProp.Value))
                        {
                            drawingProp.Value = prop.Value;
                        }
                    }
                }

                // The SyncDate is set after every pass that completes, even when no row was
                // marked.
                var syncDateProp = GetProp(drawDoc.PropertySets, "", Translator.Translate("SyncDate", 60, "", ""));
                if (syncDateProp == null)
                {
                    drawDoc.PropertySets["Inventor User Defined Properties"].Add(DateTime.Now, Translator.Translate("SyncDate", 60, "", ""));
                }
                else
                {
                    syncDateProp.Value = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                transaction.Abort();
                MessageBoxEx.Show(ex.Message, Text);
                return;
            }

            transaction.End();
            // A manual sync rebuilds the table to show the new state. An automatic sync clicks OK,
            // which writes the settings and closes the form.
            if (manuellGestartet)
            {
                syncIProperty(false);
                return;
            }

            btnOk.PerformClick();
        }

        private object GetProp(Inventor.PropertySets oPropSets, string iPropName)
        {
            var prop = GetProp2(oPropSets, iPropName);
            if (prop != null)
            {
                // A date equal to timZero is returned as an empty string.
                if (prop.Value is DateTime && (DateTime)prop.Value == timZero)
                {
                    return "";
                }

                return prop.Value;
            }

            return null;
        }

        private Inventor.Property GetProp2(Inventor.PropertySets oPropSets, string iPropName)
        {
            // Sets are searched from index 4 down to 1, and the first exact match on Name or
            // DisplayName wins. Sets above 4 are never searched.
            var num = 4;
            Inventor.Property autoProp = null;
            while (num > 0)
            {
                foreach (Inventor.Property property in oPropSets[num])
                {
                    if (!(property.Name == iPropName) && !(property.DisplayName == iPropName))
                    {
                        continue;
                    }

                    autoProp = property;
                    break;
                }

                if (autoProp != null)
                {
                    break;
                }

                num--;
            }

            return autoProp;
        }

        private Inventor.Property GetProp(Inventor.PropertySets oPropSets, string iPropSetName, string iPropName)
        {
            var num = 4;
            Inventor.Property autoProp = null;
            // The comparison ignores case through ToUpper on both sides. iPropSetName plays no
            // part in the search.
            var text = iPropName.ToUpper();
            while (num > 0)
            {
                foreach (Inventor.Property property in oPropSets[num])
                {
                    if (property.Name.ToUpper() == text || property.DisplayName.ToUpper() == text)
                    {
                        autoProp = property;
                        break;
                    }
                }

                if (autoProp != null)
                {
                    break;
                }

                num--;
            }

            return autoProp;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        private void btnColors_Click(object sender, EventArgs e)
        {
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://github.com/propbrowser-dev/iTi_PropertyBrowser") { UseShellExecute = true });
        }

        public bool AutoSyncSelected;

        public bool DoAutoSync;

        private Inventor.Application iApp;

        private bool manuellGestartet;

        private Inventor.Document onSyncDoc;

        private Inventor.DrawingDocument drawDoc;

        private Inventor.Document modelDoc;

        private int expandedWidth;

        private int expandedHight;

        private DateTime timZero = new DateTime(1601, 1, 1);

        private IContainer components;
        private Button btnOk;
        private SplitContainer splitContainer1;
        private Button btnClose;
        private Button btnColors;
        private CheckBox checkBox1;
        public Button btnSync;
        private DataGridView dataGridView1;
        private LinkLabel linkLabel1;
    }
}
