/*
 * Reads and writes the mass of Inventor part and assembly documents, and feeds the property grid
 * of the iProperty browser form. BindingiPropertyName finds the configuration XML for CaptionText,
 * falling back to a language subfolder, and fills ConfigSelector with its table names.
 * ConfigSelector_SelectedIndexChanged then reads the matching "TE" file and turns the selected
 * table's rows into PropertyInfos before refreshing the browser. It also saves the selection to
 * the user settings. On hover, cells with a value list get an HTML tooltip, sized by rendering it
 * in an off-screen WebBrowser.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using Syncfusion.Windows.Forms.Tools;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using File = System.IO.File;
using Path = System.IO.Path;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Berechnet die Masse des Dokuments.
        /// cacheResults = Ergebnisse beim Berechnen zwischenspeichern
        /// resetMass = überschriebene Masse zurücksetzen
        /// Rückgabe = Masse als String
        /// </summary>
        public static string MassFromDocument(Document oDoc, bool cacheResults = false, bool resetMass = false)
        {
            MassProperties oMassProp;
            string massKG;
            try
            {
                // Reset so that no MassProperties object is left over if the document is neither a
                // part nor an assembly.
                oMassProp = null;

                if (oDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    PartDocument oPartDoc = (PartDocument)oDoc;
                    PartComponentDefinition oPartDef = oPartDoc.ComponentDefinition;
                    UnitsOfMeasure oUOM = oPartDoc.UnitsOfMeasure;

                    oMassProp = oPartDef.MassProperties;
                    // Clearing the override before reading makes Mass return the computed mass
                    // instead of the value set by MassToDocument.
                    if (resetMass == true) { oMassProp.MassOverridden = false; }
                    // Applied on every call, so a later call with the default false turns caching
                    // back off.
                    oMassProp.CacheResultsOnCompute = cacheResults;

                    // Formats the stored mass with "kg" as the unit; any exception in either
                    // branch is swallowed and yields "".
                    massKG = oUOM.GetStringFromValue(oMassProp.Mass, "kg");
                }
                else if (oDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    AssemblyDocument oAssemDoc = (AssemblyDocument)oDoc;
                    AssemblyComponentDefinition oAssemDef = oAssemDoc.ComponentDefinition;
                    UnitsOfMeasure oUOM = oAssemDoc.UnitsOfMeasure;

                    oMassProp = oAssemDef.MassProperties;
                    // Same steps as the part branch, but through the assembly definition's
                    // MassProperties.
                    if (resetMass == true) { oMassProp.MassOverridden = false; }
                    oMassProp.CacheResultsOnCompute = cacheResults;

                    massKG = oUOM.GetStringFromValue(oMassProp.Mass, "kg");
                }
                else { massKG = ""; }
            }
            catch { massKG = ""; }

            return massKG;
        }

        /// <summary>
        /// Prüft im Inventor Dokument, ob Masse überschrieben ist.
        /// Rückgabe = true -> Masse ist gesetzt
        /// Rückgabe = false -> Masse ist nicht gesetzt
        /// </summary>
        public bool MassIsOverridden(Document oDoc)
        {
            // Stays false for any document type other than part or assembly.
            bool massOverridden = false;

            if (oDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
            {

                PartDocument oPartDoc = (PartDocument)oDoc;
                PartComponentDefinition oPartDef = oPartDoc.ComponentDefinition;
                // Part overrides are reported regardless of massCheckBox.
                massOverridden = oPartDef.MassProperties.MassOverridden;
            }
            else if (oDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
            {
                // For assemblies, the override only counts while massCheckBox is checked;
                // otherwise false is returned without looking at the document.
                if (massCheckBox.Checked == false) { return false; }

                AssemblyDocument oAssemDoc = (AssemblyDocument)oDoc;
                AssemblyComponentDefinition oAssemDef = oAssemDoc.ComponentDefinition;
                massOverridden = oAssemDef.MassProperties.MassOverridden;
            }

            return massOverridden;
        }

        /// <summary>
        /// Setzt die Masse des Inventor Dokuments
        /// Übergabe = Inventor Dokument
        /// Übergabe = Masse im String mit kg
        /// </summary>
        public static bool MassToDocument(Document oDoc, string massKG) // kg
        {
            UnitsOfMeasure oUOM = default;
            PartComponentDefinition oPartDef = default;
            // Starts as true, so a document that is neither a part nor an assembly returns true
            // without being changed.
            bool done = true;

            try
            {
                if (oDoc.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                {
                    PartDocument oPartDoc = (PartDocument)oDoc;
                    oPartDef = oPartDoc.ComponentDefinition;
                    oUOM = oPartDoc.UnitsOfMeasure;

                    // The string is parsed as an expression with "kg" as the default unit, so
                    // "12.5" is read as 12.5 kg and an expression with its own unit is converted.
                    oPartDef.MassProperties.Mass = oUOM.GetValueFromExpression(massKG, "kg");
                }
                else if (oDoc.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                {
                    AssemblyDocument oAssemDoc = (AssemblyDocument)oDoc;
                    AssemblyComponentDefinition oAssemDef = oAssemDoc.ComponentDefinition;
                    oUOM = oAssemDoc.UnitsOfMeasure;

                    oAssemDef.MassProperties.Mass = oUOM.GetValueFromExpression(massKG, "kg");
                }

            }
            catch
            {
                // A string that cannot be parsed lands here: the user sees the rejected text and
                // false is returned.
                done = false;
                MessageBoxEx.Show(Translator.Translate(f003, 30, "", "") + @"IMasse: " + massKG + @" ?!", Translator.Translate(f004, 31, "", ""));
            }
            return done;
        }

        private void BindingiPropertyName()
        {
            // Uses the configuration root first, e.g. "<config>\<CaptionText>.xml".
            string Pfad = GetConfigPath() + CaptionText + @".xml";
            // The Inventor language code is turned into a folder name by replacing '_' with '-',
            // e.g. "de_DE" becomes "de-DE".
            string TranslatorLanguage = Translator.InventorLanguage.Replace('_', '-');
                        

            //prüfen ob die Konfigurationsdatei im Config-Ordner vorhanden ist
            if (File.Exists(Pfad) == false)
            {                
                // Fallback: the same file inside the language subfolder.
                Pfad = GetConfigPath() + TranslatorLanguage + @"\" + CaptionText + @".xml";
                if (File.Exists(Pfad) == false)
                {
                    MessageBoxEx.Show(this.Parent, Translator.Translate(k034, 32, "", "") + @"?!" + Environment.NewLine + Environment.NewLine + Pfad, 
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // With no configuration found, the selection dialog opens modally for this
                    // application and caption, and the path is checked again after it closes.
                    frmIPropsAuswählen frmIPropsAuswählen = new(inventorApp, CaptionText);
                    frmIPropsAuswählen.ShowDialog();
                    if (File.Exists(Pfad) == false)
                    {
                        // Still no file after the dialog: nothing is bound and ConfigSelector
                        // keeps its old items.
                        return;
                    }
                }
            }
            else
            {
                //prüfen ob Sprach-Ordner vorhanden
                if (Directory.Exists(GetConfigPath() + TranslatorLanguage) == false)
                {
                    //Sprache-Ordner erstellen
                    Directory.CreateDirectory(GetConfigPath() + TranslatorLanguage);
                }

                //die Sprachen-Dateien in den Ordner verschieben
                string[] Dateien = Directory.GetFiles(GetConfigPath(), @"_??-??.xml");
                // Each file matching the language-file pattern in the root is moved into the
                // language folder, replacing any file of the same name there. A failure on one
                // file is ignored and the loop goes on with the next.
                for (int i = 0; i < Dateien.Length; i++)
                {
                    string oldDatei = Dateien[i];
                    try
                    {
                        string newDatei = GetConfigPath() + TranslatorLanguage + @"\" + Path.GetFileName(oldDatei);

                        if (File.Exists(newDatei))
                        {
                            File.Delete(newDatei);
                        }

                        File.Move(oldDatei, newDatei);

                    }
                    catch { }
                }
            }

            // Here Pfad is either the root file or the language-folder file, whichever was found.
            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(Pfad);
                //TableName ist nicht vorhanden
                if (ds.Tables.Count == 1)
                {
                    // A file that yields a single table named "iPropertyTabs" is treated as one
                    // unnamed set: only the in-memory table becomes "DefaultInventor", and the
                    // file itself is not rewritten.
                    DataTable dt = ds.Tables[0];
                    if (dt.TableName == @"iPropertyTabs")
                    {
                        dt.TableName = @"DefaultInventor";
                        ds.DataSetName = @"iPropertyTabs";
                    }
                }

                // Each table in the file becomes one selectable configuration, listed by table
                // name.
                ConfigSelector.Items.Clear();
                foreach (System.Data.DataTable oTab in ds.Tables)
                {
                    ConfigSelector.Items.Add(oTab.TableName);
                }

                //ist ein iPopertyset per Konfiguration hinterlegt?

                //hat der Configwert ein sinvollen Wert
                if (string.IsNullOrEmpty(Properties.Settings.Default.iPropKonfig) == false)
                {
                    //ist im Set zu finden
                    if (ConfigSelector.Items.Contains(Properties.Settings.Default.iPropKonfig) == true)
                    {
                        // A saved configuration name found among the tables is restored, and the
                        // first-entry default below is skipped.
                        ConfigSelector.SelectedIndex = ConfigSelector.Items.IndexOf(Properties.Settings.Default.iPropKonfig);
                        return;
                    }
                }

                //kein Setting vorhanden - erste Eintrag im Datagrid anzeigen
                //setze erste Eintrag in die Combobox und öffne die Einträge im Datagrid
                if (ConfigSelector.Items.Count > 0) { ConfigSelector.SelectedIndex = 0; }
            }
            catch
            {
                // A read or parse failure shows the caption and disables the whole form.
                MessageBoxEx.Show(this.Parent, Translator.Translate(k034, 32, "", "") + CaptionText,
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Enabled = false;
            }
        }

        private void ConfigSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads a separate file, "<CaptionText>TE.xml", and only from the language folder; if
            // it is missing, the handler returns without touching PropertyInfos or the settings.
            string Pfad = GetConfigPath() + Translator.InventorLanguage.Replace('_', '-') + @"\" +
                CaptionText + @"TE.xml";

            if (File.Exists(Pfad) == false) { return; }

            try
            {
                DataSet ds = new DataSet();
                ds.ReadXml(Pfad);
                DataTable? dRows = null;
                // The table with the selected item's name is used; if the TE file has no such
                // table, dRows stays null and PropertyInfos keeps its previous content.
                if (ConfigSelector.Items.Contains(ConfigSelector.SelectedItem.ToString()))
                {
                    dRows = ds.Tables[ConfigSelector.SelectedItem.ToString()];
                }

                if (dRows != null)
                {
                    PropertyInfos.Clear();
                    foreach (DataRow row in dRows.Rows)
                    {
                        iPropInfo info = new iPropInfo();
                        // Columns 0 and 1 (name and value type) are cast to string without a
                        // check, so a non-string value throws, and the catch below disables the
                        // form.
                        info.iPropName = (string)row.ItemArray[0];
                        info.iPropWerteTyp = (string)row.ItemArray[1];
                        // Columns 2 and 3 (read-only flag and value list) are only taken when
                        // present and of the right type; otherwise the iPropInfo keeps its own
                        // defaults.
                        if (row.ItemArray.Length > 2) { if (row.ItemArray[2] is bool) { info.NurLesen = (bool)row.ItemArray[2]; } }
                        if (row.ItemArray.Length > 3)
                        {
                            if (row.ItemArray[3] is string)
                            {
                                info.Werteliste = (string)row.ItemArray[3];
                            }
                        }
                        
                        // Missing or non-bool columns get fixed defaults: Fix and Datei become
                        // true, Exemplar and Eindeutig become false.
                        if (row.ItemArray.Length > 4 && row.ItemArray[4] is bool) { info.Fix = (bool)row.ItemArray[4]; } else { info.Fix = true; }
                        if (row.ItemArray.Length > 5 && row.ItemArray[5] is bool) { info.Datei = (bool)row.ItemArray[5]; } else { info.Datei = true; }
                        if (row.ItemArray.Length > 6 && row.ItemArray[6] is bool) { info.Exemplar = (bool)row.ItemArray[6]; } else { info.Exemplar = false; }
                        if (row.ItemArray.Length > 7 && row.ItemArray[7] is bool) { info.Eindeutig = (bool)row.ItemArray[7]; } else { info.Eindeutig = false; }
                        if (row.ItemArray.Length > 8 && row.ItemArray[8] is bool)
                        {
                            info.IstSystem = (bool)row.ItemArray[8];
                        }
                        else
                        {
                            // Without an explicit flag in column 8, a property counts as a system
                            // property when its name is known to InventorIProperties as either a
                            // dialog label or an internal name.
                            if (InventorIProperties.DialogLabelToInternalName.ContainsKey(info.iPropName) ||
                                InventorIProperties.InternalNameToDialogLabel.ContainsKey(info.iPropName))
                            {
                                info.IstSystem = true;
                            }
                            else
                            {
                                info.IstSystem = false;
                            }
                        }

                        PropertyInfos.Add(info);
                    }
                }

                // The selection is stored even when no table matched. The browser is refreshed
                // before the settings are persisted.
                Properties.Settings.Default.iPropKonfig = ConfigSelector.SelectedItem.ToString();
                UpdateIpropertyBrowser();
                Properties.Settings.Default.Save();
            }
            catch
            {
                // Any failure while reading or converting rows shows a message and disables the
                // form.
                MessageBoxEx.Show(this.Parent, Translator.Translate(k032, 32, "", "") + CaptionText,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Enabled = false;
            }
        }

        private void propertyGrid_CellMouseEnter(object? sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header row, which has no property.
            if (e.RowIndex == -1) { return; }
            
            try
            {
                var row = propertyGrid.Rows[e.RowIndex];
                if (row != null)
                {
                    //prüfen ober Zelle Fix = true ist ? HandeCurser einschalten
                    if (!(e.ColumnIndex != 0) && ReferenceEquals(row.Cells[0].Style, AlternateCellStyle))
                    {
                        propertyGrid.Cursor = Cursors.Hand;
                        return;
                    }
                    
                    string toolTipString = "";
                    // Column 5 holds the value list; the tooltip is built only when it is
                    // non-empty.
                    if (string.IsNullOrEmpty((string)row.Cells[5].Value) == false)
                    {
                        //get Wert liste
                        var wertListeArray = ((string)row.Cells[5].Value).Split(EntrySeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        var wertListe = new List<string>();
                        var wertListeColors = new Dictionary<string, Color>();

                        // Index 0 is skipped in both loops. Each later entry is split by
                        // FieldSeparator into key kvp[0] and shown value kvp[1]; entries with
                        // fewer than two parts are ignored.
                        for (int i = 1; i < wertListeArray.Length; i++)
                        {
                            string[] kvp = wertListeArray[i].Split(FieldSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (kvp.Length > 1)
                            {
                                if (wertListe.Contains(kvp[1]) == false)
                                {
                                    wertListe.Add(kvp[1]);

                                    //generell Werteliste mit Farbwerte
                                    if (wertListeColors.ContainsKey(kvp[1]) == false)
                                    {
                                        Color colorfortext = SystemColors.ControlText;

                                        // The first distinct value keeps the normal text colour.
                                        // Each later one gets a random colour whose channels are
                                        // each 48 or 112, e.g. Next(2) giving 1, 0, 0 yields
                                        // RGB(112, 48, 48). With only 8 such colours, two values
                                        // can share one.
                                        if (wertListeColors.Count > 0)
                                        {
                                            int[] newR = new int[3];
                                            for (int j = 0; j < 3; j++)
                                            {
                                                newR[j] = 48 + (64 * Randomizer.Next(2));
                                            }

                                            colorfortext = Color.FromArgb(newR[0], newR[1], newR[2]);
                                        }
                                    
                                        wertListeColors.Add(kvp[1], colorfortext);
                                    }
                                }
                            }
                        }

                        // With fewer than two distinct values there is nothing to tell apart, so
                        // the tooltip is switched off.
                        if (wertListe.Count < 2)
                        {
                            HoverTooltip.ShowToolTip = false;
                            return;
                        }

                        // Second pass over the same entries: every entry is listed, including
                        // repeated values, each in the colour picked for its value.
                        string werteCollor = "";
                        for (int i = 1; i < wertListeArray.Length; i++)
                        {
                            string[] kvp = wertListeArray[i].Split(FieldSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (kvp.Length > 1)
                            {
                                Color colorforstring = SystemColors.ControlText;

                                if (wertListeColors.ContainsKey(kvp[1])) { colorforstring = wertListeColors[kvp[1]]; }                                
                                var R = colorforstring.R;
                                // Each channel becomes two hex digits, e.g. RGB(112, 48, 48) gives
                                // "703030" for the font colour attribute.
                                string n1 = R.ToString("X2");

                                var G = colorforstring.G;
                                string n2 = G.ToString("X2");

                                var B = colorforstring.B;
                                string n3 = B.ToString("X2");

                                var color = n1 + n2 + n3;
                                // Only the value is HTML-encoded; the key kvp[0] goes into the
                                // markup as it is.
                                var text = HttpUtility.HtmlEncode(kvp[1]);
                                
                                werteCollor = werteCollor + "<font COLOR=\"#" + color + "\">" + kvp[0] + " = " + text + "</font><br>";
                            }
                        }

                        // A decimal comma is replaced with a point, so under a comma culture 8,25
                        // becomes "8.25" for the CSS font-size.
                        string fontSize = this.Font.SizeInPoints.ToString().Replace(',', '.');

                        toolTipString = "<html>" +
                            @"<body text=""#F0F0F0"" bgcolor=""#E5EbF5"">" +
                            "<table border=\"0\" cellpadding=\"1\" width=\"100%\">" +
                            "<tr>" +
                            "<td style=\"font-size:" + fontSize + "pt\"><font face=\"" + this.Font.Name + "\">" +
                            " " + (string)row.Cells[0].Value + "</font><br>" + werteCollor + "</td>"
                            + "</tr>"
                            + "</table>" +
                            "</body>" +
                            "</html>";
                    }
                    else if (((string)row.Cells[1].FormattedValue) == "kCharacterProperty")
                    {
                        toolTipString = Translator.Translate(k068, 64, "", "");
                    }

                    if (toolTipString.Length > 0)
                    {
                        // The grid's own cell tooltips are turned off so that only the
                        // HoverTooltip is shown.
                        propertyGrid.ShowCellToolTips = false;
                        ToolTipInfo toolTipInfo = HoverTooltip.GetToolTip(propertyGrid);
                        // The ToolTipInfo already attached to the grid is reused when there is
                        // one.
                        if (toolTipInfo == null) { toolTipInfo = new ToolTipInfo(); }
                        toolTipInfo.Footer.RenderHtml = true;

                        getPreferredSize(toolTipString, out int w, out int h);
                        // Height gets 30% extra, e.g. a measured 40 px becomes 52.
                        toolTipInfo.Footer.Size = new Size(w, (int)(h * 1.3));
                        toolTipInfo.Footer.Text = toolTipString;

                        HoverTooltip.SetToolTip(propertyGrid, toolTipInfo);
                        toolTipInfo.BackColor = Color.White;
                        HoverTooltip.ShowToolTip = true;
                    }
                    else
                    {
                        // No value list and no hint text: the tooltip is hidden.
                        HoverTooltip.ShowToolTip = false;

                    }
                }
            }
            catch (Exception ex){}
        }

        /// <summary>
        /// Measures the HTML by rendering it in a temporary WebBrowser and taking the largest
        /// client or scroll size of any element, with a minimum of 100 × 40 px.
        /// </summary>
        private static void getPreferredSize(string html, out int w, out int h)
        {
            int mw = 0, initW = 100, initH = 40, mh = 0;
            var br = new WebBrowser();
            br.Size = new Size(initW, initH);
            // Setting DocumentText first makes Document available, so OpenNew can write the real
            // HTML into it.
            br.DocumentText = "placeholder";
            br.Font = new Font(br.Font.Name, br.Font.Size, System.Drawing.FontStyle.Regular); // normalize Font

            var doc = br.Document;
            doc.OpenNew(true).Write(html);

            foreach (HtmlElement elem in doc.All)
            {
                int curW = Math.Max(elem.ClientRectangle.Width, elem.ScrollRectangle.Width);
                if (curW > mw)
                    mw = curW;
                int curH = Math.Max(elem.ClientRectangle.Height, elem.ScrollRectangle.Height);
                if (curH > mh)
                    mh = curH;
            }

            br.Dispose(); // cleanup not needed control

            // Results below the initial size fall back to it, e.g. a measured width of 80 returns
            // 100.
            w = mw > initW ? mw : initW;
            h = mh > initH ? mh : initH;
        }

        private void propertyGrid_CellMouseLeave(object? sender, DataGridViewCellEventArgs e)
        {
            // Undoes the hand cursor that CellMouseEnter sets for fixed cells.
            propertyGrid.Cursor = Cursors.Default;
        }
        
        private void propertyGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void propertyGrid_MouseMove(object sender, MouseEventArgs e)
        {
            
        }
    }
}
