/*
 * Turns the iProperties of an Inventor document, and the prompted entries of a drawing's title
 * block, into six-slot row arrays: name, display value, read-only flag, found flag, link id and
 * model state info. The Apply methods then style the rows of propertyGrid after it has been
 * filled. BuildPropertyRows filters PropertyInfos by the selected display mode and reads each
 * value through GetPropertyValue. In the "Alle (aus Physical)" mode for non-drawing documents it
 * also reads each value per model state and packs those values into slot 5. ApplyToolTips parses
 * Cells[5] with the same FieldSeparator and EntrySeparator layout that BuildPropertyRows writes
 * into slot 5, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using Syncfusion.Windows.Forms;
using DataColumn = System.Data.DataColumn;
using DataRow = System.Data.DataRow;
using DateTime = System.DateTime;
using Exception = System.Exception;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ermittelt die angeforderten Eingaben im Schriftfeld der aktiven Zeichnung
        /// </summary>
        /// <param name="doc">Inventor-Dokument</param>
        private List<object[]> CollectTitleBlockRows(Inventor.Document doc)
        {
            string titleblockPrompt = null;
            object[] iProp = null;
            var fProp = new List<object[]>();
            // Rows come only from drawings, and only while the AngeforderteEingabenAnzeigen
            // setting is on; otherwise the empty list is returned.
            if (doc != null && doc.DocumentType == DocumentTypeEnum.kDrawingDocumentObject && Properties.Settings.Default.AngeforderteEingabenAnzeigen == true)
            {
                var sheet = ((DrawingDocument)doc).ActiveSheet;
                if (sheet.TitleBlock == null)
                    return fProp;

                var titleBlock = sheet.TitleBlock;
                //Dynamische iProperties für Zeichnungsvorlagen
                foreach (Inventor.TextBox item in titleBlock.Definition.Sketch.TextBoxes)
                {
                    // An exception for one text box, including one from PropertyValues.Add, skips
                    // only that box; because the row is added last, a failed Add leaves no row.
                    try
                    {
                        // Only text boxes whose formatted text begins with this style override
                        // prefix become rows; all other boxes are passed over.
                        if (item.FormattedText.StartsWith("<StyleOverride VaultProperty Source=\"InventorProject-Project.iProperties.xml\""))
                        {
                            // The row name is the box text wrapped in double quotes, so a box
                            // reading PROJECT gives the name "PROJECT" including the quotes.
                            var iPropName = $@"""{item.Text}""";

                            // The displayed value is the text the title block resolves for this
                            // box on the active sheet.
                            titleblockPrompt = titleBlock.GetResultText(item);
                            iProp = new object[6];
                            iProp[0] = iPropName;
                            iProp[1] = titleblockPrompt;
                            // Slots follow the layout of BuildPropertyRows: editable, found, no
                            // link id and no model state info.
                            iProp[2] = false;
                            iProp[3] = true;
                            iProp[4] = "";
                            iProp[5] = "";
                            PropertyValues.Add(iPropName, titleblockPrompt);
                            fProp.Add(iProp);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return fProp;
        }

        /// <summary>
        /// Ermittelt die iProperties mit ihren Werten für die Anzeige
        /// </summary>
        private List<object[]> BuildPropertyRows(PropertySets iProps, string sProperty)
        {
            object[] iProp = null; // Object-Array enthält 0 = iProp-Name, 1 = Wert, 2 = NurLesen, 3 = gefunden, 4 = Ursprung (Tooltip), 5 = Zusatzinfos
	        DateTime startTime, endTime;
	        startTime = DateTime.Now;
	        List<object[]> customiPropsFound = new List<object[]>();
            Inventor.Document doc = null;
            System.Data.DataTable modelStateTable = null;
            // doc and modelStateTable are set only in the "Alle (aus Physical)" mode; in every
            // other mode doc stays null, so the model state branch and the document-type rules
            // further down never apply.
            if (iProps != null)
            {
                if (sProperty == Translator.Translate("Alle (aus Physical)", 16))
                {
                    doc = iProps.Parent as Inventor.Document;
                    modelStateTable = BuildPropertyTable(doc);
                }
            }
            
            //erstellt Dummy-table um die unterschiedlichen Spalten der verschiedenen ModelStates zu berücksichtigen
            System.Data.DataTable collectedIProps = new System.Data.DataTable();
            // Timing table with one row per model state name and one column per property, each
            // cell holding the milliseconds spent reading that property in that state; names in
            // PropertyInfos must be distinct, since adding a repeated column name throws
            // DuplicateNameException.
            collectedIProps.Columns.Add("Modelstate", typeof(string));

            foreach (iPropInfo prop in PropertyInfos)
            {
                collectedIProps.Columns.Add(prop.iPropName, typeof(int));
            }

            foreach (iPropInfo prop in PropertyInfos)
            {
                // In "Alle (aus Physical)" only properties flagged Datei plus "BESTELLTE MENGE"
                // pass; in "Ausgewählte iProperty" only properties flagged Exemplar pass; any
                // other mode lists every property.
                if (sProperty != Translator.Translate("Alle (aus Physical)", 16) || prop.Datei || prop.iPropName == Translator.Translate("BESTELLTE MENGE", 17))
                {
                    if (sProperty == Translator.Translate("Ausgewählte iProperty", 15))
                    {
                        if (!prop.Exemplar)
                        {
                            continue;
                        }
                    }
                    // In the "Ausgewählte iProperty" mode "BESTELLTE MENGE" is dropped even when
                    // it is flagged Exemplar.
                    if (sProperty != Translator.Translate("Ausgewählte iProperty", 15) || prop.iPropName != Translator.Translate("BESTELLTE MENGE", 17))
                    {
                        string propName = prop.iPropName;

                        //Leer-Eintrag für alle Eigenschaften der Liste
                        iProp = new object[6];
                        iProp[0] = propName;
                        iProp[2] = prop.NurLesen;
                        iProp[3] = true;
                        iProp[4] = ""; //fehlt im Ausgangswert
                        iProp[5] = ""; //fehlt im Ausgangswert
                        object val = null;
                        string iPropLinkID = "";


                        //im Dokument nach der aktuellen iProp suchen
                        if ((doc == null) || (doc.DocumentType == DocumentTypeEnum.kDrawingDocumentObject))
                        {
                            // Without a document, or for a drawing, the value is read once with an
                            // empty model state name and slot 5 holds just "False", which
                            // ApplyToolTips skips because it has fewer than three entries.
                            val = GetPropertyValue(iProps, propName, "", modelStateTable, out iPropLinkID);
                            iProp[5] = false.ToString();
                        }
                        else
                        {
                            if (doc != null)
                            {
                                // val is the value in the active model state; each state in the
                                // loop below is compared against it.
                                val = GetPropertyValue(iProps, propName, doc.ModelStateName, modelStateTable, out iPropLinkID);

                                ModelStates modelStates = null;
                                TryGetModelStates(doc, out modelStates);

                                bool doModelStates = false;

                                DateTime totalTime = DateTime.Now;
                                // Inventor collections are 1-based, so ms runs from 1 up to Count
                                // inclusive.
                                for (int ms = 1; ms < modelStates.Count + 1; ms++)
                                {
                                    totalTime = DateTime.Now;

                                    DataRow dr;
                                    // Single quotes in the state name are doubled so
                                    // DataTable.Select parses the filter literal; a state already
                                    // added for an earlier property reuses its row.
                                    DataRow[] row = collectedIProps.Select("Modelstate = '" + modelStates[ms].Name?.Replace("'", "''") + "'");
                                    if (row.Length != 0)
                                    {
                                        dr = row[0];
                                    }
                                    else
                                    {
                                        dr = collectedIProps.NewRow();
                                        dr["Modelstate"] = modelStates[ms].Name;
                                        collectedIProps.Rows.Add(dr);
                                    }

                                    object val1 = GetPropertyValue(iProps, propName, modelStates[ms].Name, modelStateTable, out iPropLinkID);
                                    // Each state appends its name, FieldSeparator, value and
                                    // EntrySeparator to slot 5; doModelStates turns true when the
                                    // state has a value the active state lacks, lacks one it has,
                                    // or differs in text, and when both are null no entry is
                                    // written.
                                    if (val == null && val1 != null)
                                    {
                                        iProp[5] = iProp[5] + modelStates[ms].Name + FieldSeparator + val1 + EntrySeparator;
                                        doModelStates = true;
                                    }
                                    else if (val != null && val1 == null)
                                    {
                                        // A state missing a value the active state has is recorded
                                        // with the translated "Wert fehlt" text.
                                        iProp[5] = iProp[5] + modelStates[ms].Name + FieldSeparator + Translator.Translate("Wert fehlt", 21) + EntrySeparator;
                                        doModelStates = true;
                                    }
                                    else if (val != null)
                                    {
                                        iProp[5] = iProp[5] + modelStates[ms].Name + FieldSeparator + val1 + EntrySeparator;
                                        // Values are compared by their string form, so an int 2
                                        // and a string "2" count as equal.
                                        if (val.ToString() != val1.ToString())
                                            doModelStates = true;
                                    }

                                    TimeSpan tElapsed = DateTime.Now - totalTime;
                                    // totalTime is reset at the start of each pass, so the cell
                                    // holds only this state's read time.
                                    dr[propName] = tElapsed.TotalMilliseconds;
                                }

                                // The flag goes in front, so with states A (value 1) and B (value
                                // 2) and an active value of 1, slot 5 reads True, EntrySeparator,
                                // A, FieldSeparator, 1, EntrySeparator, B, FieldSeparator, 2,
                                // EntrySeparator.
                                iProp[5] = doModelStates + EntrySeparator + iProp[5];
                            }
                        }
                        // Only string values keep the link id in slot 4; other types leave it
                        // empty.
                        if (val is string)
                        {
                            if (propName == Translator.Translate("Masse", 18))
                            {
                                // For mass, the " kg / computed" suffix is added only when the
                                // document is known and MassIsOverridden reports an override.
                                if (doc != null && MassIsOverridden(doc))
                                    iProp[1] = ((string)val) + " kg" + @" / " + Translator.Translate("berechnet", 19);
                                else
                                    iProp[1] = (string)val;
                            }
                            else
                            {
                                iProp[1] = (string)val;
                            }
                            iProp[4] = iPropLinkID;

                            // These overrides take effect only in the "Alle (aus Physical)" mode,
                            // the one mode where doc is set; assemblies then show "Wert fehlt" for
                            // VOF-POSITION and BESTELLTE MENGE and lock both against editing.
                            if (doc is AssemblyDocument)
                            {
                                if (propName == Translator.Translate("VOF-POSITION", 20))
                                {
                                    iProp[1] = Translator.Translate("Wert fehlt", 21);
                                    iProp[2] = true; //table.columns[1] = nicht ändernder Wert
                                }
                                else
                                {
                                    if (propName == Translator.Translate("BESTELLTE MENGE", 17))
                                    {
                                        iProp[1] = Translator.Translate("Wert fehlt", 21);
                                        iProp[2] = true; //table.columns[1] = nicht ändernder Wert
                                    }
                                }
                            }
                            else if (doc is DrawingDocument)
                            {
                                // A drawing keeps its VOF-POSITION value but marks it read-only.
                                if (propName == Translator.Translate("VOF-POSITION", 20))
                                {
                                    iProp[1] = val;
                                    iProp[2] = true; //table.columns[1] = nicht ändernder Wert
                                }
                            }
                        }
                        else if (val is bool)
                        {
                            // Non-string values are turned into display text; booleans become the
                            // translated Ja or Nein, and numbers use ToString with the current
                            // culture.
                            iProp[1] = (bool)val ? Translator.Translate("Ja", 22) : Translator.Translate("Nein", 23);
                        }
                        else if (val is int)
                        {
                            iProp[1] = ((int)val).ToString();
                        }
                        else if (val is long)
                        {
                            iProp[1] = ((long)val).ToString();
                        }
                        else if (val is double)
                        {
                            iProp[1] = ((double)val).ToString();
                        }
                        else if (val is decimal)
                        {
                            iProp[1] = ((decimal)val).ToString();
                        }
                        else if (val is DateTime)
                        {
                            // Dates are shown as short date strings, except a date that formats as
                            // 01.01.1601, which is shown as the translated "nicht verwendet".
                            iProp[1] = ((DateTime)val).ToShortDateString();

                            var unusedDate = new DateTime(1601, 1, 1).ToString("dd.MM.yyyy");
                            if(((DateTime)val).ToString("dd.MM.yyyy").StartsWith(unusedDate))
                                iProp[1] = Translator.Translate("nicht verwendet", 24);
                        }
                        else if (val == null)
                        {
                            // A property missing from the document shows "Wert fehlt" and is
                            // marked as not found in slot 3.
                            iProp[1] = Translator.Translate("Wert fehlt", 21);
                            iProp[3] = false; //table.columns[2] = Gefunden - nicht vorhanden im Parent
                        }
                        else
                        {
                            // Any other value type raises a warning box; the row is still added,
                            // with slot 1 left null.
                            MessageBoxEx.Show($@"Der Wert der Eigenschaft {propName} ist unbekannt", @"Warnung");
                        }
                        customiPropsFound.Add(iProp);
                    }
                }
            }

            // The timing table is written as comma-separated text, with a header of column names
            // and then one line per model state; the method returns only the row list.
            StringBuilder sb = new StringBuilder();
            IEnumerable<string> columnNames = collectedIProps.Columns.Cast<DataColumn>().Select(column => column.ColumnName);
            sb.AppendLine(string.Join(",", columnNames));

            foreach (DataRow datarow in collectedIProps.Rows)
            {
                IEnumerable<string> fields = datarow.ItemArray.Select(field => field.ToString());
                sb.AppendLine(string.Join(",", fields));
            }

            string csv = sb.ToString();
            TimeSpan timeElapsed = DateTime.Now - startTime;
            return customiPropsFound;
        }

        //DGV zeichnen
        // Komponentenzeilen hervorheben
        private void ApplyComponentStyles()
        {
            // Rows tagged with a ComponentOccurrence get ComponentRowStyle on the row and on the
            // first cell; the cell is set as well because a cell's own Style takes precedence over
            // the row's DefaultCellStyle.
            foreach (DataGridViewRow item in propertyGrid.Rows)
            {
                _ = (string)item.Cells[0].Value;
                if (item.Tag is Inventor.ComponentOccurrence)
                {
                    item.DefaultCellStyle = ComponentRowStyle;
                    item.Cells[0].Style = ComponentRowStyle;
                    continue;
                }
            }
        }

        //DGV zeichnen
        // Markierte Zeilen hervorheben
        private void ApplyCheckedStyles()
        {
            foreach (DataGridViewRow item in propertyGrid.Rows)
            {
                // Rows whose third cell holds true get CheckedRowStyle.
                if ((bool)item.Cells[2].Value)
                {
                    item.DefaultCellStyle = CheckedRowStyle;
                }
                else
                {
                    // Rows named by the translated MP_PARTNUMBER, vaultpartnumber or BESTELLTE
                    // MENGE keys are forced to true and styled as checked, whatever their earlier
                    // value.
                    if (item.Cells[0].Value is string)
                    {
                        var tagValue = item.Cells[0].Value.ToString();
                        if (tagValue == Translator.Translate(@"MP_PARTNUMBER", 25)
                            || tagValue == Translator.Translate(@"vaultpartnumber", 26)
                            || tagValue == Translator.Translate(@"BESTELLTE MENGE", 27))
                        {
                            item.DefaultCellStyle = CheckedRowStyle;
                            item.Cells[2].Value = true;
                        }
                    }
                }
            }


        }

        private void ApplyCellStyles()
        {
            foreach (DataGridViewRow item in propertyGrid.Rows)
            {
                // The first row with an empty first cell ends the whole method, so rows after it
                // keep their current first-cell style.
                if (item.Cells[0].Value == null)
                    return;

                item.Cells[0].Value.ToString();
                // The first cell gets AlternateCellStyle when IsExistingPathOrUri accepts the
                // value text, otherwise HeaderCellStyle.
                if (IsExistingPathOrUri(item.Cells[1].Value.ToString()))
                {
                    item.Cells[0].Style = AlternateCellStyle;
                }
                else
                {
                    item.Cells[0].Style = HeaderCellStyle;
                }
            }
        }

        //Infos für Modelstates anzeigen
        private void ApplyToolTips()
        {
            bool iStatesNotEqual = false;
            int i = 0;
            foreach (DataGridViewRow dataGridViewRow in propertyGrid.Rows)
            {
                // Component rows carry no model state text and are skipped.
                if (!(dataGridViewRow.Tag is ComponentOccurrence))
                {
                    // The text is split on each character of EntrySeparator with empty parts
                    // dropped, so the trailing separator adds no entry; index 0 is the flag, and
                    // the rest are name and value entries.
                    string[] reihenfolge = ((string)dataGridViewRow.Cells[5].Value)
                    .Split(EntrySeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries); // Numerierung -> Reihenfolge der Modelstates
                    // With the flag and at most one state there is nothing to compare, so drawing
                    // rows holding only "False" and single-state documents are skipped.
                    if (reihenfolge.Length <= 2)
                        continue;
                    // A true flag means some state differs from the active state, and the whole
                    // row is highlighted.
                    if (reihenfolge[0] == true.ToString())
                    {
                        dataGridViewRow.DefaultCellStyle = HighlightCellStyle;
                    }
                    // A state's value is the part after the first FieldSeparator character; the
                    // loop marks any later state whose value differs from the first one's.
                    string firstVal = reihenfolge[1].Split(FieldSeparator.ToCharArray())[1];

                    iStatesNotEqual = false;
                    for (i = 2; i < reihenfolge.Length; i++)
                    {
                        if (reihenfolge[i].Split(FieldSeparator.ToCharArray())[1] == firstVal)
                            continue;

                        iStatesNotEqual = true;
                    }
                    if (iStatesNotEqual)
                    {
                        // Skip(1) drops the flag and Take keeps all remaining entries; for states
                        // A (1) and B (2) the tooltip becomes "A: 1;B: 2", because entries are
                        // joined with semicolons and FieldSeparator is replaced by ": ".
                        string[] infoStr = reihenfolge.Skip(1).Take(reihenfolge.Length - 1).ToArray();

                        dataGridViewRow.Cells[1].ToolTipText = string.Join(";", infoStr);
                        dataGridViewRow.Cells[1].ToolTipText = dataGridViewRow.Cells[1].ToolTipText.Replace(FieldSeparator, ": ").Replace(EntrySeparator, System.Environment.NewLine);
                    }
                }

            }
        }
    }
}
