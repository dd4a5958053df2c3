/*
 * Event handlers for the property browser's editors. They owner-draw two combo boxes, turn Enter
 * into a click on applyButton and Escape into ClearPropertyGrid, and enable applyButton only when
 * the edited text differs from the string held in applyButton.Tag. The handlers share state
 * through control Tags and through the IsInitialized and KeyPressSeen flags: valueTextBox.Tag
 * carries the original typed value, applyButton.Tag the shown string, and a combo's Tag a filter
 * string. Moving the grid selection while an edit is open either applies or discards that edit.
 * ConfirmDocumentEdit decides whether a document's file may be written; for a read-only file in a
 * Vault-mode project it asks the user, runs Inventor's edit commands, then checks the file
 * attribute again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using System.Drawing;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : System.Windows.Forms.Form
    {
        #region "Controls Events"
        /// <summary>
        /// Case-insensitive substring test: an item matches when its text appears anywhere inside
        /// the combo's string Tag. For example, Tag "Part;Assembly" matches item "part" but not
        /// "Drawing". A Tag that is null or not a string never matches.
        /// </summary>
        private bool ItemMatchesFilter(ComboBox cmb, int index)
        {
            if (cmb.Tag is not string) return false;
            //Get the item tag string:
            string itemTag = ((string)cmb.Tag).ToUpper();
            if (itemTag.Contains(cmb.Items[index].ToString().ToUpper())) return true;
            return false;
        }

        /// <summary>
        /// Both combo draw handlers share one painter, so the two boxes look the same.
        /// </summary>
        private void ConfigSelector_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            PaintComboItem(sender, e);
        }

        private void ScopeComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            PaintComboItem(sender, e);
        }

        private void PaintComboItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            System.Drawing.Brush fontBrush;
            System.Drawing.Font fontSelected = null;

            // Index -1 means there is no item to paint, and reading Items[-1] would throw.
            if (e.Index == -1) return; //Fixes Exception;

            ComboBox cmb = (ComboBox)sender;

            //Items matching the tag filter are highlighted:
            if (ItemMatchesFilter(cmb, e.Index))
            {
                // Filter matches take precedence over the selected state. They are painted with
                // HighlightBrush and TitleFont and return early, so no focus rectangle is drawn
                // for them.
                e.Graphics.FillRectangle(HighlightBrush, e.Bounds);
                e.Graphics.DrawString(cmb.Items[e.Index].ToString(), TitleFont, PrimaryBrush, e.Bounds);
                return;
            }

            //" " Draw the background of the item.

            System.Drawing.Brush fontBrushBackcolor;
            // DrawItemState is a flags enum, so the Selected bit is tested with a mask. A selected
            // item gets AccentBrush text in CellFont over GridBrush; any other item gets
            // SecondaryBrush text in HeaderFont over TextBrush.
            if ((e.State & DrawItemState.Selected) > 0) //0 == False
            {
                fontBrush = AccentBrush;
                fontSelected = CellFont;
                fontBrushBackcolor = GridBrush;
            }
            else
            {
                fontBrush = SecondaryBrush;
                fontSelected = HeaderFont;
                fontBrushBackcolor = TextBrush;
            }
            e.Graphics.FillRectangle(fontBrushBackcolor, e.Bounds);

            //" " Draw the text of the item.
            e.Graphics.DrawString(cmb.Items[e.Index].ToString(), fontSelected, fontBrush, e.Bounds);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Swaps the text box contents with the string stored in flagCheckBox.Tag, so each call
        /// toggles between two texts and a second call restores the first. For example, Tag "A" and
        /// Text "B" become Tag "B" and Text "A". The cast throws if the Tag holds something other
        /// than a string.
        /// </summary>
        private void SyncValueText(System.Object sender, System.EventArgs e)
        {
            string path = (string)flagCheckBox.Tag;
            flagCheckBox.Tag = valueTextBox.Text;
            valueTextBox.Text = path;
        }

        /// <summary>
        /// Runs as the menu opens. ContextMenuDefaultItems receives the menu and SearchTextBox, and
        /// then one more item is appended whose click handler opens the search text as a folder.
        /// </summary>
        private void BuildContextMenu(object sender, System.ComponentModel.CancelEventArgs e)
        {
            new ContextMenuDefaultItems(GridContextMenu, SearchTextBox);

            //Add Item:
            System.Windows.Forms.ToolStripMenuItem item_1 = new System.Windows.Forms.ToolStripMenuItem(IT2023Translate.Translator.Translate("::Iniciar sessão com outro utilizador", 39));
            // A new item and handler are created on each opening.
            item_1.Click += OpenPathInExplorer;
            this.GridContextMenu.Items.Add(item_1);
        }

        private void OpenPathInExplorer(System.Object sender, System.EventArgs e)
        {
            // Only an existing directory is opened; any other text, including an empty box, does
            // nothing. The path is wrapped in quotes so a folder name with spaces reaches
            // explorer.exe as one argument.
            string path = SearchTextBox.Text;
            switch (System.IO.Directory.Exists(path))
            {
                case true:
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + path + "\"");
                    break;
            }
        }

        /// <summary>
        /// KeyPress reports characters, so Enter and Escape arrive here as their character codes,
        /// 13 and 27.
        /// </summary>
        private void OnValueKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                //Enter:
                applyButton.PerformClick();
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                //Esc:
                ClearPropertyGrid();
            }
            KeyPressSeen = true; //Prevent the three editors from behaving wrongly after a KeyDown - KeyPress sequence
        }

        private void OnValueKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter and Escape are acted on here only while the flag is still true from a KeyPress
            // with no KeyDown since. Every KeyDown clears the flag, so a KeyPress must run between
            // two KeyDowns to re-arm this path.
            switch (KeyPressSeen)
            {
                case true:
                    switch (e.KeyCode)
                    {
                        case Keys.Enter:
                            applyButton.PerformClick();
                            break;
                        default:
                            if (e.KeyCode == Keys.Escape) ClearPropertyGrid();
                            break;
                    }
                    break; //Its a function to prevent the editors from behaving wrongly after a KeyDown - KeyPress sequence
            }
            KeyPressSeen = false; //Prevent the three editors from behaving wrongly after a KeyDown - KeyPress sequence
        }

        #region "Single Edit"
        /// <summary>
        /// The runtime type of valueTextBox.Tag (int, long, double or decimal) picks the parse
        /// applied to the edited text after FixNumberDecimalSeparator. Any other Tag, such as a
        /// string, skips parsing and only compares the text.
        /// </summary>
        private void ValidateValueText(System.Object sender, System.EventArgs e)
        {
            if (IsInitialized) return; //From Grid it could change the parameter being shown
            if (propertyGrid.Rows.Count == 0) return; //From Subject_ChangedProperty it could try to change a parameter from a different iProperty Set

            // Example: Tag is int 12 and the text becomes "1x". int.TryParse fails, so the text
            // reverts to "12", saving is disabled and a message is shown. Text "15" parses and
            // enables saving only if it differs from applyButton.Tag.
            if (valueTextBox.Tag is int)
            {
                if (!int.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out _))
                {
                    valueTextBox.Text = ((int)valueTextBox.Tag).ToString();
                    applyButton.Enabled = false;
                    MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Wrong value!", 38), "Iproperties Browser", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    applyButton.Enabled = HasChanged(valueTextBox.Text);
                }
            }
            else if (valueTextBox.Tag is long)
            {
                if (!long.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out _))
                {
                    valueTextBox.Text = ((long)valueTextBox.Tag).ToString();
                    applyButton.Enabled = false;
                    MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Wrong value!", 38), "Iproperties Browser", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    applyButton.Enabled = HasChanged(valueTextBox.Text);
                }
            }
            else if (valueTextBox.Tag is double)
            {
                if (!double.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out _))
                {
                    valueTextBox.Text = ((double)valueTextBox.Tag).ToString();
                    applyButton.Enabled = false;
                    MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Wrong value!", 38), "Iproperties Browser", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    applyButton.Enabled = HasChanged(valueTextBox.Text);
                }
            }
            else if (valueTextBox.Tag is decimal)
            {
                if (!decimal.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out _))
                {
                    valueTextBox.Text = ((decimal)valueTextBox.Tag).ToString();
                    applyButton.Enabled = false;
                    MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Wrong value!", 38), "Iproperties Browser", MessageBoxButtons.OK);
                    return;
                }
                else
                {
                    applyButton.Enabled = HasChanged(valueTextBox.Text);
                }
            }
            else
            {
                applyButton.Enabled = HasChanged(valueTextBox.Text);
            }
        }

        /// <summary>
        /// Same Enter and Escape mapping as the other key handlers, with no multiline or KeyPress
        /// handling.
        /// </summary>
        private void OnCommitKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                applyButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                ClearPropertyGrid();
            }
        }

        /// <summary>
        /// These two handlers only forward to controller's StartWatching and StopWatching; what is
        /// watched is decided there.
        /// </summary>
        private void OnStartWatchingKeys(System.Object sender, System.EventArgs e)
        {
            controller.StartWatching();
        }

        private void OnStopWatchingKeys(System.Object sender, System.EventArgs e)
        {
            controller.StopWatching();
        }

        private void OnValueTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in a visible multiline box appends a line break at the end of the text,
                // not at the caret, and moves the caret there. A multiline value is therefore not
                // saved by Enter and must be saved by other means, such as clicking applyButton.
                if (valueTextBox.Visible && valueTextBox.Multiline)
                {
                    //Multiline text gets a new line instead of saving
                    valueTextBox.Text += Environment.NewLine;
                    valueTextBox.SelectionStart = valueTextBox.TextLength;
                    valueTextBox.ScrollToCaret();
                    return;
                }
                applyButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                ClearPropertyGrid();
            }
        }

        private void OnComboTextChanged(System.Object sender, System.EventArgs e)
        {
            // While IsInitialized is true every editor handler returns at once, so changes made
            // while it is set never enable saving.
            switch (IsInitialized)
            {
                case true:
                    return;//From Grid it could change the parameter being shown
            }

            // Only the DropDown style compares typed text here. DropDownList changes are handled
            // by OnComboSelectionChanged, so each style is checked by exactly one handler.
            switch (valueComboBox.DropDownStyle)
            {
                case ComboBoxStyle.DropDown:
                    applyButton.Enabled = HasChanged(valueComboBox.Text);
                    break;
            }
        }

        private void OnComboSelectionChanged(System.Object sender, System.EventArgs e)
        {
            switch (IsInitialized)
            {
                case true:
                    return;//From Grid it could change the parameter being shown
            }
            switch (valueComboBox.DropDownStyle)
            {
                case ComboBoxStyle.DropDownList:
                    // A DropDownList with nothing selected leaves applyButton as it was.
                    switch (valueComboBox.SelectedItem)
                    {
                        case null:
                            break;
                        default:
                            applyButton.Enabled = HasChanged(valueComboBox.SelectedItem.ToString());
                            break;
                    }
                    break;
            }
        }

        private void OnApplyKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                applyButton.PerformClick();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                ClearPropertyGrid();
            }
        }

        private void OnDateChanged(System.Object sender, System.EventArgs e)
        {
            switch (IsInitialized)
            {
                case true:
                    return;//From Grid it could change the parameter being shown
            }
            // The date is turned into yyyy-MM-dd text so it can be compared with the string in
            // applyButton.Tag. The time part of the picker value plays no role.
            applyButton.Enabled = HasChanged(datePicker.Value.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// applyButton.Tag holds the value as it was shown, so saving is enabled only when the
        /// edit differs from it.
        /// </summary>
        private bool HasChanged(string editValue)
        {
            // Ordinal string equality: Tag "10" with edit "10" gives false, and edit "10.0" gives
            // true. A null Tag makes any non-null edit count as changed.
            return (editValue == (string)applyButton.Tag) == false;
        }
        #endregion "Single Edit"

        private void OnGridSelectionChanged(System.Object sender, System.EventArgs e)
        {
            // Nothing is done when no cell is selected, or when applyButton is hidden, meaning no
            // edit is open.
            switch (propertyGrid.SelectedCells.Count) //Clear() On Grid Refresh / Activation
            {
                case 0:
                    return;
            }
            switch (applyButton.Visible)
            {
                case false:
                    return;
            }
            // An enabled applyButton means the pending value differs from the shown one, so it is
            // saved through PerformClick; otherwise the editors are cleared.
            switch (applyButton.Enabled) //It changed
            {
                case false:
                    ClearPropertyGrid();
                    break;
                default:
                    applyButton.PerformClick();
                    break;
            }
        }

        /// <summary>
        /// Returns true when the document may be edited. A document with an empty FullFileName, or
        /// a file without the ReadOnly attribute, passes at once. A read-only file is refused
        /// outside a Vault-mode project; inside one the user is asked and an Inventor edit command
        /// is run.
        /// </summary>
        private bool ConfirmDocumentEdit(Document inventorDoc)
        {
            System.Windows.Forms.DialogResult result = default(System.Windows.Forms.DialogResult);

            if (inventorDoc.FullFileName.Length > 0)
            {
                var fileInfo = new System.IO.FileInfo(inventorDoc.FullFileName);
                // Bitmask test: only the ReadOnly bit matters, and other attributes are ignored.
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) != System.IO.FileAttributes.ReadOnly) return true;

                if (inventorApp.DesignProjectManager.ActiveDesignProject.ProjectType != DesignProjectTypeEnum.kVaultMode)
                {
                    MessageBoxEx.Show(this, IT2023Translate.Translator.Translate("Not Located:", 42, System.IO.Path.GetFileName(inventorDoc.FullFileName)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                result = MessageBoxEx.Show(this, IT2023Translate.Translator.Translate(":", 40, System.IO.Path.GetFileName(inventorDoc.FullFileName)) + ":" + IT2023Translate.Translator.Translate("Edit? (No View)", 41), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No) return false;
                // Only a Yes is kept with the document, so a No is asked again at the next edit.
                this.EditDocumentState = new KeyValuePair<Document, bool>(inventorDoc, result == DialogResult.Yes);

                //Edit
                try
                {
                    // Which command runs depends on where editing happens. When the active
                    // document is also the edit document, an empty selection or a drawing uses
                    // AddInEditFileInteractivelyCmd, and a non-empty selection uses
                    // AddInEditSelFilesCmd.
                    SelectSet selSet = inventorApp.ActiveDocument.SelectSet;
                    switch (inventorApp.ActiveDocument == inventorApp.ActiveEditDocument)
                    {
                        case true:
                            // The single | is the non-short-circuit OR, so both sides are
                            // evaluated; the document type is compared as int values.
                            switch (selSet.Count == 0 | (int)inventorApp.ActiveDocumentType == (int)DocumentTypeEnum.kDrawingDocumentObject)
                            {
                                case true:
                                    inventorApp.CommandManager.ControlDefinitions["AddInEditFileInteractivelyCmd"].Execute();
                                    break;
                                default:
                                    inventorApp.CommandManager.ControlDefinitions["AddInEditSelFilesCmd"].Execute();
                                    break;
                            }
                            break;
                        // This branch covers in-place editing inside another document. With
                        // nothing selected in an assembly, its ActiveOccurrence is selected so
                        // AddInEditSelFilesCmd has a target. If the selection is still empty, for
                        // example because the active document is not an assembly, no command runs.
                        default:
                            switch (selSet.Count)
                            {
                                case int _ when selSet.Count == 0:
                                    switch (inventorApp.ActiveDocument)
                                    {
                                        case AssemblyDocument _:
                                            AssemblyComponentDefinition component = ((AssemblyDocument)inventorApp.ActiveDocument).ComponentDefinition;
                                            selSet.Select(component.ActiveOccurrence);
                                            break;
                                    }
                                    break;
                            }
                            switch (selSet.Count)
                            {
                                case int _ when selSet.Count > 0:
                                    //Edit inPlace
                                    inventorApp.CommandManager.ControlDefinitions["AddInEditSelFilesCmd"].Execute();
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the Inventor calls is shown in full and refuses the edit.
                    MessageBoxEx.Show(this, ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Question);
                    return false;
                }
                // FileInfo caches attributes, so Refresh is needed to see whether the command
                // cleared the ReadOnly bit. If the bit is still set, the edit is refused even
                // after a Yes.
                fileInfo.Refresh();
                if ((fileInfo.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly) return false;
            }
            return true;
        }
        #endregion
    }
}
