/*
 * Searches the occurrences of the assembly being edited in Inventor for a chosen property and
 * lists each hit as a row of part name, property name and value or condition. The constructor
 * reads an XML configuration into a DataSet, and FindIPropInfo looks up property descriptions in
 * it by name. A name that has no configuration row gets a description built from the runtime type
 * of a value recorded while the name list filled. Choosing a property fills the condition list
 * (UpdateOperatorList), and choosing a condition shows the matching value input
 * (UpdateValueInput). button4_Click reads that input, builds the result table, and merges it with
 * the earlier results or narrows them. Selecting grid rows highlights those occurrences, and
 * closing the form passes the last selection to the document's selection set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using File = System.IO.File;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Forms.TextBox;

namespace ITiPropertyBrowser2025
{
    public class frmSuchen : Form
    {
        /// <summary>
        /// Every handler reads ActiveEditDocument through this object and casts it to
        /// AssemblyDocument, so the form expects an assembly to be open for editing.
        /// </summary>
        private Inventor.Application inventorApp = null;
        /// <summary>
        /// Holds one DataTable per configuration. It starts empty, so if the constructor cannot
        /// read the file, FindIPropInfo finds no table and returns null for every name.
        /// </summary>
        private DataSet konfigDaten = new DataSet();
        /// <summary>
        /// Name of the DataTable in konfigDaten that FindIPropInfo searches first, before any other
        /// table.
        /// </summary>
        private string aktuelleKonfig;
        /// <summary>
        /// Result table carried between openings of the form. frmSuchen_Load shows it if it is set,
        /// and button3_Click sets it to the grid's table or to null, depending on checkBox3.
        /// </summary>
        public DataTable LetzterAuswahlsatz = null;

        /// <summary>
        /// Created on the first grid selection change in the document that is active then, reused
        /// for later changes and cleared when the form closes.
        /// </summary>
        private HighlightSet highlightSet = null;
        /// <summary>
        /// Rebuilt on every grid selection change. On close it is handed to the active document's
        /// SelectSet, so the last grid selection becomes the model selection.
        /// </summary>
        private ObjectCollection selectedObjects = null;
        /// <summary>
        /// Runtime value types for names that the drop-down found in the model but not in the
        /// configuration. It stays null until the first such name appears. A name is entered only
        /// when it is first added to comboBox1, so the key is never added twice.
        /// </summary>
        private Dictionary<string, Type> propertyTypes;
        /// <summary>
        /// The description that the condition list was last built from.
        /// comboBox2_SelectedIndexChanged falls back to it for names that FindIPropInfo cannot
        /// resolve.
        /// </summary>
        private iPropInfo operatorIPropInfo = null;
        /// <summary>
        /// True while button4_Click rebinds the grid, so that dataGridView1_SelectionChanged
        /// ignores the selection events the rebinding raises.
        /// </summary>
        private bool isSearching = false;
        private IContainer components;
        private Label lblIProperty;
        private ComboBox comboBox1;
        private Label lblValue;
        private ComboBox comboBox2;
        private Label lblCondition;
        private TableLayoutPanel tableLayoutValue;
        private TextBox textBox3;
        private ComboBox comboBoxValue;
        private DateTimePicker dateTimePicker1;
        private Button button4;
        private DataGridView dataGridView1;
        private Button button3;
        private Button button1;
        private ToolTip toolTip1;
        private CheckBox checkBox1;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private CheckBox checkBox3;

        /// <summary>
        /// Sets the translated control texts, then builds the configuration path and loads the
        /// file. After either error message the constructor returns early, but the form is still
        /// created and usable, only without configuration data.
        /// </summary>
        public frmSuchen(Inventor.Application _App, string nameKonfigDateiOhneEndung, string _aktuelleKonfig)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            inventorApp = _App;

            // Übersetzung
            this.Text = Translator.Translate("Vorhandene I-Properties suchen",56);
            lblIProperty.Text = Translator.Translate("i-Property", 701);
            lblValue.Text = Translator.Translate("Werte-Typ", 702);
            // InitializeComponent already placed two items here, so the list now holds four until
            // UpdateOperatorList clears it. comboBox2 stays disabled until a property has been
            // chosen.
            comboBox2.Items.AddRange(new object[]
            {
                Translator.Translate(StringTable.GetString(10465), 703),
                Translator.Translate(StringTable.GetString(10462), 704)
            });
            lblCondition.Text = Translator.Translate("Bedingung", 705);
            toolTip1.SetToolTip(button4, Translator.Translate("Suchbedingung starten", 708));
            radioButton1.Text = Translator.Translate("Suchergebnis Zeile für Zeile an den Auswahlsatz anhängen", 710);
            radioButton2.Text = Translator.Translate("Suchergebnis in Auswahlsatz übernehmen", 711);
            checkBox3.Text = Translator.Translate("Auswahlsatz der letzten Suche beibehalten", 712);
            checkBox1.Text = Translator.Translate("Die letzten Suchergebnisse mit einer weiteren Suchbedingung einschränken", 709);
            button3.Text = Translator.Translate("Bauteile markieren", 706);
            toolTip1.SetToolTip(button1, Translator.Translate("Suchergebnis exportieren", 707));

            aktuelleKonfig = _aktuelleKonfig;

            // The path is the configuration folder, then the Inventor language with '_' turned
            // into '-', then the file name with ".xml". For a language value de_DE and a name
            // Suchen, the file is de-DE/Suchen.xml under that folder.
            string cfgFileName = frmIPropBrowser.GetConfigPath()
               + Translator.InventorLanguage.Replace('_', '-')
               + "/" + nameKonfigDateiOhneEndung + ".xml";
            if (File.Exists(cfgFileName))
            {
                try
                {
                    // A fresh DataSet replaces the one from the field initializer before reading,
                    // so that ReadXml does not add to existing tables.
                    konfigDaten = new DataSet();
                    konfigDaten.ReadXml(cfgFileName);
                }
                catch
                {
                    MessageBox.Show(this, Translator.Translate("Die Konfigurationsdatei\n{0}\nkann nicht gelesen werden.", 713, cfgFileName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, Translator.Translate("Die Konfigurationsdatei\n{0}\nexistiert nicht.", 714, cfgFileName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Restores the "keep selection" choice from the user settings. A result table passed in by
        /// the caller is shown again, and narrowing is enabled at once. checkBox1 starts checked,
        /// so the next search narrows that table unless the user clears the box.
        /// </summary>
        private void frmSuchen_Load(object sender, EventArgs e)
        {
            this.checkBox3.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.AuswahlsatzBeibehalten;
            if (this.LetzterAuswahlsatz != null)
            {
                this.dataGridView1.DataSource = this.LetzterAuswahlsatz;
                checkBox1.Enabled = true;
            }
        }

        /// <summary>
        /// Runs every time the list opens and adds only names not yet listed, so opening it again
        /// after the model changed adds new names without duplicating old ones. An exception from
        /// one occurrence is swallowed, and the scan goes on with the next occurrence.
        /// </summary>
        private void comboBox1_DropDown(object sender, EventArgs e)
        {
            AssemblyDocument asmDoc = (AssemblyDocument)inventorApp.ActiveEditDocument;
            AssemblyComponentDefinition asmDef = asmDoc.ComponentDefinition;

            foreach (ComponentOccurrence occurrence in asmDef.Occurrences)
            {
                try
                {
                    // Occurrences whose property sets are not enabled add no names.
                    if (occurrence.OccurrencePropertySetsEnabled)
                    {
                        foreach (Property prop in occurrence.OccurrencePropertySets[StringTable.GetString(16355)])
                        {
                            if (!comboBox1.Items.Contains(prop.Name))
                            {
                                comboBox1.Items.Add(prop.Name);
                                // Only names that have no configuration row need a recorded type.
                                // Configured names take their value type from the configuration
                                // instead.
                                if (FindIPropInfo(prop.Name) == null)
                                {
                                    if (propertyTypes == null)
                                    {
                                        propertyTypes = new Dictionary<string, Type>();
                                    }
                                    // The first value seen decides the type for that name. If the
                                    // value is null, GetType throws, the catch ends this
                                    // occurrence, and the name stays listed without a type entry.
                                    propertyTypes.Add(prop.Name, prop.Value.GetType());
                                }
                            }
                        }
                    }
                }
                catch { }
            }

            // The Tag keeps the occurrences collection the list was built from.
            comboBox1.Tag = asmDef.Occurrences;
            // The list is sorted only after the items were added, so the user sees the names in
            // alphabetical order.
            comboBox1.Sorted = true;
        }

        /// <summary>
        /// comboBox2 is disabled first, so it stays locked whenever no description can be formed
        /// for the chosen name. Configured names use their configuration row. Other names get a
        /// description built from the recorded runtime type and marked as Exemplar.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox2.Enabled = false;
            iPropInfo ipi = null;
            // Wert aus Werteliste ausgewählt
            string propName = comboBox1.SelectedItem.ToString();
            ipi = FindIPropInfo(propName);
            if (ipi == null)
            {
                if (propertyTypes.ContainsKey(propName))
                {
                    ipi = new iPropInfo();
                    string typeName = propertyTypes[propName].Name;
                    // The short name of the runtime type is compared with string-table entries to
                    // pick the value-type label. A type that matches none of the four leaves
                    // iPropWerteTyp unset.
                    if (typeName == StringTable.GetString(16215))
                    {
                        // Typ Boolean
                        ipi.iPropWerteTyp = Translator.Translate("Ja,Nein", 107);
                    }
                    else if (typeName == StringTable.GetString(2048))
                    {
                        // Typ Double
                        ipi.iPropWerteTyp = Translator.Translate("Wert-Zahl", 109);
                    }
                    else if (typeName == StringTable.GetString(4207))
                    {
                        // Typ DateTime
                        ipi.iPropWerteTyp = Translator.Translate("Wert-Datum", 108);
                    }
                    else if (typeName == StringTable.GetString(4191))
                    {
                        // Typ String
                        ipi.iPropWerteTyp = Translator.Translate("Wert-Text", 110);
                    }

                    ipi.iPropName = propName;
                    // An empty value list makes UpdateValueInput show the free-text box for number
                    // and yes/no types.
                    ipi.Werteliste = "";
                    ipi.Exemplar = true;
                }
                else
                {
                    // A name that has neither a configuration row nor a recorded type leaves the
                    // condition list disabled.
                    return;
                }
            }

            comboBox2.Enabled = true;
            UpdateOperatorList(ipi);
        }

        /// <summary>
        /// Acts only on Enter with non-empty text, and only for names that FindIPropInfo resolves.
        /// A typed name known only from the model does nothing here.
        /// </summary>
        private void comboBox1_KeyUp(object sender, KeyEventArgs e)
        {
            iPropInfo ipi = null;
            if (e.KeyCode == Keys.Enter)
            {
                if (comboBox1.Text.Length <= 0) { return; }
            }

            // Wenn der Enterknopf nicht gedrückt wurde
            if (e.KeyCode != Keys.Enter)
                return;
            ipi = FindIPropInfo(comboBox1.Text);
            if (ipi == null)
            {
                return;
            }

            UpdateOperatorList(ipi);
        }

        /// <summary>
        /// Falls i-Property gefunden wurde: Auswahl der Operatoren ("=>=<...") im comboBox2 entsprechend des i-Property aktualisieren
        /// </summary>
        private void UpdateOperatorList(iPropInfo ipi)
        {
            // Kept so that comboBox2_SelectedIndexChanged can reuse this description for names
            // without a configuration row.
            operatorIPropInfo = ipi;
            // Clearing drops the items from the designer and the constructor. comboBox2 is sorted,
            // so whatever the order of adding, the list shows the entries alphabetically.
            comboBox2.Items.Clear();
            // alle Operationen:
            comboBox2.Items.Add(Translator.Translate("ohne Operation", 715));
            comboBox2.Items.Add(Translator.Translate("überspringen", 716));

            string werteTyp = ipi.iPropWerteTyp;
            // A value type that matches none of the four branches leaves only the two general
            // entries, which keep the value input locked.
            if (werteTyp == StringTable.GetString(5482))
            {
                comboBox2.Items.Add(Translator.Translate("gleich", 717));
                comboBox2.Items.Add(Translator.Translate("beginnt mit", 718));
                comboBox2.Items.Add(Translator.Translate("endet mit", 719));
                comboBox2.Items.Add(Translator.Translate("ungleich", 720));
                comboBox2.Items.Add(Translator.Translate("beinhaltet", 721));
                comboBox2.Items.Add(Translator.Translate(StringTable.GetString(5440), 722));
            }
            else if (werteTyp == StringTable.GetString(5473))
            {
                comboBox2.Items.Add(Translator.Translate("gleich", 717));
                comboBox2.Items.Add(Translator.Translate("beginnt mit", 718));
                comboBox2.Items.Add(Translator.Translate("Differenz größer", 723));
                comboBox2.Items.Add(Translator.Translate("Differenz kleiner", 724));
            }
            else if (werteTyp == StringTable.GetString(5478))
            {
                comboBox2.Items.Add(Translator.Translate("gleich", 717));
                comboBox2.Items.Add(Translator.Translate("beginnt mit", 718));
                comboBox2.Items.Add(Translator.Translate("ist leer", 725));
                comboBox2.Items.Add(Translator.Translate("ist nicht leer", 726));
            }
            else if (werteTyp == StringTable.GetString(5468))
            {
                comboBox2.Items.Add(Translator.Translate("gleich", 717));
                comboBox2.Items.Add(Translator.Translate("beginnt mit", 718));
            }
        }

        /// <summary>
        /// The value input is disabled first and stays locked for the two general entries and
        /// whenever no description is available.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            tableLayoutValue.Enabled = false;
            if ((comboBox2.SelectedItem.ToString() == Translator.Translate("ohne Operation", 715)) || (comboBox2.SelectedItem.ToString() == Translator.Translate("überspringen", 716)))
            {
                return;
            }

            iPropInfo ipi = null;
            // A chosen list item takes precedence over text typed into the box.
            if (comboBox1.SelectedItem != null)
            {
                // Wert aus Werteliste ausgewählt
                ipi = FindIPropInfo(comboBox1.SelectedItem.ToString());
            }
            else
            {
                ipi = FindIPropInfo(comboBox1.Text);
            }
            // A name that only the model has takes the description its operators were listed for.
            if (ipi == null)
            {
                ipi = operatorIPropInfo;
            }
            if (ipi == null)
            {
                return;
            }

            UpdateValueInput(ipi);
        }

        /// <summary>
        /// Hides and resets all three value inputs, then shows the one that fits the value type and
        /// the condition. Later, button4_Click reads whichever input is visible.
        /// </summary>
        private void UpdateValueInput(iPropInfo ipi)
        {
            string[] werteListe = new string[0];
            // The separators come from the string table. RemoveEmptyEntries drops empty pieces, so
            // two adjacent separators or a trailing one add no blank item.
            if (ipi != null) { if (ipi.Werteliste != null) { if (ipi.Werteliste.Length > 0) werteListe = ipi.Werteliste.Split(StringTable.GetString(5152).ToCharArray(), StringSplitOptions.RemoveEmptyEntries); } }
            tableLayoutValue.Enabled = true;
            textBox3.Visible = false;
            comboBoxValue.Items.Clear();
            comboBoxValue.Visible = false;
            dateTimePicker1.Visible = false;

            // These operators return with every value control hidden. The search then works from
            // the operator alone.
            if (comboBox2.SelectedItem.ToString() == Translator.Translate("ist leer", 725))
            {
                return;
            }
            else if (comboBox2.SelectedItem.ToString() == Translator.Translate("ist nicht leer", 726))
            {
                return;
            }

            // Yes/no and number types share this path. Without a value list the free-text box is
            // used. With a list, Fix decides between a closed list (DropDownList, no typing) and a
            // list that also accepts typed values.
            if (ipi.iPropWerteTyp == Translator.Translate("Ja,Nein", 107) ||
                ipi.iPropWerteTyp == Translator.Translate("Wert-Zahl", 109))
            {
                if (werteListe.Length == 0)
                {
                    textBox3.Visible = true;
                    return;
                }
                comboBoxValue.Visible = true;
                comboBoxValue.Items.AddRange(werteListe);

                if (ipi.Fix) comboBoxValue.DropDownStyle = ComboBoxStyle.DropDownList; else comboBoxValue.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else if (ipi.iPropWerteTyp == Translator.Translate("Wert-Datum", 108))
            {
                dateTimePicker1.Visible = true;
            }
            else if (ipi.iPropWerteTyp == Translator.Translate("Wert-Text", 110))
            {
                comboBoxValue.Visible = true;

                comboBoxValue.Items.Add(Translator.Translate("Wert-leer", 23));
                comboBoxValue.Items.Add(Translator.Translate("Wert-nicht-leer", 22));
                comboBoxValue.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        /// <summary>
        /// Compares the name, case-insensitively, with the first column of each row. The table
        /// named aktuelleKonfig is searched first, and the other tables only if it has no match.
        /// Returns null when that table does not exist or when no row matches anywhere. Otherwise
        /// it fills a description from the optional columns, using defaults for columns that are
        /// missing or of the wrong type.
        /// </summary>
        private iPropInfo FindIPropInfo(string propName)
        {
            iPropInfo iPropInfoResult = null;
            System.Data.DataRow dataRow = null;
            if (konfigDaten.Tables.Contains(aktuelleKonfig))
            {
                foreach (System.Data.DataRow row in konfigDaten.Tables[aktuelleKonfig].Rows)
                {
                    // Both sides are upper-cased, so "Material" matches a row holding "MATERIAL".
                    // A first column holding DBNull gives an empty string, which matches only an
                    // empty name.
                    if (propName.ToUpper() == row.ItemArray[0].ToString().ToUpper())
                    {
                        dataRow = row;
                        break;
                    }
                }
                if (dataRow == null)
                {
                    // The break below leaves only the row loop, so the scan continues through
                    // later tables, and a match in a later table replaces one found in an earlier
                    // table.
                    foreach (System.Data.DataTable otherTable in konfigDaten.Tables)
                    {
                        if (otherTable.TableName == aktuelleKonfig)
                            continue;
                        foreach (System.Data.DataRow otherRow in otherTable.Rows)
                        {
                            if (propName.ToUpper() == otherRow.ItemArray[0].ToString().ToUpper())
                            {
                                dataRow = otherRow;
                                break;
                            }
                        }
                    }
                }
                iPropInfoResult = new iPropInfo();
                if (dataRow != null)
                {
                    iPropInfoResult.iPropName = (string)dataRow.ItemArray[0];
                    iPropInfoResult.iPropWerteTyp = (string)dataRow.ItemArray[1];
                    // Example: a row [name, type, false, "A;B", false] gives NurLesen false,
                    // Werteliste "A;B", Fix false, and Datei true, Exemplar false and Eindeutig
                    // false from the defaults. With only two columns, NurLesen and Werteliste are
                    // not set here.
                    if (dataRow.ItemArray.Length > 2)
                    {
                        if (dataRow.ItemArray[2] is bool)
                        {
                            iPropInfoResult.NurLesen = (bool)dataRow.ItemArray[2];
                        }
                    }
                    if (dataRow.ItemArray.Length > 3)
                    {
                        if (dataRow.ItemArray[3] is string)
                        {
                            iPropInfoResult.Werteliste = (string)dataRow.ItemArray[3];
                        }
                    }
                    if (dataRow.ItemArray.Length > 4)
                    {
                        if (dataRow.ItemArray[4] is bool)
                        {
                            iPropInfoResult.Fix = (bool)dataRow.ItemArray[4];
                        }
                        else
                        {
                            iPropInfoResult.Fix = true;
                        }
                    }
                    else
                    {
                        iPropInfoResult.Fix = true;
                    }
                    if (dataRow.ItemArray.Length > 5)
                    {
                        if (dataRow.ItemArray[5] is bool)
                        {
                            iPropInfoResult.Datei = (bool)dataRow.ItemArray[5];
                        }
                        else
                        {
                            iPropInfoResult.Datei = true;
                        }
                    }
                    else
                    {
                        iPropInfoResult.Datei = true;
                    }
                    if (dataRow.ItemArray.Length > 6)
                    {
                        if (dataRow.ItemArray[6] is bool)
                        {
                            iPropInfoResult.Exemplar = (bool)dataRow.ItemArray[6];
                        }
                        else
                        {
                            iPropInfoResult.Exemplar = false;
                        }
                    }
                    else
                    {
                        iPropInfoResult.Exemplar = false;
                    }
                    if (dataRow.ItemArray.Length > 7)
                    {
                        if (dataRow.ItemArray[7] is bool)
                        {
                            iPropInfoResult.Eindeutig = (bool)dataRow.ItemArray[7];
                        }
                        else
                        {
                            iPropInfoResult.Eindeutig = false;
                        }
                    }
                    else
                    {
                        iPropInfoResult.Eindeutig = false;
                    }
                    if (dataRow.ItemArray.Length > 8 && dataRow.ItemArray[8] is bool)
                    {
                        iPropInfoResult.IstSystem = (bool)dataRow.ItemArray[8];
                    }
                    else
                    {
                        // Without a column 8, a name counts as a system property if it appears in
                        // either direction of the name maps in InventorIProperties.
                        if (InventorIProperties.DialogLabelToInternalName.ContainsKey(iPropInfoResult.iPropName)
                            || InventorIProperties.InternalNameToDialogLabel.ContainsKey(iPropInfoResult.iPropName))
                        {
                            iPropInfoResult.IstSystem = true;
                        }
                        else
                        {
                            iPropInfoResult.IstSystem = false;
                        }
                    }
                }
                else
                {
                    // The object created above is discarded, so callers see no difference between
                    // "no row" and "no current table".
                    iPropInfoResult = null;
                }
                return iPropInfoResult;
            }
            return iPropInfoResult;
        }

        /// <summary>
        /// checkBox1 starts checked in the designer, so this handler runs, and the radio buttons
        /// unlock, only once the user clears the box.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // While narrowing, the new hits among the earlier rows replace the grid, so the choice
            // between appending and taking over does not apply and is locked.
            radioButton1.Enabled = !checkBox1.Checked;
            radioButton2.Enabled = !checkBox1.Checked;
        }

        /// <summary>
        /// Needs a chosen property and a chosen condition. It walks every occurrence, collects hits
        /// in a table that has the schema of previousTable, then appends them to the earlier rows,
        /// takes them over, or narrows against them. Finally it rebinds the grid. Exceptions are
        /// swallowed per occurrence, so one failing occurrence leaves out only its own hits.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedItem == null) return;
            if (comboBox2.SelectedItem == null) return;

            iPropInfo ipi = null;
            if (comboBox1.SelectedItem != null)
            {
                // Wert aus Werteliste ausgewählt
                ipi = FindIPropInfo(comboBox1.SelectedItem.ToString());
            }
            else
            {
                ipi = FindIPropInfo(comboBox1.Text);
            }
            // Without narrowing, the table currently bound to the grid is the base. That is the
            // same object, so removing rows further down changes it, even when it came in as
            // LetzterAuswahlsatz. When narrowing, or when no table is bound yet, a new empty
            // three-column table is built instead.
            System.Data.DataTable previousTable = null;
            if (!checkBox1.Checked && this.dataGridView1.DataSource is System.Data.DataTable)
            {
                previousTable = (System.Data.DataTable)this.dataGridView1.DataSource;
            }
            else
            {
                previousTable = new System.Data.DataTable(Translator.Translate("Suchresultat",727));
                previousTable.Columns.Add(Translator.Translate("Bauteil", 728), typeof(string));
                previousTable.Columns.Add(Translator.Translate("i-Property", 729), typeof(string));
                previousTable.Columns.Add(Translator.Translate("Wert / Operator", 730), typeof(string));
            }
            string searchedIPropName = "";
            if (comboBox1.SelectedItem != null) { searchedIPropName = comboBox1.SelectedItem.ToString(); }
            else { searchedIPropName = comboBox1.Text; }
            // The value is read from the input that UpdateValueInput shows for the operator.
            string suchWert = textBox3.Text;
            // Priority is list over date picker over free text. When no input is visible, the text
            // box content is used, which may be empty.
            if (comboBoxValue.Visible) { suchWert = comboBoxValue.Text; }
            else if (dateTimePicker1.Visible) { suchWert = dateTimePicker1.Value.ToShortDateString(); }
            AssemblyComponentDefinition asmDef = ((AssemblyDocument)inventorApp.ActiveEditDocument).ComponentDefinition;

            // Must be set before the grid is rebound, so that selection events raised by rebinding
            // do not rebuild the highlight.
            isSearching = true;

            // Clone copies the columns only, so the new hits start in an empty table with the same
            // three columns.
            DataTable dataGridView1TableSearchResult = previousTable.Clone();

            foreach (Inventor.ComponentOccurrence invComponentOccurrence in asmDef.Occurrences)
            {
                try
                {
                    // The selected label is compared with each translated condition label in turn,
                    // and the first branch that matches handles this occurrence.
                    if (comboBox2.SelectedItem.ToString() == Translator.Translate("ist leer", 725))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                // Records one row for each property with the searched name and an
                                // empty value text. The name is compared case-insensitively, as in
                                // every branch.
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper() && prop.Value.ToString() == string.Empty)
                                {
                                    System.Data.DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                    dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                    dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                    dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();
                                    dataGridView1TableSearchResult.Rows.Add(dataRow);
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("ist nicht leer", 726))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            // The loop stops at the first property whose name matches and whose value
                            // is not empty. A row is only added when such a property exists.
                            bool found = false;
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper() && prop.Value.ToString() != string.Empty)
                                {
                                    found = true;
                                }
                                if (found) break;
                            }

                            // The row shows the searched name and the condition label instead of
                            // the property value.
                            if (found)
                            {
                                DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                dataRow[Translator.Translate("i-Property", 729)] = searchedIPropName;
                                dataRow[Translator.Translate("Wert / Operator", 730)] = Translator.Translate("ist nicht leer", 726);
                                dataGridView1TableSearchResult.Rows.Add(dataRow);
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("gleich", 719))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                                {
                                    // A hit needs the value text to contain the search value, both
                                    // upper-cased. A search for "ab" therefore matches "xABy". An
                                    // empty search value matches every value.
                                    if (prop.Value.ToString().ToUpper().Contains(suchWert.ToUpper()))
                                    {
                                        DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                        dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                        dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                        dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                        dataGridView1TableSearchResult.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("ungleich", 720))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                                {
                                    // A row is added when the value text does not contain the
                                    // search value. Because every string contains "", an empty
                                    // search value gives no rows at all.
                                    if (!prop.Value.ToString().ToUpper().Contains(suchWert.ToUpper()))
                                    {
                                        DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                        dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                        dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                        dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                        dataGridView1TableSearchResult.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("beinhaltet", 721))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                                {
                                    // Same containment test as above. Example: "stahl" matches a
                                    // value of "Edelstahl".
                                    if (prop.Value.ToString().ToUpper().Contains(suchWert.ToUpper()))
                                    {
                                        DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                        dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                        dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                        dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                        dataGridView1TableSearchResult.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("Differenz größer", 722))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                                {
                                    // A hit needs a non-empty string value. The search value is
                                    // not read in this branch.
                                    if (prop.Value is string && (string)prop.Value != string.Empty)
                                    {
                                        DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                        dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                        dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                        dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                        dataGridView1TableSearchResult.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate(StringTable.GetString(25994), 717))
                    {
                        if (invComponentOccurrence.OccurrencePropertySetsEnabled)
                        {
                            foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                            {
                                if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                                {
                                    if (prop.Value is double)
                                    {
                                        // The search text is parsed with the current culture, so
                                        // its decimal separator must follow that culture. Values
                                        // that are not doubles, and text that does not parse,
                                        // produce no row.
                                        if (double.TryParse(suchWert, out double suchZahl))
                                        {
                                            // Equality within 0.00001: a value of 5.000005 matches
                                            // a search for 5, and 5.00002 does not.
                                            if (Math.Abs((double)prop.Value - suchZahl) < 0.00001)
                                            {
                                                DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                                dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                                dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                                dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                                dataGridView1TableSearchResult.Rows.Add(dataRow);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("beginnt mit", 718))
                    {
                        // This branch and the two after it read the property sets without first
                        // testing OccurrencePropertySetsEnabled, as the branches above do.
                        foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                        {
                            if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                            {
                                if (prop.Value is double)
                                {
                                    if (double.TryParse(suchWert, out double suchZahl))
                                    {
                                        // The tolerance here is 0.0001. A match needs a difference
                                        // below it: 2.00005 against 2 is a hit, 2.0002 is not.
                                        if (Math.Abs((double)prop.Value - suchZahl) < 0.0001)
                                        {
                                            DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                            dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                            dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                            dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                            dataGridView1TableSearchResult.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate(StringTable.GetString(25886), 723))
                    {
                        foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                        {
                            if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                            {
                                object tmpObject = prop.Value;
                                if (tmpObject is double)
                                {
                                    double propZahl = (double)tmpObject;
                                    if (double.TryParse(suchWert, out double suchZahl))
                                    {
                                        // A hit needs the property number to be below the search
                                        // number. With a search for 10, a value of 7.5 is a hit,
                                        // and 10 is not.
                                        if (propZahl < suchZahl)
                                        {
                                            DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                            dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                            dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                            dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                            dataGridView1TableSearchResult.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (comboBox2.SelectedItem.ToString() == Translator.Translate("Differenz kleiner", 724))
                    {
                        foreach (Property prop in invComponentOccurrence.OccurrencePropertySets[StringTable.GetString(6930)])
                        {
                            if (prop.Name.ToUpper() == searchedIPropName.ToUpper())
                            {
                                object tmpObject = prop.Value;
                                if (tmpObject is double)
                                {
                                    double propZahl = (double)tmpObject;
                                    if (double.TryParse(suchWert, out double suchZahl))
                                    {
                                        // A hit needs the property number to be above the search
                                        // number. With a search for 10, a value of 12 is a hit,
                                        // and 10 is not.
                                        if (propZahl > suchZahl)
                                        {
                                            DataRow dataRow = dataGridView1TableSearchResult.NewRow();
                                            dataRow[Translator.Translate("Bauteil", 728)] = invComponentOccurrence.Name;
                                            dataRow[Translator.Translate("i-Property", 729)] = prop.Name;
                                            dataRow[Translator.Translate("Wert / Operator", 730)] = prop.Value.ToString();

                                            dataGridView1TableSearchResult.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            // Without narrowing, radioButton1 appends and radioButton2 takes over. The radio
            // buttons are enabled only while checkBox1 is cleared.
            if (!checkBox1.Checked)
            {
                if (radioButton1.Checked)
                {
                    // These tables have no primary key, so Merge appends the earlier rows after
                    // the new hits instead of matching them. A repeated search therefore lists the
                    // same hit twice.
                    dataGridView1TableSearchResult.Merge(previousTable);
                }
                else
                {
                    // An earlier row is marked when all three columns equal those of a new hit.
                    // Example: an earlier ("Teil:1", "Material", "Stahl") and a new hit with the
                    // same three values leave that entry only once. When previousTable is a newly
                    // built table, these loops do nothing.
                    List<DataRow> oldRowList = new List<DataRow>();
                    foreach (DataRow earlierRow in previousTable.Rows)
                    {
                        foreach (DataRow hitRow in dataGridView1TableSearchResult.Rows)
                        {
                            bool needDeleteRow = true;
                            for (int i = 0; i < 3; i++)
                            {
                                if (!earlierRow[i].Equals(hitRow[i])) { needDeleteRow = false; break; }
                            }
                            if (needDeleteRow) oldRowList.Add(earlierRow);
                        }
                    }
                    // The rows that matched a new hit are removed from the earlier table, and what
                    // is left of it follows the new hits.
                    foreach (DataRow oldRow in oldRowList)
                    {
                        previousTable.Rows.Remove(oldRow);
                    }
                    dataGridView1TableSearchResult.Merge(previousTable);
                }
            }
            else if (checkBox1.Enabled && this.dataGridView1.DataSource is System.Data.DataTable earlierTable)
            {
                // Narrowing, enabled only while earlier hits are shown, keeps the new hits whose part
                // is among them.
                foreach (DataRow hitRow in dataGridView1TableSearchResult.Select())
                {
                    // Select() returns an array, so rows can be removed while iterating. Only the
                    // part column is compared, so a part stays if it was an earlier hit for any
                    // property.
                    bool earlierHit = false;
                    foreach (DataRow oldRow in earlierTable.Rows)
                    {
                        if (oldRow[0].Equals(hitRow[0])) { earlierHit = true; break; }
                    }
                    if (!earlierHit) dataGridView1TableSearchResult.Rows.Remove(hitRow);
                }
            }
            // An empty result gets a single placeholder row and disables the grid and narrowing,
            // so a later search cannot narrow against the placeholder.
            if (dataGridView1TableSearchResult.Rows.Count > 0)
            {
                checkBox1.Enabled = true;
                dataGridView1.Enabled = true;
            }
            else
            {
                checkBox1.Enabled = false;
                dataGridView1TableSearchResult.Rows.Add(new object[]
                {
                    Translator.Translate("keine Inventor-Iproperty vorhanden",731),
                    "",
                    ""
                });
                dataGridView1.Enabled = false;
            }
            this.dataGridView1.DataSource = dataGridView1TableSearchResult;
            // Rows[0] always exists here, because the table holds at least one hit or the
            // placeholder. Clearing its selection leaves nothing highlighted after a search.
            this.dataGridView1.Rows[0].Selected = false;
            isSearching = false;
        }

        /// <summary>
        /// Maps each selected row to an occurrence through the part name in its first column, then
        /// replaces the highlight with those occurrences. A row whose lookup or browser step throws
        /// is skipped, which covers the placeholder row.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (isSearching) return;
            BrowserNode browserNode = default(BrowserNode);
            AssemblyComponentDefinition asmDef = ((AssemblyDocument)inventorApp.ActiveEditDocument).ComponentDefinition;
            if (selectedObjects == null)
            {
                selectedObjects = inventorApp.TransientObjects.CreateObjectCollection();
            }
            else
            {
                selectedObjects.Clear();
            }
            foreach (DataGridViewRow dataGridViewRow in this.dataGridView1.SelectedRows)
            {
                try
                {
                    ComponentOccurrence componentOccurrence = asmDef.Occurrences.get_ItemByName((string)dataGridViewRow.Cells[Translator.Translate("Bauteil", 728)].Value);
                    // When another document is active than the one being edited, the occurrence is
                    // reached through its node in the "Modellstruktur" browser pane of the active
                    // document, and that node's NativeObject is highlighted instead.
                    if (inventorApp.ActiveDocument == inventorApp.ActiveEditDocument)
                    {
                        selectedObjects.Add(componentOccurrence);
                    }
                    else
                    {
                        browserNode = inventorApp.ActiveDocument.BrowserPanes["Modellstruktur"]
                            .GetBrowserNodeFromObject(componentOccurrence);
                        selectedObjects.Add(browserNode.NativeObject);
                    }
                }
                catch { }
            }
            // The set is created once, with the color ColorRGBO.Gelb, in the document active at
            // that moment, and is cleared and refilled on every selection change.
            if (highlightSet == null)
            {
                highlightSet = inventorApp.ActiveDocument.CreateHighlightSet();
                highlightSet.Color = InventorColorExtensions.CreateColorFromRGBO(inventorApp.TransientObjects, InventorColorExtensions.ColorRGBO.Gelb);
            }
            highlightSet.Clear();
            if (selectedObjects.Count > 0)
            {
                highlightSet.AddMultipleItems(selectedObjects);
            }
        }

        /// <summary>
        /// Keeps the grid's table for the next opening when checkBox3 is checked. If no search has
        /// run, DataSource is null and so is the kept value. Close then raises FormClosing, which
        /// selects the highlighted parts.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (checkBox3.Checked)
            {
                this.LetzterAuswahlsatz = (System.Data.DataTable)dataGridView1.DataSource;
            }
            else
            {
                this.LetzterAuswahlsatz = null;
            }

            this.Close();
        }

        /// <summary>
        /// Runs on every way of closing, not only through button3. It saves the keep-selection
        /// choice, removes the highlight, and turns the last grid selection into the active
        /// document's selection.
        /// </summary>
        private void frmSuchen_FormClosing(object sender, FormClosingEventArgs e)
        {
            ITiPropertyBrowser2025.Properties.Settings.Default.AuswahlsatzBeibehalten = checkBox3.Checked;
            ITiPropertyBrowser2025.Properties.Settings.Default.Save();

            if (highlightSet != null)
            {
                highlightSet.Clear();
            }
            if (selectedObjects != null)
            {
                if (selectedObjects.Count > 0)
                {
                    inventorApp.ActiveDocument.SelectSet.SelectMultiple(selectedObjects);
                }
            }
        }

        /// <summary>
        /// Writes the table currently bound to the grid, including a placeholder row if one is
        /// shown, to the chosen file. Any exception is shown with its full text, and the form stays
        /// open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = StringTable.GetString(28385);
                saveFileDialog.Title = Translator.Translate("Inventor-iProperties suchen und exportieren",732);

                if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    ExcelExporter.ExportDataTable((DataTable)this.dataGridView1.DataSource, saveFileDialog.FileName, null, null);
                }
            }
            catch (Exception fehler)
            {
                MessageBox.Show(this, fehler.ToString(),
                     Translator.Translate("Inventor-iProperties suchen und exportieren",732),
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds and wires the controls. Defaults the handlers rely on: comboBox2 and the value
        /// panel start disabled, checkBox1 starts checked but disabled, radioButton1 starts checked
        /// with both radio buttons disabled, and the grid is read-only with whole-row selection.
        /// The constructor then replaces the texts of the translated controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmSuchen));
            this.lblIProperty = new Label();
            this.comboBox1 = new ComboBox();
            this.lblValue = new Label();
            this.comboBox2 = new ComboBox();
            this.lblCondition = new Label();
            this.tableLayoutValue = new TableLayoutPanel();
            this.textBox3 = new TextBox();
            this.comboBoxValue = new ComboBox();
            this.dateTimePicker1 = new DateTimePicker();
            this.dataGridView1 = new DataGridView();
            this.button3 = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.checkBox1 = new CheckBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.checkBox3 = new CheckBox();
            this.button1 = new Button();
            this.button4 = new Button();
            this.tableLayoutValue.SuspendLayout();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            this.SuspendLayout();
            this.lblIProperty.AutoSize = true;
            this.lblIProperty.Location = new Point(12, 23);
            this.lblIProperty.Name = StringTable.GetString(29101);
            this.lblIProperty.Size = new Size(154, 13);
            this.lblIProperty.TabIndex = 0;
            this.lblIProperty.Text = StringTable.GetString(28984);
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(184, 20);
            this.comboBox1.Name = StringTable.GetString(28967);
            this.comboBox1.Size = new Size(194, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.DropDown += new EventHandler(this.comboBox1_DropDown);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.KeyUp += new KeyEventHandler(this.comboBox1_KeyUp);
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(12, 77);
            this.lblValue.Name = StringTable.GetString(28178);
            this.lblValue.Size = new Size(149, 13);
            this.lblValue.TabIndex = 0;
            this.lblValue.Text = StringTable.GetString(28171);
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Enabled = false;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[]
            {
                StringTable.GetString(29069),
                StringTable.GetString(29056)
            });
            this.comboBox2.Location = new Point(184, 47);
            this.comboBox2.Name = StringTable.GetString(29060);
            this.comboBox2.Size = new Size(148, 21);
            this.comboBox2.Sorted = true;
            this.comboBox2.TabIndex = 26;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.lblCondition.AutoSize = true;
            this.lblCondition.Location = new Point(11, 50);
            this.lblCondition.Name = StringTable.GetString(28202);
            this.lblCondition.Size = new Size(58, 13);
            this.lblCondition.TabIndex = 27;
            this.lblCondition.Text = StringTable.GetString(28195);
            this.tableLayoutValue.ColumnCount = 1;
            this.tableLayoutValue.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutValue.Controls.Add(this.textBox3, 0, 0);
            this.tableLayoutValue.Controls.Add(this.comboBoxValue, 0, 1);
            this.tableLayoutValue.Controls.Add(this.dateTimePicker1, 0, 2);
            this.tableLayoutValue.Enabled = false;
            this.tableLayoutValue.Location = new Point(184, 74);
            this.tableLayoutValue.Name = StringTable.GetString(29174);
            this.tableLayoutValue.RowCount = 3;
            this.tableLayoutValue.RowStyles.Add(new RowStyle());
            this.tableLayoutValue.RowStyles.Add(new RowStyle());
            this.tableLayoutValue.RowStyles.Add(new RowStyle());
            this.tableLayoutValue.Size = new Size(194, 73);
            this.tableLayoutValue.TabIndex = 28;
            this.textBox3.Dock = DockStyle.Top;
            this.textBox3.Location = new Point(0, 0);
            this.textBox3.Margin = new Padding(0);
            this.textBox3.Name = StringTable.GetString(28189);
            this.textBox3.Size = new Size(194, 20);
            this.textBox3.TabIndex = 0;
            this.comboBoxValue.Dock = DockStyle.Top;
            this.comboBoxValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxValue.FormattingEnabled = true;
            this.comboBoxValue.Location = new Point(0, 20);
            this.comboBoxValue.Margin = new Padding(0);
            this.comboBoxValue.Name = StringTable.GetString(28219);
            this.comboBoxValue.Size = new Size(194, 21);
            this.comboBoxValue.Sorted = true;
            this.comboBoxValue.TabIndex = 1;
            this.comboBoxValue.Visible = false;
            this.dateTimePicker1.Dock = DockStyle.Top;
            this.dateTimePicker1.Location = new Point(0, 41);
            this.dateTimePicker1.Margin = new Padding(0);
            this.dateTimePicker1.Name = StringTable.GetString(28235);
            this.dateTimePicker1.Size = new Size(194, 20);
            this.dateTimePicker1.TabIndex = 2;
            this.dateTimePicker1.Visible = false;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(15, 187);
            this.dataGridView1.Name = StringTable.GetString(28872);
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(367, 235);
            this.dataGridView1.TabIndex = 30;
            this.dataGridView1.SelectionChanged += new EventHandler(this.dataGridView1_SelectionChanged);
            this.button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button3.Location = new Point(307, 428);
            this.button3.Name = StringTable.GetString(29090);
            this.button3.Size = new Size(75, 23);
            this.button3.TabIndex = 62;
            this.button3.Text = StringTable.GetString(29072);
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new Point(63, 115);
            this.checkBox1.Name = StringTable.GetString(29042);
            this.checkBox1.Size = new Size(117, 17);
            this.checkBox1.TabIndex = 63;
            this.checkBox1.Text = StringTable.GetString(29031);
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Enabled = false;
            this.radioButton1.Location = new Point(63, 138);
            this.radioButton1.Name = StringTable.GetString(28870);
            this.radioButton1.Size = new Size(212, 17);
            this.radioButton1.TabIndex = 64;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = StringTable.GetString(29144);
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Enabled = false;
            this.radioButton2.Location = new Point(63, 161);
            this.radioButton2.Name = StringTable.GetString(29116);
            this.radioButton2.Size = new Size(221, 17);
            this.radioButton2.TabIndex = 64;
            this.radioButton2.Text = StringTable.GetString(28943);
            this.radioButton2.UseVisualStyleBackColor = true;
            this.checkBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.checkBox3.AutoSize = true;
            this.checkBox3.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBox3.Location = new Point(76, 432);
            this.checkBox3.Name = StringTable.GetString(28901);
            this.checkBox3.Size = new Size(221, 17);
            this.checkBox3.TabIndex = 65;
            this.checkBox3.Text = StringTable.GetString(28305);
            this.checkBox3.UseVisualStyleBackColor = true;
            this.button1.Image = ITiPropertyBrowser2025.Properties.Resources.Speichern_Excel32;
            this.button1.Location = new Point(340, 136);
            this.button1.Name = StringTable.GetString(28264);
            this.button1.Size = new Size(42, 42);
            this.button1.TabIndex = 29;
            this.toolTip1.SetToolTip(this.button1, StringTable.GetString(28256));
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button4.Image = ITiPropertyBrowser2025.Properties.Resources.Lupe32;
            this.button4.Location = new Point(15, 115);
            this.button4.Name = StringTable.GetString(28339);
            this.button4.Size = new Size(42, 63);
            this.button4.TabIndex = 29;
            this.toolTip1.SetToolTip(this.button4, StringTable.GetString(28323));
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(394, 461);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.tableLayoutValue);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.lblIProperty);
            this.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(StringTable.GetString(28895));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.GetString(29001);
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = StringTable.GetString(28995);
            this.FormClosing += new FormClosingEventHandler(this.frmSuchen_FormClosing);
            this.Load += new EventHandler(this.frmSuchen_Load);
            this.tableLayoutValue.ResumeLayout(false);
            this.tableLayoutValue.PerformLayout();
            ((ISupportInitialize)this.dataGridView1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        ///Verwendete Ressourcen bereinigen. 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds toolTip1, which is disposed with it. The other controls are
            // disposed through the form's control collection in base.Dispose.
            if (disposing && components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
