// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Inventor
{
    /// <summary>
    /// Imitates the host's document collection. Documents creates part, assembly and drawing
    /// documents and finds loaded ones by full file name. Each Document holds its own property
    /// sets, select set, views, highlight sets, units and browser panes. Adding, opening, saving,
    /// closing and selection changes run inside Raise.Around together with the matching
    /// application, document or style event.
    /// </summary>
    public class Documents : ItemList<Document>
    {
        private readonly Application application;

        internal Documents(Application application)
        {
            this.application = application;
            ItemByName = new Indexer<string, Document>(Find);
        }

        /// <summary>
        /// Loaded documents by full file name; an unknown name throws.
        /// </summary>
        public Indexer<string, Document> ItemByName { get; }

        public DocumentsEnumerator VisibleDocuments
        {
            get { return new DocumentsEnumerator(items.Where(d => d.Views.Count > 0)); }
        }

        /// <summary>
        /// Creates a document of the given type under FullFileName (the file itself is the caller's);
        /// a visible one gets a view and becomes active.
        /// </summary>
        public Document Add(DocumentTypeEnum DocumentType, string FullFileName = "", bool CreateVisible = true)
        {
            Document document;
            switch (DocumentType)
            {
                case DocumentTypeEnum.kPartDocumentObject:
                    // The second argument is used as the new document's own file name. In Inventor
                    // it names a template, and a new document has no file name until it is saved.
                    document = new PartDocument(application, FullFileName);
                    break;
                case DocumentTypeEnum.kAssemblyDocumentObject:
                    document = new AssemblyDocument(application, FullFileName);
                    break;
                case DocumentTypeEnum.kDrawingDocumentObject:
                    document = new DrawingDocument(application, FullFileName);
                    break;
                default:
                    throw new ArgumentException("Unknown document type " + DocumentType);
            }
            Raise.Around(t => application.ApplicationEvents.NewDocument(document, t, application.Context(document)), () =>
            {
                items.Add(document);
                if (CreateVisible)
                {
                    document.Views.items.Add(new View(application, document));
                }
            });
            if (CreateVisible)
            {
                application.Activate(document);
            }
            return document;
        }

        /// <summary>
        /// Opens a loaded document in a view (OnOpenDocument) and, if visible, activates it.
        /// </summary>
        public Document Open(string FullDocumentName, bool OpenVisible = true)
        {
            // Only documents that are already loaded are found here, and any other name throws.
            // Inventor's Open reads the file from disk instead.
            Document document = Find(FullDocumentName);
            if (OpenVisible && document.Views.Count == 0)
            {
                Raise.Around(t => application.ApplicationEvents.OpenDocument(document, t, application.Context(document)),
                    () => document.Views.items.Add(new View(application, document)));
            }
            if (OpenVisible)
            {
                application.Activate(document);
            }
            return document;
        }

        private Document Find(string fullFileName)
        {
            return items.Find(document => string.Equals(document.FullFileName, fullFileName, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Document not loaded: " + fullFileName);
        }
    }

    public class DocumentsEnumerator : ItemList<Document>
    {
        internal DocumentsEnumerator(IEnumerable<Document> documents)
        {
            items.AddRange(documents);
        }
    }

    public interface _Document
    {
        DocumentTypeEnum DocumentType { get; }
        string FullFileName { get; }
        string DisplayName { get; }
        PropertySets PropertySets { get; }
    }

    public interface _AssemblyDocument : _Document
    {
        AssemblyComponentDefinition ComponentDefinition { get; }
    }

    public class Document : _Document
    {
        internal readonly Application application;
        private SelectionPriorityEnum selectionPriority = SelectionPriorityEnum.kComponentPriority;

        internal Document(Application application, DocumentTypeEnum documentType, string fullFileName)
        {
            this.application = application;
            DocumentType = documentType;
            FullFileName = fullFileName ?? "";
            PropertySets = PropertySets.CreateStandard(this);
            SelectSet = new SelectSet(this);
            Assets = new Assets(this);
            UnitsOfMeasure = new UnitsOfMeasure();
            BrowserPanes = new BrowserPanes(this);
        }

        public object Application
        {
            get { return application; }
        }

        public DocumentTypeEnum DocumentType { get; }
        public string FullFileName { get; }
        public PropertySets PropertySets { get; }
        public SelectSet SelectSet { get; }
        public Views Views { get; } = new Views();
        public DocumentEvents DocumentEvents { get; } = new DocumentEvents();
        public HighlightSets HighlightSets { get; } = new HighlightSets();
        public BrowserPanes BrowserPanes { get; }
        public UnitsOfMeasure UnitsOfMeasure { get; }
        public Assets Assets { get; }

        public string DisplayName
        {
            get { return FullFileName.Length == 0 ? "Unbenannt" : Path.GetFileName(FullFileName); }
        }

        public AssetsEnumerator AppearanceAssets
        {
            get { return new AssetsEnumerator(Assets.items.Where(a => a.AssetType == AssetTypeEnum.kAssetTypeAppearance)); }
        }

        public SelectionPriorityEnum SelectionPriority
        {
            get { return selectionPriority; }
            set
            {
                selectionPriority = value;
                SelectSet.Clear();
            }
        }

        /// <summary>
        /// False for documents in a library folder of the active project, unless the application
        /// allows library documents to be changed.
        /// </summary>
        public bool IsModifiable
        {
            get
            {
                if (application._LibraryDocumentModifiable || FullFileName.Length == 0)
                {
                    return true;
                }
                string folder = Path.GetDirectoryName(Path.GetFullPath(FullFileName));
                return !application.DesignProjectManager.ActiveDesignProject.LibraryPaths
                    .Any(p => folder.StartsWith(Path.GetFullPath(p).TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase));
            }
        }

        internal virtual ModelStates States
        {
            get { return null; }
        }

        internal virtual MassProperties MassProperties
        {
            get { return null; }
        }

        public string ModelStateName
        {
            get { return States == null ? "" : States.ActiveModelState.Name; }
        }

        /// <summary>
        /// Documents this one uses: occurrence documents of an assembly, view models of a drawing.
        /// </summary>
        public virtual DocumentsEnumerator ReferencedDocuments
        {
            get { return new DocumentsEnumerator(new Document[0]); }
        }

        public HighlightSet CreateHighlightSet()
        {
            var set = new HighlightSet(HighlightSets);
            HighlightSets.items.Add(set);
            return set;
        }

        public void Activate()
        {
            if (Views.Count == 0)
            {
                throw new InvalidOperationException(DisplayName + " has no view");
            }
            application.Activate(this);
        }

        public void Update()
        {
            object sheet = this is DrawingDocument drawing ? drawing.ActiveSheet : null;
            // This only raises DocumentUpdate with an empty action. Inventor's Update recomputes
            // the document, but nothing is rebuilt here.
            Raise.Around(t => application.ModelingEvents.DocumentUpdate(this, sheet, t, application.Context(this)), () => { });
        }

        /// <summary>
        /// Writes the document's properties into its file as "set/name=value" lines.
        /// </summary>
        public void Save()
        {
            if (FullFileName.Length == 0)
            {
                throw new InvalidOperationException("Document has no file name");
            }
            Raise.Around(t => application.ApplicationEvents.SaveDocument(this, FullFileName, t, application.Context(this)), () =>
            {
                // The file gets plain text lines of property values. Inventor writes its native
                // document file, so that file cannot be read back through this stub's Open, which
                // only looks among loaded documents.
                var text = new StringBuilder();
                foreach (PropertySet set in PropertySets)
                {
                    foreach (Property property in set)
                    {
                        text.AppendLine(set.Name + "/" + property.Name + "=" + property.Value);
                    }
                }
                File.WriteAllText(FullFileName, text.ToString());
            });
        }

        /// <summary>
        /// Closes the document's views; it stays loaded while an open document references it.
        /// </summary>
        public void Close(bool SkipSave = false)
        {
            bool wasActive = application.ActiveDocument == this;
            bool closed = Raise.Around(t => application.ApplicationEvents.CloseDocument(this, FullFileName, t, application.Context(this)), () =>
            {
                Views.items.Clear();
                SelectSet.items.Clear();
                bool referenced = application.Documents.items.Any(d => d != this && d.Views.Count > 0 && d.ReferencedDocuments.items.Contains(this));
                if (!referenced)
                {
                    application.Documents.items.Remove(this);
                }
            });
            if (closed && wasActive)
            {
                application.Activate(null);
                Document next = application.Documents.items.LastOrDefault(d => d.Views.Count > 0);
                if (next != null)
                {
                    application.Activate(next);
                }
            }
        }

        internal void CheckModifiable()
        {
            if (!IsModifiable)
            {
                throw new InvalidOperationException(DisplayName + " is a library document and cannot be changed");
            }
        }

        internal void Change(object changedObject, Action change)
        {
            Raise.Around(t => DocumentEvents.Change(this, changedObject, t, application.Context(this)), change);
        }
    }

    public class PartDocument : Document
    {
        private Asset activeMaterial;
        private Asset activeAppearance;
        private AppearanceSourceTypeEnum appearanceSourceType = AppearanceSourceTypeEnum.kMaterialAppearance;

        internal PartDocument(Application application, string fullFileName)
            : base(application, DocumentTypeEnum.kPartDocumentObject, fullFileName)
        {
            ComponentDefinition = new PartComponentDefinition(this);
            activeMaterial = Assets.Copy(application.ActiveMaterialLibrary.MaterialAssets[AssetLibrary.DefaultMaterial]);
        }

        public PartComponentDefinition ComponentDefinition { get; }

        internal override ModelStates States
        {
            get { return ComponentDefinition.ModelStates; }
        }

        internal override MassProperties MassProperties
        {
            get { return ComponentDefinition.MassProperties; }
        }

        public AssetsEnumerator MaterialAssets
        {
            get { return new AssetsEnumerator(Assets.items.Where(a => a.AssetType == AssetTypeEnum.kAssetTypeMaterial)); }
        }

        public Asset ActiveMaterial
        {
            get { return activeMaterial; }
            set
            {
                Assets.CheckOwned(value, AssetTypeEnum.kAssetTypeMaterial);
                StyleChange(value, () => activeMaterial = value);
            }
        }

        /// <summary>
        /// The material's appearance while the source is the material, else the one set here.
        /// </summary>
        public Asset ActiveAppearance
        {
            get
            {
                if (appearanceSourceType == AppearanceSourceTypeEnum.kMaterialAppearance || activeAppearance == null)
                {
                    return Assets.Copy(activeMaterial.MaterialAppearance);
                }
                return activeAppearance;
            }
            set
            {
                Assets.CheckOwned(value, AssetTypeEnum.kAssetTypeAppearance);
                StyleChange(value, () =>
                {
                    activeAppearance = value;
                    appearanceSourceType = AppearanceSourceTypeEnum.kOverrideAppearance;
                });
            }
        }

        public AppearanceSourceTypeEnum AppearanceSourceType
        {
            get { return appearanceSourceType; }
            set { StyleChange(value, () => appearanceSourceType = value); }
        }

        private void StyleChange(object style, Action change)
        {
            Raise.Around(t => application.StyleEvents.StyleChange(this, style, t, application.Context(this)), change);
        }
    }

    public class AssemblyDocument : Document, _AssemblyDocument
    {
        internal AssemblyDocument(Application application, string fullFileName)
            : base(application, DocumentTypeEnum.kAssemblyDocumentObject, fullFileName)
        {
            ComponentDefinition = new AssemblyComponentDefinition(this);
        }

        public AssemblyComponentDefinition ComponentDefinition { get; }

        internal override ModelStates States
        {
            get { return ComponentDefinition.ModelStates; }
        }

        internal override MassProperties MassProperties
        {
            get { return ComponentDefinition.MassProperties; }
        }

        public override DocumentsEnumerator ReferencedDocuments
        {
            get { return new DocumentsEnumerator(ComponentDefinition.Occurrences.items.Select(o => o.DefinitionDocument).Distinct()); }
        }
    }

    public class Views : ItemList<View>
    {
    }

    /// <summary>
    /// A document's graphics window; HWND is the host's main frame unless the host sets its own.
    /// </summary>
    public class View
    {
        private readonly Application application;
        private int hwnd;

        internal View(Application application, Document document)
        {
            this.application = application;
            Document = document;
        }

        public Document Document { get; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 800;
        public int Height { get; set; } = 600;

        public int HWND
        {
            // Without a handle set by the host this falls back to the main frame's handle. In
            // Inventor each view reports its own window.
            get { return hwnd != 0 ? hwnd : application.MainFrameHWND; }
            set { hwnd = value; }
        }

        /// <summary>
        /// A key typed into the view: goes to the running interaction's KeyboardEvents.
        /// </summary>
        public void KeyDown(int KeyCode, ShiftStateEnum Shift)
        {
            application.CommandManager.RunningInteraction?.KeyboardEvents.KeyDown(KeyCode, Shift);
        }

        /// <summary>
        /// A right click in the view: raises UserInputEvents.OnContextMenu.
        /// </summary>
        public void ContextMenu()
        {
            application.CommandManager.UserInputEvents.ContextMenu(application.TransientObjects.CreateNameValueMap());
        }

        /// <summary>
        /// A key released in the view; Escape then stops the running interaction.
        /// </summary>
        public void KeyUp(int KeyCode, ShiftStateEnum Shift)
        {
            InteractionEvents interaction = application.CommandManager.RunningInteraction;
            if (interaction == null)
            {
                return;
            }
            interaction.KeyboardEvents.KeyUp(KeyCode, Shift);
            if (KeyCode == (int)System.Windows.Forms.Keys.Escape)
            {
                interaction.Stop();
            }
        }
    }

    /// <summary>
    /// The selected objects of a document. While an interactive selection runs in the active
    /// document, Select hands the object to it instead.
    /// </summary>
    public class SelectSet : ItemList<object>
    {
        private readonly Document document;

        internal SelectSet(Document document)
        {
            this.document = document;
        }

        public void Select(object Entity)
        {
            InteractionEvents interaction = document.application.CommandManager.RunningInteraction;
            if (interaction != null && document.application.ActiveDocument == document)
            {
                interaction.SelectEvents.Pick(Entity);
                return;
            }
            if (items.Contains(Entity))
            {
                return;
            }
            Change(() => items.Add(Entity));
        }

        public void SelectMultiple(ObjectCollection Entities)
        {
            Change(() =>
            {
                foreach (object entity in Entities)
                {
                    if (!items.Contains(entity))
                    {
                        items.Add(entity);
                    }
                }
            });
        }

        public void Remove(object Entity)
        {
            if (items.Contains(Entity))
            {
                Change(() => items.Remove(Entity));
            }
        }

        public void Clear()
        {
            if (items.Count > 0)
            {
                Change(() => items.Clear());
            }
        }

        private void Change(Action change)
        {
            Raise.Around(t => document.DocumentEvents.ChangeSelectSet(t, document.application.Context(document)), change);
        }
    }

    public class HighlightSets : ItemList<HighlightSet>
    {
    }

    public class HighlightSet : ItemList<object>
    {
        private readonly HighlightSets owner;

        internal HighlightSet(HighlightSets owner)
        {
            this.owner = owner;
        }

        public Color Color { get; set; }

        public void AddItem(object Item)
        {
            if (!items.Contains(Item))
            {
                items.Add(Item);
            }
        }

        public void AddMultipleItems(ObjectCollection Items)
        {
            foreach (object item in Items)
            {
                AddItem(item);
            }
        }

        public void Remove(object Item)
        {
            items.Remove(Item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public void Delete()
        {
            items.Clear();
            owner.items.Remove(this);
        }
    }

    /// <summary>
    /// Converts between the internal units (kg, cm) and unit strings such as "2.5 kg".
    /// </summary>
    public class UnitsOfMeasure
    {
        /// <summary>
        /// Only these six units are known, and any other unit string throws in Factor. Inventor's
        /// units object also accepts units such as inches and feet.
        /// </summary>
        private static readonly Dictionary<string, double> factors = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "kg", 1.0 }, { "g", 0.001 }, { "t", 1000.0 },
            { "cm", 1.0 }, { "mm", 0.1 }, { "m", 100.0 }
        };

        internal UnitsOfMeasure()
        {
        }

        public string GetStringFromValue(double Value, object UnitsSpecifier)
        {
            // The specifier is cast to string, so a UnitsTypeEnum value throws
            // InvalidCastException here. Inventor accepts both strings and UnitsTypeEnum values.
            string unit = (string)UnitsSpecifier;
            return (Value / Factor(unit)).ToString("0.###") + " " + unit;
        }

        public double GetValueFromExpression(string Expression, object UnitsSpecifier)
        {
            string unit = (string)UnitsSpecifier;
            string text = Expression.Trim();
            foreach (string name in factors.Keys.OrderByDescending(k => k.Length))
            {
                if (text.EndsWith(name, StringComparison.OrdinalIgnoreCase) && text.Length > name.Length
                    && !char.IsLetter(text[text.Length - name.Length - 1]))
                {
                    unit = name;
                    text = text.Substring(0, text.Length - name.Length).Trim();
                    break;
                }
            }
            // Only a single number with an optional trailing unit is accepted. For example, "2.5
            // kg" gives 2.5 and "25 mm" gives 2.5 cm. Inventor evaluates whole expressions such as
            // "2*3 mm", which throw here.
            if (!double.TryParse(text, out double number)
                && !double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                throw new ArgumentException("Not a value: " + Expression);
            }
            return number * Factor(unit);
        }

        private static double Factor(string unit)
        {
            if (!factors.TryGetValue(unit, out double factor))
            {
                throw new ArgumentException("Unknown unit " + unit);
            }
            return factor;
        }
    }

    public class BrowserPanes : ItemList<BrowserPane>
    {
        internal BrowserPanes(Document document)
        {
            items.Add(new BrowserPane(document, "Modellstruktur", "Model"));
        }

        public BrowserPane this[string Index]
        {
            get
            {
                return items.Find(pane => pane.Name == Index || pane.InternalName == Index) ?? throw new ArgumentException("No browser pane named " + Index);
            }
        }

        public BrowserPane ActivePane
        {
            get { return items[0]; }
        }
    }

    /// <summary>
    /// The model tree: the document at the top, below it the occurrences of an assembly or the
    /// models of a drawing's views (with their occurrences). A node is selected while its object
    /// is in the document's select set.
    /// </summary>
    public class BrowserPane
    {
        private readonly Document document;

        internal BrowserPane(Document document, string name, string internalName)
        {
            this.document = document;
            Name = name;
            InternalName = internalName;
        }

        public string Name { get; }
        public string InternalName { get; }

        public BrowserNode TopNode
        {
            get { return new BrowserNode(document, document); }
        }

        public BrowserNode GetBrowserNodeFromObject(object Object)
        {
            BrowserNode found = Find(TopNode, Object);
            if (found == null)
            {
                throw new ArgumentException("Object not in browser pane " + Name);
            }
            return found;
        }

        private static BrowserNode Find(BrowserNode node, object nativeObject)
        {
            if (node.NativeObject == nativeObject)
            {
                return node;
            }
            foreach (BrowserNode child in node.BrowserNodes)
            {
                BrowserNode found = Find(child, nativeObject);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class BrowserNode
    {
        private readonly Document document;

        internal BrowserNode(Document document, object nativeObject)
        {
            this.document = document;
            NativeObject = nativeObject;
        }

        public object NativeObject { get; }

        public bool Selected
        {
            get { return document.SelectSet.items.Contains(NativeObject); }
        }

        public BrowserNodesEnumerator BrowserNodes
        {
            get
            {
                var nodes = new BrowserNodesEnumerator();
                if (NativeObject is AssemblyDocument assembly)
                {
                    foreach (ComponentOccurrence occurrence in assembly.ComponentDefinition.Occurrences)
                    {
                        nodes.items.Add(new BrowserNode(document, occurrence));
                    }
                }
                else if (NativeObject is DrawingDocument drawing)
                {
                    foreach (Document model in drawing.ReferencedDocuments)
                    {
                        nodes.items.Add(new BrowserNode(document, model));
                    }
                }
                return nodes;
            }
        }

        public void DoSelect()
        {
            if (NativeObject == document)
            {
                document.SelectSet.Clear();
            }
            else
            {
                document.SelectSet.Select(NativeObject);
            }
        }
    }

    public class BrowserNodesEnumerator : ItemList<BrowserNode>
    {
    }
}
