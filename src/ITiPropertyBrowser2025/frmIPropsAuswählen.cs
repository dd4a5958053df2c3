/*
 * Dialog in which the user picks properties, orders them and sets flags for each, then hands them
 * back through rückgabeListe. The chosen properties live in DataTables of one DataSet kept in
 * dataGridView1.Tag. Each table is a named preset listed in tableComboBox, and the selected table
 * is bound to the grid. Form_Load calls LadeKonfig, whose combo selection runs
 * cmbKonfiguration_SelectedIndexChanged to bind and format a table; the list on the left then
 * drops the names the grid already holds. Entries move between that list and the grid through the
 * add and remove buttons, and presets can be copied, deleted or exchanged with a spreadsheet. OK
 * turns each grid row into an iPropInfo and writes the whole DataSet back as XML, while options,
 * window position and size go to application settings as they change or when the form closes.
 */
using static IT2023Translate.Translator;

using LicenceApiClient;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025;

public class frmIPropsAuswählen : Form
{
    /// <summary>
    /// WndProc answers WM_NCHITTEST (0x84) with these Win32 hit-test codes, so that Windows treats
    /// the points near the edges of this borderless form as resize edges and corners.
    /// </summary>
    private const int WMNCHITTEST = 0x84;
    private const int HTLEFT = 0xA;
    private const int HTRIGHT = 0xB;
    private const int HTTOP = 0xC;
    private const int HTTOPLEFT = 0xD;
    private const int HTTOPRIGHT = 0xE;
    private const int HTBOTTOM = 0xF;
    private const int HTBOTTOMLEFT = 0x10;
    private const int HTBOTTOMRIGHT = 0x11;

    /// <summary>
    /// This is set by MouseDown on the title panel or title label and cleared by MouseUp. MouseMove
    /// only moves the form while it is true.
    /// </summary>
    private bool MouseIsDown;

    /// <summary>
    /// This is the grab point, in the coordinates of whichever control raised MouseDown.
    /// PnlTitle_MouseMove subtracts it to keep the cursor on the same spot.
    /// </summary>
    private Point MouseDownLocation;

    /// <summary>
    /// This is the file name part that LadeKonfig and SaveKonfig put between the language folder
    /// and a fixed ending, so both calls address the same settings file.
    /// </summary>
    private string nameKonfigDateiOhneEndung;

    /// <summary>
    /// This is used only for the fallback window position in Form_Load, when the saved position
    /// lies on no screen.
    /// </summary>
    private Inventor.Application ThisApplication;

    /// <summary>
    /// This container owns the ToolTip and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// This lists the properties that can still be added. It is sorted ascending and column 1 holds
    /// the type text. An item returned from the grid carries its value list in the Tag of its type
    /// sub-item and its system flag in the item's own Tag.
    /// </summary>
    private ListView lstLetzteAuswahl;
    private ColumnHeader columnHeader1;
    private Button btnAbbruch;
    private Button btnOk;
    private Label lblVerfügbareIProperties;
    private Button btnBenDefIPropHinzufügen;
    private Button btnListeneintragLöschen;
    private ColumnHeader columnHeader2;
    private Label lblGewählteIProperties;
    private Button btnVariableHinzufügen;
    private Button btnVariableEntfernen;
    private Button btnNachUnten;
    private Button btnNachOben;
    private CheckBox chkMitEingabetasteWeiter;
    /// <summary>
    /// The grid shows the selected preset. Its DataSource is that DataTable and its Tag is the
    /// DataSet of all presets. The code addresses the nine columns by index 0 to 8 as well as by
    /// name.
    /// </summary>
    private DataGridView dataGridView1;
    private CheckBox chkAngeforderteEingabenAnzeigen;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private CheckBox ChkBibliotheksordnerEdit;
    private Panel pnlTitle;
    private Label lblVersion;
    private Button btnMinimieren;
    private Button btnSchließen;
    private Label LblTitle;
    private LinkLabel linkLabelHilfe;
    private Panel pnlUnten;
    private Panel pnlHaupt;
    private CheckBox chkCustomResetOfAppearance;
    private DataGridViewTextBoxColumn colName;
    private DataGridViewTextBoxColumn colTyp;
    private DataGridViewCheckBoxColumn colNurLesen;
    private DataGridViewTextBoxColumn colWerteliste;
    private DataGridViewCheckBoxColumn colFix;
    private DataGridViewCheckBoxColumn colDatei;
    private DataGridViewCheckBoxColumn colExemplar;
    private DataGridViewCheckBoxColumn colEindeutig;
    private Panel pnlSaveVorlageZuPos;
    private Button btnSaveIpropVorlage;
    private TextBox txtNamePresetVendor;
    private Label lblVorlageSchließen;
    private Label lblVorlageName;
    private Button btnVorlageLoeschen;
    private Button btnEditIPropVorlage;
    private Button btnSaveIPropExcel;
    private Button btnLoadIPropExcel;
    private ToolTip toolTip;
    /// <summary>
    /// The entries are the table names of the DataSet in dataGridView1.Tag. Changing the selection
    /// binds the table of that name.
    /// </summary>
    internal ComboBox tableComboBox;
    private FlowLayoutPanel flpMasseeigenschaften;
    private Label LblHerkunftMasseEigenschaften;
    private RadioButton Radio1MasseEigenschaftenInBG;
    private RadioButton Radio2MasseEigenschaftenInBG;
    private RadioButton Radio3MasseEigenschaftenInBG;
    private TableLayoutPanel tlpEinstellungen;
    private FlowLayoutPanel flpOkAbbruch;
    private FlowLayoutPanel flpMaxExemplare;
    private Label lblMaxExemplare;
    private NumericUpDown numMaxExemplare;
    private Button btnLizenz;
    private Button btnUpdateCheck;
    private Syncfusion.Windows.Forms.Tools.CheckBoxAdv chkAutoUpdateCheck;
    private FlowLayoutPanel flpLizenzUpdate;

    /// <summary>
    /// MoveListViewItems uses this to choose between moving up and moving down.
    /// </summary>
    public enum Direction
    {
        Up,
        Down
    }

    /// <summary>
    /// This stays null until OK is pressed. btnOk_Click then builds it anew with one iPropInfo per
    /// grid row, in the order the grid shows.
    /// </summary>
    public List<iPropInfo> rückgabeListe;

    /// <summary>
    /// The constructor only stores its arguments and sets texts. The settings file is read in
    /// Form_Load, so dataGridView1.Tag holds no DataSet before the form loads.
    /// </summary>
    public frmIPropsAuswählen(Inventor.Application app, string _nameKonfigDateiOhneEndung)
    {
        // This must run first, because every following line writes to controls that it creates.
        InitializeComponent();

        // The result starts as OK. ShowDialog sets it back to None, so btnOk_Click sets OK again
        // and a close without a result gives Cancel; a failed licence check gives No.
        DialogResult = DialogResult.OK;
        ThisApplication = app;

        nameKonfigDateiOhneEndung = _nameKonfigDateiOhneEndung;

        // The version label is read again below to build the window title, so it must be set
        // before that line.
        lblVersion.Text = StringTable.GetString(11875) + ITiPropertyBrowser2025.Properties.Settings.Default.Version;

        // Every caption set in InitializeComponent is replaced here with the text that Translate
        // returns for a StringTable string and a number.
        btnAbbruch.Text = Translate(StringTable.GetString(2920), 104, "", "");
        btnOk.Text = Translate(StringTable.GetString(2842), 103, "", "");

        lblVerfügbareIProperties.Text = Translate(StringTable.GetString(654), 401, "", "");
        btnBenDefIPropHinzufügen.Text = Translate(StringTable.GetString(616), 402, "", "");

        btnListeneintragLöschen.Text = Translate(StringTable.GetString(1624), 403, "", "");
        lblGewählteIProperties.Text = Translate(StringTable.GetString(3065), 404, "", "");

        btnVariableHinzufügen.Text = Translate(StringTable.GetString(766), 405, "", "");
        btnVariableEntfernen.Text = Translate(StringTable.GetString(751), 406, "", "");

        btnNachUnten.Text = Translate(StringTable.GetString(14215), 407, "", "");
        btnNachOben.Text = Translate(StringTable.GetString(14192), 408, "", "");

        // These headers belong to the eight designer columns. Binding a table later clears those
        // columns, and setAppearance sets the headers of the bound columns again.
        colName.HeaderText = Translate(StringTable.GetString(8388), 409, "", "");
        colTyp.HeaderText = Translate(StringTable.GetString(8767), 410, "", "");
        colNurLesen.HeaderText = Translate(StringTable.GetString(538), 411, "", "");
        colWerteliste.HeaderText = Translate(StringTable.GetString(533), 412, "", "");
        colFix.HeaderText = Translate(StringTable.GetString(2942), 413, "", "");
        colDatei.HeaderText = Translate(StringTable.GetString(2930), 16, "", "");
        colExemplar.HeaderText = Translate(StringTable.GetString(799), 15, "", "");
        colEindeutig.HeaderText = Translate(StringTable.GetString(772), 414, "", "");

        chkAngeforderteEingabenAnzeigen.Text = Translate(StringTable.GetString(8738), 415, "", "");

        dataGridViewTextBoxColumn1.HeaderText = Translate(StringTable.GetString(8388), 409, "", "");
        dataGridViewTextBoxColumn2.HeaderText = Translate(StringTable.GetString(8767), 410, "", "");

        ChkBibliotheksordnerEdit.Text = Translate(StringTable.GetString(1711), 416, "", "");

        LblTitle.Text = Translate(StringTable.GetString(14186), 417, "", "");
        linkLabelHilfe.Text = StringTable.GetString(14150);

        chkCustomResetOfAppearance.Text = Translate(StringTable.GetString(3289), 418, "", "");
        lblVorlageName.Text = Translate(StringTable.GetString(3207), 419, "", "");

        // These controls already got tooltips in InitializeComponent, and the later SetToolTip
        // call replaces the earlier one.
        toolTip.SetToolTip(btnLoadIPropExcel, Translate(StringTable.GetString(730), 420, "", ""));
        toolTip.SetToolTip(btnSaveIPropExcel, Translate(StringTable.GetString(689), 421, "", ""));
        toolTip.SetToolTip(btnVorlageLoeschen, Translate(StringTable.GetString(523), 422, "", ""));
        toolTip.SetToolTip(btnEditIPropVorlage, Translate(StringTable.GetString(1513), 423, "", ""));
        toolTip.SetToolTip(tableComboBox, Translate(StringTable.GetString(9627), 13, "", ""));

        columnHeader1.Text = Translate(StringTable.GetString(8388), 409, "", "");
        columnHeader2.Text = Translate(StringTable.GetString(8767), 410, "", "");

        LblHerkunftMasseEigenschaften.Text = Translate(StringTable.GetString(598), 436, "", "");
        Radio2MasseEigenschaftenInBG.Text = Translate(StringTable.GetString(1427), 437, "", "");
        Radio1MasseEigenschaftenInBG.Text = Translate(StringTable.GetString(1427), 438, "", "");
        Radio3MasseEigenschaftenInBG.Text = Translate(StringTable.GetString(2796), 439, "", "");

        // The form has no caption bar, but this title is still used as the caption of the message
        // boxes that the form shows with this.Text.
        this.Text = LblTitle.Text + StringTable.GetString(2750) + lblVersion.Text + StringTable.GetString(2736);
    }

