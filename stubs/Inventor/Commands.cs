// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    public delegate void MiniToolbarEventHandler();

    public class CommandManager
    {
        private readonly Application application;

        internal CommandManager(Application application)
        {
            this.application = application;
            ControlDefinitions = new ControlDefinitions(this);
            ControlDefinitions.items.Add(new EditFilesCommand(this, "AddInEditFileInteractivelyCmd", false));
            ControlDefinitions.items.Add(new EditFilesCommand(this, "AddInEditSelFilesCmd", true));
        }

        internal Application Application
        {
            get { return application; }
        }

        public ControlDefinitions ControlDefinitions { get; }
        public UserInputEvents UserInputEvents { get; } = new UserInputEvents();

        /// <summary>
        /// The started interaction that receives the user's picks and keys.
        /// </summary>
        internal InteractionEvents RunningInteraction { get; set; }

        public InteractionEvents CreateInteractionEvents()
        {
            return new InteractionEvents(this);
        }

        public MiniToolbar CreateMiniToolbar()
        {
            return new MiniToolbarObject(application);
        }

        /// <summary>
        /// Waits, pumping messages, until the user picks one object that passes the filter (it is
        /// returned) or ends the pick with Escape (null is returned).
        /// </summary>
        public object Pick(SelectionFilterEnum SelectionFilter, string Prompt)
        {
            InteractionEvents interaction = CreateInteractionEvents();
            interaction.StatusBarText = Prompt;
            interaction.SelectEvents.AddSelectionFilter(SelectionFilter);
            object picked = null;
            interaction.SelectEvents.OnSelect += (entities, device, modelPosition, viewPosition, view) =>
            {
                picked = entities[1];
                interaction.Stop();
            };
            interaction.Start();
            while (interaction.Running)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return picked;
        }
    }

    public class ControlDefinitions : ItemList<ControlDefinition>
    {
        private readonly CommandManager manager;

        internal ControlDefinitions(CommandManager manager)
        {
            this.manager = manager;
        }

        public ControlDefinition this[string InternalName]
        {
            get
            {
                return items.Find(definition => definition.InternalName == InternalName) ?? throw new ArgumentException("No command named " + InternalName);
            }
        }

        /// <summary>
        /// The host's AddButtonDefinition also takes a classification, a client id, a description,
        /// a tooltip, icons and a display style; this stub takes only the display and internal
        /// names.
        /// </summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName)
        {
            if (items.Any(d => d.InternalName == InternalName))
            {
                throw new ArgumentException("Command exists: " + InternalName);
            }
            var definition = new ButtonDefinition(manager, DisplayName, InternalName);
            items.Add(definition);
            return definition;
        }
    }

    /// <summary>
    /// A command; Execute raises UserInputEvents.OnActivateCommand with its internal name and then
    /// the definition's own OnExecute.
    /// </summary>
    public abstract class ControlDefinition
    {
        private readonly CommandManager manager;

        internal ControlDefinition(CommandManager manager, string displayName, string internalName)
        {
            this.manager = manager;
            DisplayName = displayName;
            InternalName = internalName;
        }

        public string DisplayName { get; }
        public string InternalName { get; }
        public bool Enabled { get; set; } = true;

        public void Execute()
        {
            if (!Enabled)
            {
                throw new InvalidOperationException(InternalName + " is disabled");
            }
            NameValueMap context = manager.Application.TransientObjects.CreateNameValueMap();
            manager.UserInputEvents.ActivateCommand(InternalName, context);
            Run(context);
        }

        internal abstract void Run(NameValueMap context);
    }

    public class ButtonDefinition : ControlDefinition
    {
        internal ButtonDefinition(CommandManager manager, string displayName, string internalName)
            : base(manager, displayName, internalName)
        {
        }

        public event ExecuteEventHandler OnExecute;

        internal override void Run(NameValueMap context)
        {
            OnExecute?.Invoke(context);
        }
    }

    /// <summary>
    /// Empty in this stub; the host's CommandBar has members such as Controls.
    /// </summary>
    public class CommandBar
    {
    }

    /// <summary>
    /// The host's commands that check files out for editing: the file of the active document, or
    /// the files of the selected occurrences, lose their read-only flag.
    /// </summary>
    internal class EditFilesCommand : ControlDefinition
    {
        private readonly CommandManager manager;
        private readonly bool selectedFiles;

        internal EditFilesCommand(CommandManager manager, string internalName, bool selectedFiles)
            : base(manager, internalName, internalName)
        {
            this.manager = manager;
            this.selectedFiles = selectedFiles;
        }

        internal override void Run(NameValueMap context)
        {
            Document active = manager.Application.ActiveDocument;
            var files = new List<string>();
            if (selectedFiles)
            {
                foreach (object item in active.SelectSet)
                {
                    if (item is ComponentOccurrence occurrence)
                    {
                        files.Add(occurrence.DefinitionDocument.FullFileName);
                    }
                }
            }
            else
            {
                files.Add(active.FullFileName);
            }
            foreach (string file in files)
            {
                new System.IO.FileInfo(file).IsReadOnly = false;
            }
        }
    }

    /// <summary>
    /// An interactive command: while started, the user's picks in the active document go to its
    /// SelectEvents and keys typed into the view go to its KeyboardEvents; Escape stops it.
    /// </summary>
    public class InteractionEvents
    {
        private readonly CommandManager manager;

        internal InteractionEvents(CommandManager manager)
        {
            this.manager = manager;
            SelectEvents = new SelectEventsObject(this);
        }

        public SelectEvents SelectEvents { get; }
        public KeyboardEvents KeyboardEvents { get; } = new KeyboardEvents();
        public string StatusBarText { get; set; } = "";
        public bool Running { get; private set; }

        public event HighlightPreSelectEventHandler OnPreSelect;
        public event TerminateEventHandler OnTerminate;

        internal Application Application
        {
            get { return manager.Application; }
        }

        public void Start()
        {
            if (manager.RunningInteraction != null && manager.RunningInteraction != this)
            {
                manager.RunningInteraction.Stop();
            }
            manager.RunningInteraction = this;
            Running = true;
        }

        public void Stop()
        {
            if (!Running)
            {
                return;
            }
            Running = false;
            manager.RunningInteraction = null;
            ((SelectEventsObject)SelectEvents).Terminate();
            OnTerminate?.Invoke();
        }

        internal bool PreSelect(ref object entity, ref ObjectCollection more, Point modelPosition, Point2d viewPosition, View view)
        {
            bool highlight = true;
            if (OnPreSelect != null)
            {
                OnPreSelect(ref entity, out highlight, ref more, SelectionDeviceEnum.kGraphicsWindowSelection, modelPosition, viewPosition, view);
            }
            return highlight;
        }
    }

    /// <summary>
    /// The picks of an interaction: filters, the entities picked so far and the pick events.
    /// </summary>
    public class SelectEvents
    {
        private readonly InteractionEvents interaction;
        private readonly List<SelectionFilterEnum> filters = new List<SelectionFilterEnum>();

        internal SelectEvents(InteractionEvents interaction)
        {
            this.interaction = interaction;
            SelectedEntities = interaction.Application.TransientObjects.CreateObjectCollection();
        }

        public bool SingleSelectEnabled { get; set; }
        public ObjectCollection SelectedEntities { get; }

        public event PreSelectEventHandler OnPreSelect;
        public event SelectEventHandler OnSelect;
        public event TerminateEventHandler OnTerminate;

        public void AddSelectionFilter(SelectionFilterEnum Filter)
        {
            filters.Add(Filter);
        }

        public void ClearSelectionFilter()
        {
            filters.Clear();
        }

        internal void Pick(object entity)
        {
            if (!Accepts(entity))
            {
                return;
            }
            Application application = interaction.Application;
            View view = application.ActiveView;
            // The model position is the occurrence's translation (a zero vector for any other
            // entity) and the view position is the centre of the view; the host reports the point
            // that was actually clicked.
            Vector at = entity is ComponentOccurrence occurrence ? occurrence.Transformation.Translation : application.TransientGeometry.CreateVector();
            Point modelPosition = application.TransientGeometry.CreatePoint(at.X, at.Y, at.Z);
            Point2d viewPosition = application.TransientGeometry.CreatePoint2d(view.Width / 2.0, view.Height / 2.0);
            ObjectCollection more = application.TransientObjects.CreateObjectCollection();
            interaction.PreSelect(ref entity, ref more, modelPosition, viewPosition, view);
            // Pre-select fires here only once, just before the select, while in the host it fires
            // as the cursor passes over an entity before any click. The device is always
            // kGraphicsWindowSelection in this stub.
            OnPreSelect?.Invoke(ref entity, ref more, SelectionDeviceEnum.kGraphicsWindowSelection, modelPosition, viewPosition, view);
            if (SingleSelectEnabled)
            {
                SelectedEntities.Clear();
            }
            var just = new List<object> { entity };
            just.AddRange(more.items);
            foreach (object item in just)
            {
                if (!SelectedEntities.items.Contains(item))
                {
                    SelectedEntities.Add(item);
                }
            }
            OnSelect?.Invoke(new ObjectsEnumerator(just), SelectionDeviceEnum.kGraphicsWindowSelection, modelPosition, viewPosition, view);
        }

        internal void Terminate()
        {
            OnTerminate?.Invoke();
        }

        /// <summary>
        /// Only kAllEntitiesFilter and kAssemblyOccurrenceFilter are honoured here, and
        /// kAssemblyOccurrenceFilter passes only ComponentOccurrence; a list holding only other
        /// filters rejects every entity, unlike the host, where each filter admits its own entity
        /// type.
        /// </summary>
        private bool Accepts(object entity)
        {
            if (filters.Count == 0 || filters.Contains(SelectionFilterEnum.kAllEntitiesFilter))
            {
                return true;
            }
            return filters.Contains(SelectionFilterEnum.kAssemblyOccurrenceFilter) && entity is ComponentOccurrence;
        }
    }

    public class SelectEventsObject : SelectEvents
    {
        internal SelectEventsObject(InteractionEvents interaction)
            : base(interaction)
        {
        }
    }

    public class KeyboardEvents
    {
        public event KeyboardEventHandler OnKeyDown;
        public event KeyboardEventHandler OnKeyUp;

        internal void KeyDown(int keyCode, ShiftStateEnum shift)
        {
            OnKeyDown?.Invoke(keyCode, shift);
        }

        internal void KeyUp(int keyCode, ShiftStateEnum shift)
        {
            OnKeyUp?.Invoke(keyCode, shift);
        }
    }

    /// <summary>
    /// A small window with OK and Cancel over the host's main frame, shown while Visible.
    /// </summary>
    public class MiniToolbar
    {
        private readonly Application application;
        /// <summary>
        /// This stub shows a separate WinForms tool window, while the host draws its mini-toolbar
        /// inside the graphics window.
        /// </summary>
        private System.Windows.Forms.Form window;

        internal MiniToolbar(Application application)
        {
            this.application = application;
            Position = application.TransientGeometry.CreatePoint2d();
        }

        public Point2d Position { get; set; }
        public bool ShowOK { get; set; } = true;
        public bool ShowCancel { get; set; } = true;

        public event MiniToolbarEventHandler OnOK;
        public event MiniToolbarEventHandler OnCancel;

        public bool Visible
        {
            get { return window != null && window.Visible; }
            set
            {
                if (!value)
                {
                    window?.Hide();
                    return;
                }
                if (window == null || window.IsDisposed)
                {
                    window = CreateWindow();
                }
                System.Windows.Forms.Control frame = System.Windows.Forms.Control.FromHandle((IntPtr)application.MainFrameHWND);
                System.Drawing.Point origin = frame == null ? System.Drawing.Point.Empty : frame.PointToScreen(System.Drawing.Point.Empty);
                window.Location = new System.Drawing.Point(origin.X + (int)Position.X, origin.Y + (int)Position.Y);
                window.Show(frame?.FindForm());
            }
        }

        public void Delete()
        {
            window?.Dispose();
            window = null;
        }

        private System.Windows.Forms.Form CreateWindow()
        {
            var form = new System.Windows.Forms.Form
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow,
                StartPosition = System.Windows.Forms.FormStartPosition.Manual,
                ShowInTaskbar = false,
                AutoSize = true,
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
                ControlBox = false
            };
            var buttons = new System.Windows.Forms.FlowLayoutPanel { AutoSize = true, Dock = System.Windows.Forms.DockStyle.Fill };
            var ok = new System.Windows.Forms.Button { Text = "OK", Visible = ShowOK };
            var cancel = new System.Windows.Forms.Button { Text = "Cancel", Visible = ShowCancel };
            ok.Click += (s, e) => { form.Hide(); OnOK?.Invoke(); };
            cancel.Click += (s, e) => { form.Hide(); OnCancel?.Invoke(); };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            form.Controls.Add(buttons);
            return form;
        }
    }

    public class MiniToolbarObject : MiniToolbar
    {
        internal MiniToolbarObject(Application application)
            : base(application)
        {
        }
    }
}
