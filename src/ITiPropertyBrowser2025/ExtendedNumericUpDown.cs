/*
 * Edits a number as text in a text box, with buttons on each side that step the value down or up
 * by a small or a large amount and a toggle button that snaps stepped values to a multiple of
 * RundenWert. Key, paste and text-change handlers on the text box filter input down to digits, a
 * decimal separator and a leading minus, and leaving the box reformats the text to Digits decimal
 * places. Value is the text box's text itself, so typing, stepping and the Enter key all read and
 * write the same string. Stepping raises ValueChanged and Enter raises EnterPressed. The text box
 * handlers other than Click are attached only when the control's Load event runs.
 */
using ITiPropertyBrowser2025.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    public class ExtendedNumericUpDown : UserControl
    {
        private double _smallStep = 0.5;
        private double _largeStep = 2;
        private double _min = double.NegativeInfinity;
        private double _max = double.PositiveInfinity;
        /// <summary>
        /// Grid that PerformStepping snaps to while rounding is switched on.
        /// </summary>
        private double _rundenWert = 10;
        /// <summary>
        /// Decimal places used when formatting the text and the most fraction digits KeyPress lets
        /// the user type.
        /// </summary>
        private int _digits = 1;

        private EventHandler _ValueChanged;
        private EventHandler _EnterPressed;
        /// <summary>
        /// Text as it was before the current keystroke, so TextChanged can restore it when the box
        /// becomes empty.
        /// </summary>
        private string _lastText;

        private IContainer components;
        private TextBox TextBox1;
        private Button BtnPlusSmall;
        private Button BtnPlusLarge;
        private Button BtnMinusSmall;
        private Button BtnMinusLarge;
        private ToolTip ToolTip1;
        private CheckBox chkRundenAktiviert;

        public ExtendedNumericUpDown()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The key, text and focus handlers are attached here rather than in the constructor, so
        /// input filtering only starts once the control has loaded. The tooltips take the step
        /// values current at load, and the SmallStep and LargeStep setters refresh them later.
        /// </summary>
        private void ExtendedNumericUpDown_Load(object sender, EventArgs e)
        {
            TextBox1.PreviewKeyDown += new PreviewKeyDownEventHandler(TextBox1_PreviewKeyDown);
            TextBox1.TextChanged += new EventHandler(TextBox1_TextChanged);
            TextBox1.KeyDown += new KeyEventHandler(TextBox1_KeyDown);
            TextBox1.KeyPress += new KeyPressEventHandler(TextBox1_KeyPress);
            TextBox1.LostFocus += new EventHandler(TextBox1_LostFocus);
            ToolTip1.SetToolTip(BtnMinusSmall, "Verringert den Wert um " + this.SmallStep.ToString());
            ToolTip1.SetToolTip(BtnPlusSmall, "Vergrößert den Wert um " + this.SmallStep.ToString());
            ToolTip1.SetToolTip(BtnPlusLarge, "Vergrößert den Wert um " + this.LargeStep.ToString());
            ToolTip1.SetToolTip(BtnMinusLarge, "Verringert den Wert um " + this.LargeStep.ToString());
        }

        public void SetTextBoxToolTip(string tooltipText)
        {
            ToolTip1.SetToolTip(TextBox1, tooltipText);
        }

        #region "Private Methods"

        /// <summary>
        /// Rewrites whatever was typed into the formatted form and re-arms selectAllOnClick, so the
        /// next click into the box selects all its text.
        /// </summary>
        private void TextBox1_LostFocus(object sender, EventArgs e)
        {
            try
            {
                TextBox1.Text = FormatiertMitNachkommsstellen(TextBox1.Text);
                selectAllOnClick = true;
            }
            catch (Exception ex)
            {
                
            }
        }
      

        /// <summary>
        /// The pattern starts as "#,##0" and gains ".0" per digit, so Digits 1 gives "#,##0.0" and
        /// 1234.56 becomes 1234.6 with the current culture's group and decimal separators. A lone
        /// "-" is returned unchanged so a negative number can be started. Any other text that does
        /// not parse, including an empty string, becomes "0".
        /// </summary>
        public string FormatiertMitNachkommsstellen(string text)
        {
            try
            {
                if (double.TryParse(text, out double zahl) == true)
                {
                    string formatString = "#,##0";

                    for (int i = 0; i < Digits; i++)
                    {
                        formatString = formatString + ".0";
                    }

                    return zahl.ToString(formatString);
                }
                else if (text == "-")
                {
                    return text;
                }
                else
                {
                    return "0";
                }
            }
            catch (Exception ex)
            {
                return "0";
            }
        }

        /// <summary>
        /// Gives focus to the inner text box; the Tab handling of a sibling control calls this to
        /// move into this control.
        /// </summary>
        public void Select()
        {
            TextBox1.Focus();
        }

        /// <summary>
        /// Runs before the key changes the text, so the snapshot is the text before this keystroke.
        /// </summary>
        private void TextBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            _lastText = TextBox1.Text;
        }

        private void TextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {


                // Ctrl+V is filtered here. Digits are kept, the culture's decimal separator only
                // while the rest of the box lacks it, and a leading minus only if the rest of the
                // box has none. Example with a comma separator and an empty box: clipboard
                // "-1a2,5" gives "-12,5".
                if (e.Control == true && e.KeyCode == Keys.V)
                {
                    string text = Clipboard.GetText();

                    string eingabe = "";

                    // A comma or minus that the text around the selection already holds is not
                    // pasted a second time, as when typing.
                    TextBox textBox = (TextBox)sender;
                    string bleibt = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);

                    for (int i = 0; i < text.Length; i++)
                    {
                        // Convert.ToChar needs the culture's decimal separator to be exactly one
                        // character; a longer one throws and the outer catch ends the paste
                        // handling.
                        if (Char.IsDigit(text[i]) || (text[i] == Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator) && bleibt.IndexOf(text[i]) == -1))
                        {
                            eingabe += text[i];
                        }
                    }

                    if (text.StartsWith("-") && bleibt.IndexOf('-') == -1)
                    {
                        eingabe = "-" + eingabe;
                    }

                    // If filtering changed the text, the native key press is suppressed and the
                    // filtered text replaces the selection by hand, with the caret placed after
                    // it. Unchanged text is left to the normal paste.
                    if (eingabe != text)
                    {
                        e.SuppressKeyPress = true;

                        int selectionStart = textBox.SelectionStart;
                        string neuerText = textBox.Text;
                        neuerText = neuerText.Remove(textBox.SelectionStart, textBox.SelectionLength);
                        neuerText = neuerText.Insert(textBox.SelectionStart, eingabe);
                        textBox.Text = neuerText;
                        textBox.SelectionStart = selectionStart + eingabe.Length;
                    }
                    else
                    {
                        e.SuppressKeyPress = false;
                    }
                }
                else if (e.KeyCode == Keys.Tab)
                {
                    // The text box's parent is this control. The search runs over this control's
                    // siblings, starting after it and wrapping to the first after the last.
                    Control parentControl = (((TextBox)sender)).Parent;
                    //Finde in dessen Parent den Index der aktiven Box
                    try
                    {


                        for (int i = 0; i < parentControl.Parent.Controls.Count; i++)
                        {
                            if (parentControl.Parent.Controls[i] == parentControl)
                            {
                                if (i == parentControl.Parent.Controls.Count - 1)
                                {
                                    i = -1;
                                }
                                i++;

                                // The first sibling that is an ExtendedNumericUpDown gets Select,
                                // or the first Panel has its first TextBox focused. Reaching a
                                // Panel ends the search even when it holds no TextBox. Because
                                // this control is one of the siblings, the wrapping scan stops at
                                // the latest when it comes back to it.
                                for (int j = i; j < parentControl.Parent.Controls.Count; j++)
                                {
                                    if (parentControl.Parent.Controls[j] is ExtendedNumericUpDown eNUD)
                                    {
                                        eNUD.Select();
                                        break;
                                    }
                                    if (parentControl.Parent.Controls[j] is Panel p)
                                    {
                                        foreach (Control c in p.Controls)
                                        {
                                            if (c is TextBox tb)
                                            {
                                                tb.Focus();
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                    if (j == parentControl.Parent.Controls.Count - 1)
                                    {
                                        j = -1;
                                    }
                                }

                                break;
                            }
                        }
                        
                    }
                    catch(Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void TextBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Every character starts out rejected; only the branches below let one through.
                e.Handled = true;

                TextBox tb = sender as TextBox;

                if (Char.IsControl(e.KeyChar))
                {
                    e.Handled = false;

                    // Enter writes the text back through Value, validates, then raises
                    // EnterPressed. Backspace and the other control characters pass unchanged.
                    if (e.KeyChar == '\r')
                    {
                        this.Value = TextBox1.Text;

                        this.Validate();
                        OnEnterPressed(EventArgs.Empty);
                    }
                }
                else if (Char.IsDigit(e.KeyChar))
                {
                    e.Handled = false;

                    // Builds the text as it would be after the key replaced the selection, to test
                    // the fraction length before it is accepted.
                    string text;
                    if (tb.SelectionLength == 0)
                    {
                        if (tb.SelectionStart == 0)
                        {
                            text = e.KeyChar + tb.Text;
                        }
                        else
                        {
                            text = tb.Text.Substring(0, tb.SelectionStart) + e.KeyChar + tb.Text.Substring(tb.SelectionStart);
                        }

                    }
                    else
                    {
                        text = tb.Text.Substring(0, tb.SelectionStart);

                        text = text + e.KeyChar;

                        text = text + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);

                    }
                    // Typed digits use a comma as the separator. Example with Digits 1: "3,5" with
                    // the caret at the end and the key 7 gives "3,57", whose fraction of 2 digits
                    // exceeds 1, so the key is rejected.
                    string[] kommaTeile = text.Split(',');

                    if (kommaTeile.Length == 2)
                    {
                        if (kommaTeile[1].Length > this.Digits)
                        {
                            e.Handled = true;
                        }
                    }
                }
                else if (e.KeyChar == ',')
                {
                    if (tb.Text.IndexOf(',') != -1)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == '-')
                {
                    // Minus is never inserted where typed. The selection is deleted, and if no
                    // minus remains one is put at the front with the caret after it; if one is
                    // already there, only the selection is removed.
                    e.Handled = true;

                    tb.Text = tb.Text.Substring(0, tb.SelectionStart) + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);

                    if (tb.Text.IndexOf('-') == -1)
                    {
                        tb.Text = "-" + tb.Text;

                        tb.SelectionStart = 1;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// selectAllOnClick makes only the first click after focus loss select all the text. Later clicks
        /// place the caret normally.
        /// </summary>
        private void TextBox1_Click(object sender, EventArgs e)
        {
            if (selectAllOnClick == true)
            {
                TextBox1.SelectAll();
                selectAllOnClick = false;
            }
        }

        /// <summary>
        /// Non-empty text goes through Value on every change. An emptied box gets its pre-keystroke
        /// text back with the caret at the end, so deleting the last character with Backspace puts
        /// it back.
        /// </summary>
        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
            if (TextBox1.Text.Length > 0)
            {
                this.Value = TextBox1.Text;

                TextBox1.Text = this.Value;
            }
            else
            {
                TextBox1.Text = _lastText;
                TextBox1.SelectionStart = TextBox1.Text.Length;
            }
        }

        private void chkRundenAktiviert_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void BtnPlusSmall_Click(object sender, EventArgs e)
        {
            PerformStepping(this.SmallStep);
        }

        private void BtnMinusSmall_Click(object sender, EventArgs e)
        {
            PerformStepping(-this.SmallStep);
        }

        private void BtnPlusLarge_Click(object sender, EventArgs e)
        {
            PerformStepping(LargeStep);
        }

        private void BtnMinusLarge_Click(object sender, EventArgs e)
        {
            PerformStepping(-LargeStep);
        }


        /// <summary>
        /// Text that does not parse, such as "-" or "", leaves the value unchanged and raises no
        /// event.
        /// </summary>
        private void PerformStepping(double offset)
        {
            try
            {
                if (double.TryParse(TextBox1.Text, out double d) == true)
                {
                    d = d + offset;

                    if (RundenAktiviert == true && RundenWert != 0)
                    {
                        // Halves round away from zero, so the value snaps to the nearest multiple
                        // of RundenWert. With RundenWert 10: 27 gives 30, 25 gives 30, and 35
                        // gives 40. A RundenWert of 0 leaves the value unrounded.
                        d = Math.Round(d / RundenWert, MidpointRounding.AwayFromZero) * RundenWert;
                    }

                    // The stepped value stays within MinValue and MaxValue.
                    d = Math.Min(Math.Max(d, MinValue), MaxValue);

                    this.TextBox1.Text = this.FormatiertMitNachkommsstellen(d.ToString());

                    OnValueChanged(EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Right-aligns the toggle, then the large and small plus buttons, and stretches the text
        /// box between the minus buttons and the small plus button. With the designer sizes,
        /// totalWidth 202 gives Width 198, toggle at 173, plus buttons at 155 and 137, and the text
        /// box at 36 with width 101.
        /// </summary>
        public void RePosition(int totalWidth)
        {
            Width = totalWidth - 4;

            chkRundenAktiviert.Left = Width - chkRundenAktiviert.Width;
            BtnPlusLarge.Left = chkRundenAktiviert.Left - BtnPlusLarge.Width;
            BtnPlusSmall.Left = BtnPlusLarge.Left - BtnPlusSmall.Width;
            TextBox1.Left = BtnMinusLarge.Width + BtnMinusSmall.Width;
            TextBox1.Width = BtnPlusSmall.Left - TextBox1.Left;
        }

        protected override void Dispose(bool disposing)

        {
            if (disposing == true)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. MinimumSize and MaximumSize fix the height at 23 and keep the width
        /// between 120 and 500.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.TextBox1 = new TextBox();
            this.ToolTip1 = new ToolTip(this.components);
            this.chkRundenAktiviert = new CheckBox();
            this.BtnMinusLarge = new Button();
            this.BtnMinusSmall = new Button();
            this.BtnPlusLarge = new Button();
            this.BtnPlusSmall = new Button();
            this.SuspendLayout();
            //
            // TextBox1
            //
            this.TextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TextBox1.Location = new Point(36, 1);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new Size(100, 20);
            this.TextBox1.TabIndex = 0;
            this.TextBox1.TextAlign = HorizontalAlignment.Right;
            this.TextBox1.WordWrap = false;
            this.TextBox1.Click += new EventHandler(TextBox1_Click);
            //
            // chkRundenAktiviert
            //
            this.chkRundenAktiviert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkRundenAktiviert.Appearance = Appearance.Button;
            this.chkRundenAktiviert.AutoSize = true;
            this.chkRundenAktiviert.Location = new Point(173, -1);
            this.chkRundenAktiviert.Name = "chkRundenAktiviert";
            this.chkRundenAktiviert.Size = new Size(25, 23);
            this.chkRundenAktiviert.TabIndex = 5;
            this.chkRundenAktiviert.TabStop = false;
            this.chkRundenAktiviert.Text = "R";
            this.chkRundenAktiviert.TextAlign = ContentAlignment.TopLeft;
            this.ToolTip1.SetToolTip(this.chkRundenAktiviert, "Runden aktivieren");
            this.chkRundenAktiviert.UseVisualStyleBackColor = true;
            this.chkRundenAktiviert.CheckedChanged += new EventHandler(chkRundenAktiviert_CheckedChanged);
            //
            // BtnMinusLarge
            //
            this.BtnMinusLarge.Image = Resources.L__;
            this.BtnMinusLarge.Location = new Point(0, -1);
            this.BtnMinusLarge.Name = "BtnMinusLarge";
            this.BtnMinusLarge.Size = new Size(18, 23);
            this.BtnMinusLarge.TabIndex = 4;
            this.BtnMinusLarge.TabStop = false;
            this.BtnMinusLarge.UseVisualStyleBackColor = true;
            this.BtnMinusLarge.Click += new EventHandler(BtnMinusLarge_Click);
            //
            // BtnMinusSmall
            //
            this.BtnMinusSmall.Image = Resources.L_;
            this.BtnMinusSmall.Location = new Point(17, -1);
            this.BtnMinusSmall.Name = "BtnMinusSmall";
            this.BtnMinusSmall.Size = new Size(18, 23);
            this.BtnMinusSmall.TabIndex = 2;
            this.BtnMinusSmall.TabStop = false;
            this.BtnMinusSmall.UseVisualStyleBackColor = true;
            this.BtnMinusSmall.Click += new EventHandler(BtnMinusSmall_Click);
            //
            // BtnPlusLarge
            //
            this.BtnPlusLarge.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnPlusLarge.Image = Resources.R__;
            this.BtnPlusLarge.Location = new Point(155, -1);
            this.BtnPlusLarge.Name = "BtnPlusLarge";
            this.BtnPlusLarge.Size = new Size(18, 23);
            this.BtnPlusLarge.TabIndex = 3;
            this.BtnPlusLarge.TabStop = false;
            this.BtnPlusLarge.UseVisualStyleBackColor = true;
            this.BtnPlusLarge.Click += new EventHandler(BtnPlusLarge_Click);
            //
            // BtnPlusSmall
            //
            this.BtnPlusSmall.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnPlusSmall.Image = Resources.R_;
            this.BtnPlusSmall.Location = new Point(137, -1);
            this.BtnPlusSmall.Name = "BtnPlusSmall";
            this.BtnPlusSmall.Size = new Size(18, 23);
            this.BtnPlusSmall.TabIndex = 1;
            this.BtnPlusSmall.TabStop = false;
            this.BtnPlusSmall.UseVisualStyleBackColor = true;
            this.BtnPlusSmall.Click += new EventHandler(BtnPlusSmall_Click);
            //
            // ExtendedNumericUpDown
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.chkRundenAktiviert);
            this.Controls.Add(this.BtnMinusLarge);
            this.Controls.Add(this.BtnMinusSmall);
            this.Controls.Add(this.BtnPlusLarge);
            this.Controls.Add(this.BtnPlusSmall);
            this.Controls.Add(this.TextBox1);
            this.MaximumSize = new Size(500, 23);
            this.MinimumSize = new Size(120, 23);
            this.Name = "ExtendedNumericUpDown";
            this.Size = new Size(198, 23);
            this.Load += new EventHandler(ExtendedNumericUpDown_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region "Public Properties"

        [Category("Daten"), DefaultValue(0.5d)]
        public double SmallStep
        {
            get
            {
                return _smallStep;
            }

            // Also updates both small-step button tooltips, so they stay in step with the value
            // after Load.
            set
            {
                _smallStep = value;

                ToolTip1.SetToolTip(BtnPlusSmall, "Vergrößert den Wert um " + _smallStep.ToString());
                ToolTip1.SetToolTip(BtnMinusSmall, "Verringert den Wert um " + _smallStep.ToString());
            }
        }

        [Category("Daten"), DefaultValue(2d)]
        public double LargeStep
        {
            get
            {
                return _largeStep;
            }

            set
            {
                _largeStep = value;

                ToolTip1.SetToolTip(BtnPlusLarge, "Vergrößert den Wert um " + _largeStep.ToString());
                ToolTip1.SetToolTip(BtnMinusLarge, "Verringert den Wert um " + _largeStep.ToString());
            }
        }

        /// <summary>
        /// Read only by PerformStepping; typed, pasted or assigned text is not clamped.
        /// </summary>
        [Category("Daten"), DefaultValue(double.NegativeInfinity)]
        public double MinValue
        {
            get
            {
                return _min;
            }

            set
            {
                _min = value;
            }
        }

        [Category("Daten"), DefaultValue(double.PositiveInfinity)]
        public double MaxValue
        {
            get
            {
                return _max;
            }

            set
            {
                _max = value;
            }
        }

        /// <summary>
        /// Changing it does not reformat the current text until the next focus loss or step.
        /// </summary>
        [Category("Daten"), DefaultValue(1)]
        public int Digits { get => _digits; set => _digits = value; }

        /// <summary>
        /// Setting it writes the text box directly and so runs TextChanged once Load has attached
        /// it; null is ignored. DefaultValue only informs the designer.
        /// </summary>
        [Category("Daten"), DefaultValue("0")]
        public string Value
        {
            get
            {
                return TextBox1.Text;
            }
            set
            {
                if (value is not null)
                {
                    TextBox1.Text = value;
                }
            }
        }

        /// <summary>
        /// Kept in the toggle button's Checked state, so a user click and this property change the
        /// same flag.
        /// </summary>
        [Category("Daten"), DefaultValue(false)]
        public bool RundenAktiviert
        {
            get
            {
                return chkRundenAktiviert.Checked;
            }
            set
            {
                chkRundenAktiviert.Checked = value;
            }
        }

        [Category("Daten"), DefaultValue(10)]
        public double RundenWert
        {
            get
            {
                return _rundenWert;
            }
            set
            {
                _rundenWert = value;
            }
        }
        #endregion

        #region "Events"

        /// <summary>
        /// The add and remove accessors read the handler, combine or remove, and store the result
        /// with CompareExchange, retrying until no other thread changed the field between the read
        /// and the write.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                EventHandler expected;
                EventHandler current = _ValueChanged;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref _ValueChanged, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler expected;
                EventHandler current = _ValueChanged;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref _ValueChanged, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// Raised only after a button step, not when the text is typed or pasted.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (_ValueChanged is null)
                return;
            _ValueChanged(this, e);
        }

        public event EventHandler EnterPressed
        {
            add
            {
                EventHandler expected;
                EventHandler current = _EnterPressed;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref _EnterPressed, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                EventHandler expected;
                EventHandler current = _EnterPressed;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref _EnterPressed, updated, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// Raised from KeyPress after Enter has written the text back through Value and validated.
        /// </summary>
        protected virtual void OnEnterPressed(EventArgs e)
        {
            if (_EnterPressed is null)
                return;
            _EnterPressed(this, e);
        }
        #endregion

        /// <summary>
        /// Starts true, so the first click into the box selects all its text; TextBox1_Click clears
        /// it and TextBox1_LostFocus sets it again.
        /// </summary>
        private bool selectAllOnClick = true;
    }
}