    // Formular laden
    private void Form_Load(object sender, EventArgs e)
    {
        // The checkbox is hidden in InitializeComponent, but its state is still restored here and
        // saved again on OK.
        chkMitEingabetasteWeiter.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.MitEingabetasteWeiter;

        // This must run before the grid is read below. Inside LadeKonfig, setting
        // tableComboBox.SelectedIndex raises cmbKonfiguration_SelectedIndexChanged, which binds a
        // table and calls setAppearance.
        LadeKonfig(nameKonfigDateiOhneEndung);

        // Liste füllen, wenn sie leer ist.
        if (lstLetzteAuswahl.Items.Count == 0)
        {
            // The dialog labels from the built-in map become list entries with an empty type.
            // btnVariableHinzufügen_Click marks an entry with an empty type as a file property.
            foreach (var kvp in InventorIProperties.InternalNameToDialogLabel)
            {
                var item = new ListViewItem();
                item.Text = kvp.Value;
                item.SubItems.Add("");
                lstLetzteAuswahl.Items.Add(item);
            }

            // Four more fixed entries follow, also with an empty type. Like the others, they are
            // dropped again below when the grid already holds them.
            ListViewItem lviSep = new ListViewItem(Translate(StringTable.GetString(3133), 29, "", ""));
            lviSep.SubItems.Add("");
            lstLetzteAuswahl.Items.Add(lviSep);

            ListViewItem lviSep1 = new ListViewItem(Translate(StringTable.GetString(4089), 25, "", ""));
            lviSep1.SubItems.Add("");
            lstLetzteAuswahl.Items.Add(lviSep1);

            ListViewItem lviSep2 = new ListViewItem(Translate(StringTable.GetString(3087), 26, "", ""));
            lviSep2.SubItems.Add("");
            lstLetzteAuswahl.Items.Add(lviSep2);

            ListViewItem lviSep3 = new ListViewItem(Translate(StringTable.GetString(4083), 27, "", ""));
            lviSep3.SubItems.Add("");
            lstLetzteAuswahl.Items.Add(lviSep3);
        }

        // Einträge, die bereits in der Tabelle stehen, aus der Liste entfernen.
        foreach (ListViewItem lvi in lstLetzteAuswahl.Items)
        {
            // Only the rows of the preset bound right now are compared, exactly and with case.
            // Picking a different preset later leaves the list as it is.
            foreach (DataGridViewRow r in dataGridView1.Rows)
            {
                // A grid cell that holds null is compared as an empty string so the cast cannot
                // fail.
                if (((r.Cells[0].Value != null) ? (string)r.Cells[0].Value : "") == lvi.Text)
                {
                    lvi.Remove();
                }
            }
        }

        // The grid columns are addressed by position throughout the form. Index 7 is the "unique"
        // flag and is only toggled through the rule in dataGridView1_CellClick. Index 8 is the
        // hidden system flag.
        dataGridView1.Columns[7].ReadOnly = true;
        dataGridView1.Columns[8].Visible = false;

        // A checkbox set to a value that differs from its designer value raises its CheckedChanged
        // handler, which writes the same value back and saves the settings.
        chkAngeforderteEingabenAnzeigen.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.AngeforderteEingabenAnzeigen;

        ChkBibliotheksordnerEdit.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.BibliotheksordnerEdit;
        chkCustomResetOfAppearance.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.ResetAppearance;

        // The setting values 1, 2 and 3 map to Radio2, Radio1 and Radio3 in that order, not 1 to
        // 1. frmIPropsAuswählen_FormClosing writes the same mapping back, so both places must change
        // together.
        Radio2MasseEigenschaftenInBG.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG == 1;
        Radio1MasseEigenschaftenInBG.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG == 2;
        Radio3MasseEigenschaftenInBG.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG == 3;

        // A stored value outside 1 to 3 leaves every button unchecked. In that case Radio1 becomes
        // the default, which is then saved back as 2 when the form closes.
        if (Radio2MasseEigenschaftenInBG.Checked == false &&
            Radio1MasseEigenschaftenInBG.Checked == false &&
            Radio3MasseEigenschaftenInBG.Checked == false)
        {
            Radio1MasseEigenschaftenInBG.Checked = true;
        }

        // The cast throws if the stored value lies outside the control's 0 to 200 range.
        numMaxExemplare.Value = (decimal)ITiPropertyBrowser2025.Properties.Settings.Default.MaxExemplare;

        // Einstellungen Updatecheck
        chkAutoUpdateCheck.Checked = ITiPropertyBrowser2025.Properties.Settings.Default.AutoCheckForUpdates;

        // lstLetzteAuswahl_SelectedIndexChanged and dataGridView1_CellClick enable these buttons
        // once something is selected.
        btnListeneintragLöschen.Enabled = false;

        btnVariableEntfernen.Enabled = false;
        btnVariableHinzufügen.Enabled = false;

        // This is set again after InitializeComponent so DPI scaling applies after the controls
        // have been built and placed.
        AutoScaleMode = AutoScaleMode.Dpi;

        // InitializeComponent does not wire these drag handlers, so they are attached here. The
        // title label covers part of the panel, so it gets the same handlers.
        pnlTitle.MouseDown += PnlTitle_MouseDown;
        pnlTitle.MouseMove += PnlTitle_MouseMove;
        pnlTitle.MouseUp += PnlTitle_MouseUp;

        LblTitle.MouseDown += PnlTitle_MouseDown;
        LblTitle.MouseMove += PnlTitle_MouseMove;
        LblTitle.MouseUp += PnlTitle_MouseUp;

        // The caption buttons get hover colours and their click actions here as well.
        btnSchließen.MouseEnter += btnSchließen_MouseEnter;
        btnSchließen.MouseLeave += btnSchließen_MouseLeave;
        btnSchließen.Click += btnSchließen_Click;

        btnMinimieren.MouseEnter += btnMinimieren_MouseEnter;
        btnMinimieren.MouseLeave += btnMinimieren_MouseLeave;
        btnMinimieren.Click += btnMinimieren_Click;

        linkLabelHilfe.Click += linkLabelHilfe_Click;

        // Docked child panels leave the parent's padding free, so this 4-pixel padding shows as a
        // coloured frame around the panels.
        Padding = new Padding(4);
        BackColor = Color.FromArgb(242, 197, 106);

        // Letzte Position ermitteln
        System.Drawing.Point LetztePosition = ITiPropertyBrowser2025.Properties.Settings.Default.LetztePos;
        // Only the saved top-left corner is tested. A window whose corner lies in any screen's
        // working area is placed there, even if part of it hangs off that screen.
        bool FensterPositionIstArbeitsbereich = false;

        foreach (Screen ArbeitsschirmBildschirm in Screen.AllScreens)
        {
            var ArbeitsschirmArbeitsbereich = ArbeitsschirmBildschirm.WorkingArea;

            if (ArbeitsschirmArbeitsbereich.Contains(LetztePosition))
            {
                FensterPositionIstArbeitsbereich = true;
                if (FensterPositionIstArbeitsbereich) break;
            }

        }
        if (!FensterPositionIstArbeitsbereich)
        {
            // The fallback places the dialog 100 pixels right of and below the top-left corner of
            // the Inventor main window.
            LetztePosition = new Point(ThisApplication.Left + 100, ThisApplication.Top + 100);
        }

        this.Location = LetztePosition;
        // The size is restored without any check. MinimumSize still stops it from shrinking below
        // 856 x 507.
        this.Size = ITiPropertyBrowser2025.Properties.Settings.Default.LetzteSize;
    }

    // erlaubt Größenänderung des Forms durch Ziehen der Kanten
    protected override void WndProc(ref Message m)
    {
        // The base handler runs first so every point away from the edges keeps its default
        // hit-test result. Only the 5-pixel border band is overridden below. Because the form has
        // no border, this band is its only resize handle.
        base.WndProc(ref m);

        if (m.Msg == WMNCHITTEST)
        {
            // WM_NCHITTEST packs the cursor's screen position into LParam: the low 16 bits hold X
            // and the next 16 bits hold Y. For example, LParam 0x012C00C8 gives X = 200 and Y =
            // 300. Each half is read as a signed short, so a position left of or above a primary
            // monitor stays negative.
            var mousePos = new Point((short)((long)m.LParam & 0xFFFF), (short)((long)m.LParam >> 16 & 0xFFFF));

            // PointToClient turns the screen point into client coordinates. The 4-pixel coloured
            // frame from Form_Load therefore lies wholly inside the 5-pixel resize band.
            mousePos = PointToClient(mousePos);
            // The checks are nested so a corner wins over a plain edge. With a 998 x 571 client
            // area, the point (2, 568) falls in the left band and in the bottom band (568 >= 566),
            // so it reports HTBOTTOMLEFT.
            if (mousePos.X <= 5)
                if (mousePos.Y <= 5)
                    m.Result = (IntPtr)HTTOPLEFT;
                else if (mousePos.Y >= ClientSize.Height - 5)
                    m.Result = (IntPtr)HTBOTTOMLEFT;
                else
                    m.Result = (IntPtr)HTLEFT;
            else if (mousePos.X >= ClientSize.Width - 5)
                if (mousePos.Y <= 5)
                    m.Result = (IntPtr)HTTOPRIGHT;
                else if (mousePos.Y >= ClientSize.Height - 5)
                    m.Result = (IntPtr)HTBOTTOMRIGHT;
                else
                    m.Result = (IntPtr)HTRIGHT;
            else if (mousePos.Y <= 5)
                m.Result = (IntPtr)HTTOP;
            else if (mousePos.Y >= ClientSize.Height - 5)
                m.Result = (IntPtr)HTBOTTOM;
        }
    }

    // Alle folgenden Funktionen dienen dem Verschieben des Forms per Maus.

    private void PnlTitle_MouseDown(object sender, MouseEventArgs e)
    {
        MouseIsDown = true;
        // Any mouse button starts a drag, because the button is not checked.
        MouseDownLocation = e.Location;
    }

    private void PnlTitle_MouseMove(object sender, MouseEventArgs e)
    {
        if (MouseIsDown)
        {
            // The new location keeps the cursor over the same point it grabbed. MouseDownLocation
            // and e are in the coordinates of whichever control raised the event. For example,
            // grabbing at (50, 10) and moving to (60, 12) shifts the form by (+10, +2). The title
            // panel and the title label share these handlers, and each of them passes its own
            // coordinates.
            Location = new Point(
                (Location.X - MouseDownLocation.X) + e.X, (Location.Y - MouseDownLocation.Y) + e.Y);

            // Update repaints at once so the window follows the mouse without waiting for a queued
            // paint.
            Update();
        }
    }

    private void PnlTitle_MouseUp(object sender, MouseEventArgs e)
    {
        // Releasing the button ends the drag, and further moves are ignored.
        MouseIsDown = false;
    }

    private void btnMinimieren_MouseEnter(object sender, EventArgs e)
    {
        // The hover colours are undone in btnMinimieren_MouseLeave.
        btnMinimieren.BackColor = SystemColors.GradientActiveCaption;
        btnMinimieren.ForeColor = Color.DarkRed;
    }

    private void btnMinimieren_MouseLeave(object sender, EventArgs e)
    {
        // SystemColors.Control matches the title panel's background, so the button blends back
        // into the bar.
        btnMinimieren.BackColor = SystemColors.Control;
        btnMinimieren.ForeColor = SystemColors.ControlText;
    }

    private void btnMinimieren_Click(object sender, EventArgs e)
    {
        // This button stands in for the minimize box, which a form with FormBorderStyle.None does
        // not show.
        WindowState = FormWindowState.Minimized;
    }

    private void btnSchließen_MouseEnter(object sender, EventArgs e)
    {
        // On hover the close button turns dark red with white text, and btnSchließen_MouseLeave
        // restores it.
        btnSchließen.ForeColor = Color.White;
        btnSchließen.BackColor = Color.DarkRed;
    }

    private void btnSchließen_MouseLeave(object sender, EventArgs e)
    {
        btnSchließen.ForeColor = SystemColors.ControlText;
        btnSchließen.BackColor = SystemColors.Control;
    }

    private void btnSchließen_Click(object sender, EventArgs e)
    {
        // InitializeComponent gives this button DialogResult.Cancel, so a modal dialog closed here
        // reports Cancel and rückgabeListe is not filled. frmIPropsAuswählen_FormClosing still
        // saves the window settings.
        Close();
    }

    private void linkLabelHilfe_Click(object sender, EventArgs e)
    {
        // UseShellExecute lets the shell choose the handler for the StringTable target instead of
        // starting it as an executable.
        Process.Start(new ProcessStartInfo(StringTable.GetString(3869)) { UseShellExecute = true });
    }

    /// <summary>
    /// Einlesen des Benutzerdefenierten Inventor IProperty
    /// </summary>
    private void btnBenDefIPropHinzufügen_Click(object sender, EventArgs e)
    {
        // The property name is compared to the existing rows without regard to case, so a name
        // that differs only in capitals is rejected as a duplicate. Every row is assumed to have a
        // non-null string in column 0.
        frmBenDefIpropDefinieren dlg = new frmBenDefIpropDefinieren();
        // Nothing changes unless the input dialog returns OK.
        if (dlg.ShowInputDialog() == DialogResult.OK)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (((string)row.Cells[0].Value).ToUpper() == dlg.InputText.ToUpper())
                {
                    string ItemName = dlg.InputText;
                    MessageBoxEx.Show(this,
                           Translate(StringTable.GetString(3705), 425, ItemName, ""),
                           this.Text,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Information);
                    return;
                }
            }

            // The nine values follow the table's column order: name, type, read-only, value list,
            // fix, file, instance, unique and system. A user-defined property starts out as a file
            // property and as a non-system property.
            object[] TabellenZeilenEintrag = new object[9];
            // The row is appended to the table bound as DataSource and never passes through the
            // list on the left. After cmbKonfiguration_SelectedIndexChanged has run, column 0 is
            // the primary key, so the duplicate check above keeps Rows.Add from throwing on a
            // repeated name.
            TabellenZeilenEintrag[0] = dlg.InputText;
            // Any value type other than string, DateTime or double gets the fourth type label.
            if (dlg.iPropWertTyp == typeof(string))
            {
                TabellenZeilenEintrag[1] = Translate(StringTable.GetString(4473), 107, "", "");
            }
            else if (dlg.iPropWertTyp == typeof(System.DateTime))
            {
                TabellenZeilenEintrag[1] = Translate(StringTable.GetString(4476), 108, "", "");
            }
            else if (dlg.iPropWertTyp == typeof(double))
            {
                TabellenZeilenEintrag[1] = Translate(StringTable.GetString(6410), 109, "", "");
            }
            else
            {
                TabellenZeilenEintrag[1] = Translate(StringTable.GetString(6403), 110, "", "");
            }
            TabellenZeilenEintrag[2] = false;
            TabellenZeilenEintrag[3] = "";
            TabellenZeilenEintrag[4] = false;
            TabellenZeilenEintrag[5] = true;
            TabellenZeilenEintrag[6] = false;
            TabellenZeilenEintrag[7] = false;
            TabellenZeilenEintrag[8] = false;

