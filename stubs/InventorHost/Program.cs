// Stand-in for the host application: builds a sample model through the host API stand-in, shows it and loads the add-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Inventor;
using Application = Inventor.Application;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace InventorHost
{
    /// <summary>
    /// The sample model, built through the stand-in; used by the host and by the tests.
    /// </summary>
    public static class SampleModel
    {
        public const string PartName = "Halter.ipt";
        public const string AssemblyName = "Halterung.iam";
        public const string DrawingName = "Halterung.idw";
        public const string SecondModelState = "Rohteil";
        public const string PromptText = "Geprüft von";

        /// <summary>
        /// Writes small files for the documents into a fresh folder (a temporary one unless given)
        /// and builds a part, an assembly with two occurrences of it and a drawing of the assembly.
        /// All three are open; the assembly is active. SoftwareVersion stays at 24.2 (see README).
        /// </summary>
        public static Application Build(string folder = null)
        {
            folder = folder ?? Path.Combine(Path.GetTempPath(), "InventorHost-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string partPath = Path.Combine(folder, PartName);
            string assemblyPath = Path.Combine(folder, AssemblyName);
            string drawingPath = Path.Combine(folder, DrawingName);
            foreach (string path in new[] { partPath, assemblyPath, drawingPath })
            {
                // Each file holds only its own name as plain text, which Inventor itself could not
                // open as a document.
                System.IO.File.WriteAllText(path, Path.GetFileName(path) + Environment.NewLine);
            }

            var app = new Application();

            var part = (PartDocument)app.Documents.Add(DocumentTypeEnum.kPartDocumentObject, partPath);
            part.ActiveMaterial = app.ActiveMaterialLibrary.MaterialAssets["Steel"].CopyTo(part);
            part.ActiveAppearance = app.ActiveAppearanceLibrary.AppearanceAssets["Red"].CopyTo(part);
            part.ComponentDefinition.MassProperties.Volume = 250.0;
            part.ComponentDefinition.Parameters.UserParameters.AddByExpression("Laenge", "120 mm", "mm");
            PropertySet custom = part.PropertySets["Inventor User Defined Properties"];
            custom.Add("P-4711", "Projekt");
            custom.Add(4, "Stückzahl");
            custom.Add(12.5, "Blechdicke");
            custom.Add(new DateTime(2024, 3, 1), "Prüfdatum");
            custom.Add(false, "Zugekauft");
            custom.Add(folder, "Ablageordner");
            custom.Add("lackiert", "Oberfläche");
            part.PropertySets["Projekt"]["Description"].Value = "Halter für Welle";

            ModelStates states = part.ComponentDefinition.ModelStates;
            states.Add(SecondModelState).Activate();
            custom["Oberfläche"].Value = "roh";
            states[1].Activate();

            var assembly = (AssemblyDocument)app.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject, assemblyPath);
            assembly.PropertySets["Inventor User Defined Properties"].Add("P-4711", "Projekt");
            assembly.PropertySets["Projekt"]["Description"].Value = "Halterung";
            // The properties the sync dialog (frmIPropSync) reads from the model of the drawing's view.
            foreach (string name in new[] { "Part-Creator", "Sheet-VTR", "Part-Number-Importer", "Part-Number-Code-Path", "Tolerance-Manager",
                "Order-Generator-Groups", "Order-Generator-Positions", "Order-Generator-References", "Drawing-Number-Code-Path", "BOM-References",
                "BOM-Item-Numbers", "BOM-Part-Numbers", "BOM-Material", "BOM-Coating-Area-TOP", "BOM-Coating-Area-BOTTOM", "BOM-Rolling-Direction",
                "BOM-Unfold-Mode", "Unfold-Tolerance-Checker", "Version-Timestamp", "Version-Hash", "Model-State-Name", "Property-22", "Property-23",
                "Property-24", "Property-25", "Property-26", "Property-27", "Property-28", "Property-30", "Property-31" })
            {
                assembly.PropertySets["Projekt"].Add("", name);
            }
            Matrix position = app.TransientGeometry.CreateMatrix();
            assembly.ComponentDefinition.Occurrences.Add(partPath, position);
            position.SetTranslation(app.TransientGeometry.CreateVector(10, 0, 0));
            assembly.ComponentDefinition.Occurrences.Add(partPath, position);

            var drawing = (DrawingDocument)app.Documents.Add(DocumentTypeEnum.kDrawingDocumentObject, drawingPath);
            Sheet sheet = drawing.ActiveSheet;
            sheet.DrawingViews.AddBaseView(assembly, app.TransientGeometry.CreatePoint2d(15, 12), 0.5);
            TitleBlockDefinition titleBlock = drawing.TitleBlockDefinitions.Add("Schriftfeld");
            titleBlock.Sketch.TextBoxes.AddFitted(app.TransientGeometry.CreatePoint2d(30, 2), "Halterung");
            titleBlock.Sketch.TextBoxes.AddFitted(app.TransientGeometry.CreatePoint2d(30, 1),
                "<StyleOverride VaultProperty Source=\"InventorProject-Project.iProperties.xml\"><Prompt>" + PromptText + "</Prompt></StyleOverride>");
            sheet.AddTitleBlock(titleBlock, null, new[] { "M. Muster" });

            assembly.Activate();
            return app;
        }
    }

    /// <summary>
    /// The host window: the list of documents and occurrences, and the docking area the add-in's
    /// dockable windows are placed in.
    /// </summary>
    public class HostForm : Form
    {
        private readonly Application app;
        private readonly ListBox modelList = new ListBox();
        private readonly Panel dockArea = new Panel();
        private readonly Label dockTitle = new Label();
        private ITiPropertyBrowser2025.StandardAddInServer addIn;

        public HostForm(Application app)
        {
            this.app = app;
            Text = "Inventor Host";
            Size = new Size(1100, 700);
            KeyPreview = true;

            dockTitle.Dock = DockStyle.Top;
            dockTitle.BackColor = Color.SteelBlue;
            dockTitle.ForeColor = Color.White;
            dockArea.Controls.Add(dockTitle);
            dockArea.Visible = false;
            modelList.Dock = DockStyle.Fill;
            modelList.IntegralHeight = false;
            modelList.Click += (s, e) => OnItemClicked();
            modelList.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    app.ActiveView?.ContextMenu();
                }
            };
            Controls.Add(modelList);
            Controls.Add(dockArea);

            app.ApplicationEvents.OnActivateDocument += AfterChange;
            app.ApplicationEvents.OnOpenDocument += AfterChange;
            app.ApplicationEvents.OnCloseDocument += (_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode) => AfterChange(DocumentObject, BeforeOrAfter, Context, out HandlingCode);
            foreach (Document document in app.Documents)
            {
                document.DocumentEvents.OnChangeSelectSet += (EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode) => AfterChange(null, BeforeOrAfter, Context, out HandlingCode);
            }
            FillList();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            app.MainFrameHWND = Handle.ToInt32();
            app.Left = Left;
            app.Top = Top;
            app.UserInterfaceManager.DockFrame = dockArea;
            addIn = new ITiPropertyBrowser2025.StandardAddInServer();
            // FirstTime is passed as true on every start here, while Inventor passes true only on
            // the add-in's first load and false on later loads.
            addIn.Activate(new ApplicationAddInSite(app), true);
            foreach (DockableWindow window in app.UserInterfaceManager.DockableWindows)
            {
                ShowDockableWindow(window);
            }
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            app.Left = Left;
            app.Top = Top;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            addIn?.Deactivate();
            base.OnFormClosed(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            app.ActiveView?.KeyDown((int)e.KeyCode, Shift(e));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            app.ActiveView?.KeyUp((int)e.KeyCode, Shift(e));
        }

        private static ShiftStateEnum Shift(KeyEventArgs e)
        {
            return (e.Shift ? ShiftStateEnum.kShiftKey : 0) | (e.Control ? ShiftStateEnum.kCtrlKey : 0) | (e.Alt ? ShiftStateEnum.kAltKey : 0);
        }

        /// <summary>
        /// Puts the forms whose handles the add-in gave the dockable window into the docking area.
        /// </summary>
        private void ShowDockableWindow(DockableWindow window)
        {
            if (!window.Visible)
            {
                return;
            }
            dockTitle.Text = window.Title;
            dockArea.Dock = window.DockingState == DockingStateEnum.kDockLeft ? DockStyle.Left : DockStyle.Right;
            dockArea.Width = Math.Max(Math.Max(window.Width, window.MinimumWidth), 380);
            dockArea.Visible = true;
        }

        private void AfterChange(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode)
        {
            HandlingCode = HandlingCodeEnum.kEventNotHandled;
            if (BeforeOrAfter == EventTimingEnum.kAfter)
            {
                BeginInvoke(new Action(FillList));
            }
        }

        /// <summary>
        /// One line per document (* active), indented lines for an assembly's occurrences (> selected).
        /// </summary>
        private void FillList()
        {
            if (IsDisposed)
            {
                return;
            }
            var entries = new List<KeyValuePair<string, object>>();
            foreach (Document document in app.Documents)
            {
                string mark = document == app.ActiveDocument ? "* " : document.Views.Count == 0 ? "  (" : "  ";
                entries.Add(new KeyValuePair<string, object>(mark + document.DisplayName + (mark == "  (" ? ")" : ""), document));
                if (document is AssemblyDocument assembly)
                {
                    foreach (ComponentOccurrence occurrence in assembly.ComponentDefinition.Occurrences)
                    {
                        string selected = ContainsItem(assembly.SelectSet, occurrence) ? "> " : "  ";
                        entries.Add(new KeyValuePair<string, object>("      " + selected + occurrence.Name, occurrence));
                    }
                }
            }
            modelList.BeginUpdate();
            modelList.Items.Clear();
            foreach (var entry in entries)
            {
                modelList.Items.Add(new ListEntry(entry.Key, entry.Value));
            }
            modelList.EndUpdate();
        }

        private static bool ContainsItem(SelectSet selectSet, object item)
        {
            foreach (object selected in selectSet)
            {
                if (selected == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A document is opened or activated; an occurrence is selected in its assembly, which is
        /// activated first (during an interactive pick the stand-in hands the occurrence to it).
        /// </summary>
        private void OnItemClicked()
        {
            if (!(modelList.SelectedItem is ListEntry entry))
            {
                return;
            }
            if (entry.Target is Document document)
            {
                if (document.Views.Count == 0)
                {
                    app.Documents.Open(document.FullFileName);
                }
                else
                {
                    document.Activate();
                }
            }
            else if (entry.Target is ComponentOccurrence occurrence)
            {
                var assembly = (AssemblyDocument)occurrence.Parent.Document;
                if (app.ActiveDocument != assembly)
                {
                    assembly.Activate();
                }
                assembly.SelectSet.Clear();
                assembly.SelectSet.Select(occurrence);
            }
        }

        private class ListEntry
        {
            public ListEntry(string text, object target)
            {
                Text = text;
                Target = target;
            }

            public string Text { get; }
            public object Target { get; }

            public override string ToString()
            {
                return Text;
            }
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            Application app = SampleModel.Build();
            var host = new HostForm(app);
            if (Array.IndexOf(args, "--bks") >= 0)
            {
                host.Shown += (s, e) => BksExample.Show(app, host);
            }
            System.Windows.Forms.Application.Run(host);
        }
    }
}
