/*
 * Fills a text box's context menu with a fixed nine-entry edit block and wires each entry to the
 * matching text box operation. The block is undo, separator, cut, copy, paste, delete, separator,
 * select all, separator. A menu that already has entries is not rebuilt; anything past the ninth
 * entry is removed instead, so later additions never pile up. The constructor then enables or
 * disables entries by index, based on whether the box has text and whether it is read-only.
 * Callers create an instance only for these side effects; the click subscriptions keep it
 * reachable afterwards.
 */
using System;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    public class ContextMenuDefaultItems
    {
        private ContextMenuStrip _contextMenuStrip;
        private TextBox _textBox;
        public ContextMenuDefaultItems(ContextMenuStrip _contextMenuStrip, TextBox _textBox)
        {
            this._contextMenuStrip = _contextMenuStrip;
            this._textBox = _textBox;

            // Only an empty menu gets the block built. A non-empty menu is assumed to already
            // start with these nine entries, because every later step addresses them by fixed
            // index.
            if (this._contextMenuStrip.Items.Count == 0)
            {
                ToolStripMenuItem Mi_Rückgängig;
                Mi_Rückgängig = new ToolStripMenuItem("Rückgängig");
                Mi_Rückgängig.Click += new EventHandler(this.Mi_Rückgängig_Click);
                this._contextMenuStrip.Items.Add(Mi_Rückgängig);
                // Adding "-" creates a separator that takes an index slot. That puts cut at 2,
                // copy at 3, paste at 4, delete at 5 and select all at 7.
                this._contextMenuStrip.Items.Add("-");
                ToolStripMenuItem Mi_Ausschneiden;
                Mi_Ausschneiden = new ToolStripMenuItem("Ausschneiden");
                Mi_Ausschneiden.Click += new EventHandler(this.Mi_Ausschneiden_Click);
                this._contextMenuStrip.Items.Add(Mi_Ausschneiden);
                ToolStripMenuItem Mi_Kopieren;
                Mi_Kopieren = new System.Windows.Forms.ToolStripMenuItem("Kopieren");
                Mi_Kopieren.Click += new EventHandler(this.Mi_Kopieren_Click);
                this._contextMenuStrip.Items.Add(Mi_Kopieren);
                ToolStripMenuItem Mi__Einfügen;
                Mi__Einfügen = new System.Windows.Forms.ToolStripMenuItem("Einfügen");
                Mi__Einfügen.Click += new EventHandler(this.Mi__Einfügen_Click);
                this._contextMenuStrip.Items.Add(Mi__Einfügen);
                ToolStripMenuItem Mi_Löschen;
                Mi_Löschen = new ToolStripMenuItem("Löschen");
                Mi_Löschen.Click += new EventHandler(this.Mi_Löschen_Click);
                this._contextMenuStrip.Items.Add(Mi_Löschen);
                this._contextMenuStrip.Items.Add("-");
                ToolStripMenuItem Mi_AllesMarkieren;
                Mi_AllesMarkieren = new ToolStripMenuItem("Alles markieren");
                Mi_AllesMarkieren.Click += new EventHandler(this.Mi_AllesMarkieren_Click);
                this._contextMenuStrip.Items.Add(Mi_AllesMarkieren);
                this._contextMenuStrip.Items.Add("-");
            }
            else
            {
                // Entries past index 8 were added after the block. Removing from the end down to
                // index 9 leaves the nine fixed entries; for example, with 12 items, indices 11,
                // 10 and 9 are removed.
                if (this._contextMenuStrip.Items.Count > 9)
                {
                    for (int l = this._contextMenuStrip.Items.Count - 1; l > 8; l--)
                    {
                        this._contextMenuStrip.Items.RemoveAt(l);
                    }
                }

            }
            // With empty text, cut, copy and delete have nothing to act on. Select all (7) is not
            // touched here, so it stays enabled either way.
            if (this._textBox.Text.Length == 0)
            {
                this._contextMenuStrip.Items[2].Enabled = false;
                this._contextMenuStrip.Items[3].Enabled = false;
                this._contextMenuStrip.Items[5].Enabled = false;
            }
            else
            {
                this._contextMenuStrip.Items[2].Enabled = true;
                this._contextMenuStrip.Items[3].Enabled = true;
                this._contextMenuStrip.Items[5].Enabled = true;

            }
            // Undo (0) and paste (4) follow the read-only flag; a read-only box also disables cut
            // (2) and delete (5); copy stays as set above.
            this._contextMenuStrip.Items[0].Enabled = !this._textBox.ReadOnly;
            this._contextMenuStrip.Items[4].Enabled = !this._textBox.ReadOnly;
            if (this._textBox.ReadOnly)
            {
                this._contextMenuStrip.Items[2].Enabled = false;
                this._contextMenuStrip.Items[5].Enabled = false;
            }

        }
        public void Mi_AllesMarkieren_Click(object sender, EventArgs e)
        {
            this._textBox.SelectAll();
        }
        public void Mi_Löschen_Click(object sender, EventArgs e)
        {
            // A selection is deleted on its own; with nothing selected the whole text is cleared.
            if (this._textBox.SelectionLength > 0)
                this._textBox.SelectedText = "";
            else
                this._textBox.Clear();
        }
        /// <summary>
        /// Paste, copy, cut and undo call the TextBox's built-in methods, which work on the current
        /// selection and the clipboard.
        /// </summary>
        public void Mi__Einfügen_Click(object sender, EventArgs e)
        {
            this._textBox.Paste();
        }
        public void Mi_Kopieren_Click(object sender, EventArgs e)
        {
            this._textBox.Copy();
        }
        public void Mi_Ausschneiden_Click(object sender, EventArgs e)
        {
            this._textBox.Cut();
        }
        public void Mi_Rückgängig_Click(object sender, EventArgs e)
        {
            this._textBox.Undo();
        }
    }
}
