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
    private void HideEditorOnMouseDown(System.Object e, System.Windows.Forms.MouseEventArgs m)
    {
        if (SearchTextBox.Visible)
        {
            if (m.X >= SearchTextBox.Left)
            {
                if (m.X > SearchTextBox.Left + SearchTextBox.Width && m.Y < SearchTextBox.Top)
                {
                    SearchTextBox.Hide();
                    return;
                }

                if (m.Y <= SearchTextBox.Top + SearchTextBox.Height)
                    return;
            }

            SearchTextBox.Hide();
        }
    }

    private void OnCellContentClick(System.Object e, System.Windows.Forms.DataGridViewCellEventArgs m)
    {
        string linkPath;
        selectedRowIndex = m.RowIndex;
        if (selectedRowIndex == -1)
            return;
        if (selectedRowIndex == propertyGrid.Rows.Count - 1)
        {
            if (string.IsNullOrEmpty((string)propertyGrid.Rows[m.RowIndex].Cells[0].Value))
                return;
        }

        ClearPropertyGrid();
        DataGridViewRow row = propertyGrid.Rows[m.RowIndex];
        if (m.ColumnIndex == 0 && ReferenceEquals(row.Cells[0].Style, AlternateCellStyle))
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

            Process.Start(new ProcessStartInfo(linkPath) { UseShellExecute = true });
            return;
        }

        LoadRowProperty(propertyGrid.Rows[m.RowIndex]);
    }

    private void OnGridScroll(System.Object e, System.Windows.Forms.ScrollEventArgs m)
    {
        int firstVisibleRow = default;
        switch (m.ScrollOrientation.ToString() ?? "")
        {
            case "VerticalScroll":
                {
                    firstVisibleRow = m.NewValue;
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

    private DialogResult ShowNewPropertyDialog(iPropInfo e, Document m, ComponentOccurrence occurrence)
    {
        object selectedObject = null;
        if ((((Inventor.Document)inventorApp.ActiveDocument).SelectSet.Count > 0))
        {
            selectedObject = ((Inventor.Document)inventorApp.ActiveDocument).SelectSet[1];
        }

        frmIPropNeuAnlegen newPropertyDialog;
        if ((occurrence != null))
        {
            newPropertyDialog = new frmIPropNeuAnlegen(inventorApp, occurrence, e);
        }
        else
        {
            newPropertyDialog = new frmIPropNeuAnlegen(inventorApp, m, e);
        }

        DialogResult result = newPropertyDialog.ShowDialog();
        if ((result == DialogResult.OK))
        {
            UpdateIpropertyBrowser();
        }

        if ((selectedObject != null))
        {
            Information.TypeName(selectedObject);
            if ((inventorApp.ActiveDocumentType != DocumentTypeEnum.kDrawingDocumentObject))
            {
                ((Inventor.Document)inventorApp.ActiveDocument).SelectSet.Select(selectedObject);
            }
        }

        return result;
    }

}
