using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    partial class frmAuswahlliste : Form
    {
        // Form überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtAuswahlliste = new System.Windows.Forms.TextBox();
            this.txtHinweis = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExcelAuswahl = new System.Windows.Forms.Button();
            this.txtDateiname = new System.Windows.Forms.TextBox();
            this.rbAusExcel = new System.Windows.Forms.RadioButton();
            this.rbEigeneEingabe = new System.Windows.Forms.RadioButton();
            this.lblDateiname = new System.Windows.Forms.Label();
            this.rbPropertyBezeichnung = new System.Windows.Forms.RadioButton();
            this.rbColumn = new System.Windows.Forms.RadioButton();
            this.cboTab = new System.Windows.Forms.ComboBox();
            this.pnlExcelAuswahl = new System.Windows.Forms.Panel();
            this.nudZeileEnde = new System.Windows.Forms.NumericUpDown();
            this.nudZeileStart = new System.Windows.Forms.NumericUpDown();
            this.btnVorschau = new System.Windows.Forms.Button();
            this.cboSpalte = new System.Windows.Forms.ComboBox();
            this.lblTabelle = new System.Windows.Forms.Label();
            this.ttipAuswahlliste = new System.Windows.Forms.ToolTip(this.components);
            this.pnlExcelAuswahl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeileEnde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeileStart)).BeginInit();
            this.SuspendLayout();
            // 
            // txtAuswahlliste
            // 
            this.txtAuswahlliste.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAuswahlliste.Location = new System.Drawing.Point(24, 237);
            this.txtAuswahlliste.Multiline = true;
            this.txtAuswahlliste.Name = "txtAuswahlliste";
            this.txtAuswahlliste.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtAuswahlliste.Size = new System.Drawing.Size(325, 161);
            this.txtAuswahlliste.TabIndex = 6;
            // 
            // txtHinweis
            // 
            this.txtHinweis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHinweis.Location = new System.Drawing.Point(23, 216);
            this.txtHinweis.Multiline = true;
            this.txtHinweis.Name = "txtHinweis";
            this.txtHinweis.ReadOnly = true;
            this.txtHinweis.Size = new System.Drawing.Size(325, 23);
            this.txtHinweis.TabIndex = 5;
            this.txtHinweis.Text = "Optionsliste (jeder Eintrag muss sich auf einer eigenen Zeile befinden):";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(274, 404);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExcelAuswahl
            // 
            this.btnExcelAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExcelAuswahl.Location = new System.Drawing.Point(295, 0);
            this.btnExcelAuswahl.Name = "btnExcelAuswahl";
            this.btnExcelAuswahl.Size = new System.Drawing.Size(30, 23);
            this.btnExcelAuswahl.TabIndex = 2;
            this.btnExcelAuswahl.Text = "...";
            this.ttipAuswahlliste.SetToolTip(this.btnExcelAuswahl, "Datei auswählen");
            this.btnExcelAuswahl.UseVisualStyleBackColor = true;
            this.btnExcelAuswahl.Click += new System.EventHandler(this.btnExcelAuswahl_Click);
            // 
            // txtDateiname
            // 
            this.txtDateiname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDateiname.Location = new System.Drawing.Point(2, 1);
            this.txtDateiname.Name = "txtDateiname";
            this.txtDateiname.ReadOnly = true;
            this.txtDateiname.Size = new System.Drawing.Size(288, 22);
            this.txtDateiname.TabIndex = 1;
            // 
            // rbAusExcel
            // 
            this.rbAusExcel.AutoSize = true;
            this.rbAusExcel.Location = new System.Drawing.Point(13, 13);
            this.rbAusExcel.Name = "rbAusExcel";
            this.rbAusExcel.Size = new System.Drawing.Size(209, 17);
            this.rbAusExcel.TabIndex = 0;
            this.rbAusExcel.Text = "Optionsliste aus einer Excel Datei übernehmen";
            this.rbAusExcel.UseVisualStyleBackColor = true;
            // 
            // rbEigeneEingabe
            // 
            this.rbEigeneEingabe.AutoSize = true;
            this.rbEigeneEingabe.Checked = true;
            this.rbEigeneEingabe.Location = new System.Drawing.Point(12, 192);
            this.rbEigeneEingabe.Name = "rbEigeneEingabe";
            this.rbEigeneEingabe.Size = new System.Drawing.Size(194, 17);
            this.rbEigeneEingabe.TabIndex = 4;
            this.rbEigeneEingabe.TabStop = true;
            this.rbEigeneEingabe.Text = "Optionsliste per Hand eingeben:";
            this.rbEigeneEingabe.UseVisualStyleBackColor = true;
            this.rbEigeneEingabe.CheckedChanged += new System.EventHandler(this.rbEigeneEingabe_CheckedChanged);
            // 
            // lblDateiname
            // 
            this.lblDateiname.AutoSize = true;
            this.lblDateiname.Location = new System.Drawing.Point(2, 41);
            this.lblDateiname.Name = "lblDateiname";
            this.lblDateiname.Size = new System.Drawing.Size(30, 13);
            this.lblDateiname.TabIndex = 0;
            this.lblDateiname.Text = "Datei";
            // 
            // rbPropertyBezeichnung
            // 
            this.rbPropertyBezeichnung.AutoSize = true;
            this.rbPropertyBezeichnung.Location = new System.Drawing.Point(4, 126);
            this.rbPropertyBezeichnung.Name = "rbPropertyBezeichnung";
            this.rbPropertyBezeichnung.Size = new System.Drawing.Size(102, 17);
            this.rbPropertyBezeichnung.TabIndex = 3;
            this.rbPropertyBezeichnung.Text = "Property-Bezeichnungen übernehmen";
            this.rbPropertyBezeichnung.UseVisualStyleBackColor = true;
            this.rbPropertyBezeichnung.CheckedChanged += new System.EventHandler(this.rbPropertyBezeichnung_CheckedChanged);
            // 
            // rbColumn
            // 
            this.rbColumn.AutoSize = true;
            this.rbColumn.Checked = true;
            this.rbColumn.Location = new System.Drawing.Point(4, 103);
            this.rbColumn.Name = "rbColumn";
            this.rbColumn.Size = new System.Drawing.Size(92, 17);
            this.rbColumn.TabIndex = 2;
            this.rbColumn.TabStop = true;
            this.rbColumn.Text = "Spalte/Von";
            this.rbColumn.UseVisualStyleBackColor = true;
            // 
            // cboTab
            // 
            this.cboTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTab.FormattingEnabled = true;
            this.cboTab.Location = new System.Drawing.Point(51, 38);
            this.cboTab.Name = "cboTab";
            this.cboTab.Size = new System.Drawing.Size(65, 21);
            this.cboTab.TabIndex = 1;
            this.cboTab.SelectedIndexChanged += new System.EventHandler(this.cboTab_SelectedIndexChanged);
            // 
            // pnlExcelAuswahl
            // 
            this.pnlExcelAuswahl.Controls.Add(this.nudZeileEnde);
            this.pnlExcelAuswahl.Controls.Add(this.nudZeileStart);
            this.pnlExcelAuswahl.Controls.Add(this.btnVorschau);
            this.pnlExcelAuswahl.Controls.Add(this.cboTab);
            this.pnlExcelAuswahl.Controls.Add(this.cboSpalte);
            this.pnlExcelAuswahl.Controls.Add(this.btnExcelAuswahl);
            this.pnlExcelAuswahl.Controls.Add(this.txtDateiname);
            this.pnlExcelAuswahl.Controls.Add(this.lblDateiname);
            this.pnlExcelAuswahl.Controls.Add(this.rbPropertyBezeichnung);
            this.pnlExcelAuswahl.Controls.Add(this.lblTabelle);
            this.pnlExcelAuswahl.Controls.Add(this.rbColumn);
            this.pnlExcelAuswahl.Enabled = false;
            this.pnlExcelAuswahl.Location = new System.Drawing.Point(24, 35);
            this.pnlExcelAuswahl.Name = "pnlExcelAuswahl";
            this.pnlExcelAuswahl.Size = new System.Drawing.Size(325, 151);
            this.pnlExcelAuswahl.TabIndex = 3;
            // 
            // nudZeileEnde
            // 
            this.nudZeileEnde.Location = new System.Drawing.Point(185, 126);
            this.nudZeileEnde.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudZeileEnde.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudZeileEnde.Name = "nudZeileEnde";
            this.nudZeileEnde.Size = new System.Drawing.Size(67, 22);
            this.nudZeileEnde.TabIndex = 7;
            this.nudZeileEnde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ttipAuswahlliste.SetToolTip(this.nudZeileEnde, "Bis Zeile");
            this.nudZeileEnde.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudZeileEnde.ValueChanged += new System.EventHandler(this.nudZeileEnde_ValueChanged);
            // 
            // nudZeileStart
            // 
            this.nudZeileStart.Location = new System.Drawing.Point(112, 126);
            this.nudZeileStart.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudZeileStart.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudZeileStart.Name = "nudZeileStart";
            this.nudZeileStart.Size = new System.Drawing.Size(67, 22);
            this.nudZeileStart.TabIndex = 7;
            this.nudZeileStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ttipAuswahlliste.SetToolTip(this.nudZeileStart, "Von Zeile");
            this.nudZeileStart.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudZeileStart.ValueChanged += new System.EventHandler(this.nudZeileStart_ValueChanged);
            // 
            // btnVorschau
            // 
            this.btnVorschau.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVorschau.Image = global::ITiPropertyBrowser2025.Properties.Resources.Pfeilweiss;
            this.btnVorschau.Location = new System.Drawing.Point(147, 50);
            this.btnVorschau.Name = "btnVorschau";
            this.btnVorschau.Size = new System.Drawing.Size(32, 32);
            this.btnVorschau.TabIndex = 6;
            this.ttipAuswahlliste.SetToolTip(this.btnVorschau, "Vorschau der gültigen Werte");
            this.btnVorschau.UseVisualStyleBackColor = true;
            this.btnVorschau.Click += new System.EventHandler(this.btnVorschau_Click);
            // 
            // cboSpalte
            // 
            this.cboSpalte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpalte.FormattingEnabled = true;
            this.cboSpalte.Location = new System.Drawing.Point(51, 76);
            this.cboSpalte.Name = "cboSpalte";
            this.cboSpalte.Size = new System.Drawing.Size(65, 21);
            this.cboSpalte.TabIndex = 1;
            // 
            // lblTabelle
            // 
            this.lblTabelle.AutoSize = true;
            this.lblTabelle.Location = new System.Drawing.Point(2, 79);
            this.lblTabelle.Name = "lblTabelle";
            this.lblTabelle.Size = new System.Drawing.Size(39, 13);
            this.lblTabelle.TabIndex = 0;
            this.lblTabelle.Text = "Tabelle";
            // 
            // frmAuswahlliste
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(361, 439);
            this.Controls.Add(this.pnlExcelAuswahl);
            this.Controls.Add(this.rbEigeneEingabe);
            this.Controls.Add(this.rbAusExcel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtAuswahlliste);
            this.Controls.Add(this.txtHinweis);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAuswahlliste";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Optionsliste";
            this.pnlExcelAuswahl.ResumeLayout(false);
            this.pnlExcelAuswahl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeileEnde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZeileStart)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private frmExcelImportVorschau frmExcelImportVorschau;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TextBox txtAuswahlliste;

        private System.Windows.Forms.TextBox txtHinweis;

        private System.Windows.Forms.Button btnOK;

        private System.Windows.Forms.Button btnExcelAuswahl;

        private System.Windows.Forms.TextBox txtDateiname;

        private System.Windows.Forms.RadioButton rbAusExcel;

        private System.Windows.Forms.RadioButton rbEigeneEingabe;

        private System.Windows.Forms.Label lblDateiname;

        private System.Windows.Forms.RadioButton rbPropertyBezeichnung;

        private System.Windows.Forms.RadioButton rbColumn;

        private System.Windows.Forms.ComboBox cboSpalte;

        private System.Windows.Forms.Panel pnlExcelAuswahl;

        private System.Windows.Forms.Button btnVorschau;

        private System.Windows.Forms.ToolTip ttipAuswahlliste;

        private System.Windows.Forms.ComboBox cboTab;

        private System.Windows.Forms.Label lblTabelle;

        private System.Windows.Forms.NumericUpDown nudZeileStart;

        private System.Windows.Forms.NumericUpDown nudZeileEnde;
    }
}
