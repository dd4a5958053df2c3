/*
 * Shows a modal WinForms dialog that writes one Inventor property onto either a document or a
 * component occurrence. The property's name and value type come from an iPropInfo. The constructor
 * translates the captions, and Load selects the fixed value type. That selection's handler then
 * shows one of three editors, all placed at one spot. TextChanged and ValueChanged handlers switch
 * the OK button on and off. OK turns the editor's content into a string, DateTime, double or bool
 * and passes it to the static iPropertyHinzu, which creates or overwrites the property while
 * toggling the shared frmIPropBrowser.IsInitialized flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Inventor;
using IT2023Translate;
using TR = IT2023Translate;
using TextBox = System.Windows.Forms.TextBox;

namespace ITiPropertyBrowser2025
{
    public class frmIPropNeuAnlegen : Form
    {
        /// <summary>
        /// Used only when calling iPropertyHinzu and, inside it, to allow library documents to be
        /// modified for a moment.
        /// </summary>
        private Inventor.Application invApp;
        /// <summary>
        /// The constructor sets exactly one of doc and occ; iPropertyHinzu uses doc == null to
        /// choose the occurrence path.
        /// </summary>
        private Document doc;
        private ComponentOccurrence occ;
        /// <summary>
        /// Supplies the name, the type label, the optional value list and the Eindeutig and Fix
        /// flags that decide how the editors are set up.
        /// </summary>
        private iPropInfo ip;
        private TextBoxContextMenuHandler valueContextMenu;
        private IContainer components;
        private Button bCancel;
        private ComboBox cbWerte;
        private DateTimePicker dtpWerte;
        private TextBox tbWerte;
        private Label label2;
        private Label label3;
        private ComboBox cbWertetypen;
        private TextBox tbName;
        private Label label5;
        private Button bOK;

        /// <summary>
        /// Throws when the parent is neither a Document nor a ComponentOccurrence, so a built form
        /// always has one target.
        /// </summary>
        public frmIPropNeuAnlegen(Inventor.Application _oApp, object propertySetsParent, iPropInfo _ip)
        {
            invApp = _oApp;
            if (propertySetsParent is Document)
                doc = (Document)propertySetsParent;
            else if (propertySetsParent is ComponentOccurrence)
                occ = (ComponentOccurrence)propertySetsParent;
            else
                throw new Exception(StringTable.GetString(8375));
            ip = _ip;
            InitializeComponent();
            // Owner drawing makes cbWerte_DrawItem paint every list entry, so entries flagged
            // through cbWerte.Tag can be struck through.
            cbWerte.DrawMode = DrawMode.OwnerDrawFixed;

            valueContextMenu = new TextBoxContextMenuHandler(tbWerte, new List<iPropInfo>() { ip }, ip.iPropName);
            Text = TR.Translator.Translate(StringTable.GetString(10542), 102, "", "");
            label5.Text = TR.Translator.Translate(StringTable.GetString(13508), 501, "", "");
            label3.Text = TR.Translator.Translate(StringTable.GetString(13431), 105, "", "");
            // Replaces the designer items with translated labels; Load later matches
            // ip.iPropWerteTyp against these texts.
            cbWertetypen.Items.Clear();
            cbWertetypen.Items.AddRange(new object[] {
            TR.Translator.Translate(StringTable.GetString(13408), 106, "", ""),
            TR.Translator.Translate(StringTable.GetString(13396), 107, "", ""),
            TR.Translator.Translate(StringTable.GetString(13387), 108, "", ""),
            TR.Translator.Translate(StringTable.GetString(13377), 109, "", ""),
            TR.Translator.Translate(StringTable.GetString(13382), 110, "", "")});
            label2.Text = TR.Translator.Translate(StringTable.GetString(13522), 502, "", "");
            cbWerte.Items.Clear();
            // These two translated items are what the combo box offers when the property has no
            // value list and the type branch for translator id 110 shows it.
            cbWerte.Items.AddRange(new object[] {
            TR.Translator.Translate(StringTable.GetString(13461), 22, "", ""),
            TR.Translator.Translate(StringTable.GetString(13424), 23, "", "")});
            bOK.Text = TR.Translator.Translate(StringTable.GetString(13512), 503, "", "");
            bCancel.Text = TR.Translator.Translate(StringTable.GetString(13550), 104, "", "");
        }

        /// <summary>
        /// OK starts disabled; the type selection below may switch it on again.
        /// </summary>
        private void frmIPropNeuAnlegen_Load(object sender, EventArgs e)
        {
            bOK.Enabled = false;
            // FindString returns the first item starting with the type text, ignoring case, or -1.
            // Setting SelectedIndex raises cbWertetypen_SelectedIndexChanged right away, which
            // picks and sets up the editor.
            cbWertetypen.SelectedIndex = cbWertetypen.FindString(ip.iPropWerteTyp);
            // Disabled after the selection, so the user cannot change the type, only the value.
            cbWertetypen.Enabled = false;
            // The date picker and combo box are moved onto the text box's position, so whichever
            // one is visible sits in the same place.
            dtpWerte.Location = tbWerte.Location;
            cbWerte.Location = tbWerte.Location;
            tbName.Text = ip.iPropName;
            tbName.ReadOnly = true;
        }

        private void frmIPropNeuAnlegen_Shown(object sender, EventArgs e)
        {
            // Shown runs after Load has set visibility, so focus goes to the editor that is
            // showing, checked in this order.
            if (tbWerte.Visible)
            {
                tbWerte.Focus();
            }
            else if (dtpWerte.Visible)
            {
                dtpWerte.Focus();
            }
            else if (cbWerte.Visible)
            {
                cbWerte.Focus();
            }
        }

        private void cbWertetypen_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] werte;
            // All editors are disabled first; each branch below enables only the one it shows.
            tbWerte.Enabled = false;
            dtpWerte.Enabled = false;
            cbWerte.Enabled = false;

            if (!string.IsNullOrEmpty(ip.Werteliste))
                werte = ip.Werteliste.Split(StringTable.GetString(14213).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            else
                werte = new string[0];
            // A non-empty value list takes precedence over the type: the combo box is shown, and
            // the early return skips the type branches.
            if (werte.Length > 0)
            {
                tbWerte.Visible = false;
                dtpWerte.Visible = false;
                cbWerte.Visible = true;
                cbWerte.Enabled = true;
                cbWerte.Items.Clear();
                if (occ != null)
                {
                    if (ip.Eindeutig)
                    {
                        // Values for which FindOccurrenceWithProperty returns false are listed in
                        // cbWerte.Tag. ContainsItemToDiscard then matches items against that list
                        // without regard to case.
                        List<string> usedValues = new List<string>();
                        foreach (string s in werte)
                        {
                            if (!frmIPropBrowser.FindOccurrenceWithProperty(occ, s, "", out ComponentOccurrence found))
                                usedValues.Add(s);
                        }
                        cbWerte.Tag = usedValues;
                    }
                }
                cbWerte.Items.AddRange(werte);
                // Fix limits input to the listed values; otherwise free text may also be typed.
                if (ip.Fix)
                    cbWerte.DropDownStyle = ComboBoxStyle.DropDownList;
                else
                    cbWerte.DropDownStyle = ComboBoxStyle.DropDown;
                // Selecting the only entry raises cbWerte_SelectedIndexChanged, which enables OK.
                if (cbWerte.Items.Count == 1) cbWerte.SelectedIndex = 0;
                return;
            }
            // Each branch compares the selected type label with a translated text that carries the
            // same translator id (107 to 110) as one of the constructor's type items.
            if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(16204), 107, "", ""))
            {
                tbWerte.Visible = true;
                tbWerte.Enabled = true;
                dtpWerte.Visible = false;
                cbWerte.Visible = false;
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(16176), 108, "", ""))
            {
                tbWerte.Visible = false;
                dtpWerte.Visible = true;
                dtpWerte.Enabled = true;
                cbWerte.Visible = false;

                // The date branch enables OK at once, because the picker already holds a value.
                bOK.Enabled = true;
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(16132), 109, "", ""))
            {
                tbWerte.Visible = true;
                tbWerte.Enabled = true;
                dtpWerte.Visible = false;
                cbWerte.Visible = false;
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(16070), 110, "", ""))
            {
                tbWerte.Visible = false;
                dtpWerte.Visible = false;
                cbWerte.Visible = true;
                cbWerte.Enabled = true;
            }
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
        }

        private void tbWerte_KeyUp(object sender, KeyEventArgs e)
        {
            // Return on key release clicks OK, the same way in all three editors.
            if (e.KeyCode == Keys.Return)
            {
                bOK.PerformClick();
            }
        }

        private void dtpWerte_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                bOK.PerformClick();
            }
        }

        private void cbWerte_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                bOK.PerformClick();
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            object wert = null;

            // The branches convert the visible editor's content to a string, DateTime, double or
            // bool, chosen by the selected type label.
            if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(15889), 107, "", ""))
            {
                if (cbWerte.Visible)
                {
                    // A DropDownList only allows list entries, so the selected item is read; a
                    // free-text combo box is read through Text.
                    if (cbWerte.DropDownStyle == ComboBoxStyle.DropDownList)
                        wert = cbWerte.SelectedItem.ToString();
                    else
                        wert = cbWerte.Text;
                }
                else
                    wert = tbWerte.Text;
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(15892), 108, "", ""))
            {
                // When the picker's checkbox is cleared, the fixed DateTime built below is written
                // instead of the picker value.
                if (dtpWerte.Checked == true)
                    wert = dtpWerte.Value;
                else
                    wert = new DateTime(1601, 1, 1);
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(15872), 109, "", ""))
            {
                string val;

                if (cbWerte.Visible)
                {
                    if (cbWerte.DropDownStyle == ComboBoxStyle.DropDownList)
                        val = frmIPropBrowser.FixNumberDecimalSeparator(cbWerte.SelectedItem.ToString());
                    else
                        val = frmIPropBrowser.FixNumberDecimalSeparator(cbWerte.Text);
                }
                else
                    val = frmIPropBrowser.FixNumberDecimalSeparator(tbWerte.Text);

                // Parsing uses the current culture; on failure an error is shown and the dialog
                // stays open.
                if (!Double.TryParse(frmIPropBrowser.FixNumberDecimalSeparator(val), out double d))
                {
                    MessageBoxEx.Show(StringTable.GetString(497) + val + StringTable.GetString(437), Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    return;
                }
                else
                    wert = d;
            }
            else if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(229), 110, "", ""))
            {
                // Yields true only when the selected item's text equals string 1922; any other
                // entry yields false.
                if (cbWerte.SelectedItem.ToString() == StringTable.GetString(1922))
                    wert = true;
                else
                    wert = false;
            }

            // wert stays null only when the selected type label matched none of the four branches.
            if (wert == null)
            {
                MessageBoxEx.Show(this, StringTable.GetString(1927), Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            DialogResult res = iPropertyHinzu(invApp, doc, occ, ip, wert, true);
            // Retry from the uniqueness prompt keeps the dialog open for another value; OK or
            // Abort become the dialog result and close the form.
            if (res != DialogResult.Retry)
            {
                DialogResult = res;
                frmIPropBrowser.IsInitialized = false;
                Close();
            }
        }

        /// <summary>
        /// Writes val into the property set named by string 1619, on the document or, when doc is
        /// null, on the occurrence. It adds the property if it is missing and otherwise overwrites
        /// its value. frmIPropBrowser.IsInitialized is set to true for the duration of the write
        /// and then set back to the value saved in wasInitialized. Retry, and Abort from the uniqueness
        /// prompt, tell the caller to keep the dialog open or stop. After a write attempt, the
        /// result is always OK, even when the write failed and the error message was shown.
        /// </summary>
        public static DialogResult iPropertyHinzu(Inventor.Application invApp, Document doc, ComponentOccurrence occ, iPropInfo propInfo, object val, bool checkUnique = true)
        {
            PropertySet ps = null;
            // The flag is saved here and restored before the normal returns below.
            bool wasInitialized = frmIPropBrowser.IsInitialized;

            frmIPropBrowser.IsInitialized = true;

            if (doc == null)
            {
                // Occurrence property sets are only touched when the host's major version is above
                // 25.
                if (((Inventor.Application)occ.Application).SoftwareVersion.Major > 25)
                {
                    try
                    {
                        if (!occ.OccurrencePropertySetsEnabled)
                            occ.OccurrencePropertySetsEnabled = true;
                    }
                    catch
                    {
                        MessageBox.Show(TR.Translator.Translate(StringTable.GetString(1583), 504, "", ""), StringTable.GetString(2506),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return DialogResult.Abort;
                    }
                    try
                    {
                        // When the flag is enabled but no sets exist, it is switched off and on
                        // again before the set is looked up by name.
                        if (occ.OccurrencePropertySets.Count == 0)
                        {
                            occ.OccurrencePropertySetsEnabled = false;
                            occ.OccurrencePropertySetsEnabled = true;
                        }
                        ps = occ.OccurrencePropertySets[StringTable.GetString(1619)];
                    }
                    catch
                    {
                        MessageBox.Show(TR.Translator.Translate(StringTable.GetString(2492), 506, "", ""), StringTable.GetString(2506),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return DialogResult.Abort;
                    }

                    // When FindOccurrenceWithProperty returns false, the warning names occ2. Abort
                    // or Retry are returned at once with the flag restored; Ignore goes on to
                    // write the value.
                    if (checkUnique)
                        if (propInfo.Eindeutig)
                            if (!frmIPropBrowser.FindOccurrenceWithProperty(occ, val, "", out ComponentOccurrence occ2))
                            {
                                DialogResult res = MessageBox.Show(TR.Translator.Translate(StringTable.GetString(2390), 46, propInfo.iPropName, "") +
                                                                    StringTable.GetString(2321) + TR.Translator.Translate(StringTable.GetString(2322), 47, occ2.Name, ""), StringTable.GetString(2506), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
                                if (res != DialogResult.Ignore)
                                {
                                    frmIPropBrowser.IsInitialized = wasInitialized;
                                    return res;
                                }
                            }
                }
            }
            else
                ps = doc.PropertySets[StringTable.GetString(1619)];

            Property p = null;

            // Names are compared in upper case, so for example "Material" matches "MATERIAL"; the
            // first match wins.
            foreach (Property pr in ps)
            {
                if (pr.Name.ToUpper() == propInfo.iPropName.ToUpper())
                {
                    p = pr;
                    break;
                }
            }
            bool eingetragen = false;
            bool bbEditChange = false;
            // Only a document that cannot be modified, with the BibliotheksordnerEdit setting on,
            // gets library modification switched on; bbEditChange records this so the flag is
            // reset only when it was set here.
            if (doc != null)
                if (!doc.IsModifiable)
                    if (Properties.Settings.Default.BibliotheksordnerEdit)
                    {
                        invApp._LibraryDocumentModifiable = true;
                        bbEditChange = true;
                    }

            if (p == null)
            {
                try
                {
                    // NeuAnlegen is cleared only when Add succeeds; a failed add leaves it
                    // unchanged.
                    p = ps.Add(val, propInfo.iPropName);
                    eingetragen = true;
                    propInfo.NeuAnlegen = false;
                }
                catch
                {
                    eingetragen = false;
                }
            }
            else
            {
                try
                {
                    p.Value = val;
                    eingetragen = true;
                }
                catch
                {
                    eingetragen = false;
                }
            }

            // Both write attempts catch their exceptions, so this reset is always reached before
            // the error message.
            if (bbEditChange) invApp._LibraryDocumentModifiable = false;

            // Eintrag nicht erfolgreich
            if (!eingetragen)
            {
                MessageBoxEx.Show(TR.Translator.Translate(StringTable.GetString(2269), 505, "", ""), StringTable.GetString(2506), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            frmIPropBrowser.IsInitialized = wasInitialized;
            return DialogResult.OK;
        }

        /// <summary>
        /// The button's DialogResult of Cancel sets the form result; Close just ends the dialog.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tbWerte_TextChanged(object sender, EventArgs e)
        {
            // Checks only apply to the type label with translator id 109; for any other type,
            // every text enables OK.
            if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(2135), 109, "", ""))
            {
                if (tbWerte.Text.Length > 0)
                {
                    if (!Double.TryParse(frmIPropBrowser.FixNumberDecimalSeparator(tbWerte.Text), out _))
                    {
                        // Clearing the text raises this handler again with empty text, which
                        // enables OK; the message and the next line then disable it, so OK ends up
                        // off.
                        tbWerte.Text = "";
                        MessageBoxEx.Show(this, TR.Translator.Translate(StringTable.GetString(3042), 507, "", ""), StringTable.GetString(3006), MessageBoxButtons.OK);
                        bOK.Enabled = false;
                    }
                    else
                        bOK.Enabled = true;
                }
                else
                    bOK.Enabled = true;
            }
            else
                bOK.Enabled = true;
        }

        private void cbWerte_TextChanged(object sender, EventArgs e)
        {
            // Same rule as tbWerte_TextChanged, applied to text typed into the combo box.
            if (cbWertetypen.SelectedItem.ToString() == TR.Translator.Translate(StringTable.GetString(2960), 109, "", ""))
            {
                if (cbWerte.Text.Length > 0)
                {
                    if (!Double.TryParse(frmIPropBrowser.FixNumberDecimalSeparator(cbWerte.Text), out _))
                    {
                        cbWerte.Text = "";
                        MessageBoxEx.Show(this, TR.Translator.Translate(StringTable.GetString(2883), 507, "", ""), StringTable.GetString(2847), MessageBoxButtons.OK);
                        bOK.Enabled = false;
                    }
                    else
                        bOK.Enabled = true;
                }
                else
                    bOK.Enabled = true;
            }
            else
                bOK.Enabled = true;
        }

        private void dtpWerte_ValueChanged(object sender, EventArgs e)
        {
            // OK follows the picker's checkbox: it is enabled only while a date is checked.
            if (dtpWerte.Checked)
                bOK.Enabled = true;
            else
                bOK.Enabled = false;
        }

        private void cbWerte_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 has no item to draw.
            if (e.Index == -1)
                return;

            ComboBox cb = (ComboBox)sender;

            // Entries listed in cbWerte.Tag are painted struck through in grey on the window
            // background, with no selection highlight or focus rectangle.
            if (ContainsItemToDiscard(cb, e.Index))
            {
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                // The strikeout font is created for this one draw and disposed right after it;
                // cb.Font itself is left untouched.
                using (Font font = new Font(cb.Font, FontStyle.Strikeout))
                    e.Graphics.DrawString(cb.Items[e.Index].ToString(), font, Brushes.LightSlateGray, e.Bounds);
                return;
            }
            e.DrawBackground();

            // Selected entries use highlight text on the highlighted background that
            // DrawBackground painted.
            Brush brush = (e.State & DrawItemState.Selected) > 0 ? SystemBrushes.HighlightText : SystemBrushes.ControlText;
            e.Graphics.DrawString(cb.Items[e.Index].ToString(), cb.Font, brush, e.Bounds);
            e.DrawFocusRectangle();
        }

        private bool ContainsItemToDiscard(ComboBox cb, int index)
        {
            // An item is drawn as discarded when its text is in the Tag list, case ignored. A Tag
            // that is not a list discards nothing.
            if (cb.Tag is List<string>)
                if (((List<string>)cb.Tag).Contains(cb.Items[index].ToString(), StringComparer.CurrentCultureIgnoreCase))
                    return true;
            return false;
        }

        private void cbWerte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection enables OK, including entries drawn as struck through.
            bOK.Enabled = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The constructor then replaces its captions and item lists,
        /// and Load repositions cbWerte and dtpWerte, which start hidden. AcceptButton and
        /// CancelButton link Enter and Escape to bOK and bCancel.
        /// </summary>
        private void InitializeComponent()
        {
            bCancel = new System.Windows.Forms.Button();
            cbWertetypen = new System.Windows.Forms.ComboBox();
            cbWerte = new System.Windows.Forms.ComboBox();
            dtpWerte = new System.Windows.Forms.DateTimePicker();
            tbWerte = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            tbName = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            bOK = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 83);
            label2.Name = StringTable.GetString(4973);
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 4;
            label2.Text = StringTable.GetString(2728);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 50);
            label3.Name = StringTable.GetString(4131);
            label3.Size = new System.Drawing.Size(27, 13);
            label3.TabIndex = 2;
            label3.Text = StringTable.GetString(4882);
            // 
            // cbWertetypen
            // 
            cbWertetypen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbWertetypen.FormattingEnabled = true;
            cbWertetypen.Items.AddRange(new object[] { StringTable.GetString(4932), StringTable.GetString(4917), StringTable.GetString(4904), StringTable.GetString(4910), StringTable.GetString(4903) });
            cbWertetypen.Location = new System.Drawing.Point(70, 47);
            cbWertetypen.Margin = new System.Windows.Forms.Padding(6);
            cbWertetypen.Name = StringTable.GetString(4825);
            cbWertetypen.Size = new System.Drawing.Size(232, 21);
            cbWertetypen.TabIndex = 3;
            cbWertetypen.SelectedIndexChanged += cbWertetypen_SelectedIndexChanged;
            // 
            // cbWerte
            // 
            cbWerte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbWerte.FormattingEnabled = true;
            cbWerte.Items.AddRange(new object[] { StringTable.GetString(4873), StringTable.GetString(4874) });
            cbWerte.Location = new System.Drawing.Point(105, -1);
            cbWerte.Name = StringTable.GetString(4865);
            cbWerte.Size = new System.Drawing.Size(232, 21);
            cbWerte.TabIndex = 7;
            cbWerte.Visible = false;
            cbWerte.DrawItem += cbWerte_DrawItem;
            cbWerte.SelectedIndexChanged += cbWerte_SelectedIndexChanged;
            cbWerte.TextChanged += cbWerte_TextChanged;
            cbWerte.KeyUp += cbWerte_KeyUp;
            // 
            // dtpWerte
            // 
            dtpWerte.Location = new System.Drawing.Point(105, 26);
            dtpWerte.Name = StringTable.GetString(4858);
            dtpWerte.ShowCheckBox = true;
            dtpWerte.Size = new System.Drawing.Size(232, 22);
            dtpWerte.TabIndex = 6;
            dtpWerte.Visible = false;
            dtpWerte.ValueChanged += dtpWerte_ValueChanged;
            dtpWerte.KeyUp += dtpWerte_KeyUp;
            // 
            // tbWerte
            // 
            tbWerte.Location = new System.Drawing.Point(70, 80);
            tbWerte.Margin = new System.Windows.Forms.Padding(6);
            tbWerte.Name = StringTable.GetString(4962);
            tbWerte.Size = new System.Drawing.Size(232, 22);
            tbWerte.TabIndex = 5;
            tbWerte.TextChanged += tbWerte_TextChanged;
            tbWerte.KeyUp += tbWerte_KeyUp;
            // 
            // bCancel
            // 
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(227, 109);
            bCancel.Name = StringTable.GetString(4957);
            bCancel.Size = new System.Drawing.Size(75, 23);
            bCancel.TabIndex = 9;
            bCancel.Text = StringTable.GetString(5034);
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += bCancel_Click;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 18);
            label5.Name = StringTable.GetString(5045);
            label5.Size = new System.Drawing.Size(39, 13);
            label5.TabIndex = 0;
            label5.Text = StringTable.GetString(5065);
            // 
            // bOK
            // 
            bOK.Location = new System.Drawing.Point(141, 109);
            bOK.Name = StringTable.GetString(5071);
            bOK.Size = new System.Drawing.Size(80, 23);
            bOK.TabIndex = 8;
            bOK.Text = StringTable.GetString(4936);
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += bOK_Click;
            // 
            // tbName
            // 
            tbName.Location = new System.Drawing.Point(70, 15);
            tbName.Margin = new System.Windows.Forms.Padding(6);
            tbName.Name = StringTable.GetString(5052);
            tbName.Size = new System.Drawing.Size(232, 22);
            tbName.TabIndex = 1;
            tbName.TextChanged += tbName_TextChanged;
            // 
            // frmIPropNeuAnlegen
            // 
            AcceptButton = bOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(315, 145);
            Controls.Add(bOK);
            Controls.Add(cbWerte);
            Controls.Add(dtpWerte);
            Controls.Add(tbWerte);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(cbWertetypen);
            Controls.Add(tbName);
            Controls.Add(label5);
            Controls.Add(bCancel);
            Font = new System.Drawing.Font(StringTable.GetString(5101), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringTable.GetString(5092);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = StringTable.GetString(5117);
            Load += frmIPropNeuAnlegen_Load;
            Shown += frmIPropNeuAnlegen_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
