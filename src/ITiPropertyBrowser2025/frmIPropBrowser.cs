/*
 * Applies a light or a dark look to the form and to every nested control, and reacts to Inventor
 * document and transaction events by reloading or clearing the property grid. The dark look is
 * used when Theme is InventorTheme.Dunkel; any other value gives the light look.
 * ApplyThemeToControls builds the shared colors, brushes, fonts and cell styles only when it is
 * called with the form itself, so that call must come first; its recursive calls for child
 * containers reuse those fields. Document activation goes through NeuesDokumentAnzeigen, which
 * enables the toolbar flows by document type, stores the document through UpdatePropertySet and
 * then refreshes the grid. Transaction commits and aborts refresh the browser, except an abort
 * that leaves no visible documents while the grid still has rows, which empties the grid instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FlatStyle = System.Windows.Forms.FlatStyle;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Works in two stages. When the container is the form, it first builds the theme state; it
        /// then styles each direct child by type, sets an icon chosen by the child's Name, and
        /// recurses. Because the loop sits inside the try, an exception skips the remaining
        /// siblings of that container. Each recursive call has its own try, so a failure deep in a
        /// child's subtree is reported there, and the parent's loop carries on.
        /// </summary>
        void ApplyThemeToControls(Control container)
        {
            // Holds the Name of the child being styled so the error message can say where styling
            // stopped; it stays empty when the failure happens in the form-level setup before the
            // loop.
            string name = "";
            try
            {
                // Only the form-level call fills the shared fields. A call made first with some
                // other container goes straight to the loop and uses whatever values those fields
                // already hold, which can be unset or left from the previous theme.
                if (container == this)
                {
                    BackColorPrimary = Color.FromArgb(59, 68, 83);
                    BackColorSecondary = Color.FromArgb(69, 79, 97);
                    ForeColorPrimary = Color.FromArgb(100, 117, 142);

                    // These three fonts are derived from the form's Font as it is before the theme
                    // replaces Font below, so they follow the previous call's bold or regular
                    // choice.
                    CellFont = new Font(Font, FontStyle.Bold);
                    HeaderFont = new Font(Font, FontStyle.Regular);
                    TitleFont = new Font(Font, FontStyle.Strikeout);

                    // The dark branch uses fixed RGB colors and creates new SolidBrush objects.
                    // The light branch uses SystemColors and the system or stock brushes, so it
                    // follows the current Windows settings.
                    if (Theme == InventorTheme.Dunkel)
                    {
                        ForeColorSecondary = Color.FromArgb(250, 250, 250);
                        PrimaryBrush = new SolidBrush(Color.FromArgb(175, 175, 175));
                        SecondaryBrush = new SolidBrush(ForeColorSecondary);
                        AccentBrush = new SolidBrush(ForeColorSecondary);
                        TextBrush = new SolidBrush(BackColorSecondary);
                        GridBrush = new SolidBrush(ForeColorPrimary);
                        HighlightBrush = new SolidBrush(BackColorPrimary);

                        BackColor = BackColorPrimary;
                        ForeColor = ForeColorSecondary;
                        Font = new Font(Font, FontStyle.Bold);
                    }
                    else
                    {
                        ForeColorSecondary = SystemColors.ControlText;
                        PrimaryBrush = new SolidBrush(SystemColors.GrayText);
                        SecondaryBrush = SystemBrushes.ControlText;
                        AccentBrush = SystemBrushes.HighlightText;
                        TextBrush = SystemBrushes.Window;
                        GridBrush = SystemBrushes.Highlight;
                        HighlightBrush = Brushes.LightGray;

                        BackColor = SystemColors.Control;
                        ForeColor = SystemColors.WindowText;
                        Font = new Font(Font, FontStyle.Regular);
                    }

                    // The DataGridViewCellStyle copy constructor starts each style from
                    // propertyGrid's default cell style. Any property not set here, such as
                    // alignment, padding or selection colors, is therefore inherited from that
                    // grid. HeaderCellStyle is later also assigned as RowsDefaultCellStyle of
                    // every DataGridView found in the loop.
                    HeaderCellStyle = new DataGridViewCellStyle(propertyGrid.DefaultCellStyle);
                    if (Theme == InventorTheme.Dunkel)
                    {
                        HeaderCellStyle.ForeColor = ForeColorSecondary;
                        HeaderCellStyle.BackColor = BackColorSecondary;
                        HeaderCellStyle.Font = new Font(propertyGrid.DefaultCellStyle.Font, FontStyle.Regular);
                    }
                    else
                    {
                        HeaderCellStyle.ForeColor = SystemColors.WindowText;
                        HeaderCellStyle.BackColor = SystemColors.Window;
                        HeaderCellStyle.Font = new Font(propertyGrid.DefaultCellStyle.Font, FontStyle.Regular);
                    }

                    ComponentRowStyle = new DataGridViewCellStyle(propertyGrid.DefaultCellStyle);
                    // Unlike HeaderCellStyle, this font is derived from propertyGrid.Font and not
                    // from DefaultCellStyle.Font.
                    ComponentRowStyle.Font = new Font(propertyGrid.Font, FontStyle.Bold);
                    if (Theme == InventorTheme.Dunkel)
                    {
                        ComponentRowStyle.ForeColor = Color.LightSkyBlue;
                        ComponentRowStyle.BackColor = ForeColorPrimary;
                    }
                    else
                    {
                        ComponentRowStyle.ForeColor = Color.Blue;
                        ComponentRowStyle.BackColor = Color.FromArgb(224, 255, 255);
                    }

                    CheckedRowStyle = new DataGridViewCellStyle(propertyGrid.DefaultCellStyle);
                    if (Theme == InventorTheme.Dunkel)
                    {
                        CheckedRowStyle.ForeColor = Color.FromArgb(128, 128, 128);
                        CheckedRowStyle.BackColor = BackColorSecondary;
                    }
                    else
                    {
                        CheckedRowStyle.ForeColor = SystemColors.WindowText;
                        CheckedRowStyle.BackColor = Color.LightGray;
                    }

                    AlternateCellStyle = new DataGridViewCellStyle(propertyGrid.DefaultCellStyle);
                    AlternateCellStyle.Font = new Font(propertyGrid.Font, FontStyle.Underline);
                    if (Theme == InventorTheme.Dunkel)
                    {
                        AlternateCellStyle.ForeColor = Color.LightSkyBlue;
                        AlternateCellStyle.BackColor = BackColorSecondary;
                    }
                    else
                    {
                        AlternateCellStyle.ForeColor = Color.Blue;
                        AlternateCellStyle.BackColor = SystemColors.Window;
                    }

                    // Only BackColor is set, so the foreground color and font of this style stay
                    // those of propertyGrid.DefaultCellStyle.
                    HighlightCellStyle = new DataGridViewCellStyle(propertyGrid.DefaultCellStyle);
                    if (Theme == InventorTheme.Dunkel)
                    {
                        HighlightCellStyle.BackColor = Color.FromArgb(100, 54, 54);
                    }
                    else
                    {
                        HighlightCellStyle.BackColor = Color.LemonChiffon;
                    }
                }

                // Visits direct children only; deeper controls are reached through the recursive
                // call at the end of the loop body.
                foreach (Control control in container.Controls)
                {
                    name = control.Name;
                    // Every child first gets ForeColorSecondary. Of the type branches below, only
                    // the light ComboBox branch overrides it.
                    control.ForeColor = ForeColorSecondary;

                    // The type checks form an if-else chain, so each control gets at most one
                    // type-specific styling; types not listed keep only the foreground color and
                    // any icon.
                    if (control is Label)
                    {
                        if (Theme == InventorTheme.Dunkel)
                        {
                            control.Font = new Font(Font, FontStyle.Bold);
                            control.BackColor = BackColorPrimary;
                        }
                        else
                        {
                            control.Font = new Font(Font, FontStyle.Regular);
                            control.BackColor = SystemColors.Control;
                        }
                    }
                    else if (control is TextBox)
                    {
                        if (Theme == InventorTheme.Dunkel)
                        {
                            control.Font = new Font(Font, FontStyle.Bold);
                            control.BackColor = ForeColorPrimary;
                        }
                        else
                        {
                            control.Font = new Font(Font, FontStyle.Regular);
                            control.BackColor = SystemColors.Window;
                        }
                    }
                    else if (control is Button || control is CheckBox || control is RadioButton)
                    {
                        if (Theme == InventorTheme.Dunkel)
                            control.BackColor = BackColorSecondary;
                        else
                            control.BackColor = SystemColors.Control;

                        // Button, CheckBox and RadioButton all expose FlatStyle and
                        // FlatAppearance, and dynamic resolves these members at runtime for
                        // whichever of the three this control is.
                        dynamic thisButton = control;
                        thisButton.FlatStyle = FlatStyle.Flat;

                        // FlatAppearance returns the control's own FlatButtonAppearance object, so
                        // the settings made through skinableButton take effect on the control
                        // itself.
                        FlatButtonAppearance skinableButton = thisButton.FlatAppearance;
                        if (Theme == InventorTheme.Dunkel)
                        {
                            // The dark look removes the border and uses one color for hover, press
                            // and checked. The light look keeps a 1-pixel border and uses a
                            // separate color for the checked state.
                            skinableButton.BorderSize = 0;
                            skinableButton.MouseOverBackColor = ForeColorPrimary;
                            skinableButton.MouseDownBackColor = ForeColorPrimary;
                            skinableButton.CheckedBackColor = ForeColorPrimary;
                        }
                        else
                        {
                            skinableButton.BorderSize = 1;
                            skinableButton.MouseOverBackColor = SystemColors.ButtonHighlight;
                            skinableButton.MouseDownBackColor = SystemColors.ButtonHighlight;
                            skinableButton.CheckedBackColor = SystemColors.GradientActiveCaption;
                        }
                    }
                    else if (control is ComboBox)
                    {
                        ComboBox _combobox = (ComboBox)control;
                        if (Theme == InventorTheme.Dunkel)
                        {
                            _combobox.BackColor = BackColorSecondary;
                            // Setting DropDownList stops free text entry. The light branch never
                            // resets DropDownStyle, so after a switch from dark to light the box
                            // stays a drop-down list.
                            _combobox.DropDownStyle = ComboBoxStyle.DropDownList;
                            _combobox.Font = new Font(Font, FontStyle.Bold);
                        }
                        else
                        {
                            _combobox.BackColor = SystemColors.Window;
                            _combobox.Font = new Font(Font, FontStyle.Bold);
                            _combobox.ForeColor = SystemColors.WindowText;
                        }
                    }
                    else if (control is DataGridView)
                    {
                        DataGridView _grid = (DataGridView)control;
                        // With headers visual styles disabled, the grid draws its header cells
                        // from the header cell styles assigned below instead of from the operating
                        // system's visual style.
                        _grid.EnableHeadersVisualStyles = false;
                        if (Theme == InventorTheme.Dunkel)
                        {
                            _grid.BackgroundColor = BackColorPrimary;
                            _grid.RowsDefaultCellStyle = HeaderCellStyle;
                            // A new style is built from this grid's own DefaultCellStyle on each
                            // call, and the same instance is shared by both the column headers and
                            // the row headers.
                            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle(_grid.DefaultCellStyle);
                            columnHeaderStyle.ForeColor = ForeColorSecondary;
                            columnHeaderStyle.BackColor = BackColorPrimary;
                            columnHeaderStyle.Font = new Font(propertyGrid.DefaultCellStyle.Font, FontStyle.Bold);
                            _grid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
                            _grid.RowHeadersDefaultCellStyle = columnHeaderStyle;
                        }
                        else
                        {
                            _grid.BackgroundColor = SystemColors.Window;
                            _grid.RowsDefaultCellStyle = HeaderCellStyle;
                            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle(_grid.DefaultCellStyle);
                            columnHeaderStyle.ForeColor = SystemColors.ControlText;
                            columnHeaderStyle.BackColor = SystemColors.Control;
                            columnHeaderStyle.Font = new Font(propertyGrid.DefaultCellStyle.Font, FontStyle.Regular);
                            _grid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
                            _grid.RowHeadersDefaultCellStyle = columnHeaderStyle;
                        }
                    }
                    
                    // The visited control's Name selects the icon, and the image is set on the
                    // form field named in each case. Names that are not listed get no image. For
                    // the two check-box cases, the icon reflects the Checked state only at the
                    // moment of theming.
                    switch (control.Name)
                    {
                        case "btnAccessOK":
                            applyButton.Image = Properties.Resources.ok;
                            break;
                        case "btnAccessFormula":
                            if (Theme == InventorTheme.Dunkel)
                                flagCheckBox.Image = Properties.Resources.fX_invertiert;
                            else
                                flagCheckBox.Image = Properties.Resources.fX;
                            break;
                        case "btnAccessComponentSelectionMode":
                            if (Theme == InventorTheme.Dunkel)
                                componentPriorityRadio.Image = Properties.Resources.AuswahlKomponente_DM;
                            else
                                componentPriorityRadio.Image = Properties.Resources.AuswahlKomponente;
                            break;
                        case "btnAccessPartSelectionMode":
                            if (Theme == InventorTheme.Dunkel)
                                partPriorityRadio.Image = Properties.Resources.AuswahlBauteil_DM;
                            else
                                partPriorityRadio.Image = Properties.Resources.AuswahlBauteil;
                            break;
                        case "btnAccessClearSelection":
                            if (Theme == InventorTheme.Dunkel)
                                paintButton.Image = Properties.Resources.iPropBrowserPinsel_DM;
                            else
                                paintButton.Image = Properties.Resources.iPropBrowserPinsel;
                            break;
                        case "btnAccessSelectByName":
                            if (Theme == InventorTheme.Dunkel)
                                searchButton.Image = Properties.Resources.Lupe16_DM;
                            else
                                searchButton.Image = Properties.Resources.Lupe16;
                            break;
                        case "btnAccessAddToPartsList":
                            if (Theme == InventorTheme.Dunkel)
                                partsListButton.Image = Properties.Resources.stueckliste_DM;
                            else
                                partsListButton.Image = Properties.Resources.stueckliste;
                            break;
                        case "btnAccessToggleDimensions":
                            if (massCheckBox.Checked)
                            {
                                if (Theme == InventorTheme.Dunkel)
                                    massCheckBox.Image = Properties.Resources.MasseAktiv_DM;
                                else
                                    massCheckBox.Image = Properties.Resources.MasseAktiv;
                            }
                            else
                            {
                                if (Theme == InventorTheme.Dunkel)
                                    massCheckBox.Image = Properties.Resources.MasseInaktiv1_DM;
                                else
                                    massCheckBox.Image = Properties.Resources.MasseInaktiv1;
                            }
                            break;
                        case "btnAccessSync":
                            if (Theme == InventorTheme.Dunkel)
                                syncButton.Image = Properties.Resources.iPropSync_DM;
                            else
                                syncButton.Image = Properties.Resources.iPropSync;
                            break;
                        case "btnAccessToggleAllEntries":
                            if (editAllCheckBox.Checked)
                            {
                                if (Theme == InventorTheme.Dunkel)
                                    editAllCheckBox.Image = Properties.Resources.BearbeitenAlle_DM;
                                else
                                    editAllCheckBox.Image = Properties.Resources.BearbeitenAlle;
                            }
                            else
                            {
                                if (Theme == InventorTheme.Dunkel)
                                    editAllCheckBox.Image = Properties.Resources.BearbeitenAktive_DM;
                                else
                                    editAllCheckBox.Image = Properties.Resources.BearbeitenAktive;
                            }
                            break;
                        case "btnAccessExportToOpenXML":
                            if (Theme == InventorTheme.Dunkel)
                                excelButton.Image = Properties.Resources.Speichern_Excel16_DM;
                            else
                                excelButton.Image = Properties.Resources.Speichern_Excel16;
                            break;
                        case "btnAccessOptions":
                            if (Theme == InventorTheme.Dunkel)
                                optionsButton.Image = Properties.Resources.Schraubenschlüssel16_DM;
                            else
                                optionsButton.Image = Properties.Resources.Schraubenschlüssel16;
                            break;

                    }
                    // Recurses into every child, including leaf controls, whose Controls
                    // collection is empty, so for them the loop simply does nothing.
                    ApplyThemeToControls(control);
                }
            }
            catch (Exception ex)
            {
                // The message joins the container's name, the name of the last child that was
                // started, and the stack trace; the exception's own message text is not included.
                MessageBox.Show(container.Name +" - "+ name +" - "+ ex.StackTrace);
            }
        }

        /// <summary>
        /// Does nothing for any timing except report the event as not handled; the out parameter
        /// must be assigned before the method returns.
        /// </summary>
        private void IgnoreDocumentEvent(Inventor._Document DocumentObject, 
        Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context, 
        out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
        }

        private void OnDocumentActivated(Inventor._Document DocumentObject, 
        Inventor.EventTimingEnum BeforeOrAfter, Inventor.NameValueMap Context, 
        out Inventor.HandlingCodeEnum HandlingCode)
        {
            // The dialog reloads once the activation is done (kAfter). Every other timing just
            // returns kEventNotHandled. ActivateDocumentCount counts how many times this branch ran.
            if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                ActivateDocumentCount++;
                // Passing isChild false means a document without views is skipped by
                // NeuesDokumentAnzeigen.
                NeuesDokumentAnzeigen((Inventor.Document)DocumentObject, false);
            }
            
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
        }

        private void OnTransactionCommitted(Inventor.Transaction TransactionObject, Inventor.NameValueMap Context, 
        Inventor.EventTimingEnum BeforeOrAfter, out Inventor.HandlingCodeEnum HandlingCode)
        {
            // The refresh runs only once the commit has finished; the other timing only reports
            // not handled.
            if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                // CommitCount counts how many times this refresh ran.
                CommitCount++;
                UpdateIpropertyBrowser();
            }
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
        }

        private void OnTransactionAborted(Inventor.Transaction TransactionObject, Inventor.NameValueMap Context, 
        Inventor.EventTimingEnum BeforeOrAfter, out Inventor.HandlingCodeEnum HandlingCode)
        {
            if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                // Counts each completed abort, whichever of the two branches below then runs.
                AbortCount++;
                // Example: with 0 visible documents and 5 grid rows, the rows are removed and
                // ClearPropertyGrid runs. With 0 visible documents and an already empty grid, the
                // else branch calls UpdateIpropertyBrowser instead.
                if (inventorApp.Documents.VisibleDocuments.Count == 0 && propertyGrid.Rows.Count > 0)
                {
                    propertyGrid.Rows.Clear();
                    ClearPropertyGrid();
                }
                else
                {
                    UpdateIpropertyBrowser();
                }
            }
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
        }

        /// <summary>
        /// Chooses which control flows are enabled from the active document's type, then stores
        /// oDoc and refreshes the grid. Each early return leaves the stored document and the grid
        /// unchanged.
        /// </summary>
        public void NeuesDokumentAnzeigen(Inventor.Document oDoc, bool isChild = false)
        {
            // While SupressUpdate is set, nothing happens at all, including the enabling and
            // disabling of controls below.
            if (SupressUpdate) return;

            // A top-level document with no views is ignored; passing isChild true bypasses this
            // check.
            if (!isChild && oDoc.Views.Count == 0) return;

            // With no active document, both flows are disabled and the method returns without
            // touching TopFlow, IsDrawingShown or WasDrawingShown.
            if (inventorApp.ActiveDocument == null)
            {
                BottomFlow.Enabled = false;
                ButtonFlow.Enabled = false;
                return;
            }

            // WasDrawingShown receives the IsDrawingShown value from the previous call before that value is
            // overwritten below.
            WasDrawingShown = IsDrawingShown;

            // The type test reads inventorApp.ActiveDocument and not oDoc. For a drawing, only
            // BottomFlow stays usable and both other flows are disabled.
            if (inventorApp.ActiveDocument is Inventor.DrawingDocument)
            {
                IsDrawingShown = true;
                BottomFlow.Enabled = true;
                ButtonFlow.Enabled = false;
                TopFlow.Enabled = false;
            }
            else
            {
                IsDrawingShown = false;
                BottomFlow.Enabled = false;
                // Both radio buttons are first reset to unchecked and then re-checked from the
                // selection priority. Any priority other than component or part leaves both
                // unchecked, and so do non-assembly documents.
                componentPriorityRadio.Enabled = true;
                partPriorityRadio.Enabled = true;
                componentPriorityRadio.Checked = false;
                partPriorityRadio.Checked = false;

                // This uses ActiveEditDocument, while the priority check below reads
                // ActiveDocument, so ButtonFlow stays off whenever the edit document is not an
                // assembly, even if ActiveDocument is one.
                if (inventorApp.ActiveEditDocument.DocumentType != Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    ButtonFlow.Enabled = false;
                }
                else
                {
                    ButtonFlow.Enabled = true;

                    if (inventorApp.ActiveDocument.SelectionPriority == Inventor.SelectionPriorityEnum.kComponentPriority)
                    {
                        componentPriorityRadio.Checked = true;
                    }
                    else if (inventorApp.ActiveDocument.SelectionPriority == Inventor.SelectionPriorityEnum.kPartPriority)
                    {
                        partPriorityRadio.Checked = true;
                    }
                }

                TopFlow.Enabled = true;
            }
            
            // UpdatePropertySet runs before RefreshPropertyGrid, so the refresh starts with
            // ActiveDocument already set to oDoc.
            UpdatePropertySet(oDoc);
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Remembers the document whose property sets the grid shows.
        /// </summary>
        private void UpdatePropertySet(Inventor.Document oDoc)
        {
            ActiveDocument = oDoc;
        }

        /// <summary>
        /// Empty handler; attaching it to an event has no effect.
        /// </summary>
        private void DoNothingHandlerOne(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler; attaching it to an event has no effect.
        /// </summary>
        private void DoNothingHandlerTwo(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler; attaching it to an event has no effect.
        /// </summary>
        private void DoNothingHandlerThree(object sender, EventArgs e)
        {

        }
    }
}
