// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>
    /// The host session: documents, the active document, libraries, commands and the event objects.
    /// </summary>
    public class Application
    {
        private Document activeDocument;

        public Application()
        {
            Documents = new Documents(this);
            CommandManager = new CommandManager(this);
            AssetLibraries = new AssetLibraries();
            AssetLibrary standard = AssetLibrary.CreateStandard(this);
            AssetLibraries.items.Add(standard);
            ActiveMaterialLibrary = standard;
            ActiveAppearanceLibrary = standard;
            DesignProjectManager.ActiveDesignProject.MaterialLibraries.items.Add(new ProjectAssetLibrary(standard.FullFileName));
            DesignProjectManager.ActiveDesignProject.AppearanceLibraries.items.Add(new ProjectAssetLibrary(standard.FullFileName));
        }

        /// <summary>
        /// Reports 24.2 unless Major or Minor are set; Inventor's SoftwareVersion gives the version
        /// that is running.
        /// </summary>
        public SoftwareVersion SoftwareVersion { get; } = new SoftwareVersion();
        public string LanguageCode { get; set; } = "en-US";
        /// <summary>
        /// This ThemeManager has no members, whereas Inventor's ThemeManager exposes the active
        /// theme.
        /// </summary>
        public object ThemeManager { get; } = new ThemeManager();
        public int MainFrameHWND { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public bool _LibraryDocumentModifiable { get; set; }

        public Documents Documents { get; }
        public TransientObjects TransientObjects { get; } = new TransientObjects();
        public TransientGeometry TransientGeometry { get; } = new TransientGeometry();
        public UserInterfaceManager UserInterfaceManager { get; } = new UserInterfaceManager();
        public CommandManager CommandManager { get; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        public DesignProjectManager DesignProjectManager { get; } = new DesignProjectManager();
        public AssetLibraries AssetLibraries { get; }
        public AssetLibrary ActiveMaterialLibrary { get; set; }
        public AssetLibrary ActiveAppearanceLibrary { get; set; }

        public ApplicationEvents ApplicationEvents { get; } = new ApplicationEvents();
        public ModelingEvents ModelingEvents { get; } = new ModelingEvents();
        public AssemblyEvents AssemblyEvents { get; } = new AssemblyEvents();
        public StyleEvents StyleEvents { get; } = new StyleEvents();
        public ModelStateEvents ModelStateEvents { get; } = new ModelStateEvents();

        public Document ActiveDocument
        {
            get { return activeDocument; }
        }

        public DocumentTypeEnum ActiveDocumentType
        {
            get { return activeDocument == null ? DocumentTypeEnum.kUnknownDocumentObject : activeDocument.DocumentType; }
        }

        public Document ActiveEditDocument
        {
            // Same as ActiveDocument here; in Inventor it differs while a part or subassembly is
            // edited in place within an assembly.
            get { return activeDocument; }
        }

        /// <summary>
        /// The active sheet in a drawing, else the active document.
        /// </summary>
        public object ActiveEditObject
        {
            get
            {
                if (activeDocument is DrawingDocument drawing)
                {
                    return drawing.ActiveSheet;
                }
                return activeDocument;
            }
        }

        public View ActiveView
        {
            // Gives the first view of the active document here, whereas Inventor returns the view
            // that is active, which may be any of several open views.
            get { return activeDocument == null || activeDocument.Views.Count == 0 ? null : activeDocument.Views[1]; }
        }

        internal NameValueMap Context(Document document)
        {
            NameValueMap context = TransientObjects.CreateNameValueMap();
            context.Add("FullDocumentName", document.FullFileName);
            return context;
        }

        /// <summary>
        /// Deactivates the active document and activates this one (null: none), raising the
        /// deactivate, activate and view events around the switch.
        /// </summary>
        internal void Activate(Document document)
        {
            if (document == activeDocument)
            {
                return;
            }
            Document old = activeDocument;
            if (old != null && !Raise.Around(t => ApplicationEvents.DeactivateDocument(old, t, Context(old)), () =>
            {
                if (document == null)
                {
                    activeDocument = null;
                }
            }))
            {
                return;
            }
            if (document == null)
            {
                return;
            }
            View view = document.Views.Count > 0 ? document.Views[1] : null;
            Raise.Around(t => ApplicationEvents.ActivateDocument(document, t, Context(document)),
                () => Raise.Around(t => ApplicationEvents.ActivateView(view, t, Context(document)), () => activeDocument = document));
        }
    }

    public class SoftwareVersion
    {
        public int Major { get; set; } = 24;
        public int Minor { get; set; } = 2;
    }

    public class ThemeManager
    {
    }

    public class ApplicationAddInSite
    {
        public ApplicationAddInSite(Application Application)
        {
            this.Application = Application;
        }

        public Application Application { get; }
    }

    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
        void ExecuteCommand(int CommandID);
        object Automation { get; }
    }

    public class UserInterfaceManager
    {
        public DockableWindows DockableWindows { get; } = new DockableWindows();

        /// <summary>
        /// The host's docking area, into which dockable windows parent their children.
        /// </summary>
        public System.Windows.Forms.Control DockFrame
        {
            get { return DockableWindows.DockFrame; }
            set { DockableWindows.DockFrame = value; }
        }
    }

    public class DockableWindows : ItemList<DockableWindow>
    {
        internal System.Windows.Forms.Control DockFrame;

        public DockableWindow this[string InternalName]
        {
            get
            {
                return items.Find(window => window.InternalName == InternalName) ?? throw new ArgumentException("No dockable window named " + InternalName);
            }
        }

        public DockableWindow Add(string ClientId, string InternalName, string Title)
        {
            foreach (DockableWindow window in items)
            {
                if (window.InternalName == InternalName)
                {
                    throw new ArgumentException("Dockable window exists: " + InternalName);
                }
            }
            var added = new DockableWindow(ClientId, InternalName, Title) { Frame = DockFrame };
            items.Add(added);
            return added;
        }
    }

    /// <summary>
    /// A window the host docks; it keeps the handles of the child windows given to it, which the
    /// host places into its own docking area.
    /// </summary>
    public class DockableWindow
    {
        internal DockableWindow(string clientId, string internalName, string title)
        {
            ClientId = clientId;
            InternalName = internalName;
            Title = title;
        }

        public string ClientId { get; }
        public string InternalName { get; }
        public string Title { get; set; }
        public bool Visible { get; set; }
        public bool IsCustomized { get; set; }
        public DockingStateEnum DockingState { get; set; } = DockingStateEnum.kFloat;
        public DockingStateEnum DisabledDockingStates { get; set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public List<IntPtr> Children { get; } = new List<IntPtr>();

        internal System.Windows.Forms.Control Frame;

        /// <summary>
        /// Parents the child window into the host's docking frame at once, as a host does, so a form
        /// is no longer a top-level window when it is shown; its handle changes with that.
        /// </summary>
        public void AddChild(IntPtr HWND)
        {
            if (Frame != null && System.Windows.Forms.Control.FromHandle(HWND) is System.Windows.Forms.Form form)
            {
                form.TopLevel = false;
                form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                form.Dock = System.Windows.Forms.DockStyle.Fill;
                Frame.Controls.Add(form);
                form.BringToFront();
                HWND = form.Handle;
            }
            Children.Add(HWND);
        }

        public void Clear()
        {
            // Only forgets the stored handles; a form parented by AddChild stays in the docking
            // frame, whereas Inventor's Clear removes the child windows.
            Children.Clear();
        }

        public void Move(int Top, int Left, int Height, int Width)
        {
            // Only stores the values here; Inventor moves and resizes the window.
            this.Top = Top;
            this.Left = Left;
            this.Height = Height;
            this.Width = Width;
        }

        public void SetMinimumSize(int Height, int Width)
        {
            MinimumHeight = Height;
            MinimumWidth = Width;
        }
    }

    public class DesignProjectManager
    {
        public DesignProject ActiveDesignProject { get; set; } = new DesignProject();
    }

    public class DesignProject
    {
        public DesignProjectTypeEnum ProjectType { get; set; } = DesignProjectTypeEnum.kSingleUserMode;
        public ProjectAssetLibraries MaterialLibraries { get; } = new ProjectAssetLibraries();
        public ProjectAssetLibraries AppearanceLibraries { get; } = new ProjectAssetLibraries();

        /// <summary>
        /// Folders whose documents are library documents (not modifiable).
        /// </summary>
        public List<string> LibraryPaths { get; } = new List<string>();
    }

    public class ProjectAssetLibraries : ItemList<ProjectAssetLibrary>
    {
    }

    public class ProjectAssetLibrary
    {
        internal ProjectAssetLibrary(string libraryFilename)
        {
            LibraryFilename = libraryFilename;
        }

        public string LibraryFilename { get; }
    }

    public class TransactionManager
    {
        public TransactionEvents TransactionEvents { get; } = new TransactionEvents();

        public Transaction StartTransaction(_Document DocumentObject, string DisplayName)
        {
            return new Transaction(this, DocumentObject, DisplayName);
        }
    }

    /// <summary>
    /// Groups changes; End commits and raises OnCommit, Abort raises OnAbort.
    /// </summary>
    public class Transaction
    {
        private readonly TransactionManager manager;

        internal Transaction(TransactionManager manager, _Document document, string displayName)
        {
            this.manager = manager;
            Document = document;
            DisplayName = displayName;
        }

        public _Document Document { get; }
        public string DisplayName { get; }
        public bool Ended { get; private set; }

        public void End()
        {
            Finish(manager.TransactionEvents.Commit);
        }

        public void Abort()
        {
            Finish(manager.TransactionEvents.Abort);
        }

        private void Finish(Func<Transaction, NameValueMap, EventTimingEnum, HandlingCodeEnum> notify)
        {
            if (Ended)
            {
                throw new InvalidOperationException("Transaction already ended: " + DisplayName);
            }
            NameValueMap context = new TransientObjects().CreateNameValueMap();
            context.Add("DisplayName", DisplayName);
            Raise.Around(t => notify(this, context, t), () => Ended = true);
        }
    }
}
