/*
 * Builds the iProperty browser window and connects it to the host Inventor application. The
 * constructor takes the designer controls, picks a theme from the host, fills column headers and
 * tooltips with translated text, and scales editor heights to the screen DPI. It then subscribes
 * to the host's application, transaction, command, modeling, assembly, style and model-state
 * events, and starts a key watcher for Enter and Escape. RearrangeControls moves the value editors
 * and the search box into the property grid, hiding the editors until they are needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ITiPropertyBrowser2025.Properties;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : System.Windows.Forms.Form
    {
        private string CaptionText = StringTable.GetString(8300);

        /// <summary>
        /// Set up in the constructor to watch only Enter and Escape. Its KeyPressed event goes to
        /// OnValueTextKeyDown, and it is started only after every host subscription is in place.
        /// </summary>
        private KeyBindingManager controller = new KeyBindingManager();

        private Inventor.Application inventorApp;
        public bool SupressUpdate;

        /// <summary>
        /// List of iProperty information
        /// </summary>
        private List<iPropInfo> PropertyInfos = new List<iPropInfo>();
        private Dictionary<string, string> PropertyValues = new Dictionary<string, string>();

        // Inventor events
        private Inventor.ApplicationEvents AppEvents;
        /// <summary>
        /// These event objects, like AppEvents, are kept in fields so the COM event-source wrappers
        /// stay referenced for the form's lifetime; held only in locals they could be collected and
        /// their handlers would stop firing.
        /// </summary>
        private Inventor.DocumentEvents DocEvents;
        private Inventor.TransactionEvents TransactionWatcher;
        private Inventor.UserInputEvents UserInputWatcher;
        private Inventor.ModelingEvents ModelingWatcher;
        private Inventor.AssemblyEvents AssemblyWatcher;
        private Inventor.StyleEvents StyleWatcher;
        private Inventor.ModelStateEvents ModelStateWatcher;

        // theme
        private InventorTheme Theme;

        // brushes and colors
        private Color BackColorPrimary;
        private Color BackColorSecondary;
        private Color ForeColorPrimary;
        private Color ForeColorSecondary;
        private Brush PrimaryBrush;
        private Brush SecondaryBrush;
        private Brush AccentBrush;
        private Brush HighlightBrush;
        private Brush TextBrush;
        private Brush GridBrush;

        // Fonts
        private Font HeaderFont;
        private Font CellFont;
        private Font TitleFont;

        //Styles
        private DataGridViewCellStyle HeaderCellStyle;
        private DataGridViewCellStyle ComponentRowStyle;
        private DataGridViewCellStyle CheckedRowStyle;
        private DataGridViewCellStyle AlternateCellStyle;
        private DataGridViewCellStyle HighlightCellStyle;

        private Random Randomizer = new Random();
        private TextBoxContextMenuHandler valueTextBoxMenu;
        private double DpiScale;

        private cSelect SelectTool;
        public Inventor.HighlightSet ActiveHighlights;
        private KeyValuePair<Inventor.Document, bool> EditDocumentState;
        /// <summary>
        /// One-character strings from character codes 30 and 31. As control characters they can
        /// join entries and fields without clashing with ordinary printable text.
        /// </summary>
        private readonly string EntrySeparator = Convert.ToChar(30).ToString();
        private readonly string FieldSeparator = Convert.ToChar(31).ToString();

        private Syncfusion.Windows.Forms.Tools.SuperToolTip HoverTooltip;

        private int FirstCount;
        private int ActivateDocumentCount;
        private int ThirdCount;
        private int CommitCount;
        private int AbortCount;
        private int ChangeSelectSetCount;
        private int ActivateViewCount;
        private int CloseDocumentCount;
        private int ActivateEditObjectCount;
        private int OpenDocumentCount;
        private bool WasDrawingShown;
        private bool IsDrawingShown;
        private Inventor.Document ActiveDocument;
        internal static bool IsInitialized;
        /// <summary>
        /// Starts at -1, below the valid row range 0..n-1, so it marks that no row is selected.
        /// </summary>
        private int selectedRowIndex = -1;
        private bool KeyPressSeen;
        private bool IsSelecting;
        private bool IsScrollBarShown;
        private bool ColumnsResized;
        private DataTable LastSearchResults;
        private bool IsActivatingModelState;

        private IContainer Components;
        internal Button optionsButton;
        internal DataGridView propertyGrid;
        internal ComboBox valueComboBox;
        internal Button applyButton;
        internal SplitContainer MainSplitter;
        internal DateTimePicker datePicker;
        internal RadioButton drawingRadio;
        internal RadioButton CurrentModelRadio;
        internal TextBox SearchTextBox;
        internal CheckBox massCheckBox;
        internal Button BrowseButton;
        internal Label SearchLabel;
        internal System.Windows.Forms.ToolTip ToolTip;
        internal Button syncButton;
        internal Label StatusLabel;
        internal CheckBox flagCheckBox;
        internal ToolStripMenuItem CopyMenuItem;
        internal ContextMenuStrip GridContextMenu;
        internal TextBox valueTextBox;
        internal RadioButton partPriorityRadio;
        internal RadioButton componentPriorityRadio;
        internal Button paintButton;
        internal DataGridView PropertyValueGrid;
        internal DataGridViewTextBoxColumn NameColumn;
        internal DataGridViewCheckBoxColumn VisibleColumn;
        internal DataGridViewTextBoxColumn LabelColumn;
        internal Panel LoadingPanel;
        internal Label OptionsLabel;
        internal Button partsListButton;
        internal ComboBox ConfigSelector;
        internal Button searchButton;
        internal Label MessageLabel;
        internal ComboBox ScopeComboBox;
        internal CheckBox editAllCheckBox;
        internal Button excelButton;
        internal DataGridViewTextBoxColumn TypeColumn;
        internal DataGridViewTextBoxColumn ValueColumn;
        internal DataGridViewCheckBoxColumn EditableColumn;
        internal DataGridViewCheckBoxColumn HiddenColumn;
        internal DataGridViewTextBoxColumn UnitColumn;
        internal DataGridViewTextBoxColumn DescriptionColumn;
        private Label HintLabel;
        private TableLayoutPanel LayoutPanel;
        private FlowLayoutPanel TopFlow;
        private FlowLayoutPanel BottomFlow;
        private FlowLayoutPanel ButtonFlow;

        /// <summary>
        /// Win32 imports that take a window handle: SetForegroundWindow brings that window to the
        /// front, and SetFocus gives it keyboard focus.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetFocus(IntPtr hWnd);

        /// <summary>
        /// The order of steps matters: controls must exist before they are styled or labelled, the
        /// translator must be initialized before any Translate call, and the key watcher starts
        /// last.
        /// </summary>
        public frmIPropBrowser(Inventor.Application _inventorapp)
        {
            this.inventorApp = _inventorapp;
            // Creates every control used below, so it must run before any of them is accessed.
            this.InitializeComponent();
            // The hover tooltip opens after a 100 ms delay, with no fading and a flat,
            // non-gradient background.
            HoverTooltip = new Syncfusion.Windows.Forms.Tools.SuperToolTip(this);
            HoverTooltip.InitialDelay = 100;
            HoverTooltip.ToolTipDuration = 5;
            HoverTooltip.UseFading = Syncfusion.Windows.Forms.Tools.SuperToolTip.FadingType.None;
            HoverTooltip.GradientBackGround = false;

            // Hell is the default. Only for host major versions above 24 is the active theme read,
            // through two late-bound property gets by name (CallByName with CallType.Get). Any
            // theme name other than the table string switches to Dunkel. For example, a major
            // version of 24 keeps Hell without querying the host.
            Theme = InventorTheme.Hell;
            if (inventorApp.SoftwareVersion.Major > 24)
            {
                object themeManager = inventorApp.ThemeManager;
                object activeTheme = Microsoft.VisualBasic.Interaction.CallByName(themeManager, StringTable.GetString(12584), Microsoft.VisualBasic.CallType.Get);
                object themeName = Microsoft.VisualBasic.Interaction.CallByName(activeTheme, StringTable.GetString(8782), Microsoft.VisualBasic.CallType.Get);
                if (!Equals(themeName, StringTable.GetString(12542)))
                    Theme = InventorTheme.Dunkel;
            }
            // Runs after Theme is final, so the controls take the chosen theme.
            ApplyThemeToControls(this);

            // Sets up the translator with the host's language code before the Translate calls
            // below; InventorIProperties.Create runs once here, before any header text is set.
            IT2023Translate.Translator.Initialize(inventorApp.LanguageCode, StringTable.GetString(12453));
            InventorIProperties.Create();
            // Each header comes from Translate with a table string and a numeric id. NameColumn
            // uses the same pair as TypeColumn (12519, 1), so both grids show the same first
            // header.
            TypeColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12519), 1, "", "");
            ValueColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12402), 2, "", "");
            EditableColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12430), 3, "", "");
            HiddenColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12380), 4, "", "");
            UnitColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12526), 5, "", "");
            ToolTip.SetToolTip(ConfigSelector, IT2023Translate.Translator.Translate(StringTable.GetString(12480), 6, "", ""));
            NameColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12519), 1, "", "");
            VisibleColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12500), 7, "", "");
            LabelColumn.HeaderText = IT2023Translate.Translator.Translate(StringTable.GetString(12523), 8, "", "");
            MessageLabel.Text = IT2023Translate.Translator.Translate(StringTable.GetString(12420), 60, "", "");
            // Restores the saved setting. The tooltip is picked once from that state: checked uses
            // text 62, unchecked uses text 61.
            editAllCheckBox.Checked = Settings.Default.AlleModellzuständeBearbeiten;

            if (editAllCheckBox.Checked)
            {
                ToolTip.SetToolTip(editAllCheckBox, IT2023Translate.Translator.Translate(StringTable.GetString(14623), 62, "", ""));
            }
            else
            {
                ToolTip.SetToolTip(editAllCheckBox, IT2023Translate.Translator.Translate(StringTable.GetString(13752), 61, "", ""));
            }
            ToolTip.SetToolTip(excelButton, IT2023Translate.Translator.Translate(StringTable.GetString(14492), 63, "", ""));
            ToolTip.SetToolTip(paintButton, IT2023Translate.Translator.Translate(StringTable.GetString(15127), 55, "", ""));
            ToolTip.SetToolTip(searchButton, IT2023Translate.Translator.Translate(StringTable.GetString(1801), 56, "", ""));
            drawingRadio.Text = IT2023Translate.Translator.Translate(StringTable.GetString(7442), 57, "", "");
            ToolTip.SetToolTip(drawingRadio, IT2023Translate.Translator.Translate(StringTable.GetString(7417), 10, "", ""));
            // Overwritten further down by the second SetToolTip call for syncButton, so only that
            // later text is shown.
            ToolTip.SetToolTip(syncButton, IT2023Translate.Translator.Translate(StringTable.GetString(5028), 58, "", ""));
            CurrentModelRadio.Text = IT2023Translate.Translator.Translate(StringTable.GetString(7448), 59, "", "");
            ToolTip.SetToolTip(CurrentModelRadio, IT2023Translate.Translator.Translate(StringTable.GetString(15321), 9, "", ""));
            ToolTip.SetToolTip(syncButton, IT2023Translate.Translator.Translate(StringTable.GetString(15165), 11, "", ""));
            ToolTip.SetToolTip(massCheckBox, IT2023Translate.Translator.Translate(StringTable.GetString(14405), 12, "", ""));
            ToolTip.SetToolTip(optionsButton, IT2023Translate.Translator.Translate(StringTable.GetString(14351), 13, "", ""));
            // With OwnerDrawFixed, these combo boxes raise DrawItem for each item at a fixed
            // height and do not paint the item text themselves.
            valueComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ConfigSelector.DrawMode = DrawMode.OwnerDrawFixed;
            ScopeComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            // The context menu handler receives the PropertyInfos list object that the form itself
            // holds.
            valueTextBoxMenu = new TextBoxContextMenuHandler(valueTextBox, PropertyInfos, "");

            // font factor
            System.Windows.Forms.ScreenExtensions.GetDpi(Screen.PrimaryScreen, DpiType.Effective, out uint uiDpiX, out uint uiDpiY);
            // Scale factor relative to 96 DPI. For example, 144 DPI gives 1.5, and 96 DPI gives
            // 1.0, which leaves the designer sizes unchanged.
            DpiScale = (double)uiDpiX / 96;

            // Row height is 21 pixels times the scale, truncated by the int cast: 21 × 1.5 = 31.5
            // becomes 31.
            propertyGrid.RowTemplate.Height = (int)(21d * DpiScale);
            // Only heights are scaled, from the designer heights; widths stay as laid out.
            SearchTextBox.Size = new Size(SearchTextBox.Width, (int)(SearchTextBox.Height * DpiScale));
            valueTextBox.Size = new Size(valueTextBox.Width, (int)(valueTextBox.Height * DpiScale));
            datePicker.Size = new Size(datePicker.Width, (int)(datePicker.Height * DpiScale));
            valueComboBox.Size = new Size(valueComboBox.Width, (int)(valueComboBox.Height * DpiScale));
            // Enter and Escape are the only keys reported to OnValueTextKeyDown.
            controller.WatchedKeys.Add(Keys.Enter);
            controller.WatchedKeys.Add(Keys.Escape);
            controller.KeyPressed += new KeyEventHandler(OnValueTextKeyDown);
            // Host events. The document events belong to one document and follow the active one
            // (WatchDocumentEvents); the (object, EventArgs) handlers run after their host event.
            AppEvents = inventorApp.ApplicationEvents;
            AppEvents.OnOpenDocument += OnDocumentOpened;
            AppEvents.OnActivateDocument += OnDocumentActivated;
            AppEvents.OnDeactivateDocument += IgnoreDocumentEvent;
            AppEvents.OnCloseDocument += OnCloseDocument;
            AppEvents.OnSaveDocument += OnDocumentSaved;
            AppEvents.OnActivateView += OnViewActivated;
            AppEvents.OnActivateEditObject += OnEditObjectActivated;
            // OnOpenDocument now has two handlers, and both run for each event: OnDocumentOpened
            // directly and OnDocumentOpened through AfterHostEvent. Each lambda passes the timing
            // value and leaves assigning the out handling code to AfterHostEvent.
            AppEvents.OnOpenDocument += (Inventor._Document d, Inventor.EventTimingEnum t, Inventor.NameValueMap c, out Inventor.HandlingCodeEnum h) => AfterHostEvent(t, out h, OnDocumentOpened);
            // The document arrives as _Document and is cast to Document for WatchDocumentEvents.
            // The document watch is switched before OnActiveDocumentChanged runs, so that handler
            // already follows the new document.
            AppEvents.OnActivateDocument += (Inventor._Document d, Inventor.EventTimingEnum t, Inventor.NameValueMap c, out Inventor.HandlingCodeEnum h) => AfterHostEvent(t, out h, (s, e) => { WatchDocumentEvents((Inventor.Document)d); OnActiveDocumentChanged(s, e); });
            AppEvents.OnCloseDocument += (Inventor._Document d, string n, Inventor.EventTimingEnum t, Inventor.NameValueMap c, out Inventor.HandlingCodeEnum h) => AfterHostEvent(t, out h, OnDocumentClosed);
            TransactionWatcher = inventorApp.TransactionManager.TransactionEvents;
            TransactionWatcher.OnCommit += OnTransactionCommitted;
            TransactionWatcher.OnAbort += OnTransactionAborted;
            UserInputWatcher = inventorApp.CommandManager.UserInputEvents;
            UserInputWatcher.OnActivateCommand += OnCommandClicked;
            ModelingWatcher = inventorApp.ModelingEvents;
            ModelingWatcher.OnNewFeature += OnPartFeatureAdded;
            ModelingWatcher.OnFeatureChange += OnPartFeatureChanged;
            ModelingWatcher.OnParameterChange += OnParameterChanged;
            ModelingWatcher.OnDocumentUpdate += OnDocumentUpdateRequested;
            AssemblyWatcher = inventorApp.AssemblyEvents;
            AssemblyWatcher.OnOccurrenceChange += OnOccurrenceChanged;
            StyleWatcher = inventorApp.StyleEvents;
            StyleWatcher.OnStyleChange += OnStyleChanged;
            ModelStateWatcher = inventorApp.ModelStateEvents;
            ModelStateWatcher.OnActivateModelState += OnActivateModelState;
            ModelStateWatcher.OnNewModelState += OnNewModelState;
            // Model-state activation also gets two handlers: OnActivateModelState directly, and
            // OnModelStateChanged through AfterHostEvent.
            ModelStateWatcher.OnActivateModelState += (Inventor._Document d, Inventor.ModelState m, Inventor.EventTimingEnum t, Inventor.NameValueMap c, out Inventor.HandlingCodeEnum h) => AfterHostEvent(t, out h, OnModelStateChanged);
            // A document that is already active when the form is built sends no activate event, so
            // its document events are attached here. With no active document this step is skipped,
            // and the first activation attaches them instead.
            if (inventorApp.ActiveDocument != null)
            {
                WatchDocumentEvents(inventorApp.ActiveDocument);
            }
            // Starting the key watcher last means no key reaches OnValueTextKeyDown before the
            // form and its subscriptions are fully set up.
            controller.Start();
        }

        /// <summary>
        /// Moves the value editors into the grid and hides them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RearrangeControls(object sender, EventArgs e)
        {
            // Each control is removed from the splitter panel and added to the grid's own
            // controls, so its Location is then measured from the grid's top-left corner. Editors
            // placed there can overlay a cell.
            MainSplitter.Panel1.Controls.Remove(SearchTextBox);
            MainSplitter.Panel1.Controls.Remove(valueTextBox);
            MainSplitter.Panel1.Controls.Remove(applyButton);
            MainSplitter.Panel1.Controls.Remove(valueComboBox);
            MainSplitter.Panel1.Controls.Remove(datePicker);
            propertyGrid.Controls.Add(SearchTextBox);
            propertyGrid.Controls.Add(valueTextBox);
            propertyGrid.Controls.Add(valueComboBox);
            propertyGrid.Controls.Add(datePicker);
            propertyGrid.Controls.Add(applyButton);
            // The three editors and the apply button start hidden. SearchTextBox is moved into the
            // grid too but keeps its current visibility.
            valueComboBox.Visible = false;
            valueTextBox.Visible = false;
            datePicker.Visible = false;
            applyButton.Visible = false;
        }
    }
}
