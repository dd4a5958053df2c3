/*
 * Opens an in-place editor over the selected row of propertyGrid for one Inventor iProperty and
 * lays it out over the value column. LoadRowProperty first finds the property set behind the row:
 * the occurrence's own sets, or the document sets stored on the grid's Tag. It then asks once per
 * document for edit confirmation and looks up the property's configured entry and preset list in
 * PropertyInfos. It takes the value from the PropertyValues cache, from GetPropertyValue, or from
 * a default for the entry's type, and uses the value's type and the property name to pick a combo
 * box, text box or date picker. PositionEditor then places that control, the flag check box and
 * the apply button over the row. All of these controls are shared and reused from row to row, so
 * each call overwrites their items, text, style and visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Inventor;
using Syncfusion.Windows.Forms.Tools;
using ExcelDataReader;
using System.Data.Common;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Xml.XPath;
using IT2023Translate;
using LicenceApiClient;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the editor for one grid row. It resolves the property set, confirms editing, finds
        /// the configured entry and its presets, gets the current or default value, picks the
        /// editor from the value's type and the property name, and lastly sets whether editing is
        /// allowed. The row at selectedRowIndex supplies the occurrence test, while the row
        /// argument supplies the name and flag cells.
        /// </summary>
        private void LoadRowProperty(DataGridViewRow row)
        {
            // Without an active document there is nothing to edit, and the editors are left as
            // they are.
            if (inventorApp.ActiveDocument == null)
            {
                return;
            }
            string iPName = row.Cells[0].Value.ToString();
            Document ThisDoc = null;
            ComponentOccurrence objOccurrence = null;
            PropertySets ThisPropertieSet = null;
            // The occurrence test reads the Tag of the row at selectedRowIndex, not of the row
            // argument. Occurrence rows edit the occurrence's own property sets; every other row
            // uses the PropertySets held in the grid's Tag.
            if (propertyGrid.Rows[selectedRowIndex].Tag is ComponentOccurrence)
            {
                objOccurrence = (ComponentOccurrence)propertyGrid.Rows[selectedRowIndex].Tag;
                bool pruefung = true;
                // EditDocumentState pairs a document with a flag. When it holds this occurrence's
                // parent document, its flag decides whether ConfirmDocumentEdit runs again; for
                // any other document confirmation is requested.
                if (EditDocumentState.Key == (Document)objOccurrence.Parent.Document)
                {
                    pruefung = EditDocumentState.Value;
                }
                if (pruefung)
                {
                    ConfirmDocumentEdit((Document)objOccurrence.Parent.Document);
                }

                try
                {
                    // Occurrence property sets have to be enabled before they can be read. The
                    // first selected object (Inventor collections start at 1) is saved and
                    // selected again afterwards, except in drawings. Row is then re-read from the
                    // grid at selectedRowIndex.
                    if (objOccurrence.OccurrencePropertySetsEnabled == false)
                    {
                        object prevCurrInvObj = inventorApp.ActiveDocument.SelectSet[1];
                        objOccurrence.OccurrencePropertySetsEnabled = true;
                        if (prevCurrInvObj != null)
                        {
                            if (inventorApp.ActiveDocumentType != DocumentTypeEnum.kDrawingDocumentObject)
                            {
                                inventorApp.ActiveDocument.SelectSet.Select(prevCurrInvObj);
                            }
                        }
                        row = propertyGrid.Rows[selectedRowIndex];
                    }
                    ThisPropertieSet = objOccurrence.OccurrencePropertySets;
                }
                catch (Exception ex)
                {
                    // Any failure while enabling or reading the occurrence property sets shows an
                    // error and leaves without opening an editor.
                    MessageBox.Show(this, StringTable.GetString(30077), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                ThisPropertieSet = (PropertySets)propertyGrid.Tag;
                ThisDoc = (Document)ThisPropertieSet.Parent;
                // For document rows, the property named by string 30014 skips the edit
                // confirmation.
                if (iPName != StringTable.GetString(30014))
                {
                    bool pruefung = true;
                    if (EditDocumentState.Key == ThisDoc)
                    {
                        pruefung = EditDocumentState.Value;
                    }
                    if (pruefung)
                    {
                        ConfirmDocumentEdit(ThisDoc);
                    }
                }
            }
            valueTextBoxMenu.PropertyName = iPName;
            // The property matching translated entry 29978, which is later filled from the
            // material library, is not edited at all on assembly documents. The row is only
            // deselected.
            if (iPName == IT2023Translate.Translator.Translate(StringTable.GetString(29978), 20, "", ""))
            {
                if (ThisPropertieSet != null && ThisPropertieSet.Parent is AssemblyDocument)
                {
                    row.Selected = false;
                    return;
                }
            }


            // The entry lookup ignores case through ToUpper and stops at the first match. objiProp
            // stays null when no entry is configured.
            iPropInfo objiProp = null;
            foreach (var item in PropertyInfos)
            {
                if (item.iPropName.ToUpper() == iPName.ToUpper())
                {
                    objiProp = item;
                    break;
                }
            }
            string[] iPropWerteliste = new string[0];
            if (objiProp != null)
            {
                if (!string.IsNullOrEmpty(objiProp.Werteliste))
                {
                    // Presets are split on any character of string 29973, dropping empty pieces,
                    // so two separators in a row add no empty preset. NeuAnlegen is only set when
                    // presets exist; it becomes true when the row's cell at index 3 is false.
                    iPropWerteliste = objiProp.Werteliste.Split(StringTable.GetString(29973).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    objiProp.NeuAnlegen = false;
                    if ((bool)row.Cells[3].Value == false)
                    {
                        objiProp.NeuAnlegen = true;
                    }
                }
            }
            // Cleared so a starting value from a previous row is not kept. Only the text-box
            // branches set it again.
            valueTextBox.Tag = null;

            string vaultValue = "";
            object iPValue = null;
            // A cached value in PropertyValues wins over reading from Inventor. It is always a
            // string, so it always reaches the text branch below, and vaultValue then stays empty.
            if (PropertyValues.TryGetValue(iPName, out string vValue))
            {
                iPValue = vValue;
            }
            else
            {
                // Now get the value that was selected.  
                iPValue = GetPropertyValue(ThisPropertieSet, iPName, "", null, out vaultValue);
                // With no value in the property set, a default is built from the entry's value
                // type. Text gives the first preset or empty. Number gives the first preset or 0;
                // a preset is a string, so it takes the text branch. Date gives the parsed first
                // preset or 1 January 1601. Any other type gives false. For example, a number type
                // with presets "10" and "20" yields the string "10".
                if (iPValue == null)
                {
                    object tmpiPValue = null;
                    if (objiProp.iPropWerteTyp == IT2023Translate.Translator.Translate(StringTable.GetString(29975), 107, "", ""))
                    {
                        if (iPropWerteliste.Length == 0)
                        {
                            tmpiPValue = "";
                        }
                        else
                        {
                            tmpiPValue = iPropWerteliste[0];
                        }
                    }
                    else if (objiProp.iPropWerteTyp == IT2023Translate.Translator.Translate(StringTable.GetString(29962), 109, "", ""))
                    {
                        if (iPropWerteliste.Length == 0)
                        {
                            tmpiPValue = 0;
                        }
                        else
                        {
                            tmpiPValue = iPropWerteliste[0];
                        }
                    }
                    else if (objiProp.iPropWerteTyp == IT2023Translate.Translator.Translate(StringTable.GetString(29955), 108, "", ""))
                    {
                        if (iPropWerteliste.Length == 0)
                        {
                            tmpiPValue = new DateTime(1601, 1, 1);
                        }
                        else
                        {
                            if (System.DateTime.TryParse(iPropWerteliste[0], out DateTime dt))
                            {
                                tmpiPValue = dt;
                            }
                            else
                            {
                                tmpiPValue = new DateTime(1601, 1, 1);
                            }
                        }
                    }
                    else
                    {
                        tmpiPValue = false;
                    }
                    iPValue = tmpiPValue;
                }
            }
            // For an existing property, applyButton.Tag holds the starting value as text, with
            // dates formatted by pattern 29945. For a property still to be created, or one with no
            // configured entry, the apply button is enabled straight away.
            if (objiProp != null && objiProp.NeuAnlegen == false)
            {
                applyButton.Tag = iPValue.ToString();
                if (iPValue is DateTime)
                {
                    applyButton.Tag = ((DateTime)iPValue).ToString(StringTable.GetString(29945));
                }
            }
            else
            {
                applyButton.Enabled = true;
            }
            // IsInitialized stays true while the editors are filled and is reset once the type
            // branches are done.
            IsInitialized = true;
            if (iPValue is string)
            {
                if (iPName == IT2023Translate.Translator.Translate(StringTable.GetString(29978), 20, "", ""))
                {
                    //Multilib
                    Inventor.AssetsEnumerator MaterialAssets = null;
                    // If the active material library cannot be read, an error is shown and no
                    // editor appears for this row.
                    try
                    {
                        MaterialAssets = inventorApp.ActiveMaterialLibrary.MaterialAssets;
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this, IT2023Translate.Translator.Translate(StringTable.GetString(29947), 36, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (MaterialAssets != null)
                    {
                        PositionEditor(valueComboBox, row);
                        valueComboBox.Items.Clear();
                        int mitMaterial = 0;
                        // Each name is put into StatusLabel, and its resulting width is used as a
                        // measure. The widest one plus 20 pixels becomes the drop-down width.
                        foreach (Asset oMaterial in MaterialAssets)
                        {
                            valueComboBox.Items.Add(oMaterial.DisplayName);
                            StatusLabel.Text = oMaterial.DisplayName;

                            if (StatusLabel.Width > mitMaterial)
                            {
                                mitMaterial = StatusLabel.Width;
                            }
                        }
                        valueComboBox.Sorted = true;
                        // Anderes Material
                        string iPWA = (string)iPValue;
                        // A current value that is not among the library names is added, so the
                        // combo box can still show it selected. FindString returns the first item
                        // starting with the value, ignoring case, or -1 if none does.
                        if (valueComboBox.Items.Contains(iPWA) == false)
                        {
                            valueComboBox.Items.Insert(0, iPWA);
                        }
                        valueComboBox.DropDownWidth = mitMaterial + 20;
                        valueComboBox.SelectedIndex = valueComboBox.FindString((string)iPValue);
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        valueComboBox.Visible = true;
                        valueComboBox.Focus();
                    }

                }
                else if (iPName == IT2023Translate.Translator.Translate(StringTable.GetString(29832), 17, "", ""))
                {
                    //Multilib
                    Inventor.AssetsEnumerator AppearanceAssets = null;
                    // Same steps as the material branch, but using the active appearance library's
                    // assets and its own error text.
                    try
                    {
                        AppearanceAssets = inventorApp.ActiveAppearanceLibrary.AppearanceAssets;
                    }
                    catch (Exception ex)
                    {
                        MessageBoxEx.Show(this, IT2023Translate.Translator.Translate(StringTable.GetString(29828), 37, "", ""), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (AppearanceAssets != null)
                    {
                        PositionEditor(valueComboBox, row);
                        valueComboBox.Items.Clear();
                        int mitDarstellung = 0;
                        foreach (Asset oDarstellung in AppearanceAssets)
                        {
                            valueComboBox.Items.Add(oDarstellung.DisplayName);
                            StatusLabel.Text = oDarstellung.DisplayName;

                            if (StatusLabel.Width > mitDarstellung)
                            {
                                mitDarstellung = StatusLabel.Width;
                            }
                        }
                        valueComboBox.Sorted = true;
                        string iPWA = (string)iPValue;
                        if (valueComboBox.Items.Contains(iPWA) == false)
                        {
                            valueComboBox.Items.Insert(0, iPWA);
                        }
                        valueComboBox.DropDownWidth = mitDarstellung + 20;
                        valueComboBox.SelectedIndex = valueComboBox.FindString((string)iPValue);
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        valueComboBox.Visible = true;
                        valueComboBox.Focus();
                    }

                }
                else if (iPName == IT2023Translate.Translator.Translate(StringTable.GetString(30014), 29, "", ""))
                {
                    // This property offers only entries 29718 and 29707, here untranslated. The
                    // current text picks one of them by prefix match.
                    valueComboBox.Items.Clear();
                    valueComboBox.Items.Add(StringTable.GetString(29718));
                    valueComboBox.Items.Add(StringTable.GetString(29707));
                    valueComboBox.Visible = true;
                    // This branch only runs for a text value, which names the entry to select.
                    string newVal = (string)iPValue;

                    valueComboBox.SelectedIndex = valueComboBox.FindString(newVal);
                    PositionEditor(valueComboBox, row);
                    valueComboBox.Visible = true;
                    valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    valueComboBox.Focus();
                }
                else if (iPropWerteliste.Length > 0)
                {
                    valueComboBox.Visible = true;
                    valueComboBox.Items.Clear();
                    if (objOccurrence != null)
                    {
                        // For unique properties, the presets already used by another
                        // occurrence are joined without separators into the combo box Tag.
                        if (objiProp.Eindeutig)
                        {
                            string usedValues = "";
                            foreach (var itemWert in iPropWerteliste)
                            {
                                // Presets for which FindOccurrenceWithProperty returns false are
                                // appended to usedValues. The Tag is set only for occurrence rows
                                // of unique properties; otherwise it keeps whatever it held
                                // before.
                                if (!FindOccurrenceWithProperty(objOccurrence, itemWert, "", out ComponentOccurrence foundOccurrence))
                                {
                                    usedValues += itemWert;
                                }
                            }
                            valueComboBox.Tag = usedValues;
                        }
                    }
                    valueComboBox.Items.AddRange(iPropWerteliste);
                    // Fix limits input to the presets as a drop-down list. Otherwise free text is
                    // allowed, and the presets serve as choices and suggestions.
                    if (objiProp.Fix)
                    {
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    else
                    {
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    }
                    if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                    {
                        // In a fixed list, a single preset is selected whatever the current value.
                        // With more presets, the current value is chosen by prefix match, leaving
                        // nothing selected when no preset matches. A free-text box shows the value
                        // as it is.
                        if (valueComboBox.Items.Count == 1)
                        {
                            valueComboBox.SelectedIndex = 0;
                        }
                        else
                        {
                            valueComboBox.SelectedIndex = valueComboBox.FindString(iPValue.ToString());
                        }
                    }
                    else
                    {
                        valueComboBox.Text = iPValue.ToString();
                    }

                    if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        // Autovervollständigung
                        AutoCompleteStringCollection acsc = new AutoCompleteStringCollection();
                        // Suggestions come from the trimmed, non-empty presets, so a padded preset
                        // is still suggested without its spaces.
                        foreach (string sCX in iPropWerteliste)
                        {
                            if (sCX.Trim().Length > 0)
                            {
                                acsc.Add(sCX.Trim());
                            }
                        }
                        valueComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
                        valueComboBox.AutoCompleteCustomSource = acsc;
                        valueComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    }
                    PositionEditor(valueComboBox, row);
                    valueComboBox.Focus();
                }
                else
                {
                    // The Tag keeps the starting value. When GetPropertyValue returned a vault
                    // value, the flag check box is shown unchecked. SyncValueText is detached
                    // while unchecking so that change does not run it, and is then attached again.
                    valueTextBox.Text = ((string)iPValue);
                    valueTextBox.Tag = iPValue;
                    valueTextBox.Visible = true;
                    if (vaultValue.Length > 0)
                    {
                        flagCheckBox.CheckedChanged -= new System.EventHandler(SyncValueText);
                        flagCheckBox.Checked = false;
                        flagCheckBox.Visible = true;
                        flagCheckBox.CheckedChanged += new System.EventHandler(SyncValueText);
                    }

                    PositionEditor(valueTextBox, row);
                    valueTextBox.Focus();
                }
            }
            else if (iPValue is bool)
            {
                // Booleans use the translated entries 29718 and 29707: true selects the first,
                // false the second.
                valueComboBox.Items.Clear();
                valueComboBox.Items.Add(IT2023Translate.Translator.Translate(StringTable.GetString(29718), 22, "", ""));
                valueComboBox.Items.Add(IT2023Translate.Translator.Translate(StringTable.GetString(29707), 23, "", ""));
                valueComboBox.Visible = true;

                string newVal = ((bool)iPValue) ? IT2023Translate.Translator.Translate(StringTable.GetString(29718), 22, "", "") : IT2023Translate.Translator.Translate(StringTable.GetString(29707), 23, "", "");

                valueComboBox.SelectedIndex = valueComboBox.FindString(newVal);
                valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                PositionEditor(valueComboBox, row);
                // The style was just set to DropDownList, so the else part is the one that runs
                // here.
                if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    if (valueComboBox.Items.Count == 1)
                    {
                        valueComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    valueComboBox.Text = iPValue.ToString();
                }
                valueComboBox.Focus();
            }
            else if (iPValue is int | iPValue is long | iPValue is double | iPValue is decimal)
            {
                // Numbers with presets follow the text preset branch, except that the combo box is
                // positioned before the selection is made. Without presets, a text box placed at
                // the combo box's location shows the number.
                if (iPropWerteliste.Length > 0)
                {
                    valueComboBox.Visible = true;
                    valueComboBox.Items.Clear();
                    if (objOccurrence != null)
                    {
                        if (objiProp.Eindeutig)
                        {
                            string usedValues = "";
                            foreach (var itemWert in iPropWerteliste)
                            {
                                if (!FindOccurrenceWithProperty(objOccurrence, itemWert, "", out ComponentOccurrence foundOccurrence))
                                {
                                    usedValues += itemWert;
                                }
                            }
                            valueComboBox.Tag = usedValues;
                        }
                    }
                    valueComboBox.Items.AddRange(iPropWerteliste);
                    if (objiProp.Fix)
                    {
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    else
                    {
                        valueComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                    }
                    PositionEditor(valueComboBox, row);
                    if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                    {
                        if (valueComboBox.Items.Count == 1)
                        {
                            valueComboBox.SelectedIndex = 0;
                        }
                        else
                        {
                            valueComboBox.SelectedIndex = valueComboBox.FindString(iPValue.ToString());
                        }
                    }
                    else
                    {
                        valueComboBox.Text = iPValue.ToString();
                    }
                    valueComboBox.Focus();
                }
                else
                {
                    valueTextBox.Location = valueComboBox.Location;
                    valueTextBox.Visible = true;
                    valueTextBox.Text = iPValue.ToString();
                    valueTextBox.Tag = iPValue;
                    PositionEditor(valueTextBox, row);
                    valueTextBox.Focus();
                }
            }
            else if (iPValue is DateTime)
            {
                datePicker.Location = valueComboBox.Location;
                DateTime dtIpValue = (DateTime)iPValue;
                // A date whose text in pattern 29698 equals string 30719 counts as no date: the
                // picker shows today and is unchecked. Any other date is shown checked.
                if (dtIpValue.ToString(StringTable.GetString(29698)) == StringTable.GetString(30719))
                {
                    datePicker.Value = DateTime.Now;
                    datePicker.Checked = false;
                }
                else
                {
                    datePicker.Value = dtIpValue;
                    datePicker.Checked = true;
                }
                PositionEditor(datePicker, row);
                datePicker.Visible = true;
                datePicker.Focus();
            }
            else
            {
                // Any other value type only reports its type name, and no editor is shown.
                MessageBoxEx.Show(iPName + StringTable.GetString(30696) + iPValue.GetType().Name + StringTable.GetString(30673), StringTable.GetString(30618));
            }
            IsInitialized = false;
            // This flag is true when editing is allowed. It turns false only for
            // non-instance properties of a read-only document while library editing is off in
            // settings.
            bool bearbeitbar = true;
            // ThisDoc is set only for document rows, so occurrence rows never lose editability
            // here.
            if (objiProp != null)
            {
                if (objiProp.Exemplar == false)
                {
                    if (ThisDoc != null)
                    {
                        if (ITiPropertyBrowser2025.Properties.Settings.Default.BibliotheksordnerEdit == false)
                        {
                            if (ThisDoc.IsModifiable == false)
                            {
                                bearbeitbar = false;
                            }
                        }
                    }
                }
            }

            // A true value in the row's cell at index 2 locks all editors. The text box is made
            // read-only instead of disabled, so its text can still be selected, and SelectAll
            // highlights the whole value.
            valueComboBox.Enabled = bearbeitbar && !(bool)row.Cells[2].Value;
            datePicker.Enabled = bearbeitbar && !(bool)row.Cells[2].Value;

            valueTextBox.ReadOnly = !bearbeitbar || (bool)row.Cells[2].Value;
            if (valueTextBox.Visible == true)
            {
                valueTextBox.SelectAll();
            }
        }




        /// <summary>
        /// Places an editor over the value column of the given row, with the flag check box, when
        /// visible, and the apply button to its right. A row above the first displayed row hides
        /// all three and returns.
        /// </summary>
        private void PositionEditor(System.Windows.Forms.Control editor, DataGridViewRow ThisRow)
        {
            System.Drawing.Point po1 = new System.Drawing.Point();
            System.Drawing.Size po = new System.Drawing.Size();


            // Offset counts rows from the first displayed row; it is negative for rows scrolled
            // out above.
            int myOffset = ThisRow.Index - propertyGrid.FirstDisplayedScrollingRowIndex;
            if (myOffset < 0)
            {
                editor.Visible = false;
                flagCheckBox.Visible = false;
                applyButton.Visible = false;
                return;
            }
            editor.Visible = true;

            // A non-empty link in the cell at index 4 shows the flag check box and stores the link
            // in its Tag. An empty link does not hide it, so a check box shown earlier, as in the
            // vault case, stays visible and still takes room.
            string excelLink = (string)ThisRow.Cells[4].Value;
            if (excelLink.Length > 0)
            {
                flagCheckBox.Tag = excelLink;
                flagCheckBox.Visible = true;
            }
            applyButton.Visible = true;

            // Y assumes every row above has this row's height. For example, height 22, offset 3
            // and header 25 give 66 + 25 + 1 = 92. X starts 2 pixels past the first column.
            po1.Y = ThisRow.Height * myOffset + propertyGrid.ColumnHeadersHeight + 1;
            po1.X = propertyGrid.Columns[0].Width + 2;
            // +2 damit der Zelleninhalt noch sichtbar bleibt, evtl. wird diese Zelle ausgeblendet deswegen zusätzliche Abfrage in der 2 Spalte
            System.Drawing.Size size = ThisRow.Cells[1].Size;
            po.Height = size.Height;
            if (flagCheckBox.Visible == true)
            {
                // Width is the second column minus the apply button, minus the check box if
                // visible, minus 1 pixel. For example, column 200, button 24 and check box 16 give
                // 159.
                po.Width = (int)(propertyGrid.Columns[1].Width - flagCheckBox.Width - (double)applyButton.Width - 1);
            }
            else
            {
                po.Width = propertyGrid.Columns[1].Width - applyButton.Width - 1;
            }
            editor.Location = po1;
            editor.Size = po;
            // Editors other than combo boxes move one pixel right and become two pixels narrower,
            // so their right edge also moves in by one pixel.
            if (!(editor is ComboBox))
            {
                editor.Left += 1;
                editor.Width -= 2;
            }

            // The check box sits 4 pixels after the editor. The apply button starts 2 pixels
            // before the check box's right edge, overlapping it. Without the check box, the button
            // follows the editor directly.
            if (flagCheckBox.Visible == true)
            {
                flagCheckBox.Left = editor.Left + editor.Width + 4;
                flagCheckBox.Top = po1.Y + 1;
                applyButton.Left = flagCheckBox.Left + flagCheckBox.Width - 2;
                applyButton.Top = po1.Y;
            }
            else
            {
                applyButton.Left = editor.Left + editor.Width;
                applyButton.Top = po1.Y;
            }


            applyButton.Visible = true;

            if (editor is System.Windows.Forms.TextBox TB1)
            {
                // Text containing string 30595 turns the box into a multiline one four rows tall.
                // It moves up 1.5 rows but not above the grid's top, then further up if it would
                // pass the grid's bottom. For example, height 22, Y 92 and grid top 0 give Y 59
                // and height 88.
                if (TB1.Text.Contains(StringTable.GetString(30595)))
                {
                    po1.Y = Math.Max(this.propertyGrid.Top, po1.Y - (int)(1.5 * ThisRow.Height));
                    if (po1.Y + po.Height * 4 > propertyGrid.Bottom)
                    {
                        po1.Y = propertyGrid.Bottom - po.Height * 4;
                    }
                    po.Height *= 4;
                    editor.Location = po1;
                    editor.Size = po;
                    TB1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    TB1.Multiline = true;
                    TB1.WordWrap = false;
                    TB1.ScrollBars = ScrollBars.Both;
                }
                else
                {
                    // Other text gets a borderless single line again. The same text box is reused,
                    // so a multiline layout from a previous row has to be undone here.
                    TB1.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    TB1.Multiline = false;
                    TB1.WordWrap = false;
                    TB1.ScrollBars = ScrollBars.None;
                }
            }
            // Keeps the editor drawn above the grid.
            editor.BringToFront();
        }


        /// <summary>
        /// Owner-draw handler for combo box items; all drawing is done by PaintComboItem.
        /// </summary>
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            PaintComboItem(sender, e);
        }
    }
}
