/*
 * Holds the theme state in static fields and applies it to a form. Initialize records the theme,
 * creates the shared Tahoma fonts once, fills the colour and brush fields for that theme, sets the
 * form's own colours and font, then calls SetColor. SetColor walks every nested control
 * depth-first and styles each one by its type. The cell-style properties do not store a style
 * untouched: each setter changes the passed object's font and colours according to the theme
 * recorded at that moment. They therefore need Initialize to have run first, and a later theme
 * change only reaches a style once it is assigned again.
 */
using System.Drawing;
using System.Windows.Forms;
using ITiPropertyBrowser2025;
using InventorTheme = ITiPropertyBrowser2025.frmIPropBrowser.InventorTheme;
using ITiPropertyBrowser2025.InventorThemeFactory;
using ITiPropertyBrowser2025.Properties;

namespace ITiPropertyBrowser2025.InventorThemeFactory
{
    public class ColorDefintions
    {
        /// <summary>
        /// Theme last passed to Initialize. Every setter and SetColor compares it only against
        /// Dunkel, so any other value takes the system-colour path. Before the first Initialize it
        /// holds the enum's default value.
        /// </summary>
        private static InventorTheme _inventorTheme;

        /// <summary>
        /// Only the Dunkel branch of Initialize assigns these three. After a switch to another
        /// theme they keep their earlier values, or Color.Empty if that branch never ran.
        /// </summary>
        public static Color Dunkel;
        public static Color Mittel;
        public static Color Hell;
        /// <summary>
        /// Set in both branches of Initialize. SetColor gives it to every control's ForeColor
        /// before any change made by control type.
        /// </summary>
        public static Color TextForeColor;

        /// <summary>
        /// Filled by Initialize. In the Dunkel branch each call creates new SolidBrush objects. In
        /// the other branch most are shared instances from Brushes and SystemBrushes, and only
        /// BrushTextDisabled is a new brush.
        /// </summary>
        public static Brush BrushTextDisabled;
        public static Brush BrushTextNormal;
        public static Brush BrushTextHighlighted;
        public static Brush BrushBackgrDisabled;
        public static Brush BrushBackgrNormal;
        public static Brush BrushBackgrHighlighted;

        /// <summary>
        /// Null until Initialize creates them. The cell-style setters read these, so a setter used
        /// before Initialize assigns a null font.
        /// </summary>
        public static Font FontNormal;
        public static Font FontBold;
        public static Font FontDisabled;
        public static Font FontUnderline;

        private static DataGridViewCellStyle _CellStyleNormal;

        /// <summary>
        /// The setter keeps the caller's object rather than a copy and overwrites its Font,
        /// ForeColor and BackColor, so the caller's style changes as well. A null value throws at
        /// the Font assignment. SetColor gives this same object to every DataGridView's
        /// RowsDefaultCellStyle.
        /// </summary>
        public static DataGridViewCellStyle CellStyleNormal
        {
            get { return _CellStyleNormal; }
            set
            {
                _CellStyleNormal = value;
                _CellStyleNormal.Font = FontNormal;

                // TextForeColor and Mittel are read here, so under Dunkel they must already hold
                // the values Initialize set.
                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    _CellStyleNormal.ForeColor = TextForeColor;
                    _CellStyleNormal.BackColor = Mittel;
                }
                else
                {
                    _CellStyleNormal.ForeColor = SystemColors.WindowText;
                    _CellStyleNormal.BackColor = SystemColors.Window;
                }
            }
        }

        private static DataGridViewCellStyle _CellStyleInstanceProperties;

