using System;
using Inventor;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
namespace ITiPropertyBrowser2025;
public partial class frmIPropBrowser : System.Windows.Forms.Form
{
    private void HideEditorOnMouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (SearchTextBox.Visible)
        {
            if (e.X >= SearchTextBox.Left)
            {
                if (e.X > SearchTextBox.Left + SearchTextBox.Width && e.Y < SearchTextBox.Top)
                {
                    SearchTextBox.Hide();
                    return;
                }

                if (e.Y >= SearchTextBox.Top && e.Y <= SearchTextBox.Top + SearchTextBox.Height)
                    return;
            }

            SearchTextBox.Hide();
        }
    }

    private void OnCellContentClick(System.Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
        string linkPath;
        selectedRowIndex = e.RowIndex;
        if (selectedRowIndex == -1)
            return;
        if (selectedRowIndex == propertyGrid.Rows.Count - 1)
        {
            if (string.IsNullOrEmpty((string)propertyGrid.Rows[e.RowIndex].Cells[0].Value))
                return;
        }

        ClearPropertyGrid();
        DataGridViewRow row = propertyGrid.Rows[e.RowIndex];
        if (e.ColumnIndex == 0 && ReferenceEquals(row.Cells[0].Style, AlternateCellStyle))
        {
            linkPath = (string)row.Cells[1].Value;
            if (System.IO.Directory.Exists(linkPath) || System.IO.File.Exists(linkPath))
            {
                if (!ITiPropertyBrowser2025.Properties.Settings.Default.KlickAufLinkÖffnetDatei)
                {
                    Process.Start(new ProcessStartInfo("explorer.exe", string.Format("/select, \"{0}\"", linkPath)));
                    return;
                }
            }

            try
            {
                Process.Start(new ProcessStartInfo(linkPath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return;
        }

        LoadRowProperty(propertyGrid.Rows[e.RowIndex]);
    }

    private void OnGridScroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
    {
        int firstVisibleRow = default;
        switch (e.ScrollOrientation.ToString() ?? "")
        {
            case "VerticalScroll":
                {
                    firstVisibleRow = e.NewValue;
                    if (selectedRowIndex > -1)
                    {
                        if (valueTextBox.Visible)
                        {
                            PositionEditor(valueTextBox, propertyGrid.Rows[selectedRowIndex]);
                            return;
                        }

                        if (datePicker.Visible)
                        {
                            PositionEditor(datePicker, propertyGrid.Rows[selectedRowIndex]);
                            return;
                        }

                        if (valueComboBox.Visible)
                        {
                            PositionEditor(valueComboBox, propertyGrid.Rows[selectedRowIndex]);
                            return;
                        }
                    }
                    else if (selectedRowIndex - firstVisibleRow == -1)
                    {
                        SearchTextBox.Visible = false;
                    }

                    break;
                }
        }
    }

    private DialogResult ShowNewPropertyDialog(iPropInfo propInfo, Document document, ComponentOccurrence occurrence)
    {
        object selectedObject = null;
        if ((inventorApp.ActiveDocument.SelectSet.Count > 0))
        {
            selectedObject = inventorApp.ActiveDocument.SelectSet[1];
        }

        frmIPropNeuAnlegen newPropertyDialog;
        if ((occurrence != null))
        {
            newPropertyDialog = new frmIPropNeuAnlegen(inventorApp, occurrence, propInfo);
        }
        else
        {
            newPropertyDialog = new frmIPropNeuAnlegen(inventorApp, document, propInfo);
        }

        DialogResult result = newPropertyDialog.ShowDialog();
        newPropertyDialog.Dispose();
        if ((result == DialogResult.OK))
        {
            UpdateIpropertyBrowser();
        }

        if ((selectedObject != null))
        {
            Information.TypeName(selectedObject);
            if ((inventorApp.ActiveDocumentType != DocumentTypeEnum.kDrawingDocumentObject))
            {
                inventorApp.ActiveDocument.SelectSet.Select(selectedObject);
            }
        }

        return result;
    }

    private void InitializeComponent()
    {
        this.Components = new System.ComponentModel.Container();
        this.LayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.optionsButton = new System.Windows.Forms.Button();
        this.ConfigSelector = new System.Windows.Forms.ComboBox();
        this.TopFlow = new System.Windows.Forms.FlowLayoutPanel();
        this.MessageLabel = new System.Windows.Forms.Label();
        this.ScopeComboBox = new System.Windows.Forms.ComboBox();
        this.editAllCheckBox = new System.Windows.Forms.CheckBox();
        this.excelButton = new System.Windows.Forms.Button();
        this.ButtonFlow = new System.Windows.Forms.FlowLayoutPanel();
        this.partPriorityRadio = new System.Windows.Forms.RadioButton();
        this.componentPriorityRadio = new System.Windows.Forms.RadioButton();
        this.massCheckBox = new System.Windows.Forms.CheckBox();
        this.searchButton = new System.Windows.Forms.Button();
        this.paintButton = new System.Windows.Forms.Button();
        this.partsListButton = new System.Windows.Forms.Button();
        this.BrowseButton = new System.Windows.Forms.Button();
        this.MainSplitter = new System.Windows.Forms.SplitContainer();
        this.flagCheckBox = new System.Windows.Forms.CheckBox();
        this.applyButton = new System.Windows.Forms.Button();
        this.SearchTextBox = new System.Windows.Forms.TextBox();
        this.GridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
        this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.valueTextBox = new System.Windows.Forms.TextBox();
        this.valueComboBox = new System.Windows.Forms.ComboBox();
        this.datePicker = new System.Windows.Forms.DateTimePicker();
        this.HintLabel = new System.Windows.Forms.Label();
        this.propertyGrid = new System.Windows.Forms.DataGridView();
        this.TypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.EditableColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.HiddenColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.UnitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.BottomFlow = new System.Windows.Forms.FlowLayoutPanel();
        this.drawingRadio = new System.Windows.Forms.RadioButton();
        this.CurrentModelRadio = new System.Windows.Forms.RadioButton();
        this.syncButton = new System.Windows.Forms.Button();
        this.SearchLabel = new System.Windows.Forms.Label();
        this.LoadingPanel = new System.Windows.Forms.Panel();
        this.PropertyValueGrid = new System.Windows.Forms.DataGridView();
        this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.VisibleColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.LabelColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.OptionsLabel = new System.Windows.Forms.Label();
        this.StatusLabel = new System.Windows.Forms.Label();
        this.ToolTip = new System.Windows.Forms.ToolTip(this.Components);
        this.LayoutPanel.SuspendLayout();
        this.TopFlow.SuspendLayout();
        this.ButtonFlow.SuspendLayout();
        this.MainSplitter.Panel1.SuspendLayout();
        this.MainSplitter.Panel2.SuspendLayout();
        this.MainSplitter.SuspendLayout();
        this.GridContextMenu.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
        this.BottomFlow.SuspendLayout();
        this.LoadingPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.PropertyValueGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // LayoutPanel
        // 
        this.LayoutPanel.ColumnCount = 2;
        this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
        this.LayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.LayoutPanel.Controls.Add(this.optionsButton, 0, 0);
        this.LayoutPanel.Controls.Add(this.ConfigSelector, 1, 0);
        this.LayoutPanel.Controls.Add(this.TopFlow, 0, 1);
        this.LayoutPanel.Controls.Add(this.ButtonFlow, 0, 2);
        this.LayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.LayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.LayoutPanel.Name = "LayoutPanel";
        this.LayoutPanel.RowCount = 3;
        this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.LayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.LayoutPanel.Size = new System.Drawing.Size(300, 90);
        this.LayoutPanel.TabIndex = 0;
        // 
        // optionsButton
        // 
        this.optionsButton.Location = new System.Drawing.Point(2, 2);
        this.optionsButton.Margin = new System.Windows.Forms.Padding(2);
        this.optionsButton.Name = "btnAccessOptions";
        this.optionsButton.Size = new System.Drawing.Size(26, 26);
        this.optionsButton.TabIndex = 0;
        this.optionsButton.UseVisualStyleBackColor = true;
        this.optionsButton.Click += new System.EventHandler(this.OnSelectPropertiesClicked);
        // 
        // ConfigSelector
        // 
        this.ConfigSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.ConfigSelector.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.ConfigSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ConfigSelector.FormattingEnabled = true;
        this.ConfigSelector.Location = new System.Drawing.Point(33, 4);
        this.ConfigSelector.Name = "ConfigSelector";
        this.ConfigSelector.Size = new System.Drawing.Size(264, 21);
        this.ConfigSelector.TabIndex = 1;
        this.ConfigSelector.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ConfigSelector_DrawItem);
        this.ConfigSelector.SelectedIndexChanged += new System.EventHandler(this.ConfigSelector_SelectedIndexChanged);
        // 
        // TopFlow
        // 
        this.LayoutPanel.SetColumnSpan(this.TopFlow, 2);
        this.TopFlow.Controls.Add(this.MessageLabel);
        this.TopFlow.Controls.Add(this.ScopeComboBox);
        this.TopFlow.Controls.Add(this.editAllCheckBox);
        this.TopFlow.Controls.Add(this.excelButton);
        this.TopFlow.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TopFlow.Location = new System.Drawing.Point(0, 30);
        this.TopFlow.Margin = new System.Windows.Forms.Padding(0);
        this.TopFlow.Name = "TopFlow";
        this.TopFlow.Size = new System.Drawing.Size(300, 30);
        this.TopFlow.TabIndex = 2;
        this.TopFlow.WrapContents = false;
        // 
        // MessageLabel
        // 
        this.MessageLabel.AutoSize = true;
        this.MessageLabel.Location = new System.Drawing.Point(3, 8);
        this.MessageLabel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
        this.MessageLabel.Name = "MessageLabel";
        this.MessageLabel.Size = new System.Drawing.Size(0, 13);
        this.MessageLabel.TabIndex = 0;
        this.MessageLabel.DoubleClick += new System.EventHandler(this.ShowStatisticsMessage);
        // 
        // ScopeComboBox
        // 
        this.ScopeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.ScopeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ScopeComboBox.Enabled = false;
        this.ScopeComboBox.FormattingEnabled = true;
        this.ScopeComboBox.Location = new System.Drawing.Point(9, 4);
        this.ScopeComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
        this.ScopeComboBox.Name = "ScopeComboBox";
        this.ScopeComboBox.Size = new System.Drawing.Size(120, 21);
        this.ScopeComboBox.TabIndex = 1;
        this.ScopeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ScopeComboBox_DrawItem);
        this.ScopeComboBox.SelectedIndexChanged += new System.EventHandler(this.ApplySelectedModelState);
        // 
        // editAllCheckBox
        // 
        this.editAllCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
        this.editAllCheckBox.Enabled = false;
        this.editAllCheckBox.Location = new System.Drawing.Point(134, 2);
        this.editAllCheckBox.Margin = new System.Windows.Forms.Padding(2);
        this.editAllCheckBox.Name = "btnAccessToggleAllEntries";
        this.editAllCheckBox.Size = new System.Drawing.Size(26, 26);
        this.editAllCheckBox.TabIndex = 2;
        this.editAllCheckBox.UseVisualStyleBackColor = true;
        this.editAllCheckBox.CheckedChanged += new System.EventHandler(this.OnEditAllCheckedChanged);
        // 
        // excelButton
        // 
        this.excelButton.Enabled = false;
        this.excelButton.Location = new System.Drawing.Point(164, 2);
        this.excelButton.Margin = new System.Windows.Forms.Padding(2);
        this.excelButton.Name = "btnAccessExportToOpenXML";
        this.excelButton.Size = new System.Drawing.Size(26, 26);
        this.excelButton.TabIndex = 3;
        this.excelButton.UseVisualStyleBackColor = true;
        this.excelButton.Click += new System.EventHandler(this.ExecutePropertiesCommand);
        // 
        // ButtonFlow
        // 
        this.LayoutPanel.SetColumnSpan(this.ButtonFlow, 2);
        this.ButtonFlow.Controls.Add(this.partPriorityRadio);
        this.ButtonFlow.Controls.Add(this.componentPriorityRadio);
        this.ButtonFlow.Controls.Add(this.massCheckBox);
        this.ButtonFlow.Controls.Add(this.searchButton);
        this.ButtonFlow.Controls.Add(this.paintButton);
        this.ButtonFlow.Controls.Add(this.partsListButton);
        this.ButtonFlow.Controls.Add(this.BrowseButton);
        this.ButtonFlow.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ButtonFlow.Location = new System.Drawing.Point(0, 60);
        this.ButtonFlow.Margin = new System.Windows.Forms.Padding(0);
        this.ButtonFlow.Name = "ButtonFlow";
        this.ButtonFlow.Size = new System.Drawing.Size(300, 30);
        this.ButtonFlow.TabIndex = 3;
        this.ButtonFlow.WrapContents = false;
        // 
        // partPriorityRadio
        // 
        this.partPriorityRadio.Appearance = System.Windows.Forms.Appearance.Button;
        this.partPriorityRadio.Location = new System.Drawing.Point(2, 2);
        this.partPriorityRadio.Margin = new System.Windows.Forms.Padding(2);
        this.partPriorityRadio.Name = "btnAccessPartSelectionMode";
        this.partPriorityRadio.Size = new System.Drawing.Size(26, 26);
        this.partPriorityRadio.TabIndex = 0;
        this.partPriorityRadio.UseVisualStyleBackColor = true;
        this.partPriorityRadio.CheckedChanged += new System.EventHandler(this.partPriorityRadio_CheckedChanged);
        // 
        // componentPriorityRadio
        // 
        this.componentPriorityRadio.Appearance = System.Windows.Forms.Appearance.Button;
        this.componentPriorityRadio.Location = new System.Drawing.Point(32, 2);
        this.componentPriorityRadio.Margin = new System.Windows.Forms.Padding(2);
        this.componentPriorityRadio.Name = "btnAccessComponentSelectionMode";
        this.componentPriorityRadio.Size = new System.Drawing.Size(26, 26);
        this.componentPriorityRadio.TabIndex = 1;
        this.componentPriorityRadio.UseVisualStyleBackColor = true;
        this.componentPriorityRadio.CheckedChanged += new System.EventHandler(this.componentPriorityRadio_CheckedChanged);
        // 
        // massCheckBox
        // 
        this.massCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
        this.massCheckBox.Location = new System.Drawing.Point(62, 2);
        this.massCheckBox.Margin = new System.Windows.Forms.Padding(2);
        this.massCheckBox.Name = "btnAccessToggleDimensions";
        this.massCheckBox.Size = new System.Drawing.Size(26, 26);
        this.massCheckBox.TabIndex = 2;
        this.massCheckBox.UseVisualStyleBackColor = true;
        this.massCheckBox.CheckedChanged += new System.EventHandler(this.OnMassPropertyToggled);
        // 
        // searchButton
        // 
        this.searchButton.Location = new System.Drawing.Point(92, 2);
        this.searchButton.Margin = new System.Windows.Forms.Padding(2);
        this.searchButton.Name = "btnAccessSelectByName";
        this.searchButton.Size = new System.Drawing.Size(26, 26);
        this.searchButton.TabIndex = 3;
        this.searchButton.UseVisualStyleBackColor = true;
        this.searchButton.Click += new System.EventHandler(this.OpenSearchDialog);
        // 
        // paintButton
        // 
        this.paintButton.Location = new System.Drawing.Point(122, 2);
        this.paintButton.Margin = new System.Windows.Forms.Padding(2);
        this.paintButton.Name = "btnAccessClearSelection";
        this.paintButton.Size = new System.Drawing.Size(26, 26);
        this.paintButton.TabIndex = 4;
        this.paintButton.UseVisualStyleBackColor = true;
        this.paintButton.Click += new System.EventHandler(this.LoadOccurrenceProperties);
        this.paintButton.EnabledChanged += new System.EventHandler(this.UpdatePaintButtonImage);
        // 
        // partsListButton
        // 
        this.partsListButton.Location = new System.Drawing.Point(152, 2);
        this.partsListButton.Margin = new System.Windows.Forms.Padding(2);
        this.partsListButton.Name = "btnAccessAddToPartsList";
        this.partsListButton.Size = new System.Drawing.Size(26, 26);
        this.partsListButton.TabIndex = 5;
        this.partsListButton.UseVisualStyleBackColor = true;
        this.partsListButton.Click += new System.EventHandler(this.ExecuteCommand);
        // 
        // BrowseButton
        // 
        this.BrowseButton.Location = new System.Drawing.Point(182, 2);
        this.BrowseButton.Margin = new System.Windows.Forms.Padding(2);
        this.BrowseButton.Name = "BrowseButton";
        this.BrowseButton.Size = new System.Drawing.Size(26, 26);
        this.BrowseButton.TabIndex = 6;
        this.BrowseButton.UseVisualStyleBackColor = true;
        this.BrowseButton.Visible = false;
        // 
        // MainSplitter
        // 
        this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.MainSplitter.IsSplitterFixed = true;
        this.MainSplitter.Location = new System.Drawing.Point(0, 90);
        this.MainSplitter.Name = "MainSplitter";
        this.MainSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // MainSplitter.Panel1
        // 
        this.MainSplitter.Panel1.Controls.Add(this.flagCheckBox);
        this.MainSplitter.Panel1.Controls.Add(this.applyButton);
        this.MainSplitter.Panel1.Controls.Add(this.SearchTextBox);
        this.MainSplitter.Panel1.Controls.Add(this.valueTextBox);
        this.MainSplitter.Panel1.Controls.Add(this.valueComboBox);
        this.MainSplitter.Panel1.Controls.Add(this.datePicker);
        this.MainSplitter.Panel1.Controls.Add(this.HintLabel);
        this.MainSplitter.Panel1.Controls.Add(this.propertyGrid);
        // 
        // MainSplitter.Panel2
        // 
        this.MainSplitter.Panel2.Controls.Add(this.BottomFlow);
        this.MainSplitter.Panel2MinSize = 30;
        this.MainSplitter.Size = new System.Drawing.Size(300, 510);
        this.MainSplitter.SplitterDistance = 479;
        this.MainSplitter.SplitterWidth = 1;
        this.MainSplitter.TabIndex = 1;
        // 
        // flagCheckBox
        // 
        this.flagCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
        this.flagCheckBox.Location = new System.Drawing.Point(230, 24);
        this.flagCheckBox.Name = "btnAccessFormula";
        this.flagCheckBox.Size = new System.Drawing.Size(22, 22);
        this.flagCheckBox.TabIndex = 6;
        this.flagCheckBox.UseVisualStyleBackColor = true;
        this.flagCheckBox.Visible = false;
        this.flagCheckBox.CheckedChanged += new System.EventHandler(this.SyncValueText);
        // 
        // applyButton
        // 
        this.applyButton.Location = new System.Drawing.Point(256, 24);
        this.applyButton.Name = "btnAccessOK";
        this.applyButton.Size = new System.Drawing.Size(22, 22);
        this.applyButton.TabIndex = 5;
        this.applyButton.UseVisualStyleBackColor = true;
        this.applyButton.Visible = false;
        this.applyButton.Click += new System.EventHandler(this.ApplyPropertyChange);
        // 
        // SearchTextBox
        // 
        this.SearchTextBox.ContextMenuStrip = this.GridContextMenu;
        this.SearchTextBox.Location = new System.Drawing.Point(102, 1);
        this.SearchTextBox.Name = "SearchTextBox";
        this.SearchTextBox.Size = new System.Drawing.Size(126, 20);
        this.SearchTextBox.TabIndex = 4;
        // 
        // GridContextMenu
        // 
        this.GridContextMenu.Name = "GridContextMenu";
        this.GridContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.BuildContextMenu);
        // 
        // CopyMenuItem
        // 
        this.CopyMenuItem.Name = "CopyMenuItem";
        // 
        // valueTextBox
        // 
        this.valueTextBox.Location = new System.Drawing.Point(102, 24);
        this.valueTextBox.Name = "valueTextBox";
        this.valueTextBox.Size = new System.Drawing.Size(126, 20);
        this.valueTextBox.TabIndex = 1;
        this.valueTextBox.Visible = false;
        this.valueTextBox.TextChanged += new System.EventHandler(this.ValidateValueText);
        this.valueTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnValueKeyDown);
        this.valueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnValueKeyPress);
        // 
        // valueComboBox
        // 
        this.valueComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.valueComboBox.FormattingEnabled = true;
        this.valueComboBox.Location = new System.Drawing.Point(102, 24);
        this.valueComboBox.Name = "valueComboBox";
        this.valueComboBox.Size = new System.Drawing.Size(126, 21);
        this.valueComboBox.TabIndex = 2;
        this.valueComboBox.Visible = false;
        this.valueComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnDrawItem);
        this.valueComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComboSelectionChanged);
        this.valueComboBox.TextChanged += new System.EventHandler(this.OnComboTextChanged);
        this.valueComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCommitKeyDown);
        // 
        // datePicker
        // 
        this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.datePicker.Location = new System.Drawing.Point(102, 24);
        this.datePicker.Name = "datePicker";
        this.datePicker.ShowCheckBox = true;
        this.datePicker.Size = new System.Drawing.Size(126, 20);
        this.datePicker.TabIndex = 3;
        this.datePicker.Visible = false;
        this.datePicker.ValueChanged += new System.EventHandler(this.OnDateChanged);
        this.datePicker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnApplyKeyDown);
        // 
        // HintLabel
        // 
        this.HintLabel.AutoSize = true;
        this.HintLabel.Location = new System.Drawing.Point(3, 26);
        this.HintLabel.Name = "HintLabel";
        this.HintLabel.Size = new System.Drawing.Size(0, 13);
        this.HintLabel.TabIndex = 7;
        // 
        // propertyGrid
        // 
        this.propertyGrid.AllowUserToAddRows = false;
        this.propertyGrid.AllowUserToDeleteRows = false;
        this.propertyGrid.AllowUserToResizeRows = false;
        this.propertyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.propertyGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TypeColumn,
            this.ValueColumn,
            this.EditableColumn,
            this.HiddenColumn,
            this.UnitColumn,
            this.DescriptionColumn});
        this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.propertyGrid.Location = new System.Drawing.Point(0, 0);
        this.propertyGrid.MultiSelect = false;
        this.propertyGrid.Name = "propertyGrid";
        this.propertyGrid.ReadOnly = true;
        this.propertyGrid.RowHeadersVisible = false;
        this.propertyGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.propertyGrid.Size = new System.Drawing.Size(300, 479);
        this.propertyGrid.TabIndex = 0;
        this.propertyGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellContentClick);
        this.propertyGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.propertyGrid_CellMouseDoubleClick);
        this.propertyGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.propertyGrid_CellMouseEnter);
        this.propertyGrid.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.propertyGrid_CellMouseLeave);
        this.propertyGrid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.OnColumnWidthChanged);
        this.propertyGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnGridScroll);
        this.propertyGrid.SelectionChanged += new System.EventHandler(this.OnGridSelectionChanged);
        this.propertyGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HideEditorOnMouseDown);
        this.propertyGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.propertyGrid_MouseMove);
        this.propertyGrid.Resize += new System.EventHandler(this.ResizeGridColumns);
        // 
        // TypeColumn
        // 
        this.TypeColumn.Name = "TypeColumn";
        this.TypeColumn.ReadOnly = true;
        this.TypeColumn.Width = global::ITiPropertyBrowser2025.Properties.Settings.Default.tabelle1Spalte1Breite;
        // 
        // ValueColumn
        // 
        this.ValueColumn.Name = "ValueColumn";
        this.ValueColumn.ReadOnly = true;
        this.ValueColumn.Width = 194;
        // 
        // EditableColumn
        // 
        this.EditableColumn.Name = "EditableColumn";
        this.EditableColumn.ReadOnly = true;
        this.EditableColumn.Visible = false;
        // 
        // HiddenColumn
        // 
        this.HiddenColumn.Name = "HiddenColumn";
        this.HiddenColumn.ReadOnly = true;
        this.HiddenColumn.Visible = false;
        // 
        // UnitColumn
        // 
        this.UnitColumn.Name = "UnitColumn";
        this.UnitColumn.ReadOnly = true;
        this.UnitColumn.Visible = false;
        // 
        // DescriptionColumn
        // 
        this.DescriptionColumn.Name = "DescriptionColumn";
        this.DescriptionColumn.ReadOnly = true;
        this.DescriptionColumn.Visible = false;
        // 
        // BottomFlow
        // 
        this.BottomFlow.Controls.Add(this.drawingRadio);
        this.BottomFlow.Controls.Add(this.CurrentModelRadio);
        this.BottomFlow.Controls.Add(this.syncButton);
        this.BottomFlow.Controls.Add(this.SearchLabel);
        this.BottomFlow.Dock = System.Windows.Forms.DockStyle.Fill;
        this.BottomFlow.Enabled = false;
        this.BottomFlow.Location = new System.Drawing.Point(0, 0);
        this.BottomFlow.Margin = new System.Windows.Forms.Padding(0);
        this.BottomFlow.Name = "BottomFlow";
        this.BottomFlow.Size = new System.Drawing.Size(300, 30);
        this.BottomFlow.TabIndex = 0;
        this.BottomFlow.WrapContents = false;
        // 
        // drawingRadio
        // 
        this.drawingRadio.AutoSize = true;
        this.drawingRadio.Checked = global::ITiPropertyBrowser2025.Properties.Settings.Default.IDWiPropsVonErstansicht;
        this.drawingRadio.Location = new System.Drawing.Point(3, 6);
        this.drawingRadio.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
        this.drawingRadio.Name = "drawingRadio";
        this.drawingRadio.Size = new System.Drawing.Size(14, 13);
        this.drawingRadio.TabIndex = 0;
        this.drawingRadio.UseVisualStyleBackColor = true;
        this.drawingRadio.CheckedChanged += new System.EventHandler(this.OnIdViewCheckedChanged);
        // 
        // CurrentModelRadio
        // 
        this.CurrentModelRadio.AutoSize = true;
        this.CurrentModelRadio.Checked = !global::ITiPropertyBrowser2025.Properties.Settings.Default.IDWiPropsVonErstansicht;
        this.CurrentModelRadio.Location = new System.Drawing.Point(23, 6);
        this.CurrentModelRadio.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
        this.CurrentModelRadio.Name = "CurrentModelRadio";
        this.CurrentModelRadio.Size = new System.Drawing.Size(14, 13);
        this.CurrentModelRadio.TabIndex = 1;
        this.CurrentModelRadio.UseVisualStyleBackColor = true;
        this.CurrentModelRadio.CheckedChanged += new System.EventHandler(this.OnIdViewCheckedChanged);
        // 
        // syncButton
        // 
        this.syncButton.Location = new System.Drawing.Point(42, 2);
        this.syncButton.Margin = new System.Windows.Forms.Padding(2);
        this.syncButton.Name = "btnAccessSync";
        this.syncButton.Size = new System.Drawing.Size(26, 26);
        this.syncButton.TabIndex = 2;
        this.syncButton.UseVisualStyleBackColor = true;
        this.syncButton.Click += new System.EventHandler(this.ShowSyncDialog);
        // 
        // SearchLabel
        // 
        this.SearchLabel.AutoSize = true;
        this.SearchLabel.Location = new System.Drawing.Point(73, 8);
        this.SearchLabel.Name = "SearchLabel";
        this.SearchLabel.Size = new System.Drawing.Size(0, 13);
        this.SearchLabel.TabIndex = 3;
        this.SearchLabel.Visible = false;
        // 
        // LoadingPanel
        // 
        this.LoadingPanel.Controls.Add(this.PropertyValueGrid);
        this.LoadingPanel.Controls.Add(this.OptionsLabel);
        this.LoadingPanel.Location = new System.Drawing.Point(0, 90);
        this.LoadingPanel.Name = "LoadingPanel";
        this.LoadingPanel.Size = new System.Drawing.Size(300, 300);
        this.LoadingPanel.TabIndex = 2;
        this.LoadingPanel.Visible = false;
        // 
        // PropertyValueGrid
        // 
        this.PropertyValueGrid.AllowUserToAddRows = false;
        this.PropertyValueGrid.AllowUserToDeleteRows = false;
        this.PropertyValueGrid.AllowUserToResizeRows = false;
        this.PropertyValueGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.PropertyValueGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.PropertyValueGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.VisibleColumn,
            this.LabelColumn});
        this.PropertyValueGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.PropertyValueGrid.Location = new System.Drawing.Point(0, 40);
        this.PropertyValueGrid.MultiSelect = false;
        this.PropertyValueGrid.Name = "PropertyValueGrid";
        this.PropertyValueGrid.RowHeadersVisible = false;
        this.PropertyValueGrid.Size = new System.Drawing.Size(300, 260);
        this.PropertyValueGrid.TabIndex = 1;
        this.PropertyValueGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ToggleCellValue);
        // 
        // NameColumn
        // 
        this.NameColumn.FillWeight = 40F;
        this.NameColumn.Name = "NameColumn";
        this.NameColumn.ReadOnly = true;
        // 
        // VisibleColumn
        // 
        this.VisibleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
        this.VisibleColumn.Name = "VisibleColumn";
        this.VisibleColumn.ReadOnly = true;
        this.VisibleColumn.Width = 30;
        // 
        // LabelColumn
        // 
        this.LabelColumn.FillWeight = 60F;
        this.LabelColumn.Name = "LabelColumn";
        this.LabelColumn.ReadOnly = true;
        // 
        // OptionsLabel
        // 
        this.OptionsLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.OptionsLabel.Location = new System.Drawing.Point(0, 0);
        this.OptionsLabel.Name = "OptionsLabel";
        this.OptionsLabel.Padding = new System.Windows.Forms.Padding(3);
        this.OptionsLabel.Size = new System.Drawing.Size(300, 40);
        this.OptionsLabel.TabIndex = 0;
        // 
        // StatusLabel
        // 
        this.StatusLabel.AutoSize = true;
        this.StatusLabel.Location = new System.Drawing.Point(0, 0);
        this.StatusLabel.Name = "StatusLabel";
        this.StatusLabel.Size = new System.Drawing.Size(0, 13);
        this.StatusLabel.TabIndex = 3;
        this.StatusLabel.Visible = false;
        // 
        // frmIPropBrowser
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(300, 600);
        this.Controls.Add(this.LoadingPanel);
        this.Controls.Add(this.StatusLabel);
        this.Controls.Add(this.MainSplitter);
        this.Controls.Add(this.LayoutPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "frmIPropBrowser";
        this.ShowInTaskbar = false;
        this.Text = "ITi iProperty-Browser";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
        this.Load += new System.EventHandler(this.RearrangeControls);
        this.Load += new System.EventHandler((sender, e) => this.BindingiPropertyName());
        this.LayoutPanel.ResumeLayout(false);
        this.TopFlow.ResumeLayout(false);
        this.TopFlow.PerformLayout();
        this.ButtonFlow.ResumeLayout(false);
        this.MainSplitter.Panel1.ResumeLayout(false);
        this.MainSplitter.Panel1.PerformLayout();
        this.MainSplitter.Panel2.ResumeLayout(false);
        this.MainSplitter.ResumeLayout(false);
        this.GridContextMenu.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
        this.BottomFlow.ResumeLayout(false);
        this.BottomFlow.PerformLayout();
        this.LoadingPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.PropertyValueGrid)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
