/*
 * Sets the visible texts of the property browser form: column headers, a label, two radio-button
 * captions and control tooltips. Each text comes from StringTable.GetString by a numeric key and
 * is passed through Translator.Translate together with a second number. The method also copies the
 * saved AlleModellzuständeBearbeiten setting into editAllCheckBox and picks that box's tooltip
 * from the resulting state.
 */
using System;
using System.Text;


using IT2023Translate;

namespace ITiPropertyBrowser2025.Translation
{
    public static class GUI
    {

        /// <summary>
        /// The form's controls and ToolTip must already exist, and frm must not be null, because
        /// every line writes to them directly. Running Apply again re-reads the setting and
        /// overwrites all the texts.
        /// </summary>
        public static void Apply(ITiPropertyBrowser2025.frmIPropBrowser frm)
        {
            frm.TypeColumn.HeaderText = Translator.Translate(StringTable.GetString(8828), 1, "", "");
            frm.ValueColumn.HeaderText = Translator.Translate(StringTable.GetString(11669), 2, "", "");
            frm.EditableColumn.HeaderText = Translator.Translate(StringTable.GetString(11641), 3, "", "");
            frm.HiddenColumn.HeaderText = Translator.Translate(StringTable.GetString(11683), 4, "", "");
            frm.UnitColumn.HeaderText = Translator.Translate(StringTable.GetString(11622), 5, "", "");
            frm.ToolTip.SetToolTip(frm.ConfigSelector, Translator.Translate(StringTable.GetString(10761), 6, "", ""));
            // Uses the same string key and second number as TypeColumn, so NameColumn and
            // TypeColumn show identical header text.
            frm.NameColumn.HeaderText = Translator.Translate(StringTable.GetString(8828), 1, "", "");
            frm.VisibleColumn.HeaderText = Translator.Translate(StringTable.GetString(11673), 7, "", "");
            frm.LabelColumn.HeaderText = Translator.Translate(StringTable.GetString(11710), 8, "", "");
            frm.MessageLabel.Text = Translator.Translate(StringTable.GetString(11701), 60, "", "");

            // Assigning Checked raises the checkbox's CheckedChanged event when the value changes,
            // so any handler attached to it runs during Apply.
            frm.editAllCheckBox.Checked = Properties.Settings.Default.AlleModellzuständeBearbeiten;

            // The tooltip is chosen from the state just loaded: a saved true selects key 11540 and
            // a saved false selects 11615.
            if (frm.editAllCheckBox.Checked)
            {
                frm.ToolTip.SetToolTip(frm.editAllCheckBox, Translator.Translate(StringTable.GetString(11540), 62, "", ""));
            }
            else
            {
                frm.ToolTip.SetToolTip(frm.editAllCheckBox, Translator.Translate(StringTable.GetString(11615), 61, "", ""));
            }

            frm.ToolTip.SetToolTip(frm.excelButton, Translator.Translate(StringTable.GetString(11474), 63, "", ""));
            frm.ToolTip.SetToolTip(frm.paintButton, Translator.Translate(StringTable.GetString(12037), 55, "", ""));
            frm.ToolTip.SetToolTip(frm.searchButton, Translator.Translate(StringTable.GetString(11358), 56, "", ""));
            frm.drawingRadio.Text = Translator.Translate(StringTable.GetString(14124), 57, "", "");
            frm.ToolTip.SetToolTip(frm.drawingRadio, Translator.Translate(StringTable.GetString(11414), 10, "", ""));
            frm.ToolTip.SetToolTip(frm.syncButton, Translator.Translate(StringTable.GetString(11330), 58, "", ""));
            frm.CurrentModelRadio.Text = Translator.Translate(StringTable.GetString(14075), 59, "", "");
            frm.ToolTip.SetToolTip(frm.CurrentModelRadio, Translator.Translate(StringTable.GetString(14235), 9, "", ""));
            // syncButton already got a tooltip above; this later call replaces it, so only key 11
            // is shown.
            frm.ToolTip.SetToolTip(frm.syncButton, Translator.Translate(StringTable.GetString(11378), 11, "", ""));
            frm.ToolTip.SetToolTip(frm.massCheckBox, Translator.Translate(StringTable.GetString(14099), 12, "", ""));
            frm.ToolTip.SetToolTip(frm.optionsButton, Translator.Translate(StringTable.GetString(14069), 13, "", ""));
        }
    }

}
