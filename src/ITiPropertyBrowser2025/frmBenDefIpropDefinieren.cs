/*
 * Asks for the name and value type of a custom iProperty in a modal dialog. OK is enabled on each
 * text change only while the trimmed name is not empty, and OK or Abbrechen closes the dialog
 * through its DialogResult. The caller then reads InputText and iPropWertTyp, which maps the
 * chosen list entry to a .NET type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// Fragt Name und Wertetyp einer benutzerdefinierten iProperty ab.
    /// </summary>
    public class frmBenDefIpropDefinieren : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblWertetyp;
        private ComboBox cbWertetyp;
        private Button btnOK;
        private Button btnAbbrechen;

        public frmBenDefIpropDefinieren()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Name der iProperty
        /// </summary>
        public string InputText
        {
            get { return txtName.Text.Trim(); }
        }

        /// <summary>
        /// Wertetyp der iProperty, in der Reihenfolge der Einträge von cbWertetyp
        /// </summary>
        public Type iPropWertTyp
        {
            get
            {
                // Index 1 gives DateTime, 2 double, 3 bool; 0 and any other index give string. The
                // cases follow the item order Text, Datum, Zahl, Ja/Nein set in
                // InitializeComponent.
                switch (cbWertetyp.SelectedIndex)
                {
                    case 1:
                        return typeof(DateTime);
                    case 2:
                        return typeof(double);
                    case 3:
                        return typeof(bool);
                    default:
                        return typeof(string);
                }
            }
        }

        public DialogResult ShowInputDialog()
        {
            return ShowDialog();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = InputText.Length > 0;
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            txtName = new TextBox();
            lblWertetyp = new Label();
            cbWertetyp = new ComboBox();
            btnOK = new Button();
            btnAbbrechen = new Button();
            SuspendLayout();
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Location = new Point(12, 15);
            lblName.Name = "lblName";
            lblName.Text = "Name:";
            // 
            // txtName
            // 
            txtName.Location = new Point(90, 12);
            txtName.Name = "txtName";
            txtName.Size = new Size(230, 20);
            txtName.TabIndex = 0;
            txtName.TextChanged += txtName_TextChanged;
            // 
            // lblWertetyp
            // 
            lblWertetyp.AutoSize = true;
            lblWertetyp.Location = new Point(12, 45);
            lblWertetyp.Name = "lblWertetyp";
            lblWertetyp.Text = "Wertetyp:";
            // 
            // cbWertetyp
            // 
            cbWertetyp.DropDownStyle = ComboBoxStyle.DropDownList;
            cbWertetyp.Items.AddRange(new object[] { "Text", "Datum", "Zahl", "Ja/Nein" });
            cbWertetyp.Location = new Point(90, 42);
            cbWertetyp.Name = "cbWertetyp";
            cbWertetyp.Size = new Size(230, 21);
            cbWertetyp.TabIndex = 1;
            cbWertetyp.SelectedIndex = 0;
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Enabled = false;
            btnOK.Location = new Point(164, 78);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            // 
            // btnAbbrechen
            // 
            btnAbbrechen.DialogResult = DialogResult.Cancel;
            btnAbbrechen.Location = new Point(245, 78);
            btnAbbrechen.Name = "btnAbbrechen";
            btnAbbrechen.Size = new Size(75, 23);
            btnAbbrechen.TabIndex = 3;
            btnAbbrechen.Text = "Abbrechen";
            // 
            // frmBenDefIpropDefinieren
            // 
            AcceptButton = btnOK;
            CancelButton = btnAbbrechen;
            ClientSize = new Size(332, 113);
            Controls.Add(lblName);
            Controls.Add(txtName);
            Controls.Add(lblWertetyp);
            Controls.Add(cbWertetyp);
            Controls.Add(btnOK);
            Controls.Add(btnAbbrechen);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBenDefIpropDefinieren";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Benutzerdefinierte iProperty";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