            ((DataTable)dataGridView1.DataSource).Rows.Add(TabellenZeilenEintrag);
        }
    }


    /// <summary>
    /// Einlesen der Eigenschaften aus der Tabelle in die Rückgabeliste und Speichern der Konfiguration
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
        try
        {
            // Each OK builds a new list, so the caller never sees entries left over from an
            // earlier OK.
            rückgabeListe = new List<iPropInfo>();

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                var neuerEintrag = new iPropInfo();

                // A name or type cell that holds DBNull makes this cast throw. The catch below
                // then reports the error.
                neuerEintrag.iPropName = (string)row.Cells[0].Value;
                neuerEintrag.iPropWerteTyp = (string)row.Cells[1].Value;

                // Cells can hold DBNull when the table was read from XML or imported. Each flag
                // therefore falls back to a default. "File" defaults to true, and every other flag
                // defaults to false.
                if (row.Cells[2].Value is bool)
                {
                    neuerEintrag.NurLesen = (bool)row.Cells[2].Value;
                }
                else
                {
                    neuerEintrag.NurLesen = false;
                }

                if (row.Cells[3].Value is string)
                {
                    neuerEintrag.Werteliste = (string)row.Cells[3].Value;
                }
                else
                {
                    neuerEintrag.Werteliste = "";
                }

                if (row.Cells[4].Value is bool)
                {
                    neuerEintrag.Fix = (bool)row.Cells[4].Value;
                }
                else
                {
                    neuerEintrag.Fix = false;
                }

                if (row.Cells[5].Value is bool)
                {
                    neuerEintrag.Datei = (bool)row.Cells[5].Value;
                }
                else
                {
                    neuerEintrag.Datei = true;
                }

                if (row.Cells[6].Value is bool)
                {
                    neuerEintrag.Exemplar = (bool)row.Cells[6].Value;
                }
                else
                {
                    neuerEintrag.Exemplar = false;
                }

                if (row.Cells[7].Value is bool)
                {
                    neuerEintrag.Eindeutig = (bool)row.Cells[7].Value;
                }
                else
                {
                    neuerEintrag.Eindeutig = false;
                }

                if (row.Cells[8].Value is bool)
                {
                    neuerEintrag.IstSystem = (bool)row.Cells[8].Value;
                }
                else
                {
                    // If the system flag is missing, it is inferred from the built-in property
                    // maps. The name counts as a system property if it matches either a dialog
                    // label or an internal name.
                    if (InventorIProperties.DialogLabelToInternalName.ContainsKey(neuerEintrag.iPropName) ||
                        InventorIProperties.InternalNameToColumnheader.ContainsKey(neuerEintrag.iPropName))
                    {
                        neuerEintrag.IstSystem = true;
                    }
                    else
                    {
                        neuerEintrag.IstSystem = false;
                    }
                }

                rückgabeListe.Add(neuerEintrag);
            }
            // A failing row or a failing save is shown and still closes the dialog. In that case
            // rückgabeListe may be only partly filled.
            SaveKonfig(nameKonfigDateiOhneEndung);

        }
        catch (Exception ex)
        {
            MessageBoxEx.Show(this, ex.Message, this.Text);
        }

        // This option is saved only on OK, so Cancel discards a change to it.
        ITiPropertyBrowser2025.Properties.Settings.Default.MitEingabetasteWeiter = chkMitEingabetasteWeiter.Checked;


        ITiPropertyBrowser2025.Properties.Settings.Default.Save();
        // DialogResult.OK tells the caller to read rückgabeListe. frmIPropsAuswählen_FormClosing
        // then saves the settings a second time.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void btnAbbruch_Click(object sender, EventArgs e)
    {
        // Cancel discards every grid and preset edit made in memory, because only btnOk_Click
        // calls SaveKonfig. The preset name is an exception: cmbKonfiguration_SelectedIndexChanged
        // saves it as soon as the selection changes.
        Close();
    }

    /// <summary>
    /// Die Eigenschaften aus der "... .ini" laden und im Form darstellen
    /// </summary>
    private void LadeKonfig(string Datei) 
    {
        DataTable Konfig;
        // The settings file lives in a subfolder per Inventor language. The folder name comes from
        // the language code with '_' turned into '-'.
        string KonfigFile = frmIPropBrowser.GetConfigPath()
            + IT2023Translate.Translator.InventorLanguage.Replace('_', '-')
            + StringTable.GetString(6370) + Datei
            + StringTable.GetString(6358);

        // With no file yet, an empty table with all nine columns is built. It is kept as the
        // DataSet in the grid's Tag, which every later preset operation reads from.
        if (!File.Exists(KonfigFile))
        {
            // The new DataSet is named after the file name part, and its one table gets the same
            // Translate text that the combo box uses for the default preset.
            var dataSet = new DataSet(Datei);
            var DataT = new DataTable(Translate(StringTable.GetString(6254), 426, "", ""));

            DataT.Columns.Add(Translate(StringTable.GetString(6234), 427, "", ""), typeof(string));
            DataT.Columns.Add(Translate(StringTable.GetString(6263), 410, "", ""), typeof(string));
            DataT.Columns.Add(Translate(StringTable.GetString(6309), 428, "", ""), typeof(bool));
            DataT.Columns.Add(Translate(StringTable.GetString(6279), 412, "", ""), typeof(string));
            DataT.Columns.Add(Translate(StringTable.GetString(6246), 413, "", ""), typeof(bool));
            DataT.Columns.Add(Translate(StringTable.GetString(6273), 16, "", ""), typeof(bool));
            DataT.Columns.Add(Translate(StringTable.GetString(6300), 15, "", ""), typeof(bool));
            DataT.Columns.Add(Translate(StringTable.GetString(6295), 414, "", ""), typeof(bool));
            // Only the ninth, hidden column takes its name straight from StringTable; the other
            // eight names come from Translate.
            DataT.Columns.Add(StringTable.GetString(6269), typeof(bool));

            dataSet.Tables.Add(DataT);
            // The Tag must hold the DataSet before the combo selection below, because the
            // SelectedIndexChanged handler looks the table up there.
            dataGridView1.Tag = dataSet;

            // Clearing removes the eight designer columns, so binding generates one column per
            // table column, nine in all.
            dataGridView1.Columns.Clear();
            dataGridView1.DataSource = DataT;

            dataGridView1.Columns[StringTable.GetString(6269)].Visible = false;

            tableComboBox.Items.Add(Translate(StringTable.GetString(6254), 426, "", ""));
            // This raises cmbKonfiguration_SelectedIndexChanged, which binds the same table again,
            // sets its key and runs setAppearance.
            tableComboBox.SelectedIndex = 0;

            return;
        }

        try
        {
            var dataSet = new DataSet();

            // SaveKonfig writes the schema with the data, so the column types are restored here.
            dataSet.ReadXml(KonfigFile);
            dataGridView1.Tag = dataSet;

            // Renaming and adding the missing column only apply to a file with one table. Tables
            // in a file with several presets get their missing columns when they are selected in
            // cmbKonfiguration_SelectedIndexChanged.
            if (dataSet.Tables.Count == 1)
            {
                Konfig = dataSet.Tables[0];

                // Files written before the system column existed get that column added, so they
                // keep the nine-column layout that setAppearance expects.
                if (!Konfig.Columns.Contains(StringTable.GetString(6269)))
                {
                    Konfig.Columns.Add(StringTable.GetString(6269), typeof(bool));
                }

                // A single table under a legacy name is renamed to the translated default name, so
                // the combo box and later lookups can find it.
                if (Konfig.TableName == StringTable.GetString(6218))
                {
                    Konfig.TableName = Translate(StringTable.GetString(6254), 426, "", "");
                    dataSet.DataSetName = StringTable.GetString(6218);
                }

            }

            tableComboBox.Items.Clear();
            // The default preset is always the first entry, and the entries that follow are all
            // other tables. btnVorlageLoeschen_Click relies on index 0 being the default preset.
            tableComboBox.Items.Add(Translate(StringTable.GetString(6254), 426, "", ""));

            foreach (DataTable t in dataSet.Tables)
            {
                if (t.TableName != Translate(StringTable.GetString(6254), 426, "", ""))
                {
                    tableComboBox.Items.Add(t.TableName);
                }
            }

            // The last-used preset is chosen again when the file still has a table of that name.
            // Otherwise the default at index 0 is chosen.
            if (!string.IsNullOrEmpty(ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig) &&
                dataSet.Tables.Contains(ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig))
            {
                tableComboBox.SelectedIndex = tableComboBox.Items.IndexOf(ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig);
            }
            else
            {
                if (tableComboBox.Items.Count > 0) tableComboBox.SelectedIndex = 0;
            }

        }
        catch (Exception)
        {
            // Reading errors are reported with the file name and not rethrown, so Form_Load goes
            // on after this call.
            MessageBoxEx.Show(this.Parent,
                Translate(StringTable.GetString(6193), 429, Datei, ""),
                this.Text,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// This is called only from cmbKonfiguration_SelectedIndexChanged, after each binding, because
    /// binding creates new columns and cells and drops the header texts, widths and cell locks set
    /// here.
    /// </summary>
    private void setAppearance()
    {
        // Formatting only runs when all nine columns are present. Tables with a different column
        // count are shown without changes.
        if (dataGridView1.Columns.Count == 9)
        {
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            dataGridView1.Columns[0].HeaderText = Translate(StringTable.GetString(7390), 409, "", "");
            // Name and type cannot be edited, so they only change when rows are added or removed.
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[0].Width = 120;

            dataGridView1.Columns[1].HeaderText = Translate(StringTable.GetString(7352), 410, "", "");
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[1].Width = 70;

            dataGridView1.Columns[2].HeaderText = Translate(StringTable.GetString(7361), 428, "", "");
            dataGridView1.Columns[2].Width = 60;

            dataGridView1.Columns[3].HeaderText = Translate(StringTable.GetString(7458), 412, "", "");

            dataGridView1.Columns[4].HeaderText = Translate(StringTable.GetString(7347), 413, "", "");
            dataGridView1.Columns[4].Width = 35;

            dataGridView1.Columns[5].HeaderText = Translate(StringTable.GetString(7406), 16, "", "");
            dataGridView1.Columns[5].Width = 60;

            dataGridView1.Columns[6].HeaderText = Translate(StringTable.GetString(7098), 15, "", "");
            dataGridView1.Columns[6].Width = 60;

            dataGridView1.Columns[7].HeaderText = Translate(StringTable.GetString(7396), 414, "", "");
            dataGridView1.Columns[7].Width = 60;

            dataGridView1.Columns[8].Visible = false;

            // Unsortable columns keep the grid's row order equal to the table's.
            // btnVariableEntfernen_Click, dataGridView1_CellClick and both move buttons use a grid
            // index as a table index.
            foreach(DataGridViewColumn col in dataGridView1.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            foreach (DataGridViewRow zeile in dataGridView1.Rows)
            {
                // From here on, cells are looked up by names built with Translate. A lookup only
                // succeeds when that text matches a column name of the bound table.
                string val = zeile.Cells[0].Value != null ? (string)zeile.Cells[0].Value : "";

                if (val == Translate(StringTable.GetString(7351), 25, "", "") ||
                    val == Translate(StringTable.GetString(7329), 26, "", "") ||
                    val == Translate(StringTable.GetString(7323), 27, "", ""))
                {
                    // For these three entries, "read-only" is forced on, and the read-only flag
                    // and the value list are both locked.
                    zeile.Cells[Translate(StringTable.GetString(7361), 428, "", "")].Value = true;
                    zeile.Cells[Translate(StringTable.GetString(7361), 428, "", "")].ReadOnly = true;
                    zeile.Cells[Translate(StringTable.GetString(7458), 412, "", "")].ReadOnly = true;
                }

                // Flags that are missing because of older or imported data are filled with the
                // same defaults used on OK: file true, instance false, unique false.
                if (zeile.Cells[Translate(StringTable.GetString(7406), 16, "", "")].Value is DBNull)
                {
                    zeile.Cells[Translate(StringTable.GetString(7406), 16, "", "")].Value = true;
                }

                if (zeile.Cells[Translate(StringTable.GetString(7098), 15, "", "")].Value is DBNull)
                {
                    zeile.Cells[Translate(StringTable.GetString(7098), 15, "", "")].Value = false;
                }

                if (zeile.Cells[Translate(StringTable.GetString(7396), 414, "", "")].Value is DBNull)
                {
                    zeile.Cells[Translate(StringTable.GetString(7396), 414, "", "")].Value = false;
                }

                if (val == Translate(StringTable.GetString(7304), 20, "", "") ||
                    val == Translate(StringTable.GetString(7299), 17, "", "") ||
                    val == Translate(StringTable.GetString(7295), 18, "", ""))
                {
                    // For these three entries only the value list is locked, and their read-only
                    // flag stays editable.
                    zeile.Cells[Translate(StringTable.GetString(7458), 412, "", "")].ReadOnly = true;
                }

                // This entry can be neither a file property nor an instance property, so both
                // flags are cleared and locked.
                if (val == Translate(StringTable.GetString(7299), 17, "", ""))
                {
                    zeile.Cells[Translate(StringTable.GetString(7406), 16, "", "")].Value = false;
                    zeile.Cells[Translate(StringTable.GetString(7406), 16, "", "")].ReadOnly = true;

                    zeile.Cells[Translate(StringTable.GetString(7098), 15, "", "")].Value = false;
                    zeile.Cells[Translate(StringTable.GetString(7098), 15, "", "")].ReadOnly = true;
                }
            }
        }
    }

    /// <summary>
    /// Dataset wird in .ini Datei geschrieben
    /// </summary>
    private void SaveKonfig(string Datei)
    {
        // Den Vorgabeordner erstellen, falls er nicht vorhanden ist.
        String SpracheOrdner = IT2023Translate.Translator.InventorLanguage.Replace('_', '-');

        // The language folder is created on demand. If that fails, saving stops and the current
        // file is left untouched.
        if (!Directory.Exists(frmIPropBrowser.GetConfigPath() + SpracheOrdner))
        {
            try
            {
                Directory.CreateDirectory(frmIPropBrowser.GetConfigPath() + SpracheOrdner);
            }
            catch
            {
                MessageBoxEx.Show(this,
                    Translate(StringTable.GetString(7202), 430, frmIPropBrowser.GetConfigPath() + SpracheOrdner, ""),
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }
        }

        // This is the settings file that gets written. The backup below uses the same path with a
        // different ending.
        var KonfigFile = frmIPropBrowser.GetConfigPath() + SpracheOrdner + StringTable.GetString(8034) + Datei + StringTable.GetString(8036);

        // The previous file is kept as a backup copy before it is overwritten. An older backup is
        // deleted first because File.Copy does not overwrite.
        if (File.Exists(KonfigFile))
        {
            if (File.Exists(frmIPropBrowser.GetConfigPath() + SpracheOrdner + StringTable.GetString(8034) + Datei + StringTable.GetString(8027))) File.Delete(frmIPropBrowser.GetConfigPath() + SpracheOrdner + StringTable.GetString(8034) + Datei + StringTable.GetString(8027));
            File.Copy(frmIPropBrowser.GetConfigPath() + SpracheOrdner + StringTable.GetString(8034) + Datei + StringTable.GetString(8036), frmIPropBrowser.GetConfigPath() + SpracheOrdner + StringTable.GetString(8034) + Datei + StringTable.GetString(8027));
        }

        try
        {
            // The Tag holds every preset. After a spreadsheet import it holds the imported set,
            // which then replaces the file's contents.
            var dataSet = (DataSet)dataGridView1.Tag;

            // When only one table exists it is saved under the default table name, so LadeKonfig
            // recognises it again on the next load.
            if (dataSet.Tables.Count == 1)
            {
                dataSet.Tables[0].TableName = Translate(StringTable.GetString(8018), 426, "", "");
                dataSet.DataSetName = StringTable.GetString(8010);
            }

            // The schema is written along with the data so the bool columns are read back as bool
            // and not as strings.
            dataSet.WriteXml(KonfigFile, XmlWriteMode.WriteSchema);

            // The preset name is saved after the file is written, so an error here still leaves
            // the file saved.
            ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig = tableComboBox.SelectedItem.ToString();
            ITiPropertyBrowser2025.Properties.Settings.Default.Save();

        }
        catch (Exception ex)
        {
            // The error is shown with the file name as caption and is not rethrown, so btnOk_Click
            // still closes the dialog.
            MessageBoxEx.Show(this, ex.Message, Datei);
            return;
        }


    }

    /// <summary>
    /// Only the list item is removed. The grid, the DataSet and the file are not touched.
    /// </summary>
    private void btnListeneintragLöschen_Click(object sender, EventArgs e)
    {
        if (lstLetzteAuswahl.SelectedItems.Count > 0)
        {
            // Items at index 0 to 29 are protected from deletion. The same limit of 30 appears in
            // lstLetzteAuswahl_SelectedIndexChanged. The list is sorted ascending, so the index
            // reflects sort position, not the order in which items were inserted.
            if (lstLetzteAuswahl.SelectedIndices[0] > 29)
            {
                lstLetzteAuswahl.SelectedItems[0].Remove();
            }
        }
    }

    private void lstLetzteAuswahl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The add button is enabled only for exactly one selected item, which is what
        // btnVariableHinzufügen_Click requires.
        if (lstLetzteAuswahl.SelectedItems.Count == 1)
        {
            switch (lstLetzteAuswahl.SelectedIndices[0])
            {
                // This must match the limit in btnListeneintragLöschen_Click: only entries at
                // index 30 or above can be deleted.
                case < 30:
                    btnListeneintragLöschen.Enabled = false;
                    break;

                default:
                    btnListeneintragLöschen.Enabled = true;
                    break;
            }

            btnVariableHinzufügen.Enabled = true;
        }
        else
        {
            btnVariableHinzufügen.Enabled = false;
        }
    }

    private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
    {

        // Header clicks arrive with row index -1 and disable the remove button.
        if (e.RowIndex > -1)
        {
            btnVariableEntfernen.Enabled = true;

            // The grid row index is used directly as the table row index, which works because
            // setAppearance makes the columns unsortable.
            DataTable Tab = (DataTable)dataGridView1.DataSource;
            bool nurLesen = false;

            // Auswahlliste
            if (e.ColumnIndex == 3)
            {
                // A DBNull read-only flag counts as false, so the value list can be edited.
                if (Tab.Rows[e.RowIndex][Translate(StringTable.GetString(7973), 428, "", "")] is bool)
                {
                    nurLesen = (bool)Tab.Rows[e.RowIndex][Translate(StringTable.GetString(7973), 428, "", "")];
                }

                if (!nurLesen)
                {
                    // Value-list editing is skipped when the row is read-only or has the excluded
                    // type. The list's separator is swapped before and after the editor so the
                    // editor works with a different separator than the one stored.
                    if ((string)Tab.Rows[e.RowIndex][Translate(StringTable.GetString(7958), 410, "", "")] != Translate(StringTable.GetString(7931), 110, "", ""))
                    {
                        frmAuswahlliste frm = new frmAuswahlliste();

                        string liste = "";

                        if (Tab.Rows[e.RowIndex][e.ColumnIndex] is string)
                        {
                            liste = (string)Tab.Rows[e.RowIndex][e.ColumnIndex];
                        }

                        liste = liste.Replace(StringTable.GetString(7898), StringTable.GetString(7900));

                        // The editor returns the edited list through the ref argument.
                        frm.Show(ref liste);

                        liste = liste.Replace(StringTable.GetString(7900), StringTable.GetString(7898));

                        // The list is written back even when unchanged, with the stored separator
                        // restored.
                        Tab.Rows[e.RowIndex][e.ColumnIndex] = liste;
                    }
                }

                // For the excluded type, every grid row with this name gets its value-list cell
                // locked.
                if ((string)Tab.Rows[e.RowIndex][Translate(StringTable.GetString(7958), 410, "", "")] == Translate(StringTable.GetString(7931), 110, "", ""))
                {
                    foreach (DataGridViewRow zeile in dataGridView1.Rows)
                    {
                        if ((string)zeile.Cells[0].Value == (string)Tab.Rows[e.RowIndex][0])
                        {
                            zeile.Cells[Translate(StringTable.GetString(7889), 412, "", "")].ReadOnly = true;
                        }
                    }
                }
            }

            else if (e.ColumnIndex == 5)
            {
                // Rows whose file cell was locked by setAppearance, by a move or when added ignore
                // the click.
                if (dataGridView1.Rows[e.RowIndex].Cells[5].ReadOnly)
                {
                    return;
                }

                // This column toggles on click. A missing value counts as false, so the first
                // click sets the flag to true.
                Tab.Rows[e.RowIndex][5] = !((Tab.Rows[e.RowIndex][5] is not DBNull) ? (bool)Tab.Rows[e.RowIndex][5] : false);
            }

            else if (e.ColumnIndex == 6)
            {
                // Rows whose instance cell was locked by setAppearance or by a move ignore the
                // click.
                if (dataGridView1.Rows[e.RowIndex].Cells[6].ReadOnly)
                {
                    return;
                }

                Tab.Rows[e.RowIndex][6] = !((Tab.Rows[e.RowIndex][6] is not DBNull) ? (bool)Tab.Rows[e.RowIndex][6] : false);
            }

            // Einzelnes oder Zusammengefasstes.
            else if (e.ColumnIndex == 7)
            {
                // A missing instance or unique flag counts as false.
                bool exem = false;
                if (Tab.Rows[e.RowIndex][6] is not DBNull)
                {
                    exem = (bool)Tab.Rows[e.RowIndex][6];
                }
                bool einzel = false;
                if (Tab.Rows[e.RowIndex][7] is not DBNull)
                {
                    einzel = (bool)Tab.Rows[e.RowIndex][7];
                }
                // The "unique" flag can only be toggled on rows that are instance properties.
                // Otherwise a message explains why nothing changed.
                if (!exem)
                {
                    string Meldung = Translate(StringTable.GetString(7895), 435, "", "");

                    System.Windows.Forms.MessageBox.Show(this, Meldung, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Tab.Rows[e.RowIndex][7] = !einzel;
                }
            }

            // Refresh repaints at once, so a toggled check box shows its new state right after the
            // click.
            dataGridView1.Refresh();
        }
        else
        {
            btnVariableEntfernen.Enabled = false;
        }

    }

    private void lstLetzteAuswahl_DoubleClick(object sender, EventArgs e)
    {
        // Button.PerformClick raises Click only when the button can be selected, so a double-click
        // adds an entry only while the add button is enabled.
        btnVariableHinzufügen.PerformClick();
    }

    private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // Double-clicking a cell's content removes the row through btnVariableEntfernen_Click,
        // which needs exactly one selected row.
        btnVariableEntfernen.PerformClick();
    }

    private void btnVariableHinzufügen_Click(object sender, EventArgs e)
    {
        try
        {
            if (lstLetzteAuswahl.SelectedItems.Count == 1)
            {
                ListViewItem selItem = lstLetzteAuswahl.SelectedItems[0];

                string itemText = selItem.Text;
                // The type text is empty for the built-in entries from Form_Load and filled for
                // entries returned by btnVariableEntfernen_Click.
                string wertTyp = selItem.SubItems[1].Text;

                object[] TabellenZeilenEintrag = new object[9];
                TabellenZeilenEintrag[0] = itemText;
                TabellenZeilenEintrag[1] = wertTyp;
                TabellenZeilenEintrag[2] = false;

                // A value list stored in the sub-item's Tag is restored only when it is a string
                // that is not blank; otherwise the list is empty.
                if (selItem.SubItems[1].Tag is string && !string.IsNullOrWhiteSpace((string)selItem.SubItems[1].Tag))
                {
                    TabellenZeilenEintrag[3] = (string)selItem.SubItems[1].Tag;
                }
                else
                {
                    TabellenZeilenEintrag[3] = "";
                }

                TabellenZeilenEintrag[4] = false;
                // An item with no type text is marked as a file property.
                TabellenZeilenEintrag[5] = wertTyp.Length == 0;
                TabellenZeilenEintrag[6] = false;
                TabellenZeilenEintrag[7] = false;
                // Items first listed are flagged as system properties. An item put back by
                // btnVariableEntfernen_Click keeps its row's flag in its Tag, so a property added
                // by btnBenDefIPropHinzufügen_Click stays a non-system property.
                TabellenZeilenEintrag[8] = selItem.Tag ?? true;

                // The table is looked up by the combo selection. It is the one bound to the grid,
                // because cmbKonfiguration_SelectedIndexChanged binds that same table.
                DataTable t = ((DataSet)dataGridView1.Tag).Tables[tableComboBox.SelectedItem.ToString()];
                // Column 0 is the primary key, so a name already in the table makes this throw.
                // The catch below reports it and the item stays in the list.
                t.Rows.Add(TabellenZeilenEintrag);

                // The special entries get their flags locked.
                var itemName = new List<string> { Translate(StringTable.GetString(7739), 17, "", ""), Translate(StringTable.GetString(7735), 20, "", ""), Translate(StringTable.GetString(7726), 25, "", ""), Translate(StringTable.GetString(7704), 26, "", ""), Translate(StringTable.GetString(7698), 27, "", ""), Translate(StringTable.GetString(7683), 29, "", "") };

                if (itemName.Contains(itemText))
                {
                    // The new row is assumed to be the last row of the grid, which holds because
                    // rows are only appended and the grid's columns are not sortable.
                    DataGridViewRow neueZeile = dataGridView1.Rows[dataGridView1.RowCount - 1];
                    neueZeile.Cells[Translate(StringTable.GetString(25071), 16, "", "")].Value = true;
                    neueZeile.Cells[Translate(StringTable.GetString(25071), 16, "", "")].ReadOnly = true;
                    neueZeile.Cells[Translate(StringTable.GetString(25061), 15, "", "")].Value = false;
                    neueZeile.Cells[Translate(StringTable.GetString(25061), 15, "", "")].ReadOnly = true;
                    neueZeile.Cells[Translate(StringTable.GetString(25052), 414, "", "")].Value = false;
                    neueZeile.Cells[Translate(StringTable.GetString(25052), 414, "", "")].ReadOnly = true;
                }

                // The item leaves the list only after its row was added, so a failed add keeps it
                // offered.
                selItem.Remove();
                // Re-binding resets the grid's columns, so the hidden system column has to be
                // hidden again.
                dataGridView1.DataSource = t;

                // The hidden column is found by its name from StringTable.
                dataGridView1.Columns[StringTable.GetString(25046)].Visible = false;
            }
        }

        catch (Exception ex)
        {
            // The message shows the exception type and text.
            MessageBoxEx.Show(ex.GetType().ToString() + StringTable.GetString(25024) + ex.Message, Translate(StringTable.GetString(25029), 431, "", ""));
        }
    }

    private void btnVariableEntfernen_Click(object sender, EventArgs e)
    {
        // The grid allows one full-row selection at most, so this handles exactly that one row.
        if (dataGridView1.SelectedRows.Count == 1)
        {
            // The grid index is used directly as the table row index. This holds while the rows
            // shown keep the table's order, so the removed row leaves the table at once.
            DataRow row = ((DataTable)dataGridView1.DataSource).Rows[dataGridView1.SelectedRows[0].Index];

            // The list item takes the row's name and type, so btnVariableHinzufügen_Click can
            // rebuild the same row later.
            ListViewItem item = new ListViewItem((string)row[0]);
            // The value list travels in the Tag of the type sub-item, so adding the item back
            // restores it.
            item.SubItems.Add((string)row[1]).Tag = row[Translate(StringTable.GetString(25007), 412, "", "")];
            // The system flag goes along in the item's Tag. A DBNull flag passes the ?? in
            // btnVariableHinzufügen_Click unchanged and stays DBNull.
            item.Tag = row[8];
            // The list is sorted, so the item appears at its sorted position and not at the end.
            lstLetzteAuswahl.Items.Add(item);

            // Removing the DataRow removes the grid row at once. The file only changes when OK
            // saves.
            row.Table.Rows.Remove(row);
        }
    }

    private void btnNachUnten_Click(object sender, EventArgs e)
    {
        try
        {
            // With no cell selected, SelectedCells[0] throws and the empty catch below swallows
            // it, so the button does nothing.
            string name = (string)dataGridView1.SelectedCells[0].OwningRow.Cells[0].Value;
            int anzahl = dataGridView1.Rows.Count;
            int index = dataGridView1.SelectedCells[0].OwningRow.Index;

            // The last row cannot move down any further.
            if (index == anzahl - 1)
            {
                return;
            }

            DataTable t = (DataTable)dataGridView1.DataSource;
            DataRowCollection rows = t.Rows;
            // A DataRow cannot be re-inserted once it has been removed, so its values are copied
            // into a new row at the target position. Moving down from index 2 out of 5 rows lands
            // the row at index 3.
            DataRow row = rows[index];
            object[] itemArray = row.ItemArray;
            rows.Remove(row);
            DataRow newrow = t.NewRow();
            newrow.ItemArray = itemArray;
            rows.InsertAt(newrow, index + 1);

            // The selection follows the moved row and stays in the same column.
            int spalte = dataGridView1.SelectedCells[0].OwningColumn.Index;
            dataGridView1.Rows[index + 1].Cells[spalte].Selected = true;

            // Re-creating the row drops any per-cell ReadOnly state, so the locks for this special
            // entry are set again.
            if (name == Translate(StringTable.GetString(24997), 17, "", ""))
            {
                dataGridView1.Rows[index + 1].Cells[Translate(StringTable.GetString(24977), 16, "", "")].Value = false;
                dataGridView1.Rows[index + 1].Cells[Translate(StringTable.GetString(24977), 16, "", "")].ReadOnly = true;
                dataGridView1.Rows[index + 1].Cells[Translate(StringTable.GetString(24983), 15, "", "")].Value = false;
                dataGridView1.Rows[index + 1].Cells[Translate(StringTable.GetString(24983), 15, "", "")].ReadOnly = true;
            }
        }
        catch
        {
        }
    }

    private void btnNachOben_Click(object sender, EventArgs e)
    {
        try
        {
            string name = (string)dataGridView1.SelectedCells[0].OwningRow.Cells[0].Value;
            // Moving up is the mirror case: a row at index 3 is removed and re-inserted at 2, and
            // a row at index 0 stays where it is.
            int index = dataGridView1.SelectedCells[0].OwningRow.Index;

            if (index == 0)
            {
                return;
            }

            DataTable t = (DataTable)dataGridView1.DataSource;
            DataRowCollection rows = t.Rows;
            DataRow row = rows[index];
            object[] itemArray = row.ItemArray;
            rows.Remove(row);
            DataRow newrow = t.NewRow();
            newrow.ItemArray = itemArray;
            // As when moving down, the row is rebuilt from its values, so per-cell locks are lost
            // except those set again below.
            rows.InsertAt(newrow, index - 1);

            int spalte = dataGridView1.SelectedCells[0].OwningColumn.Index;
            dataGridView1.Rows[index - 1].Cells[spalte].Selected = true;

            if (name == Translate(StringTable.GetString(24948), 17, "", ""))
            {
                dataGridView1.Rows[index - 1].Cells[Translate(StringTable.GetString(24928), 16, "", "")].Value = false;
                dataGridView1.Rows[index - 1].Cells[Translate(StringTable.GetString(24928), 16, "", "")].ReadOnly = true;
                dataGridView1.Rows[index - 1].Cells[Translate(StringTable.GetString(24934), 15, "", "")].Value = false;
                dataGridView1.Rows[index - 1].Cells[Translate(StringTable.GetString(24934), 15, "", "")].ReadOnly = true;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Verschiebt die ausgewählten Einträge in die angegebene Richtung
    /// </summary>
    public static void MoveListViewItems(System.Windows.Forms.ListView listView, Direction direction)
    {
        // The selection is copied first, because removing and inserting items changes
        // listView.SelectedItems while it is being walked.
        List<ListViewItem> listViewItems = new List<ListViewItem>();

        foreach (ListViewItem item in listView.SelectedItems)
        {
            listViewItems.Add(item);
        }

        MoveListViewItems(listView, listViewItems, direction);
    }

    public static void MoveListViewItems(System.Windows.Forms.ListView listView, IEnumerable<ListViewItem> listViewItems, Direction direction)
    {
        // The caller's order is kept. Moving down walks it from the end, and moving up walks it
        // from the start.
        List<ListViewItem> orderedListViewItems = new List<ListViewItem>(listViewItems);
        if (direction == Direction.Down)
        {
            // Loop through the underlying collection in display order in reverse
            // in order to avoid the complications with the changing indices.
            for (int i = orderedListViewItems.Count - 1; i >= 0; i--)
            {
                ListViewItem lvi = orderedListViewItems[i];

                // When moving down, the last item wraps to index 0. For example, with 5 items,
                // moving the item at index 4 removes it so Count becomes 4, and it is inserted at
                // 0.
                int insertionIndex = lvi.Index;
                listView.Items.Remove(lvi);
                int itemDisplayedIndex = (insertionIndex != listView.Items.Count) ? insertionIndex + 1 : 0;
                listView.Items.Insert(itemDisplayedIndex, lvi);
            }
        }
        else // direction == Direction.UP
        {
            foreach (ListViewItem lvi in orderedListViewItems)
            {
                // When moving up, the first item wraps to the end: the item at index 0 is
                // re-inserted at Count after its own removal.
                int insertionIndex = lvi.Index;
                listView.Items.Remove(lvi);
                int itemDisplayedIndex = (insertionIndex == 0) ? listView.Items.Count : insertionIndex - 1;
                listView.Items.Insert(itemDisplayedIndex, lvi);
            }

        }
    }

    private void chkAngeforderteEingabenAnzeigen_CheckedChanged(object sender, EventArgs e)
    {
        // Like the other option handlers, this saves at once, whether the dialog ends with OK or
        // Cancel.
        ITiPropertyBrowser2025.Properties.Settings.Default.AngeforderteEingabenAnzeigen = chkAngeforderteEingabenAnzeigen.Checked;
        ITiPropertyBrowser2025.Properties.Settings.Default.Save();
    }

    private void ChkBibliotheksordnerEdit_CheckedChanged(object sender, EventArgs e)
    {
        ITiPropertyBrowser2025.Properties.Settings.Default.BibliotheksordnerEdit = ChkBibliotheksordnerEdit.Checked;
        ITiPropertyBrowser2025.Properties.Settings.Default.Save();
    }

    private void frmIPropsAuswählen_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        Process.Start(new ProcessStartInfo(StringTable.GetString(24913)) { UseShellExecute = true });
        // Setting Cancel stops the default context-help mode once the help target has opened.
        e.Cancel = true;
    }

    private void frmIPropsAuswählen_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        // F1 raises HelpRequested and opens a different help target from StringTable.
        Process.Start(new ProcessStartInfo(StringTable.GetString(24837)) { UseShellExecute = true });
    }


    /// <summary>
    /// This runs on every close, including Cancel and the title-bar close button, so these settings
    /// are saved even when the edited properties are discarded.
    /// </summary>
    private void frmIPropsAuswählen_FormClosing(object sender, FormClosingEventArgs e)
    {

        // Masseeigenschaften im Hintergrund setzen:
        if (Radio2MasseEigenschaftenInBG.Checked)
        {
            // This writes back the radio-button mapping that Form_Load reads, with Radio2 as 1,
            // Radio1 as 2 and Radio3 as 3.
            ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG = 1;
        }
        else if (Radio1MasseEigenschaftenInBG.Checked)
        {
            ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG = 2;
        }
        else if (Radio3MasseEigenschaftenInBG.Checked)
        {
            ITiPropertyBrowser2025.Properties.Settings.Default.MasseeigenschaftenInBG = 3;
        }

        // The auto-update option is stored only here, because its checkbox has no change handler.
        ITiPropertyBrowser2025.Properties.Settings.Default.AutoCheckForUpdates = chkAutoUpdateCheck.Checked;

        // Letzte Position setzen
        ITiPropertyBrowser2025.Properties.Settings.Default.LetztePos = Location;
        // If the form closes while minimized, Location holds an off-screen point. The working-area
        // check in Form_Load then rejects it and uses the fallback position.
        ITiPropertyBrowser2025.Properties.Settings.Default.LetzteSize = Size;

        ITiPropertyBrowser2025.Properties.Settings.Default.Save();

    }
    private void numMaxExemplare_ValueChanged(object sender, EventArgs e)
    {
        // The control only allows 0 to 200 with no decimals, so the cast to int keeps the whole
        // value.
        ITiPropertyBrowser2025.Properties.Settings.Default.MaxExemplare = (int)numMaxExemplare.Value;
        ITiPropertyBrowser2025.Properties.Settings.Default.Save();
    }

    private void chkCustomResetOfAppearance_CheckedChanged(object sender, EventArgs e)
    {
        // The option is saved at once, without waiting for OK.
        ITiPropertyBrowser2025.Properties.Settings.Default.ResetAppearance = chkCustomResetOfAppearance.Checked;
        ITiPropertyBrowser2025.Properties.Settings.Default.Save();
    }

    /// <summary>
    /// This runs on every selection change: from LadeKonfig, from creating or deleting a preset,
    /// from a spreadsheet import and from the user.
    /// </summary>
    private void cmbKonfiguration_SelectedIndexChanged(object sender, EventArgs e)
    {

        // The preset name is saved before the table is bound, so it persists even if the dialog is
        // cancelled.
        ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig = tableComboBox.SelectedItem.ToString();
        ITiPropertyBrowser2025.Properties.Settings.Default.Save();

        // Combo entries come from table names, so the lookup finds the table. The default entry is
        // the Translate text that LadeKonfig and SaveKonfig give to a lone table.
        DataTable target = ((DataSet)dataGridView1.Tag).Tables[tableComboBox.SelectedItem.ToString()];

        // Spalten evtl. hinzufügen:
        if (target.Columns.Count == 7)
        {
            target.Columns.Add(Translate(StringTable.GetString(24692), 413, "", ""), typeof(bool)).SetOrdinal(4);
        }

        if (target.Columns.Count == 8)
        {
            // An eight-column table gets the hidden system column appended as the ninth column.
            target.Columns.Add(StringTable.GetString(24636), typeof(bool));
        }

        DataColumn[] pkColumnArray = new DataColumn[1];
        pkColumnArray[0] = target.Columns[0];
        // Column 0 becomes the primary key, so a duplicate property name in the file throws here.
        target.PrimaryKey = pkColumnArray;

        // Unbound first, so the same table bound again gets its columns back.
        dataGridView1.DataSource = null;
        dataGridView1.Columns.Clear();
        dataGridView1.DataSource = target;

        // Rows that already have a system flag keep it, and only DBNull flags are filled in.
        if (target.Rows.Count > 0)
        {
            foreach (DataRow r in target.Rows)
            {
                // System flags missing after an upgrade are inferred from the built-in name maps.
                if (r[StringTable.GetString(24636)] is DBNull)
                {
                    // The name column is found by a Translate name. It must match the table's
                    // column name or the lookup throws.
                    string name2 = (string)r[Translate(StringTable.GetString(24593), 427, "", "")];
                    if (InventorIProperties.DialogLabelToInternalName.ContainsKey(name2) ||
                        InventorIProperties.InternalNameToDialogLabel.ContainsKey(name2))
                    {
                        r[StringTable.GetString(24636)] = true;
                    }
                    else
                    {
                        r[StringTable.GetString(24636)] = false;
                    }
                }
            }
        }

        // setAppearance runs after binding because binding has just created new columns and cells.
        setAppearance();
    }

    private void btnEditIPropVorlage_Click(object sender, EventArgs e)
    {
        // The panel asks for a new preset name. lblVorlageSchließen_Click or Escape in the text
        // box hides it, and the text box keeps its last text.
        pnlSaveVorlageZuPos.Visible = true;
    }

    private void lblVorlageSchließen_Click(object sender, EventArgs e)
    {
        pnlSaveVorlageZuPos.Visible = false;
    }

    private void btnSaveIpropVorlage_Click(object sender, EventArgs e)
    {
        // A blank or whitespace name is ignored and the panel stays open.
        if (!string.IsNullOrWhiteSpace(txtNamePresetVendor.Text))
        {
            if (!tableComboBox.Items.Contains((txtNamePresetVendor.Text)))
            {
                // Adding an item does not change the selection, so no SelectedIndexChanged is
                // raised before the table exists.
                tableComboBox.Items.Add(txtNamePresetVendor.Text);

                DataSet dataSet = (DataSet)dataGridView1.Tag;
                // A new preset starts as a copy of the preset currently selected. An existing name
                // just switches to that preset.
                DataTable target = dataSet.Tables[tableComboBox.SelectedItem.ToString()].Copy();

                // The copy keeps the rows and columns of the selected preset and takes the new
                // name.
                target.TableName = txtNamePresetVendor.Text;
                dataSet.Tables.Add(target);
            }

            // Selecting the name raises cmbKonfiguration_SelectedIndexChanged, which binds the
            // preset. The new preset is written to the file only on OK.
            tableComboBox.SelectedItem = txtNamePresetVendor.Text;
            pnlSaveVorlageZuPos.Visible = false;
        }
    }

    private void btnVorlageLoeschen_Click(object sender, EventArgs e)
    {
        DataSet dataSet = (DataSet)dataGridView1.Tag;

        // Das erste Element in der Combobox darf nicht gelöscht werden
        if (tableComboBox.SelectedIndex == 0)
        {            
            MessageBox.Show(this, Translate(StringTable.GetString(25598), 432, "", ""), this.Text,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Information);
            return;
        }

        var SetToDelete = tableComboBox.SelectedItem.ToString();

        // The default preset is selected before the entry goes, so the combo box never raises
        // SelectedIndexChanged with no selection (Mono does when the selected entry is removed).
        tableComboBox.SelectedIndex = 0;
        tableComboBox.Items.Remove(SetToDelete);
        // The table leaves the DataSet in memory, and the file keeps it until OK saves.
        dataSet.Tables.Remove(SetToDelete);
    }

    private void txtNamePresetVendor_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            // Enter saves the preset through the same path as the save button.
            btnSaveIpropVorlage.PerformClick();            
        }
        else if (e.KeyCode == Keys.Escape)
        {
            pnlSaveVorlageZuPos.Visible = false;
        }
    }

    private void btnSaveIPropExcel_Click(object sender, EventArgs e)
    {
        try
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Title = Translate(StringTable.GetString(25507), 433, "", "");
            saveFileDialog1.Filter = StringTable.GetString(25521);
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // The export writes every preset from the Tag, including edits not yet saved to
                // the file.
                ExcelExporter.ExportDataSet((DataSet)dataGridView1.Tag, saveFileDialog1.FileName);
            }
        }
        catch (System.Exception ex)
        {
            // Errors show the full exception text, and the dialog stays open.
            MessageBox.Show(this, ex.ToString(), Translate(StringTable.GetString(25507), 433, "", ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnLoadIPropExcel_Click(object sender, EventArgs e)
    {
        try
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // Filter settings.
            openFileDialog1.Filter = StringTable.GetString(25437);
            openFileDialog1.Title = Translate(StringTable.GetString(25478), 433, "", "");
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                DataSet ds_input = new();

                // The whole workbook is read into ds_input first, and the sheets are then filtered
                // into a new DataSet.
                SpreadsheetReader.LoadWorkbookIntoDataSet(openFileDialog1.FileName, ds_input, true);
                                
                DataSet target = new DataSet(ds_input.DataSetName);


                foreach (DataTable tabelle in ds_input.Tables)
                {
                    // Only sheets with exactly nine columns and at least one row are imported. All
                    // other sheets are dropped, and the imported set replaces every preset in the
                    // dialog.
                    if (tabelle.Columns.Count == 9 && tabelle.Rows.Count > 0)
                    {
                        // Each sheet that is accepted becomes a table with the sheet's name and
                        // the same nine typed columns that LadeKonfig builds.
                        var Standardeinstellungen = new DataTable(tabelle.TableName);

                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25368), 427, "", ""), typeof(string));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25387), 410, "", ""), typeof(string));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25330), 428, "", ""), typeof(bool));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25419), 412, "", ""), typeof(string));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25316), 413, "", ""), typeof(bool));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25403), 16, "", ""), typeof(bool));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(26105), 15, "", ""), typeof(bool));
                        Standardeinstellungen.Columns.Add(Translate(StringTable.GetString(25393), 414, "", ""), typeof(bool));
                        Standardeinstellungen.Columns.Add(StringTable.GetString(25409), typeof(bool));

                        foreach (System.Data.DataRow zeileAus in tabelle.Rows)
                        {
                            bool auslesen;

                            DataRow neueZeile = Standardeinstellungen.NewRow();

                            int spalte = 0;

                            // Only the first eight columns are copied, so the system flag stays
                            // DBNull and is inferred later in
                            // cmbKonfiguration_SelectedIndexChanged. Bool cells must read as
                            // "true" or "false" without regard to case, and any other cell, empty
                            // ones included, becomes false.
                            while (spalte < 8)
                            {
                                // String cells are copied as they are. bool.TryParse ignores case
                                // and surrounding spaces, so "TRUE" gives true, while "yes" and an
                                // empty cell (DBNull, whose text is empty) give false.
                                if (Standardeinstellungen.Columns[spalte].DataType == typeof(string))
                                    neueZeile[spalte] = zeileAus[spalte];
                                else if (Standardeinstellungen.Columns[spalte].DataType == typeof(bool))
                                    if (bool.TryParse(zeileAus[spalte].ToString(), out auslesen) == true)
                                        neueZeile[spalte] = auslesen;
                                    else
                                        neueZeile[spalte] = false;

                                spalte += 1;
                            }

                            Standardeinstellungen.Rows.Add(neueZeile);                                                         

                        }
                        target.Tables.Add(Standardeinstellungen);
                    }
                }

                // The imported set replaces every preset in the dialog. The settings file stays
                // unchanged until OK saves it.
                dataGridView1.Tag = target;

                // The combo box holds only the imported names. Unlike LadeKonfig, no default entry
                // is put first, so btnVorlageLoeschen_Click protects whichever table comes first.
                tableComboBox.Items.Clear();
                foreach (DataTable Tabelle in target.Tables)
                {                    
                    tableComboBox.Items.Add(Tabelle.TableName);
                }

                if (tableComboBox.Items.Contains(ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig))
                {
                    // Selecting an entry raises cmbKonfiguration_SelectedIndexChanged, which adds
                    // the system flags and binds the table.
                    tableComboBox.SelectedIndex = tableComboBox.Items.IndexOf(ITiPropertyBrowser2025.Properties.Settings.Default.iPropKonfig);
                }
                else
                {
                    // If the import produced no usable sheet, the combo box is empty and setting
                    // index 0 throws. The catch below reports that error.
                    tableComboBox.SelectedIndex = 0;
                }

            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.ToString(), Translate(StringTable.GetString(26091), 434, "", ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnLizenz_Click(object sender, EventArgs e)
    {
        // When the check succeeds, the dialog stays open.
        if (!CheckLicense.CheckOut(this, StringTable.GetString(26023), true))
        {
            // A failed licence check closes the dialog with DialogResult.No so the caller can tell
            // it apart from OK and Cancel.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
    }

    /// <summary>
    /// Update-Check
    /// </summary>
    private void btnUpdateCheck_Click(object sender, EventArgs e)
    {
        // The client is set up with a StringTable string before Ping is called.
        WebApiClient.Initialize(StringTable.GetString(25987));

        // Ping is awaited by blocking with GetAwaiter().GetResult(), so the dialog does not
        // respond until the reply arrives.
        DateTime dateStartVersion;
        // The update check only runs if the ping reply, after a fixed text is stripped from it,
        // parses as a date. Any other reply is treated as the server being unreachable.
        if (DateTime.TryParse(WebApiClient.Ping().GetAwaiter().GetResult().Replace(StringTable.GetString(25975), ""), out dateStartVersion) == true)
        {
            string LizenzenUrl = Translate(StringTable.GetString(25952), 1037, "", "");

            string UpdateUrl = Translate(StringTable.GetString(25853), 1037, "", "");

            string antwort = null;
            bool istAktuell = false;

            // The call blocks the UI thread. A message is only shown here when the installed
            // version is current, so any other outcome is left to CheckForUpdate itself.
            UpdateManager.CheckForUpdate((Control)null,
                                StringTable.GetString(25878),
                                ITiPropertyBrowser2025.Properties.Settings.Default.Version,
                                LizenzenUrl,
                                UpdateUrl,
                                ref antwort,
                                ref istAktuell);

            if (istAktuell)
            {
                MessageBox.Show(this, Translate(StringTable.GetString(25771), 1035, "", ""), StringTable.GetString(25715), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        else
        {
            // This message is shown when the stripped reply does not parse as a date.
            MessageBox.Show(this, Translate(StringTable.GetString(25689), 1038, "", ""), StringTable.GetString(25715), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The container disposes the ToolTip. base.Dispose then disposes the form and its child
        // controls.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This builds and lays out every control. It gives the grid eight designer columns, which
    /// binding later replaces, sets btnAbbruch as CancelButton so Escape clicks it, and starts with
    /// Radio1 checked and numMaxExemplare at 50 within 0 to 200. It wires every event handler
    /// except the title drag and caption button handlers, which Form_Load adds.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(frmIPropsAuswählen));
        btnAbbruch = new Button();
        btnOk = new Button();
        lblVerfügbareIProperties = new Label();
        btnBenDefIPropHinzufügen = new Button();
        btnListeneintragLöschen = new Button();
        lblGewählteIProperties = new Label();
        btnVariableHinzufügen = new Button();
        btnVariableEntfernen = new Button();
        btnNachUnten = new Button();
        btnNachOben = new Button();
        chkMitEingabetasteWeiter = new CheckBox();
        dataGridView1 = new DataGridView();
        colName = new DataGridViewTextBoxColumn();
        colTyp = new DataGridViewTextBoxColumn();
        colNurLesen = new DataGridViewCheckBoxColumn();
        colWerteliste = new DataGridViewTextBoxColumn();
        colFix = new DataGridViewCheckBoxColumn();
        colDatei = new DataGridViewCheckBoxColumn();
        colExemplar = new DataGridViewCheckBoxColumn();
        colEindeutig = new DataGridViewCheckBoxColumn();
        chkAngeforderteEingabenAnzeigen = new CheckBox();
        dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        ChkBibliotheksordnerEdit = new CheckBox();
        pnlTitle = new Panel();
        lblVersion = new Label();
        btnMinimieren = new Button();
        btnSchließen = new Button();
        LblTitle = new Label();
        linkLabelHilfe = new LinkLabel();
        pnlUnten = new Panel();
        tlpEinstellungen = new TableLayoutPanel();
        chkCustomResetOfAppearance = new CheckBox();
        flpMasseeigenschaften = new FlowLayoutPanel();
        LblHerkunftMasseEigenschaften = new Label();
        Radio1MasseEigenschaftenInBG = new RadioButton();
        Radio2MasseEigenschaftenInBG = new RadioButton();
        Radio3MasseEigenschaftenInBG = new RadioButton();
        flpOkAbbruch = new FlowLayoutPanel();
        flpMaxExemplare = new FlowLayoutPanel();
        lblMaxExemplare = new Label();
        numMaxExemplare = new NumericUpDown();
        flpLizenzUpdate = new FlowLayoutPanel();
        btnLizenz = new Button();
        btnUpdateCheck = new Button();
        chkAutoUpdateCheck = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
        pnlHaupt = new Panel();
        pnlSaveVorlageZuPos = new Panel();
        btnSaveIpropVorlage = new Button();
        txtNamePresetVendor = new TextBox();
        lblVorlageSchließen = new Label();
        lblVorlageName = new Label();
        btnLoadIPropExcel = new Button();
        btnSaveIPropExcel = new Button();
        btnVorlageLoeschen = new Button();
        btnEditIPropVorlage = new Button();
        tableComboBox = new ComboBox();
        lstLetzteAuswahl = new ListView();
        columnHeader1 = new ColumnHeader();
        columnHeader2 = new ColumnHeader();
        toolTip = new ToolTip(components);
        ((ISupportInitialize)dataGridView1).BeginInit();
        pnlTitle.SuspendLayout();
        pnlUnten.SuspendLayout();
        tlpEinstellungen.SuspendLayout();
        flpMasseeigenschaften.SuspendLayout();
        flpOkAbbruch.SuspendLayout();
        flpMaxExemplare.SuspendLayout();
        ((ISupportInitialize)numMaxExemplare).BeginInit();
        flpLizenzUpdate.SuspendLayout();
        ((ISupportInitialize)chkAutoUpdateCheck).BeginInit();
        pnlHaupt.SuspendLayout();
        pnlSaveVorlageZuPos.SuspendLayout();
        SuspendLayout();
        // 
        // btnAbbruch
        // 
        btnAbbruch.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnAbbruch.DialogResult = DialogResult.Cancel;
        btnAbbruch.Location = new Point(399, 3);
        btnAbbruch.Name = StringTable.GetString(26523);
        btnAbbruch.Size = new Size(75, 23);
        btnAbbruch.TabIndex = 1;
        btnAbbruch.Text = StringTable.GetString(26518);
        btnAbbruch.UseVisualStyleBackColor = true;
        btnAbbruch.Click += btnAbbruch_Click;
        // 
        // btnOk
        // 
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOk.Location = new Point(318, 3);
        btnOk.Name = StringTable.GetString(26496);
        btnOk.Size = new Size(75, 23);
        btnOk.TabIndex = 2;
        btnOk.Text = StringTable.GetString(26502);
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += btnOk_Click;
        // 
        // lblVerfügbareIProperties
        // 
        lblVerfügbareIProperties.AutoSize = true;
        lblVerfügbareIProperties.Font = new Font(StringTable.GetString(26491), 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblVerfügbareIProperties.ForeColor = Color.FromArgb(45, 107, 174);
        lblVerfügbareIProperties.Location = new Point(11, 12);
        lblVerfügbareIProperties.Margin = new Padding(3, 12, 3, 6);
        lblVerfügbareIProperties.Name = StringTable.GetString(26472);
        lblVerfügbareIProperties.Size = new Size(216, 25);
        lblVerfügbareIProperties.TabIndex = 3;
        lblVerfügbareIProperties.Text = StringTable.GetString(27219);
        // 
        // btnBenDefIPropHinzufügen
        // 
        btnBenDefIPropHinzufügen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnBenDefIPropHinzufügen.Location = new Point(93, 292);
        btnBenDefIPropHinzufügen.Name = StringTable.GetString(27197);
        btnBenDefIPropHinzufügen.Size = new Size(240, 23);
        btnBenDefIPropHinzufügen.TabIndex = 4;
        btnBenDefIPropHinzufügen.Text = StringTable.GetString(27177);
        btnBenDefIPropHinzufügen.UseVisualStyleBackColor = true;
        btnBenDefIPropHinzufügen.Click += btnBenDefIPropHinzufügen_Click;
        // 
        // btnListeneintragLöschen
        // 
        btnListeneintragLöschen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnListeneintragLöschen.Location = new Point(12, 292);
        btnListeneintragLöschen.Name = StringTable.GetString(27159);
        btnListeneintragLöschen.Size = new Size(75, 23);
        btnListeneintragLöschen.TabIndex = 5;
        btnListeneintragLöschen.Text = StringTable.GetString(27139);
        btnListeneintragLöschen.UseVisualStyleBackColor = true;
        btnListeneintragLöschen.Click += btnListeneintragLöschen_Click;
        // 
        // lblGewählteIProperties
        // 
        lblGewählteIProperties.AutoSize = true;
        lblGewählteIProperties.Font = new Font(StringTable.GetString(26491), 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblGewählteIProperties.ForeColor = Color.FromArgb(45, 107, 174);
        lblGewählteIProperties.Location = new Point(485, 12);
        lblGewählteIProperties.Margin = new Padding(3, 12, 3, 6);
        lblGewählteIProperties.Name = StringTable.GetString(28154);
        lblGewählteIProperties.Size = new Size(244, 25);
        lblGewählteIProperties.TabIndex = 3;
        lblGewählteIProperties.Text = StringTable.GetString(29519);
        // 
        // btnVariableHinzufügen
        // 
        btnVariableHinzufügen.Location = new Point(372, 128);
        btnVariableHinzufügen.Name = StringTable.GetString(29480);
        btnVariableHinzufügen.Size = new Size(108, 23);
        btnVariableHinzufügen.TabIndex = 7;
        btnVariableHinzufügen.Text = StringTable.GetString(29475);
        btnVariableHinzufügen.UseVisualStyleBackColor = true;
        btnVariableHinzufügen.Click += btnVariableHinzufügen_Click;
        // 
        // btnVariableEntfernen
        // 
        btnVariableEntfernen.Location = new Point(372, 157);
        btnVariableEntfernen.Name = StringTable.GetString(29456);
        btnVariableEntfernen.Size = new Size(108, 23);
        btnVariableEntfernen.TabIndex = 7;
        btnVariableEntfernen.Text = StringTable.GetString(29455);
        btnVariableEntfernen.UseVisualStyleBackColor = true;
        btnVariableEntfernen.Click += btnVariableEntfernen_Click;
        // 
        // btnNachUnten
        // 
        btnNachUnten.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnNachUnten.Location = new Point(487, 292);
        btnNachUnten.Name = StringTable.GetString(29434);
        btnNachUnten.Size = new Size(103, 23);
        btnNachUnten.TabIndex = 8;
        btnNachUnten.Text = StringTable.GetString(29417);
        btnNachUnten.UseVisualStyleBackColor = true;
        btnNachUnten.Click += btnNachUnten_Click;
        // 
        // btnNachOben
        // 
        btnNachOben.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnNachOben.Location = new Point(596, 292);
        btnNachOben.Name = StringTable.GetString(26308);
        btnNachOben.Size = new Size(103, 23);
        btnNachOben.TabIndex = 8;
        btnNachOben.Text = StringTable.GetString(26187);
        btnNachOben.UseVisualStyleBackColor = true;
        btnNachOben.Click += btnNachOben_Click;
        // 
        // chkMitEingabetasteWeiter
        // 
        chkMitEingabetasteWeiter.AutoSize = true;
        chkMitEingabetasteWeiter.Location = new Point(518, 3);
        chkMitEingabetasteWeiter.Name = StringTable.GetString(26211);
        chkMitEingabetasteWeiter.Size = new Size(360, 17);
        chkMitEingabetasteWeiter.TabIndex = 56;
        chkMitEingabetasteWeiter.Text = StringTable.GetString(26286);
        chkMitEingabetasteWeiter.UseVisualStyleBackColor = true;
        chkMitEingabetasteWeiter.Visible = false;
        // 
        // dataGridView1
        // 
        dataGridView1.AllowUserToAddRows = false;
        dataGridView1.AllowUserToDeleteRows = false;
        dataGridView1.AllowUserToResizeRows = false;
        dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        dataGridView1.BackgroundColor = SystemColors.Window;
        dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridView1.Columns.AddRange(new DataGridViewColumn[] { colName, colTyp, colNurLesen, colWerteliste, colFix, colDatei, colExemplar, colEindeutig });
        dataGridView1.Location = new Point(487, 75);
        dataGridView1.MultiSelect = false;
        dataGridView1.Name = StringTable.GetString(26288);
        dataGridView1.RowHeadersVisible = false;
        dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dataGridView1.Size = new Size(496, 202);
        dataGridView1.TabIndex = 57;
        dataGridView1.CellClick += dataGridView1_CellClick;
        dataGridView1.CellContentDoubleClick += dataGridView1_CellContentDoubleClick;
        // 
        // colName
        // 
        colName.HeaderText = StringTable.GetString(27111);
        colName.Name = StringTable.GetString(28081);
        colName.ReadOnly = true;
        colName.Width = 180;
        // 
        // colTyp
        // 
        colTyp.HeaderText = StringTable.GetString(27059);
        colTyp.Name = StringTable.GetString(27059);
        colTyp.Width = 70;
        // 
        // colNurLesen
        // 
        colNurLesen.HeaderText = StringTable.GetString(28065);
        colNurLesen.Name = StringTable.GetString(28065);
        colNurLesen.Width = 60;
        // 
        // colWerteliste
        // 
        colWerteliste.HeaderText = StringTable.GetString(28056);
        colWerteliste.Name = StringTable.GetString(28062);
        // 
        // colFix
        // 
        colFix.HeaderText = StringTable.GetString(28054);
        colFix.Name = StringTable.GetString(28054);
        colFix.Width = 35;
        // 
        // colDatei
        // 
        colDatei.HeaderText = StringTable.GetString(28042);
        colDatei.Name = StringTable.GetString(28056);
        colDatei.Resizable = DataGridViewTriState.True;
        colDatei.SortMode = DataGridViewColumnSortMode.Automatic;
        colDatei.Width = 60;
        // 
        // colExemplar
        // 
        colExemplar.HeaderText = StringTable.GetString(26181);
        colExemplar.Name = StringTable.GetString(26181);
        colExemplar.Resizable = DataGridViewTriState.True;
        colExemplar.SortMode = DataGridViewColumnSortMode.Automatic;
        colExemplar.Width = 60;
        // 
        // colEindeutig
        // 
        colEindeutig.HeaderText = StringTable.GetString(26172);
        colEindeutig.Name = StringTable.GetString(26172);
        // 
        // chkAngeforderteEingabenAnzeigen
        // 
        chkAngeforderteEingabenAnzeigen.AutoSize = true;
        chkAngeforderteEingabenAnzeigen.Checked = true;
        chkAngeforderteEingabenAnzeigen.CheckState = CheckState.Checked;
        chkAngeforderteEingabenAnzeigen.Location = new Point(3, 3);
        chkAngeforderteEingabenAnzeigen.Name = StringTable.GetString(26166);
        chkAngeforderteEingabenAnzeigen.Size = new Size(283, 17);
        chkAngeforderteEingabenAnzeigen.TabIndex = 59;
        chkAngeforderteEingabenAnzeigen.Text = StringTable.GetString(26135);
        chkAngeforderteEingabenAnzeigen.UseVisualStyleBackColor = true;
        chkAngeforderteEingabenAnzeigen.CheckedChanged += chkAngeforderteEingabenAnzeigen_CheckedChanged;
        // 
        // dataGridViewTextBoxColumn1
        // 
        dataGridViewTextBoxColumn1.HeaderText = StringTable.GetString(27111);
        dataGridViewTextBoxColumn1.Name = StringTable.GetString(27094);
        dataGridViewTextBoxColumn1.ReadOnly = true;
        dataGridViewTextBoxColumn1.Width = 180;
        // 
        // dataGridViewTextBoxColumn2
        // 
        dataGridViewTextBoxColumn2.HeaderText = StringTable.GetString(27059);
        dataGridViewTextBoxColumn2.Name = StringTable.GetString(27050);
        dataGridViewTextBoxColumn2.Width = 70;
        // 
        // ChkBibliotheksordnerEdit
        // 
        ChkBibliotheksordnerEdit.AutoSize = true;
        ChkBibliotheksordnerEdit.Location = new Point(3, 26);
        ChkBibliotheksordnerEdit.Name = StringTable.GetString(26659);
        ChkBibliotheksordnerEdit.Size = new Size(384, 17);
        ChkBibliotheksordnerEdit.TabIndex = 60;
        ChkBibliotheksordnerEdit.Text = StringTable.GetString(26635);
        ChkBibliotheksordnerEdit.UseVisualStyleBackColor = true;
        ChkBibliotheksordnerEdit.CheckedChanged += ChkBibliotheksordnerEdit_CheckedChanged;
        // 
        // pnlTitle
        // 
        pnlTitle.BackColor = SystemColors.Control;
        pnlTitle.Controls.Add(lblVersion);
        pnlTitle.Controls.Add(btnMinimieren);
        pnlTitle.Controls.Add(btnSchließen);
        pnlTitle.Controls.Add(LblTitle);
        pnlTitle.Controls.Add(linkLabelHilfe);
        pnlTitle.Dock = DockStyle.Top;
        pnlTitle.Location = new Point(0, 0);
        pnlTitle.Name = StringTable.GetString(27598);
        pnlTitle.Size = new Size(998, 69);
        pnlTitle.TabIndex = 79;
        // 
        // lblVersion
        // 
        lblVersion.AutoSize = true;
        lblVersion.Location = new Point(13, 43);
        lblVersion.Name = StringTable.GetString(27578);
        lblVersion.Size = new Size(186, 13);
        lblVersion.TabIndex = 3;
        lblVersion.Text = StringTable.GetString(27572);
        // 
        // btnMinimieren
        // 
        btnMinimieren.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnMinimieren.FlatAppearance.BorderSize = 0;
        btnMinimieren.FlatStyle = FlatStyle.Flat;
        btnMinimieren.Font = new Font(StringTable.GetString(26752), 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnMinimieren.Location = new Point(944, 3);
        btnMinimieren.Name = StringTable.GetString(26737);
        btnMinimieren.Size = new Size(24, 24);
        btnMinimieren.TabIndex = 1;
        btnMinimieren.Text = StringTable.GetString(26721);
        btnMinimieren.UseVisualStyleBackColor = true;
        // 
        // btnSchließen
        // 
        btnSchließen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnSchließen.DialogResult = DialogResult.Cancel;
        btnSchließen.FlatAppearance.BorderSize = 0;
        btnSchließen.FlatStyle = FlatStyle.Flat;
        btnSchließen.Font = new Font(StringTable.GetString(26752), 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnSchließen.Location = new Point(971, 3);
        btnSchließen.Name = StringTable.GetString(26725);
        btnSchließen.Size = new Size(24, 24);
        btnSchließen.TabIndex = 2;
        btnSchließen.Text = StringTable.GetString(26698);
        btnSchließen.UseVisualStyleBackColor = true;
        // 
        // LblTitle
        // 
        LblTitle.AutoSize = true;
        LblTitle.Font = new Font(StringTable.GetString(26599), 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        LblTitle.ForeColor = Color.FromArgb(8, 82, 161);
        LblTitle.Location = new Point(3, 9);
        LblTitle.Name = StringTable.GetString(26694);
        LblTitle.Size = new Size(423, 30);
        LblTitle.TabIndex = 0;
        LblTitle.Text = StringTable.GetString(26869);
        // 
        // linkLabelHilfe
        // 
        linkLabelHilfe.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        linkLabelHilfe.AutoSize = true;
        linkLabelHilfe.Location = new Point(816, 43);
        linkLabelHilfe.Margin = new Padding(0);
        linkLabelHilfe.Name = StringTable.GetString(26817);
        linkLabelHilfe.Size = new Size(173, 13);
        linkLabelHilfe.TabIndex = 32;
        linkLabelHilfe.TabStop = true;
        linkLabelHilfe.Text = StringTable.GetString(26804);
        // 
        // pnlUnten
        // 
        pnlUnten.BackColor = SystemColors.Control;
        pnlUnten.Controls.Add(tlpEinstellungen);
        pnlUnten.Dock = DockStyle.Bottom;
        pnlUnten.Location = new Point(0, 398);
        pnlUnten.Name = StringTable.GetString(26772);
        pnlUnten.Size = new Size(998, 173);
        pnlUnten.TabIndex = 80;
        // 
        // tlpEinstellungen
        // 
        tlpEinstellungen.ColumnCount = 2;
        tlpEinstellungen.ColumnStyles.Add(new ColumnStyle());
        tlpEinstellungen.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tlpEinstellungen.Controls.Add(chkAngeforderteEingabenAnzeigen, 0, 0);
        tlpEinstellungen.Controls.Add(ChkBibliotheksordnerEdit, 0, 1);
        tlpEinstellungen.Controls.Add(chkMitEingabetasteWeiter, 1, 0);
        tlpEinstellungen.Controls.Add(chkCustomResetOfAppearance, 0, 2);
        tlpEinstellungen.Controls.Add(flpMasseeigenschaften, 0, 3);
        tlpEinstellungen.Controls.Add(flpOkAbbruch, 1, 5);
        tlpEinstellungen.Controls.Add(flpMaxExemplare, 0, 4);
        tlpEinstellungen.Controls.Add(flpLizenzUpdate, 0, 5);
        tlpEinstellungen.Dock = DockStyle.Fill;
        tlpEinstellungen.Location = new Point(0, 0);
        tlpEinstellungen.Name = StringTable.GetString(26434);
        tlpEinstellungen.RowCount = 6;
        tlpEinstellungen.RowStyles.Add(new RowStyle());
        tlpEinstellungen.RowStyles.Add(new RowStyle());
        tlpEinstellungen.RowStyles.Add(new RowStyle());
        tlpEinstellungen.RowStyles.Add(new RowStyle());
        tlpEinstellungen.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tlpEinstellungen.RowStyles.Add(new RowStyle());
        tlpEinstellungen.Size = new Size(998, 173);
        tlpEinstellungen.TabIndex = 64;
        // 
        // chkCustomResetOfAppearance
        // 
        chkCustomResetOfAppearance.AutoSize = true;
        chkCustomResetOfAppearance.Location = new Point(3, 49);
        chkCustomResetOfAppearance.Name = StringTable.GetString(26420);
        chkCustomResetOfAppearance.Size = new Size(509, 17);
        chkCustomResetOfAppearance.TabIndex = 61;
        chkCustomResetOfAppearance.Text = StringTable.GetString(26406);
        chkCustomResetOfAppearance.UseVisualStyleBackColor = true;
        chkCustomResetOfAppearance.CheckedChanged += chkCustomResetOfAppearance_CheckedChanged;
        // 
        // flpMasseeigenschaften
        // 
        flpMasseeigenschaften.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        tlpEinstellungen.SetColumnSpan(flpMasseeigenschaften, 2);
        flpMasseeigenschaften.Controls.Add(LblHerkunftMasseEigenschaften);
        flpMasseeigenschaften.Controls.Add(Radio1MasseEigenschaftenInBG);
        flpMasseeigenschaften.Controls.Add(Radio2MasseEigenschaftenInBG);
        flpMasseeigenschaften.Controls.Add(Radio3MasseEigenschaftenInBG);
        flpMasseeigenschaften.Location = new Point(3, 72);
        flpMasseeigenschaften.Name = StringTable.GetString(26988);
        flpMasseeigenschaften.Size = new Size(992, 21);
        flpMasseeigenschaften.TabIndex = 63;
        // 
        // LblHerkunftMasseEigenschaften
        // 
        LblHerkunftMasseEigenschaften.AutoSize = true;
        LblHerkunftMasseEigenschaften.Location = new Point(0, 1);
        LblHerkunftMasseEigenschaften.Margin = new Padding(0, 1, 0, 0);
        LblHerkunftMasseEigenschaften.Name = StringTable.GetString(26975);
        LblHerkunftMasseEigenschaften.Size = new Size(286, 13);
        LblHerkunftMasseEigenschaften.TabIndex = 62;
        LblHerkunftMasseEigenschaften.Text = StringTable.GetString(26941);
        // 
        // Radio1MasseEigenschaftenInBG
        // 
        Radio1MasseEigenschaftenInBG.AutoSize = true;
        Radio1MasseEigenschaftenInBG.Checked = true;
        Radio1MasseEigenschaftenInBG.Location = new Point(292, 0);
        Radio1MasseEigenschaftenInBG.Margin = new Padding(6, 0, 0, 0);
        Radio1MasseEigenschaftenInBG.Name = StringTable.GetString(26881);
        Radio1MasseEigenschaftenInBG.Size = new Size(44, 17);
        Radio1MasseEigenschaftenInBG.TabIndex = 63;
        Radio1MasseEigenschaftenInBG.TabStop = true;
        Radio1MasseEigenschaftenInBG.Text = StringTable.GetString(27674);
        Radio1MasseEigenschaftenInBG.UseVisualStyleBackColor = true;
        // 
        // Radio2MasseEigenschaftenInBG
        // 
        Radio2MasseEigenschaftenInBG.AutoSize = true;
        Radio2MasseEigenschaftenInBG.Location = new Point(342, 0);
        Radio2MasseEigenschaftenInBG.Margin = new Padding(6, 0, 0, 0);
        Radio2MasseEigenschaftenInBG.Name = StringTable.GetString(27678);
        Radio2MasseEigenschaftenInBG.Size = new Size(39, 17);
        Radio2MasseEigenschaftenInBG.TabIndex = 64;
        Radio2MasseEigenschaftenInBG.TabStop = true;
        Radio2MasseEigenschaftenInBG.Text = StringTable.GetString(28670);
        Radio2MasseEigenschaftenInBG.UseVisualStyleBackColor = true;
        // 
        // Radio3MasseEigenschaftenInBG
        // 
        Radio3MasseEigenschaftenInBG.AutoSize = true;
        Radio3MasseEigenschaftenInBG.Location = new Point(387, 0);
        Radio3MasseEigenschaftenInBG.Margin = new Padding(6, 0, 0, 0);
        Radio3MasseEigenschaftenInBG.Name = StringTable.GetString(28640);
        Radio3MasseEigenschaftenInBG.Size = new Size(216, 17);
        Radio3MasseEigenschaftenInBG.TabIndex = 64;
        Radio3MasseEigenschaftenInBG.TabStop = true;
        Radio3MasseEigenschaftenInBG.Text = StringTable.GetString(28717);
        Radio3MasseEigenschaftenInBG.UseVisualStyleBackColor = true;
        // 
        // flpOkAbbruch
        // 
        flpOkAbbruch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        flpOkAbbruch.AutoSize = true;
        flpOkAbbruch.Controls.Add(btnAbbruch);
        flpOkAbbruch.Controls.Add(btnOk);
        flpOkAbbruch.FlowDirection = FlowDirection.RightToLeft;
        flpOkAbbruch.Location = new Point(518, 141);
        flpOkAbbruch.Name = StringTable.GetString(28032);
        flpOkAbbruch.Size = new Size(477, 29);
        flpOkAbbruch.TabIndex = 64;
        // 
        // flpMaxExemplare
        // 
        flpMaxExemplare.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        tlpEinstellungen.SetColumnSpan(flpMaxExemplare, 2);
        flpMaxExemplare.Controls.Add(lblMaxExemplare);
        flpMaxExemplare.Controls.Add(numMaxExemplare);
        flpMaxExemplare.Location = new Point(0, 96);
        flpMaxExemplare.Margin = new Padding(0);
        flpMaxExemplare.Name = StringTable.GetString(28019);
        flpMaxExemplare.Size = new Size(998, 35);
        flpMaxExemplare.TabIndex = 65;
        // 
        // lblMaxExemplare
        // 
        lblMaxExemplare.AutoSize = true;
        lblMaxExemplare.Location = new Point(3, 4);
        lblMaxExemplare.Margin = new Padding(3, 4, 3, 0);
        lblMaxExemplare.Name = StringTable.GetString(28002);
        lblMaxExemplare.Size = new Size(446, 13);
        lblMaxExemplare.TabIndex = 0;
        lblMaxExemplare.Text = StringTable.GetString(27995);
        // 
        // numMaxExemplare
        // 
        numMaxExemplare.Location = new Point(455, 3);
        numMaxExemplare.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
        numMaxExemplare.Name = StringTable.GetString(27918);
        numMaxExemplare.Size = new Size(57, 22);
        numMaxExemplare.TabIndex = 1;
        numMaxExemplare.Value = new decimal(new int[] { 50, 0, 0, 0 });
        numMaxExemplare.ValueChanged += numMaxExemplare_ValueChanged;
        // 
        // flpLizenzUpdate
        // 
        flpLizenzUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        flpLizenzUpdate.AutoSize = true;
        flpLizenzUpdate.Controls.Add(btnLizenz);
        flpLizenzUpdate.Controls.Add(btnUpdateCheck);
        flpLizenzUpdate.Controls.Add(chkAutoUpdateCheck);
        flpLizenzUpdate.Location = new Point(3, 134);
        flpLizenzUpdate.Name = StringTable.GetString(28147);
        flpLizenzUpdate.Size = new Size(509, 36);
        flpLizenzUpdate.TabIndex = 66;
        // 
        // btnLizenz
        // 
        btnLizenz.Image = (Image)resources.GetObject(StringTable.GetString(28130));
        btnLizenz.Location = new Point(3, 3);
        btnLizenz.Name = StringTable.GetString(28114);
        btnLizenz.Size = new Size(32, 28);
        btnLizenz.TabIndex = 66;
        btnLizenz.UseVisualStyleBackColor = true;
        btnLizenz.Click += btnLizenz_Click;
        // 
        // btnUpdateCheck
        // 
        btnUpdateCheck.Anchor = AnchorStyles.Left;
        btnUpdateCheck.Image = ITiPropertyBrowser2025.Properties.Resources.Download;
        btnUpdateCheck.Location = new Point(43, 5);
        btnUpdateCheck.Margin = new Padding(5, 5, 0, 3);
        btnUpdateCheck.Name = StringTable.GetString(28108);
        btnUpdateCheck.Size = new Size(32, 28);
        btnUpdateCheck.TabIndex = 7;
        toolTip.SetToolTip(btnUpdateCheck, StringTable.GetString(27530));
        btnUpdateCheck.UseVisualStyleBackColor = true;
        btnUpdateCheck.Click += btnUpdateCheck_Click;
        // 
        // chkAutoUpdateCheck
        // 
        chkAutoUpdateCheck.AccessibilityEnabled = true;
        chkAutoUpdateCheck.Anchor = AnchorStyles.Left;
        chkAutoUpdateCheck.BeforeTouchSize = new Size(49, 21);
        chkAutoUpdateCheck.Location = new Point(75, 8);
        chkAutoUpdateCheck.Margin = new Padding(0, 5, 5, 3);
        chkAutoUpdateCheck.Name = StringTable.GetString(27522);
        chkAutoUpdateCheck.Size = new Size(49, 21);
        chkAutoUpdateCheck.TabIndex = 8;
        chkAutoUpdateCheck.Text = StringTable.GetString(27496);
        // 
        // pnlHaupt
        // 
        pnlHaupt.BackColor = SystemColors.Window;
        pnlHaupt.Controls.Add(pnlSaveVorlageZuPos);
        pnlHaupt.Controls.Add(btnLoadIPropExcel);
        pnlHaupt.Controls.Add(btnSaveIPropExcel);
        pnlHaupt.Controls.Add(btnVorlageLoeschen);
        pnlHaupt.Controls.Add(btnEditIPropVorlage);
        pnlHaupt.Controls.Add(tableComboBox);
        pnlHaupt.Controls.Add(lblVerfügbareIProperties);
        pnlHaupt.Controls.Add(lstLetzteAuswahl);
        pnlHaupt.Controls.Add(btnBenDefIPropHinzufügen);
        pnlHaupt.Controls.Add(dataGridView1);
        pnlHaupt.Controls.Add(btnNachOben);
        pnlHaupt.Controls.Add(btnListeneintragLöschen);
        pnlHaupt.Controls.Add(btnNachUnten);
        pnlHaupt.Controls.Add(lblGewählteIProperties);
        pnlHaupt.Controls.Add(btnVariableEntfernen);
        pnlHaupt.Controls.Add(btnVariableHinzufügen);
        pnlHaupt.Dock = DockStyle.Fill;
        pnlHaupt.Location = new Point(0, 69);
        pnlHaupt.Name = StringTable.GetString(27503);
        pnlHaupt.Size = new Size(998, 329);
        pnlHaupt.TabIndex = 81;
        // 
        // pnlSaveVorlageZuPos
        // 
        pnlSaveVorlageZuPos.BorderStyle = BorderStyle.FixedSingle;
        pnlSaveVorlageZuPos.Controls.Add(btnSaveIpropVorlage);
        pnlSaveVorlageZuPos.Controls.Add(txtNamePresetVendor);
        pnlSaveVorlageZuPos.Controls.Add(lblVorlageSchließen);
        pnlSaveVorlageZuPos.Controls.Add(lblVorlageName);
        pnlSaveVorlageZuPos.Location = new Point(490, 72);
        pnlSaveVorlageZuPos.Name = StringTable.GetString(27492);
        pnlSaveVorlageZuPos.Size = new Size(258, 73);
        pnlSaveVorlageZuPos.TabIndex = 61;
        pnlSaveVorlageZuPos.Tag = StringTable.GetString(27477);
        pnlSaveVorlageZuPos.Visible = false;
        // 
        // btnSaveIpropVorlage
        // 
        btnSaveIpropVorlage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnSaveIpropVorlage.Image = (Image)resources.GetObject(StringTable.GetString(27469));
        btnSaveIpropVorlage.Location = new Point(228, 36);
        btnSaveIpropVorlage.Name = StringTable.GetString(27434);
        btnSaveIpropVorlage.Size = new Size(20, 23);
        btnSaveIpropVorlage.TabIndex = 3;
        btnSaveIpropVorlage.UseVisualStyleBackColor = true;
        btnSaveIpropVorlage.Click += btnSaveIpropVorlage_Click;
        // 
        // txtNamePresetVendor
        // 
        txtNamePresetVendor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        txtNamePresetVendor.Location = new Point(11, 37);
        txtNamePresetVendor.Name = StringTable.GetString(25604);
        txtNamePresetVendor.Size = new Size(211, 22);
        txtNamePresetVendor.TabIndex = 2;
        txtNamePresetVendor.KeyUp += txtNamePresetVendor_KeyUp;
        // 
        // lblVorlageSchließen
        // 
        lblVorlageSchließen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lblVorlageSchließen.Font = new Font(StringTable.GetString(26599), 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblVorlageSchließen.Location = new Point(233, 4);
        lblVorlageSchließen.Name = StringTable.GetString(26590);
        lblVorlageSchließen.Size = new Size(20, 16);
        lblVorlageSchließen.TabIndex = 1;
        lblVorlageSchließen.Text = StringTable.GetString(26565);
        lblVorlageSchließen.TextAlign = ContentAlignment.TopCenter;
        lblVorlageSchließen.Click += lblVorlageSchließen_Click;
        // 
        // lblVorlageName
        // 
        lblVorlageName.AutoSize = true;
        lblVorlageName.Location = new Point(8, 4);
        lblVorlageName.Name = StringTable.GetString(26567);
        lblVorlageName.Size = new Size(167, 13);
        lblVorlageName.TabIndex = 0;
        lblVorlageName.Text = StringTable.GetString(26556);
        // 
        // btnLoadIPropExcel
        // 
        btnLoadIPropExcel.Font = new Font(StringTable.GetString(26599), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        btnLoadIPropExcel.Image = (Image)resources.GetObject(StringTable.GetString(27902));
        btnLoadIPropExcel.ImageAlign = ContentAlignment.MiddleLeft;
        btnLoadIPropExcel.Location = new Point(773, 46);
        btnLoadIPropExcel.Name = StringTable.GetString(27874);
        btnLoadIPropExcel.Size = new Size(23, 23);
        btnLoadIPropExcel.TabIndex = 60;
        toolTip.SetToolTip(btnLoadIPropExcel, StringTable.GetString(27856));
        btnLoadIPropExcel.UseVisualStyleBackColor = true;
        btnLoadIPropExcel.Click += btnLoadIPropExcel_Click;
        // 
        // btnSaveIPropExcel
        // 
        btnSaveIPropExcel.Font = new Font(StringTable.GetString(26599), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        btnSaveIPropExcel.Image = (Image)resources.GetObject(StringTable.GetString(27831));
        btnSaveIPropExcel.Location = new Point(747, 46);
        btnSaveIPropExcel.Name = StringTable.GetString(27803);
        btnSaveIPropExcel.Size = new Size(23, 23);
        btnSaveIPropExcel.TabIndex = 60;
        toolTip.SetToolTip(btnSaveIPropExcel, StringTable.GetString(27785));
        btnSaveIPropExcel.UseVisualStyleBackColor = true;
        btnSaveIPropExcel.Click += btnSaveIPropExcel_Click;
        // 
        // btnVorlageLoeschen
        // 
        btnVorlageLoeschen.Font = new Font(StringTable.GetString(26599), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        btnVorlageLoeschen.Image = (Image)resources.GetObject(StringTable.GetString(27750));
        btnVorlageLoeschen.Location = new Point(721, 46);
        btnVorlageLoeschen.Name = StringTable.GetString(27724);
        btnVorlageLoeschen.Size = new Size(23, 23);
        btnVorlageLoeschen.TabIndex = 60;
        toolTip.SetToolTip(btnVorlageLoeschen, StringTable.GetString(27708));
        btnVorlageLoeschen.UseVisualStyleBackColor = true;
        btnVorlageLoeschen.Click += btnVorlageLoeschen_Click;
        // 
        // btnEditIPropVorlage
        // 
        btnEditIPropVorlage.Font = new Font(StringTable.GetString(26599), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        btnEditIPropVorlage.Image = (Image)resources.GetObject(StringTable.GetString(27413));
        btnEditIPropVorlage.Location = new Point(695, 46);
        btnEditIPropVorlage.Name = StringTable.GetString(27384);
        btnEditIPropVorlage.Size = new Size(23, 23);
        btnEditIPropVorlage.TabIndex = 59;
        btnEditIPropVorlage.TextAlign = ContentAlignment.TopCenter;
        toolTip.SetToolTip(btnEditIPropVorlage, StringTable.GetString(27369));
        btnEditIPropVorlage.UseVisualStyleBackColor = true;
        btnEditIPropVorlage.Click += btnEditIPropVorlage_Click;
        // 
        // tableComboBox
        // 
        tableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        tableComboBox.ForeColor = SystemColors.WindowText;
        tableComboBox.FormattingEnabled = true;
        tableComboBox.Location = new Point(487, 48);
        tableComboBox.Name = StringTable.GetString(27281);
        tableComboBox.Size = new Size(202, 21);
        tableComboBox.TabIndex = 58;
        toolTip.SetToolTip(tableComboBox, StringTable.GetString(27265));
        tableComboBox.SelectedIndexChanged += cmbKonfiguration_SelectedIndexChanged;
        // 
        // lstLetzteAuswahl
        // 
        lstLetzteAuswahl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        lstLetzteAuswahl.BackgroundImage = (Image)resources.GetObject(StringTable.GetString(27263));
        lstLetzteAuswahl.BackgroundImageTiled = true;
        lstLetzteAuswahl.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
        lstLetzteAuswahl.FullRowSelect = true;
        lstLetzteAuswahl.GridLines = true;
        lstLetzteAuswahl.Location = new Point(12, 48);
        lstLetzteAuswahl.MultiSelect = false;
        lstLetzteAuswahl.Name = StringTable.GetString(27031);
        lstLetzteAuswahl.Size = new Size(354, 231);
        lstLetzteAuswahl.Sorting = SortOrder.Ascending;
        lstLetzteAuswahl.TabIndex = 0;
        lstLetzteAuswahl.UseCompatibleStateImageBehavior = false;
        lstLetzteAuswahl.View = View.Details;
        lstLetzteAuswahl.SelectedIndexChanged += lstLetzteAuswahl_SelectedIndexChanged;
        lstLetzteAuswahl.DoubleClick += lstLetzteAuswahl_DoubleClick;
        // 
        // columnHeader1
        // 
        columnHeader1.Text = StringTable.GetString(27003);
        columnHeader1.Width = 209;
        // 
        // columnHeader2
        // 
        columnHeader2.Text = StringTable.GetString(27059);
        columnHeader2.Width = 87;
        // 
        // frmIPropsAuswählen
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = btnAbbruch;
        ClientSize = new Size(998, 571);
        Controls.Add(pnlHaupt);
        Controls.Add(pnlUnten);
        Controls.Add(pnlTitle);
        Font = new Font(StringTable.GetString(26599), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        ForeColor = Color.FromArgb(96, 95, 94);
        FormBorderStyle = FormBorderStyle.None;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new Size(856, 507);
        Name = StringTable.GetString(26465);
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.GetString(26453);
        HelpButtonClicked += frmIPropsAuswählen_HelpButtonClicked;
        FormClosing += frmIPropsAuswählen_FormClosing;
        Load += Form_Load;
        HelpRequested += frmIPropsAuswählen_HelpRequested;
        ((ISupportInitialize)dataGridView1).EndInit();
        pnlTitle.ResumeLayout(false);
        pnlTitle.PerformLayout();
        pnlUnten.ResumeLayout(false);
        tlpEinstellungen.ResumeLayout(false);
        tlpEinstellungen.PerformLayout();
        flpMasseeigenschaften.ResumeLayout(false);
        flpMasseeigenschaften.PerformLayout();
        flpOkAbbruch.ResumeLayout(false);
        flpMaxExemplare.ResumeLayout(false);
        flpMaxExemplare.PerformLayout();
        ((ISupportInitialize)numMaxExemplare).EndInit();
        flpLizenzUpdate.ResumeLayout(false);
        ((ISupportInitialize)chkAutoUpdateCheck).EndInit();
        pnlHaupt.ResumeLayout(false);
        pnlHaupt.PerformLayout();
        pnlSaveVorlageZuPos.ResumeLayout(false);
        pnlSaveVorlageZuPos.PerformLayout();
        ResumeLayout(false);
    }
}