        /// <summary>
        /// Follows the same pattern as CellStyleNormal but uses FontBold. Under Dunkel its
        /// background is Hell, the colour SetColor also gives to text boxes.
        /// </summary>
        public static DataGridViewCellStyle CellStyleInstanceProperties
        {
            get { return _CellStyleInstanceProperties; }
            set
            {
                _CellStyleInstanceProperties = value;
                _CellStyleInstanceProperties.Font = FontBold;

                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    _CellStyleInstanceProperties.ForeColor = Color.LightSkyBlue;
                    _CellStyleInstanceProperties.BackColor = Hell;
                }
                else
                {
                    _CellStyleInstanceProperties.ForeColor = Color.Blue;
                    _CellStyleInstanceProperties.BackColor = Color.FromArgb(224, 255, 255);
                }
            }
        }

        private static DataGridViewCellStyle _CellStyleReadOnly;

        /// <summary>
        /// Follows the same pattern as CellStyleNormal with FontNormal; only the text and
        /// background colours differ for each theme.
        /// </summary>
        public static DataGridViewCellStyle CellStyleReadOnly
        {
            get { return _CellStyleReadOnly; }
            set
            {
                _CellStyleReadOnly = value;
                _CellStyleReadOnly.Font = FontNormal;

                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    _CellStyleReadOnly.ForeColor = Color.FromArgb(128, 128, 128);
                    _CellStyleReadOnly.BackColor = Mittel;
                }
                else
                {
                    _CellStyleReadOnly.ForeColor = SystemColors.WindowText;
                    _CellStyleReadOnly.BackColor = Color.LightGray;
                }
            }
        }

        private static DataGridViewCellStyle _CellStyleURL;

        /// <summary>
        /// The only style here that uses FontUnderline. It takes the same text colours as
        /// CellStyleInstanceProperties in both themes but keeps the normal-row background.
        /// </summary>
        public static DataGridViewCellStyle CellStyleURL
        {
            get { return _CellStyleURL; }
            set
            {
                _CellStyleURL = value;
                _CellStyleURL.Font = FontUnderline;

                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    _CellStyleURL.ForeColor = Color.LightSkyBlue;
                    _CellStyleURL.BackColor = Mittel;
                }
                else
                {
                    _CellStyleURL.ForeColor = Color.Blue;
                    _CellStyleURL.BackColor = SystemColors.Window;
                }
            }
        }

        private static DataGridViewCellStyle _CellStyleModelStateUnterschiedlich;

        /// <summary>
        /// Unlike the other setters, this one sets only Font and BackColor. ForeColor keeps
        /// whatever the passed style already had.
        /// </summary>
        public static DataGridViewCellStyle CellStyleModelStateUnterschiedlich
        {
            get { return _CellStyleModelStateUnterschiedlich; }
            set
            {
                _CellStyleModelStateUnterschiedlich = value;
                _CellStyleModelStateUnterschiedlich.Font = FontNormal;

                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    _CellStyleModelStateUnterschiedlich.BackColor = Color.FromArgb(100, 54, 54);
                }
                else
                {
                    _CellStyleModelStateUnterschiedlich.BackColor = Color.LemonChiffon;
                }
            }
        }

        /// <summary>
        /// Can be called again to switch themes. Fonts are reused, and each call restyles the form
        /// and all its nested controls.
        /// </summary>
        public static void Initialize(Form form, InventorTheme inventorTheme)
        {
            // Stored first because SetColor, which runs at the end, reads it for every control.
            _inventorTheme = inventorTheme;

            // Both themes use the same fonts; they are made once and kept, as the controls and cell
            // styles given them earlier still use them.
            FontNormal ??= new Font("Tahoma", 8.25F, FontStyle.Regular);
            FontBold ??= new Font("Tahoma", 8.25F, FontStyle.Bold);
            FontDisabled ??= new Font("Tahoma", 8.25F, FontStyle.Strikeout);
            FontUnderline ??= new Font("Tahoma", 8.25F, FontStyle.Underline);

            if (_inventorTheme == InventorTheme.Dunkel)
            {
                Dunkel = Color.FromArgb(59, 68, 83);
                Mittel = Color.FromArgb(69, 79, 97);
                Hell = Color.FromArgb(100, 117, 142);
                TextForeColor = Color.FromArgb(250, 250, 250);

                BrushBackgrDisabled = new SolidBrush(Dunkel);
                BrushTextDisabled = new SolidBrush(Color.FromArgb(175, 175, 175));

                BrushBackgrNormal = new SolidBrush(Mittel);
                BrushTextNormal = new SolidBrush(TextForeColor);

                BrushBackgrHighlighted = new SolidBrush(Hell);
                BrushTextHighlighted = new SolidBrush(TextForeColor);

                form.BackColor = Dunkel;
                // The form font is rebuilt from its current font with only the style changed, so
                // family and size stay the same. Child controls that inherit the form font follow
                // it unless SetColor gives them their own.
                form.Font = new Font(form.Font, FontStyle.Bold);

                form.ForeColor = TextForeColor;
            }

            else
            {
                TextForeColor = SystemColors.ControlText;

                // The light-theme brushes are mostly shared named or system brushes rather than
                // new ones.
                BrushBackgrDisabled = Brushes.LightGray;

                BrushBackgrNormal = SystemBrushes.Window;
                BrushTextDisabled = new SolidBrush(SystemColors.GrayText);
                BrushTextNormal = SystemBrushes.ControlText;

                BrushBackgrHighlighted = SystemBrushes.Highlight;
                BrushTextHighlighted = SystemBrushes.HighlightText;

                form.BackColor = SystemColors.Control;
                form.ForeColor = SystemColors.WindowText;

                form.Font = new Font(form.Font, FontStyle.Regular);
            }

            // Runs after the branch so that TextForeColor and the colour fields already match the
            // new theme when the controls are walked.
            SetColor(form);
        }

        /// <summary>
        /// Visits each child of parent, styles it, then recurses into that child's own children, so
        /// controls inside panels and other containers are reached too. The parent itself is not
        /// styled here, which is why Initialize sets the form's colours directly.
        /// </summary>
        private static void SetColor(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // Every control gets this first, and the type checks below override only what they
                // need. For example, the light-theme ComboBox case replaces this ForeColor with
                // WindowText.
                control.ForeColor = TextForeColor;

                if (_inventorTheme == InventorTheme.Dunkel)
                {
                    // The checks form one else-if chain, so a control takes only the first
                    // matching case; a LinkLabel, being a Label, takes this one. Controls of types
                    // not listed keep only the ForeColor set above.
                    if (control is System.Windows.Forms.Label)
                    {
                        control.Font = FontBold;
                        control.BackColor = Dunkel;
                    }

                    else if (control is TextBox)
                    {
                        control.Font = FontBold;
                        control.BackColor = Hell;
                    }

                    else if (control is System.Windows.Forms.Button
                             || control is CheckBox
                             || control is RadioButton)
                    {
                        // Button, CheckBox and RadioButton each expose FlatStyle and
                        // FlatAppearance, so these members are set through dynamic and bound at
                        // run time. FlatAppearance colours only take effect with the Flat style,
                        // which is why FlatStyle is set first.
                        control.BackColor = Mittel;
                        ((dynamic)control).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        ((dynamic)control).FlatAppearance.BorderSize = 0;
                        ((dynamic)control).FlatAppearance.CheckedBackColor = Hell;
                        ((dynamic)control).FlatAppearance.MouseDownBackColor = Hell;
                        ((dynamic)control).FlatAppearance.MouseOverBackColor = Hell;
                    }

                    else if (control is ComboBox)
                    {
                        ((ComboBox)control).BackColor = Mittel;
                        ((ComboBox)control).DropDownStyle = ComboBoxStyle.DropDownList;
                        ((ComboBox)control).Font = FontBold;
                    }

                    else if (control is DataGridView)
                    {
                        ((DataGridView)control).EnableHeadersVisualStyles = false;

                        ((DataGridView)control).BackgroundColor = Dunkel;

                        // The header style is a copy of the grid's DefaultCellStyle, so alignment
                        // and padding are kept, with a bold font and Dunkel colours. Headers only
                        // show these colours because EnableHeadersVisualStyles was set to false
                        // above. Rows get whatever object CellStyleNormal last received, coloured
                        // for the theme active when it was assigned.
                        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle(((DataGridView)control).DefaultCellStyle);
                        dataGridViewCellStyle.Font = new Font(((DataGridView)control).DefaultCellStyle.Font, FontStyle.Bold);
                        dataGridViewCellStyle.BackColor = Dunkel;
                        dataGridViewCellStyle.ForeColor = TextForeColor;

                        ((DataGridView)control).RowsDefaultCellStyle = CellStyleNormal;
                        ((DataGridView)control).ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
                        ((DataGridView)control).RowHeadersDefaultCellStyle = dataGridViewCellStyle;
                    }
                }
                else
                {
                    if (control is System.Windows.Forms.Label)
                    {
                        control.Font = FontNormal;
                        control.BackColor = SystemColors.Control;
                    }

                    else if (control is TextBox)
                    {
                        control.Font = FontNormal;
                        control.BackColor = SystemColors.Window;
                    }

                    else if (control is System.Windows.Forms.Button
                             || control is CheckBox
                             || control is RadioButton)
                    {
                        control.BackColor = SystemColors.Control;
                        ((dynamic)control).FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                        ((dynamic)control).FlatAppearance.BorderSize = 1;
                        ((dynamic)control).FlatAppearance.MouseOverBackColor = SystemColors.ButtonHighlight;
                        ((dynamic)control).FlatAppearance.MouseDownBackColor = SystemColors.ButtonHighlight;
                        ((dynamic)control).FlatAppearance.CheckedBackColor = SystemColors.GradientActiveCaption;
                    }

                    else if (control is System.Windows.Forms.ComboBox)
                    {
                        // Unlike the Dunkel case, the drop-down style is left unchanged. ForeColor
                        // is set to WindowText right after, replacing the ControlText given above.
                        control.BackColor = SystemColors.Window;
                        control.Font = FontBold;
                        ((System.Windows.Forms.ComboBox)control).ForeColor = SystemColors.WindowText;
                    }

                    else if (control is System.Windows.Forms.DataGridView)
                    {
                        ((System.Windows.Forms.DataGridView)control).EnableHeadersVisualStyles = false;

                        ((System.Windows.Forms.DataGridView)control).BackgroundColor = SystemColors.Window;

                        // Built the same way as in the Dunkel case, but with a regular font and
                        // system control colours for both header kinds.
                        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle(((System.Windows.Forms.DataGridView)control).DefaultCellStyle);
                        dataGridViewCellStyle.Font = new Font(((System.Windows.Forms.DataGridView)control).DefaultCellStyle.Font, FontStyle.Regular);
                        dataGridViewCellStyle.BackColor = SystemColors.Control;
                        dataGridViewCellStyle.ForeColor = SystemColors.ControlText;

                        ((DataGridView)control).RowsDefaultCellStyle = CellStyleNormal;
                        ((DataGridView)control).ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
                        ((DataGridView)control).RowHeadersDefaultCellStyle = dataGridViewCellStyle;
                    }
                }

                // Recursion runs for every control, grids and combo boxes included, so their own
                // child controls also get the ForeColor and any matching case.
                SetColor(control);
            }
        }
    }
}
