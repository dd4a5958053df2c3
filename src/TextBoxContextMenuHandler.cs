/*
 * Gives a text box its own context menu. On each opening the menu is reset to the standard edit
 * entries, then one entry is added for every value in the pipe-separated list of the property with
 * a matching name. Clicking a value entry replaces the box text with it. The menu size is computed
 * by hand. While the menu is open, the menuOpen flag lets wheel turns on the form or the menu be
 * turned into Up or Down key presses that move the highlight.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ITiPropertyBrowser2025;

class TextBoxContextMenuHandler
{
    public TextBox TargetTextBox;
    public List<iPropInfo> PropertyInfos;
    public string PropertyName;
    private ContextMenuStrip contextMenuStrip;
    private Label label_width;

    private bool menuOpen;
    public TextBoxContextMenuHandler(TextBox textBox, List<iPropInfo> propertyInfos, string propertyName)
    {
        this.TargetTextBox = textBox;
        this.PropertyInfos = propertyInfos;
        this.PropertyName = propertyName;

        this.contextMenuStrip = new ContextMenuStrip();
        this.TargetTextBox.ContextMenuStrip = this.contextMenuStrip;
        // FindForm returns null when the text box is not on a form yet, so the box must already be
        // placed on a form when this handler is constructed.
        this.TargetTextBox.FindForm().MouseWheel += new MouseEventHandler(this._onFormMouseWheel);
        // This label is never shown; it is used only to measure item text through PreferredWidth.
        this.label_width = new Label();
        this.contextMenuStrip.MouseWheel += new MouseEventHandler(this._onContextMenuMouseWheel);
        this.contextMenuStrip.Opening += this._onContextMenuOpen;
        this.contextMenuStrip.Closed += this._onContextMenuClosed;
    }
    private void _onContextMenuMouseWheel(object sender, MouseEventArgs e)
    {
        if (this.menuOpen)
        {
            // A positive delta sends Up, while zero or negative sends Down; for example, 120
            // presses Up and -120 presses Down.
            switch (e.Delta)
            {
                case int delta when delta > 0:
                    Keyboard.KeyUp();
                    break;
                default:
                    Keyboard.KeyDown();
                    break;
            }
        }

    }

    private void _onContextMenuOpen(object sender, CancelEventArgs e)
    {
        this.menuOpen = true;

        this.contextMenuStrip.SuspendLayout();
        // The created object is not kept. It trims the menu back to its nine fixed entries, which
        // removes the value entries from the previous opening so they are not added twice.
        new ContextMenuDefaultItems(this.contextMenuStrip, this.TargetTextBox);

        iPropInfo propInfo = null;
        foreach (iPropInfo candidate in this.PropertyInfos)
        {
            // Both names are upper-cased, so "Material" matches "MATERIAL"; the first match wins.
            if (candidate.iPropName.ToUpper() == this.PropertyName.ToUpper())
            {
                propInfo = candidate;
                break;
            }
        }
        // Without a matching property, the menu shows only the edit entries and the sizing below
        // is skipped.
        if ((propInfo != null) == false)
        {
            this.contextMenuStrip.ResumeLayout();
            return;
        }

        if (propInfo != null)
        {
            if (propInfo.Werteliste != null && propInfo.Werteliste.Length > 0)
            {
                // Each piece is trimmed and blank pieces are skipped; for example, "A| B ||C "
                // yields entries A, B and C.
                string[] values = propInfo.Werteliste.Split('|');
                foreach (string value in values)
                {
                    if (value.Trim().Length > 0)
                    {
                        ToolStripMenuItem m = new ToolStripMenuItem();
                        m.Text = value.Trim();
                        m.Click += new EventHandler(this._onSelectValueFromToolStrip);
                        m.Name = "_" + DateTime.Now.Ticks.ToString();
                        m.Visible = true;
                        this.contextMenuStrip.Items.Add(m);
                    }
                }
            }
        }

        // AutoSize is turned off so that the Size assigned at the end is kept.
        this.contextMenuStrip.AutoSize = false;
        int maxwidth = 0, maxHeight = 0;
        foreach (object o in this.contextMenuStrip.Items)
        {
            if (o is ToolStripMenuItem)
            {
                ToolStripMenuItem m2 = (ToolStripMenuItem)o;
                if (m2.Available)
                {
                    this.label_width.Text = m2.Text;
                    if (this.label_width.PreferredWidth > maxwidth)
                        maxwidth = this.label_width.PreferredWidth;
                    // Item heights are added only while the total is below 500, so the total stops
                    // growing after it reaches 500. For example, 23 items of 22 px give 506, and
                    // later items add nothing; separators still add their height.
                    if (maxHeight < 500)
                        maxHeight += (m2.Height + m2.Padding.Top + m2.Padding.Bottom);
                }
            }
            else
            {
                if (o is ToolStripSeparator)
                {
                    ToolStripSeparator m2 = (ToolStripSeparator)o;
                    maxHeight += m2.Height;
                }
            }
        }

        // The width is the widest measured text plus 50 px.
        this.contextMenuStrip.Size = new System.Drawing.Size(maxwidth + 50, maxHeight);
        this.contextMenuStrip.ResumeLayout();
    }
    private void _onContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        this.menuOpen = false;
    }
    private void _onFormMouseWheel(object sender, MouseEventArgs e)
    {
        if (this.menuOpen)
        {
            switch (e.Delta)
            {
                case int delta when delta > 0:
                    Keyboard.KeyUp();
                    break;
                default:
                    Keyboard.KeyDown();
                    break;
            }
        }
    }

    private void _onSelectValueFromToolStrip(object sender, EventArgs e)
    {
        ToolStripMenuItem m = (ToolStripMenuItem)sender;
        // The sender is the clicked value entry, and its text replaces the box's entire content.
        this.TargetTextBox.Text = m.Text;
    }
}
