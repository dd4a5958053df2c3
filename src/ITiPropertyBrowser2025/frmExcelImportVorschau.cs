/*
 * Lets the user pick a column and a row range in a read-only preview grid that the caller fills.
 * Each selection change and the OK click read the selected cells into Spalte, VonZeile and
 * BisZeile, show them in the label with rows counted from 1, and enable OK. While the caller keeps
 * Füllmodus set, selection changes take nothing over, so filling the grid sets no result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    /// <summary>
    /// Vorschau einer Excel-Tabelle: die markierten Zellen einer Spalte geben Spalte, Von- und
    /// Bis-Zeile (0-basierte Zeilen der Tabelle) zurück.
    /// </summary>
    public class frmExcelImportVorschau : Form
    {
        public DataGridView PreviewGrid;
        private Label lblAuswahl;
        private Button btnOK;
        private Button btnAbbrechen;

        /// <summary>
        /// Name der Spalte der markierten Zellen
        /// </summary>
        public string Spalte = "";

        /// <summary>
        /// Erste markierte Zeile
        /// </summary>
        public int VonZeile;

        /// <summary>
        /// Letzte markierte Zeile
        /// </summary>
        public int BisZeile;

        /// <summary>
        /// Solange das Grid gefüllt wird, ändert die Auswahl nichts.
        /// </summary>
        public bool Füllmodus;

        public frmExcelImportVorschau()
        {
            InitializeComponent();
        }

        private void PreviewGrid_SelectionChanged(object sender, EventArgs e)
        {
            AuswahlÜbernehmen();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AuswahlÜbernehmen();
        }

        /// <summary>
        /// Spalte, Von- und Bis-Zeile aus den markierten Zellen lesen
        /// </summary>
        private void AuswahlÜbernehmen()
        {
            // Until a selection is taken over, Spalte is empty and both rows are 0.
            if (Füllmodus || PreviewGrid.SelectedCells.Count == 0)
            {
                return;
            }

            // Only this cell's column is taken; selected cells of other columns still widen the
            // row range.
            DataGridViewCell ersteZelle = PreviewGrid.SelectedCells[0];

            Spalte = ersteZelle.OwningColumn.Name;
            VonZeile = ersteZelle.RowIndex;
            BisZeile = ersteZelle.RowIndex;

            // Example: selected rows 4, 1 and 6 give VonZeile 1 and BisZeile 6, shown as Zeile 2
            // bis 7.
            foreach (DataGridViewCell zelle in PreviewGrid.SelectedCells)
            {
                VonZeile = Math.Min(VonZeile, zelle.RowIndex);
                BisZeile = Math.Max(BisZeile, zelle.RowIndex);
            }

            lblAuswahl.Text = "Spalte " + Spalte + ", Zeile " + (VonZeile + 1) + " bis " + (BisZeile + 1);
            btnOK.Enabled = true;
        }

        private void InitializeComponent()
        {
            PreviewGrid = new DataGridView();
            lblAuswahl = new Label();
            btnOK = new Button();
            btnAbbrechen = new Button();
            ((System.ComponentModel.ISupportInitialize)PreviewGrid).BeginInit();
            SuspendLayout();
            // 
            // PreviewGrid
            // 
            PreviewGrid.AllowUserToAddRows = false;
            PreviewGrid.AllowUserToDeleteRows = false;
            PreviewGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PreviewGrid.Location = new Point(12, 12);
            PreviewGrid.Name = "PreviewGrid";
            PreviewGrid.ReadOnly = true;
            PreviewGrid.Size = new Size(560, 300);
            PreviewGrid.TabIndex = 0;
            PreviewGrid.SelectionChanged += PreviewGrid_SelectionChanged;
            // 
            // lblAuswahl
            // 
            lblAuswahl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblAuswahl.AutoSize = true;
            lblAuswahl.Location = new Point(12, 329);
            lblAuswahl.Name = "lblAuswahl";
            lblAuswahl.Text = "Zellen einer Spalte markieren";
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Enabled = false;
            btnOK.Location = new Point(416, 324);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            // 
            // btnAbbrechen
            // 
            btnAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAbbrechen.DialogResult = DialogResult.Cancel;
            btnAbbrechen.Location = new Point(497, 324);
            btnAbbrechen.Name = "btnAbbrechen";
            btnAbbrechen.Size = new Size(75, 23);
            btnAbbrechen.TabIndex = 2;
            btnAbbrechen.Text = "Abbrechen";
            // 
            // frmExcelImportVorschau
            // 
            AcceptButton = btnOK;
            CancelButton = btnAbbrechen;
            ClientSize = new Size(584, 359);
            Controls.Add(PreviewGrid);
            Controls.Add(lblAuswahl);
            Controls.Add(btnOK);
            Controls.Add(btnAbbrechen);
            MinimizeBox = false;
            Name = "frmExcelImportVorschau";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Vorschau";
            ((System.ComponentModel.ISupportInitialize)PreviewGrid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
