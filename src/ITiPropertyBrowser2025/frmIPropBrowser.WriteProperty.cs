/*
 * Writes a value edited in the property browser back to an Inventor iProperty, and keeps the
 * property grid's columns laid out. ApplyPropertyValue first picks the property sets to work on:
 * those of the active document, of a given document, or of an assembly occurrence. It then reads
 * the new value from whichever editor control is visible (text box, combo box or date picker).
 * After that it either applies material or appearance through AssetManager, opens the new-property
 * dialog for a missing property, or writes the property's Value or Expression.
 * FindOccurrenceWithProperty is the uniqueness check it runs before writing to an occurrence. For
 * a document that cannot be modified, library-document editing is switched on when the
 * BibliotheksordnerEdit setting allows it, and switched off again after the write on version 22.2
 * and later. The column-width handler saves the first column's width and makes the second column
 * fill the remaining grid width.
 */
#pragma warning disable CA1416

using Inventor;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IT2023Translate;
using Microsoft.VisualBasic;
using Syncfusion.Windows.Forms.Tools;
using WindowsForms = System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        /// <summary>
        /// Übernimmt die Änderung eines Textfeldinhalts und fügt einen evtl. erst zu erzeugenden iProperty ein 
        /// </summary>
        /// <param name="strPropName"> der Propertyname wie im Dialog eingetragen in Deutsch oder wie im Verteiler in Englisch</param>
        /// <param name="oDoc"> Document, ist oft nothing, dann wird es anhand der aktuellen Selektion ermittelt</param>
        private bool ApplyPropertyValue(string strPropName, Document oDoc, ComponentOccurrence oCompOcc)
        {
            // Starts false and only becomes true when a material or appearance call, the
            // new-property dialog or the final Value/Expression write succeeds.
            bool blnSuccess;
            object oSelObj = null;

            // Set to true on entry; within this method only the material and appearance branches
            // set it back to false.
            IsInitialized = true;

            // Ursprüngliche Selection holen
            Inventor.SelectSet oSelSet = inventorApp.ActiveDocument.SelectSet;
            // Es darf nur ein Objekt selektiert sein
            if (oSelSet.Count == 1)
            {
                // SelectSet is 1-based, and the object is kept only when exactly one thing is
                // selected, so that it can be selected again at the end of the method.
                oSelObj = oSelSet[1];
            }

            blnSuccess = false;
            // strPropName is the dialog label. The internal name is used for FindProperty and for
            // the Material, FinishName and Öffentlich checks, while the iPropInfo lookup below
            // uses the label. A label without a map entry is used unchanged.
            string strInternalPropName = strPropName;
            if (InventorIProperties.DialogLabelToInternalName.ContainsKey(strPropName))
            {
                strInternalPropName = InventorIProperties.DialogLabelToInternalName[strPropName];
            }

            // Which property sets are used: with neither document nor occurrence, the active
            // document's sets; with a document only, that document's sets; with an occurrence, the
            // occurrence's own sets, which are only set in the version branch below.
            PropertySets oPropertySets = null;

            // Einzeldokument bearbeiten
            if (oDoc == null && oCompOcc == null)
            {
                // Arbeitsdokument hat den Vorzug
                oDoc = inventorApp.ActiveDocument;
                oPropertySets = oDoc.PropertySets;
            }
            else if (oCompOcc == null)
            {
                oPropertySets = oDoc.PropertySets;
            }
            // Major above 25 is the release marked Inventor 2026 below. On older versions an
            // occurrence leaves oPropertySets null, so the method returns false at the null check.
            // When both a document and an occurrence are given, the occurrence's sets win.
            if (inventorApp.SoftwareVersion.Major > 25)
            {
                // Inventor 2026

                // Beim Verteiler (und bei reinen Bauteilen) sind  occurrence PropertySets immer aktiv
                if (oCompOcc != null)
                {
                    // Verteiler
                    if (oCompOcc.OccurrencePropertySetsEnabled)
                    {
                        oPropertySets = oCompOcc.OccurrencePropertySets;
                    }
                    else
                    {
                        try
                        {
                            // Wird nur mit Property Excel nötig sein.
                            oCompOcc.OccurrencePropertySetsEnabled = true;

                            // After occurrence property sets are switched on, they are accepted
                            // only if exactly one set is present. Any other count, or an exception
                            // while switching, shows the error and aborts before anything is
                            // written.
                            if ((oCompOcc.OccurrencePropertySets != null) && oCompOcc.OccurrencePropertySets.Count == 1)
                            {
                                // Jetzt schon
                                oPropertySets = oCompOcc.OccurrencePropertySets;
                            }
                            else
                            {
                                MessageBox.Show(this, Translator.Translate("Es wurde ein temporäres Bauteil in den Verteiler-Arbeitsraum eingelegt." +
                                    "\\r\\nTemporäre Bauteile sind nicht für die Bestückung von Verteilern gedacht." +
                                    "\\r\\nDieses Bauteil hat keine Occurrence-Eigenschaften!", 43, "", ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                                return false;
                            }
                        }
                        catch
                        {
                            MessageBox.Show(this, Translator.Translate("Es wurde ein temporäres Bauteil in den Verteiler-Arbeitsraum eingelegt." +
                            "\\r\\nTemporäre Bauteile sind nicht für die Bestückung von Verteilern gedacht." +
                            "\\r\\nDieses Bauteil hat keine Occurrence-Eigenschaften!", 43, "", ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }

            // Reached as null for an occurrence on version 25 or older, where no property sets
            // were assigned.
            if (oPropertySets == null)
            {
                return false;
            }

            iPropInfo oClickedInfo = null;
            // Case-insensitive comparison of the dialog label with iPropName; the first match
            // wins. Without a match the method ends before any change is made.
            foreach (iPropInfo oInfo in PropertyInfos)
            {
                if (oInfo.iPropName.ToUpper() == strPropName.ToUpper())
                {
                    oClickedInfo = oInfo;
                    break;
                }
            }

            if (oClickedInfo == null)
            {
                return false;
            }
            // A null result does not stop processing here. It routes the method to the
            // new-property dialog further down instead of a direct write.
            Inventor.Property oProp = FindProperty(oPropertySets, strInternalPropName);

            // wird in die iproperty oProp.Value geschrieben
            object oNewVal = null;

            string strPropToAdded = "";

            // Only the first visible editor in the order text box, combo box, date picker is read.
            // If none is visible, oNewVal stays null and no value is written.
            if (valueTextBox.Visible)
            {
                // The text box Tag carries a value whose runtime type, not its content, picks the
                // parser. A Tag of any other type leaves oNewVal null.
                if (valueTextBox.Tag is Int32)
                {
                    if (Int32.TryParse(valueTextBox.Text, out var intVal))
                    {
                        oNewVal = intVal;
                    }
                }
                else if (valueTextBox.Tag is Int64)
                {
                    // Int64, double, decimal and the combo box numbers pass through
                    // FixNumberDecimalSeparator before parsing; Int32 is parsed raw.
                    // A failed parse leaves oNewVal null, so an existing property is not written.
                    if (Int64.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out var lngVal))
                    {
                        oNewVal = lngVal;
                    }
                }
                else if (valueTextBox.Tag is double)
                {
                    if (double.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out var dblVal))
                    {
                        oNewVal = dblVal;
                    }
                }
                else if (valueTextBox.Tag is decimal)
                {
                    if (decimal.TryParse(FixNumberDecimalSeparator(valueTextBox.Text), out var decVal))
                    {
                        oNewVal = decVal;
                    }
                }
                else if (valueTextBox.Tag is string)
                {
                    // Plain text is taken as typed. The cases below either replace it or add an
                    // expression in strPropToAdded.
                    oNewVal = valueTextBox.Text;

                    // For an empty file name entry, the document's file name without extension is
                    // used, e.g. "Welle.ipt" gives "Welle". Without a document the empty text
                    // stays.
                    if (oClickedInfo.iPropName == "Dateiname" && valueTextBox.Text.Length == 0)
                    {
                        // Leerer Eintrag: Dateiname des Dokuments übernehmen
                        if (oDoc != null)
                        {
                            oNewVal = System.IO.Path.GetFileNameWithoutExtension(oDoc.FullFileName);
                        }
                    }
                    else if (oClickedInfo.iPropName == Translator.Translate("Masse", 18, "", ""))
                    {
                        // Wenn Massewert geändert, dann Massewert ins Dokument schreiben
                        if (valueTextBox.Text.Length > 0)
                        {
                            if (oDoc != null)
                            {
                                // MassToDocument returning false with an existing property puts
                                // the property's expression back into the text box. Without the
                                // property, the method returns false and no dialog is opened.
                                if (MassToDocument(oDoc, valueTextBox.Text) == false)
                                {
                                    // Falls dieses Dokument in der Zeichnung nicht vorhanden ist, muss der Massewert rein rechnerich zugewiesen werden
                                    if (oProp != null)
                                    {
                                        valueTextBox.Text = oProp.Expression;
                                    }
                                    else
                                    {
                                        //Übergebene Änderung direkt ohne iProperty Anlegen
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty mass entry refills the text box with the document's mass as
                            // returned by MassFromDocument.
                            valueTextBox.Text = MassFromDocument(oDoc, false, true);
                        }
                    }
                    else if (flagCheckBox.Visible)
                    {
                        // Both branches fill strPropToAdded, which makes the write step below set
                        // Expression instead of Value. Example: checked box with text "120" writes
                        // Expression "120", and oNewVal, the Tag, is then only used by the
                        // uniqueness check.
                        if (flagCheckBox.Checked)
                        {
                            // Als Formel der angezeigte Wert
                            oNewVal = flagCheckBox.Tag;
                            // Der Wert besteht wie im Text
                            strPropToAdded = valueTextBox.Text;
                        }
                        else
                        {
                            // Der Wert besteht aus der Formel wie im Text (Der im Tag ist der alte)
                            strPropToAdded = (string)flagCheckBox.Tag;
                            oNewVal = valueTextBox.Text;
                        }
                    }
                    else if (valueTextBox.Text.StartsWith("="))
                    {
                        // Formel anlegen (bei Change nicht üblich)
                        // kann nur bei neu anlegen auftreten
                        strPropToAdded = valueTextBox.Text;
                    }
                }
            }
            else if (valueComboBox.Visible)
            {
                // Material is applied only to part documents. On any other document type the
                // Material label falls through to the generic combo box branch at the end.
                if (strInternalPropName.ToUpper() == "Material".ToUpper() && oDoc is Inventor.PartDocument)
                {
                    // Bei Bauteildokumenten anwenden
                    string strMaterialName = valueComboBox.SelectedItem.ToString();

                    try
                    {
                        // Bibliotheksteile änderbar machen
                        if (oDoc != null)
                        {
                            if (!oDoc.IsModifiable)
                            {
                                if (Properties.Settings.Default.BibliotheksordnerEdit)
                                {
                                    inventorApp._LibraryDocumentModifiable = true;
                                }
                            }
                        }

                        // The material is taken from the active material library. The
                        // ResetAppearance setting is passed on to AssetManager.SetMaterial.
                        AssetManager.SetMaterial(strMaterialName, (PartDocument)oDoc, inventorApp.ActiveMaterialLibrary, Properties.Settings.Default.ResetAppearance);

                        blnSuccess = true;
                    }
                    catch
                    {
                        MessageBoxEx.Show(this, Translator.Translate("Auf das Material '%1' konnte nicht zugegriffen werden!", 44, strMaterialName, ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Library editing is reset from version 22.2 on, while it was switched on
                        // above with no version check. On older versions it can stay on after the
                        // material call.
                        if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                        {
                            inventorApp._LibraryDocumentModifiable = false;
                        }
                    }
                    // In both asset branches oNewVal stays null. The write step is therefore
                    // skipped unless the property is missing, in which case the new-property
                    // dialog sets the result.
                    IsInitialized = false;
                }
                else if (strInternalPropName.ToUpper() == "FinishName".ToUpper())
                {
                    string strAppearanceName = valueComboBox.SelectedItem.ToString();

                    Inventor.AssetLibrary oAppearanceLib = inventorApp.ActiveAppearanceLibrary;

                    // There are three appearance targets: the active part document; in an
                    // assembly, the part currently edited in place (ActiveEditDocument); or a
                    // given occurrence whose definition is a part. Any other combination changes
                    // nothing and leaves blnSuccess false.
                    if (oCompOcc == null)
                    {
                        if (inventorApp.ActiveDocument.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                        {
                            // Selektion im Absatz "Arbeitselemente" beachten anstatt des Dokumentnamens
                            Inventor.PartDocument oPart = (Inventor.PartDocument)inventorApp.ActiveDocument;

                            // This version test is true for 22.2 and later because && binds
                            // tighter than ||. Version 22.1 fails both parts, 22.2 passes the
                            // first and 23.0 passes the second.
                            if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                            {
                                if (oPart.IsModifiable == false)
                                {
                                    if (Properties.Settings.Default.BibliotheksordnerEdit)
                                    {
                                        inventorApp._LibraryDocumentModifiable = true;
                                    }
                                }
                            }

                            AssetManager.SetAppearance(strAppearanceName, oPart, oAppearanceLib, null);

                            blnSuccess = true;

                            if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                            {
                                inventorApp._LibraryDocumentModifiable = false;
                            }
                        }
                        else if (inventorApp.ActiveDocument.DocumentType == DocumentTypeEnum.kAssemblyDocumentObject)
                        {
                            if (inventorApp.ActiveEditDocument.DocumentType == DocumentTypeEnum.kPartDocumentObject)
                            {
                                // Bauteildokument ist bearbeitet (dies ist abwechend zur OcuurenceReference)
                                if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                                {
                                    // schreibgeschützt kann sein
                                    if (oDoc != null)
                                    {
                                        if (oDoc.IsModifiable == false)
                                        {
                                            if (Properties.Settings.Default.BibliotheksordnerEdit)
                                            {
                                                inventorApp._LibraryDocumentModifiable = true;
                                            }
                                        }
                                    }
                                }

                                AssetManager.SetAppearance(strAppearanceName, (Inventor.PartDocument)inventorApp.ActiveEditDocument, oAppearanceLib, null);

                                blnSuccess = true;
                                if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                                {
                                    // schreibgeschützt kann sein
                                    inventorApp._LibraryDocumentModifiable = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // OccurreneReference hat keine Änderungen interne Parts
                        if (oCompOcc.DefinitionDocumentType == DocumentTypeEnum.kPartDocumentObject)
                        {
                            if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                            {
                                // schreibgeschützt kann sein
                                if (oDoc != null)
                                {
                                    if (oDoc.IsModifiable == false)
                                    {
                                        if (Properties.Settings.Default.BibliotheksordnerEdit)
                                        {
                                            inventorApp._LibraryDocumentModifiable = true;
                                        }
                                    }
                                }
                            }

                            // The appearance is set on the occurrence itself rather than on its
                            // part document.
                            AssetManager.SetAppearance(strAppearanceName, oCompOcc, oAppearanceLib, null);
                            blnSuccess = true;

                            if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                            {
                                // schreibgeschützt kann sein
                                inventorApp._LibraryDocumentModifiable = false;
                            }
                        }
                    }

                    IsInitialized = false;
                }
                else
                {
                    // The value type comes from the existing property's value if there is one,
                    // otherwise from iPropWerteTyp compared with the translated type labels. The
                    // checks run in the order bool, text, number, and the first that matches wins.
                    if ((oProp != null && oProp.Value is bool) || oClickedInfo.iPropWerteTyp == Translator.Translate("Bool", 110, "", ""))
                    {
                        // Only an item equal to the translated "Wahr" gives true; every other item
                        // gives false.
                        oNewVal = valueComboBox.SelectedItem.ToString() == Translator.Translate("Wahr", 22, "", "") ? true : false;
                    }
                    else if ((oProp != null && oProp.Value is string) || oClickedInfo.iPropWerteTyp == Translator.Translate("CharSeq", 107, "", ""))
                    {
                        // A DropDownList combo box only allows list items, so SelectedItem is
                        // used. An editable combo box uses the typed Text.
                        if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                        {
                            // Textauswahl
                            oNewVal = valueComboBox.SelectedItem.ToString();
                        }
                        else
                        {
                            oNewVal = valueComboBox.Text;
                        }
                    }
                    else if ((oProp != null && oProp.Value is double) || oClickedInfo.iPropWerteTyp == Translator.Translate("Float", 109, "", ""))
                    {
                        // Zahlenauswahl
                        string strVal;
                        if (valueComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                        {
                            strVal = valueComboBox.SelectedItem.ToString();
                        }
                        else
                        {
                            strVal = valueComboBox.Text;
                        }

                        // The separator is normalised before parsing. A failed parse leaves
                        // oNewVal null, so nothing is written.
                        strVal = FixNumberDecimalSeparator(strVal);

                        if (double.TryParse(strVal, out var dblVal))
                        {
                            oNewVal = dblVal;
                        }
                    }
                }
            }
            else if (datePicker.Visible)
            {
                // An unchecked date picker means no date. The fixed date below is written in its
                // place, because an empty value cannot be stored.
                if (datePicker.Checked)
                {
                    oNewVal = datePicker.Value;
                }
                else
                {
                    // Inventor kennt keine leere Property

                    oNewVal = new DateTime(1601, 1, 1);
                }
            }

            // A missing property is created through the new-property dialog instead of being
            // written here. The property whose internal name matches the translated "Öffentlich"
            // is never created this way; it falls through to the branch below.
            if (oProp == null && strInternalPropName.ToUpper() != Translator.Translate("Öffentlich", 17, "", "").ToUpper())
            {
                // The result is true only if the dialog closes with OK.
                blnSuccess = ShowNewPropertyDialog(oClickedInfo, oDoc, oCompOcc) == DialogResult.OK;
            }
            else if (oNewVal != null)
            {
                try
                {
                    if (oDoc == null)
                    {
                        if (oCompOcc != null)
                        {
                            // An occurrence without a document uses the assembly that contains it
                            // for the modifiability checks below.
                            oDoc = (Document)oCompOcc.Parent.Document;
                        }
                    }

                    // Bibliotheksteile änderbar machen
                    if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                    {
                        if (oDoc != null)
                        {
                            if (oDoc.IsModifiable == false)
                            {
                                if (Properties.Settings.Default.BibliotheksordnerEdit)
                                {
                                    inventorApp._LibraryDocumentModifiable = true;
                                }
                            }
                        }
                    }

                    // If library editing was not switched on, because the setting is off or the
                    // version is older than 22.2, a non-modifiable document aborts with an error
                    // before writing.
                    if (inventorApp._LibraryDocumentModifiable == false)
                    {
                        // Abbruch wenn schreibgeschützt (C:\Program Files\Autodesk\Inventor 2017\Design Data\Norm\DIN 918.ipt)
                        if (oDoc.IsModifiable == false)
                        {
                            MessageBoxEx.Show(this, Translator.Translate("iProperty '%1' kann nicht geändert werden. Datei wahrscheinlich schreibgeschützt!", 45, strPropName, ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    if (oCompOcc != null)
                    {
                        // The check against other occurrences runs only for infos marked Eindeutig
                        // and only when writing to an occurrence.
                        if (oClickedInfo.Eindeutig == true)
                        {
                            // Prüfung nur für EIndeutige iProperty
                            if (!FindOccurrenceWithProperty(oCompOcc, oNewVal, strPropToAdded, out var occWithSameValue))
                            {
                                MessageBox.Show(this, Translator.Translate("Die iProperty '%1' kann nicht geändert werden! Es existiert eine eindeutige Property mit gleichlautendem Inhalt!", 46, oProp.Name, "") + "\r\n" + Translator.Translate("Teil: '%1'", 47, occWithSameValue.Name, ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                        }
                    }

                    // An empty strPropToAdded writes Value. Otherwise Expression is written and
                    // oNewVal only served the uniqueness check.
                    if (strPropToAdded.Length == 0)
                    {
                        oProp.Value = oNewVal;
                        blnSuccess = true;
                    }
                    else
                    {
                        oProp.Expression = strPropToAdded;

                        blnSuccess = true;
                    }
                }
                catch
                {
                    // Any exception from the checks or the write lands here. The method still
                    // continues to the selection restore and returns blnSuccess, which is false
                    // unless the write had already succeeded.
                    MessageBoxEx.Show(this, Translator.Translate("Beim Ändern der iProperty '%1' trat ein Fehler auf!", 48, strPropName, ""), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                finally
                {
                    // Because this runs in finally, library editing is also switched off after the
                    // early returns for a read-only file or a duplicate value.
                    if (inventorApp.SoftwareVersion.Major == 22 && inventorApp.SoftwareVersion.Minor > 1 || inventorApp.SoftwareVersion.Major > 22)
                    {
                        // schreibgeschützt kann sein
                        if (inventorApp._LibraryDocumentModifiable == true)
                        {
                            inventorApp._LibraryDocumentModifiable = false;
                        }
                    }
                }
            }

            if (oSelObj != null)
            {
                // ursprüngliche Selection auf Selektion setzen
                if (Information.TypeName(oSelObj) != "Nothing" && inventorApp.ActiveDocumentType != DocumentTypeEnum.kDrawingDocumentObject)
                {
                    inventorApp.ActiveDocument.SelectSet.Select(oSelObj);
                }
            }

            return blnSuccess;
        }





        /// <summary>
        /// Sucht in den anderen Occurrences der Baugruppe nach einer bestehenden Property, die den gleichen Value wie oNewPropValue oder den gleichen Expression wie strNewExpr hat
        /// </summary>
        /// <param name="oCO">die geänderte Occurrence</param>
        /// <param name="oNewPropValue">der neue Wert</param>
        /// <param name="strNewExpr">der neue Ausdruck</param>
        /// <param name="oCOwithSameValue">die Occurrence mit gleichem Inhalt</param>
        /// <returns>false, wenn eine Occurrence mit gleichem Inhalt gefunden wurde</returns>
        internal static bool FindOccurrenceWithProperty(ComponentOccurrence oCO, object oNewPropValue, string strNewExpr, out ComponentOccurrence oCOwithSameValue)
        {
            // Never changes, so the method returns true unless it leaves early with false at the
            // first match.
            bool blnUnique = true;
            oCOwithSameValue = null;

            if (oCO != null)
            {
                // On version 25 and older no occurrence is checked, so the result is always true
                // and the out value stays null.
                if (((Inventor.Application)oCO.Application).SoftwareVersion.Major > 25)
                {
                    // Walks the sibling occurrences of the same parent definition. The edited
                    // occurrence and occurrences without occurrence property sets are skipped.
                    foreach (Inventor.ComponentOccurrence oItemCO in oCO.Parent.Occurrences)
                    {
                        if ((oItemCO != oCO) && (oItemCO.OccurrencePropertySetsEnabled))
                        {
                            // Alle Teilemerkmale des Baugruppendokuments
                            foreach (Inventor.Property oPropie in oItemCO.OccurrencePropertySets["Kundendefiniert"])
                            {
                                if (strNewExpr.Length > 0 && oPropie.Expression == strNewExpr)
                                {
                                    oCOwithSameValue = oItemCO;
                                    return false;
                                }

                                // Equals on boxed values also compares their types. For example,
                                // an Int32 5 does not equal a double 5.0, so those count as
                                // different.
                                if (oPropie.Value.Equals(oNewPropValue))
                                {
                                    oCOwithSameValue = oItemCO;
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return blnUnique;
        }






        /// <summary>
        /// Saves the drawingRadio state in the IDWiPropsVonErstansicht setting right away, then
        /// rebuilds the property grid from that setting.
        /// </summary>
        private void OnIdViewCheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.IDWiPropsVonErstansicht = drawingRadio.Checked;

            Properties.Settings.Default.Save();

            RefreshPropertyGrid();
        }





        /// <summary>
        /// Changing the second column's width below raises this event again. ColumnsResized marks
        /// such a self-caused call: the nested call clears the flag and returns, so only
        /// user-driven resizes are saved.
        /// </summary>
        private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (IsSelecting)
            {
                if (ColumnsResized == true)
                {
                    ColumnsResized = false;
                    return;
                }
                else
                {
                    // Only the first column's width is persisted. The second column is always
                    // derived from it.
                    Properties.Settings.Default.tabelle1Spalte1Breite = propertyGrid.Columns[0].Width;
                }

                Properties.Settings.Default.Save();

                ColumnsResized = true;
                // The second column gets the rest of the grid width less 6. For example, a 400
                // wide grid with a 150 wide first column gives 244, or 227 when the vertical
                // scroll bar is shown.
                propertyGrid.Columns[1].Width = propertyGrid.Width - 6 - propertyGrid.Columns[0].Width;

                if (HasVisibleVerticalScrollBar())
                {
                    // Platz für die senkrechte Bildlaufleiste
                    ColumnsResized = true;
                    // The flag is set again because this second width change raises the event once
                    // more.
                    propertyGrid.Columns[1].Width -= 17;
                }

                // After the columns move, the visible editor is placed over the selected row
                // again; a negative index means no row is selected.
                if (selectedRowIndex > -1)
                {
                    if (valueComboBox.Visible)
                    {
                        PositionEditor(valueComboBox, propertyGrid.Rows[selectedRowIndex]);
                    }
                    else if (datePicker.Visible)
                    {
                        PositionEditor(datePicker, propertyGrid.Rows[selectedRowIndex]);
                    }
                    else if (valueTextBox.Visible)
                    {
                        PositionEditor(valueTextBox, propertyGrid.Rows[selectedRowIndex]);
                    }
                }
                // Records whether the vertical scroll bar is visible after the resize, stored in
                // IsScrollBarShown.
                IsScrollBarShown = HasVisibleVerticalScrollBar();
            }
        }





        /// <summary>
        /// Looks through the grid's child controls for a vertical scroll bar and returns true as
        /// soon as one is visible; false if none exists or none is visible.
        /// </summary>
        private bool HasVisibleVerticalScrollBar()
        {
            bool blnSetToTrue = false;
            foreach (WindowsForms.Control oItem in propertyGrid.Controls)
            {
                if (oItem is WindowsForms.VScrollBar)
                {
                    if (oItem.Visible)
                    {
                        blnSetToTrue = true;
                        break;
                    }
                }
            }
            return blnSetToTrue;
        }



    }
}
