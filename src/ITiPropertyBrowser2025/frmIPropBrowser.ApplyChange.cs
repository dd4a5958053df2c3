/*
 * Writes the value edited in the selected grid row back to Inventor. It first picks the target
 * property sets: an occurrence's or a document's. Next it asks for confirmation unless a
 * remembered answer for that document says otherwise. It then applies the value by one of three
 * routes: the file's read-only flag, a drawing title-block prompt, or ApplyPropertyValue.
 * Afterwards it hides the editors, restyles the name column, clears the row index and restores a
 * single prior selection. IsInitialized is true while this runs and is reset before each later
 * return.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System.Data;
using System.Windows.Forms;
using IT2023Translate;
namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        private void ApplyPropertyChange(object sender, EventArgs e)
        {
            // A row index of -1 means nothing is being edited, which is also the value this method
            // leaves behind on success.
            if (selectedRowIndex < 0)
            {
                return;
            }

            IsInitialized = true;
            object selection = null;
            Inventor.SelectSet selectSet = inventorApp.ActiveDocument.SelectSet;

            // Only a lone selected item is kept, read at index 1. With zero or several items
            // selected, selection stays null, so the exemplar branch is never taken and nothing is
            // reselected at the end.
            if (selectSet.Count == 1)
            {
                selection = selectSet[1];
            }

            string propName = propertyGrid.Rows[selectedRowIndex].Cells[0].Value.ToString();
            iPropInfo propInfo = null;

            // The match ignores case by comparing upper-cased names, and the first match wins.
            // propInfo stays null when nothing matches.
            foreach (iPropInfo info in PropertyInfos)
            {
                if (info.iPropName.ToUpper() == propName.ToUpper())
                {
                    propInfo = info;
                    break;
                }
            }

            Inventor.Document document = null;
            Inventor.ComponentOccurrence occurrence = null;
            Inventor.PropertySets propertySets = null;

            // Order of precedence: a row tagged with an occurrence, then an exemplar property with
            // one selected occurrence, then the grid's own Tag. Only the last sets document.
            if (propertyGrid.Rows[selectedRowIndex].Tag is Inventor.ComponentOccurrence)
            {
                occurrence = (Inventor.ComponentOccurrence)propertyGrid.Rows[selectedRowIndex].Tag;
                // Occurrence property sets are switched on before being read, so an edit enables
                // them on an occurrence that had none.
                if (!occurrence.OccurrencePropertySetsEnabled)
                {
                    occurrence.OccurrencePropertySetsEnabled = true;
                }

                propertySets = occurrence.OccurrencePropertySets;
            }
            else if (propInfo is not null && propInfo.Exemplar && selection is Inventor.ComponentOccurrence)
            {
                occurrence = (Inventor.ComponentOccurrence)selection;
                if (!occurrence.OccurrencePropertySetsEnabled)
                {
                    occurrence.OccurrencePropertySetsEnabled = true;
                }

                propertySets = occurrence.OccurrencePropertySets;
            }
            else
            {
                propertySets = (Inventor.PropertySets)propertyGrid.Tag;
                document = (Inventor.Document)propertySets.Parent;
            }

            // The row with this translated name skips the confirmation step entirely.
            if (propName != Translator.Translate(StringTable.GetString(30232), 29, "", ""))
            {
                bool allowEdit = true;
                bool askConfirmation = true;

                // A remembered answer only counts for the same document; occurrence edits are
                // matched against the assembly that holds the occurrence.
                if (EditDocumentState.Key == (document ?? (Inventor.Document)occurrence.Parent.Document))
                {
                    // A stored Value of false skips the prompt, leaving allowEdit true.
                    askConfirmation = EditDocumentState.Value;
                }

                if (askConfirmation)
                {
                    if (document is not null)
                    {
                        allowEdit = ConfirmDocumentEdit(document);
                    }
                    else
                    {
                        allowEdit = ConfirmDocumentEdit((Inventor.Document)occurrence.Parent.Document);
                    }
                }

                if (!allowEdit)
                {
                    // On refusal the text edit is undone and every editor is hidden.
                    // selectedRowIndex is left as it was.
                    valueTextBox.Undo();
                    valueComboBox.Visible = false;
                    valueTextBox.Visible = false;
                    datePicker.Visible = false;
                    flagCheckBox.Visible = false;
                    applyButton.Visible = false;
                    IsInitialized = false;
                    return;
                }
            }

            if (propertySets is null)
            {
                IsInitialized = false;
                return;
            }

            bool handled = false;

            // For this row on a document, the combo choice sets or clears the read-only attribute
            // of the file on disk. With the combo hidden nothing is written, but handled still
            // blocks ApplyPropertyValue.
            if (document is not null && propName == Translator.Translate(StringTable.GetString(30232), 29, "", ""))
            {
                if (valueComboBox.Visible)
                {
                    bool isReadOnly = valueComboBox.SelectedItem.ToString() == Translator.Translate(StringTable.GetString(30212), 22, "", "");
                    var fileInfo = new System.IO.FileInfo(document.FullFileName);
                    fileInfo.IsReadOnly = isReadOnly;
                    UpdateIpropertyBrowser();
                }

                handled = true;
            }
            else if (document is Inventor.DrawingDocument drawing && CurrentModelRadio.Checked && PropertyValues.Count > 0)
            {
                // Looks for a title-block text box whose formatted text starts with a marker
                // string and whose text, wrapped in two table strings, equals the row name. That
                // box's prompt gets the text-box value. If none matches, handled stays false and
                // ApplyPropertyValue runs instead.
                var titleBlock = drawing.ActiveSheet.TitleBlock;
                var enumerator = titleBlock.Definition.Sketch.TextBoxes.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var textBox = (Inventor.TextBox)enumerator.Current;
                        if (textBox.FormattedText.StartsWith(StringTable.GetString(31225)))
                        {
                            if (propName == StringTable.GetString(31217) + textBox.Text + StringTable.GetString(31219))
                            {
                                titleBlock.SetPromptResultText(textBox, valueTextBox.Text);
                                UpdateIpropertyBrowser();
                                handled = true;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    // The collection's enumerator may not implement IDisposable, so it is disposed
                    // only when it does.
                    var disposable = enumerator as IDisposable;
                    if (disposable is not null)
                    {
                        disposable.Dispose();
                    }
                }
            }

            if (!handled)
            {
                bool success = false;

                // An occurrence target takes priority, and the document argument is then passed as
                // null.
                if (occurrence is not null)
                {
                    success = ApplyPropertyValue(propName, null, occurrence);
                }
                else
                {
                    success = ApplyPropertyValue(propName, document, null);
                }

                if (success)
                {
                    // Drawings are updated so the change shows before the browser is rebuilt.
                    if (inventorApp.ActiveDocument is Inventor.DrawingDocument)
                    {
                        inventorApp.ActiveDocument.Update();
                    }

                    UpdateIpropertyBrowser();
                }
            }

            valueComboBox.Visible = false;
            valueTextBox.Visible = false;
            datePicker.Visible = false;
            flagCheckBox.Visible = false;
            applyButton.Visible = false;

            // Each row's name cell gets the alternate style when its value column holds an
            // existing path or URI, otherwise the header style.
            foreach (DataGridViewRow row in propertyGrid.Rows)
            {
                if (IsExistingPathOrUri((string)row.Cells[1].Value))
                {
                    row.Cells[0].Style = AlternateCellStyle;
                }
                else
                {
                    row.Cells[0].Style = HeaderCellStyle;
                }
            }

            selectedRowIndex = -1;

            if (selection is not null)
            {
                Information.TypeName(selection);
                // The item selected at the start is selected again, except when the active
                // document is a drawing.
                if (inventorApp.ActiveDocumentType != Inventor.DocumentTypeEnum.kDrawingDocumentObject)
                {
                    inventorApp.ActiveDocument.SelectSet.Select(selection);
                }
            }

            IsInitialized = false;
        }
    }
}
