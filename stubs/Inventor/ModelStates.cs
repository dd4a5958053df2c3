// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    /// <summary>
    /// The model states of a part or assembly, starting with the primary state. Property values
    /// per state are held by the properties (see Property).
    /// </summary>
    public class ModelStates : ItemList<ModelState>
    {
        private readonly Document document;
        private ModelState active;
        private MemberEditScopeEnum memberEditScope = MemberEditScopeEnum.kEditActiveMember;

        internal ModelStates(Document document)
        {
            this.document = document;
            active = new ModelState(this, "[Primary]");
            items.Add(active);
        }

        internal Document Document
        {
            get { return document; }
        }

        public ModelState this[string Name]
        {
            get
            {
                return items.Find(state => state.Name == Name) ?? throw new ArgumentException("No model state named " + Name);
            }
        }

        public ModelState ActiveModelState
        {
            get { return active; }
        }

        public MemberEditScopeEnum MemberEditScope
        {
            get { return memberEditScope; }
            set { document.Change(this, () => memberEditScope = value); }
        }

        /// <summary>
        /// The table of the states' differing property values; null while only the primary state
        /// exists.
        /// </summary>
        public ModelStateTable ModelStateTable
        {
            get { return Count < 2 ? null : new ModelStateTable(this); }
        }

        /// <summary>
        /// Adds a state holding the values of the active one.
        /// </summary>
        public ModelState Add(string Name)
        {
            if (items.Any(s => s.Name == Name))
            {
                throw new ArgumentException("Model state exists: " + Name);
            }
            var state = new ModelState(this, Name);
            Raise.Around(t => document.application.ModelStateEvents.NewModelState(document, state, t, document.application.Context(document)), () =>
            {
                foreach (Property property in AllProperties())
                {
                    property.SetValueIn(state, property.ValueIn(active));
                }
                items.Add(state);
            });
            return state;
        }

        internal IEnumerable<Property> AllProperties()
        {
            return document.PropertySets.items.SelectMany(set => set.items);
        }

        internal void Activate(ModelState state)
        {
            if (state == active)
            {
                return;
            }
            Raise.Around(t => document.application.ModelStateEvents.ActivateModelState(document, state, t, document.application.Context(document)),
                () => active = state);
        }
    }

    public class ModelState
    {
        internal ModelState(ModelStates parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public ModelStates Parent { get; }
        public string Name { get; }

        public void Activate()
        {
            Parent.Activate(this);
        }
    }

    /// <summary>
    /// Rows are the model states, column 1 the member names, then one column per property whose
    /// value differs between states (heading: the property name). Cells read and write the
    /// property's value in that state.
    /// </summary>
    public class ModelStateTable
    {
        internal ModelStateTable(ModelStates states)
        {
            List<Property> differing = states.AllProperties()
                .Where(p => states.items.Select(s => p.ValueIn(s)).Distinct().Count() > 1)
                .ToList();
            TableRows = new ModelStateTableRows();
            TableColumns = new ModelStateTableColumns();
            TableColumns.items.Add(new ModelStateTableColumn(TableColumns, 1, "Member", null, states));
            for (int i = 0; i < differing.Count; i++)
            {
                TableColumns.items.Add(new ModelStateTableColumn(TableColumns, i + 2, differing[i].Name, differing[i], states));
            }
            for (int i = 0; i < states.Count; i++)
            {
                TableRows.items.Add(new ModelStateTableRow(TableColumns, i + 1, states.items[i]));
            }
        }

        public ModelStateTableRows TableRows { get; }
        public ModelStateTableColumns TableColumns { get; }
    }

    public class ModelStateTableRows : ItemList<ModelStateTableRow>
    {
    }

    public class ModelStateTableColumns : ItemList<ModelStateTableColumn>
    {
        public ModelStateTableColumn this[string Heading]
        {
            get
            {
                return items.Find(column => column.Heading == Heading) ?? throw new ArgumentException("No model state table column " + Heading);
            }
        }
    }

    public class ModelStateTableColumn
    {
        private readonly ModelStateTableColumns columns;
        private readonly ModelStates states;

        internal ModelStateTableColumn(ModelStateTableColumns columns, int index, string heading, Property property, ModelStates states)
        {
            this.columns = columns;
            this.states = states;
            Index = index;
            Heading = heading;
            Property = property;
        }

        public int Index { get; }
        public string Heading { get; }
        internal Property Property { get; }

        public int Count
        {
            get { return states.Count; }
        }

        public ModelStateTableCell this[int Row]
        {
            get { return new ModelStateTableCell(this, states.items[Row - 1]); }
        }
    }

    public class ModelStateTableRow
    {
        private readonly ModelStateTableColumns columns;
        private readonly ModelState state;

        internal ModelStateTableRow(ModelStateTableColumns columns, int index, ModelState state)
        {
            this.columns = columns;
            this.state = state;
            Index = index;
        }

        public int Index { get; }

        public string MemberName
        {
            get { return state.Name; }
        }

        public ModelStateTableCell this[int Column]
        {
            get { return new ModelStateTableCell(columns[Column], state); }
        }
    }

    public class ModelStateTableCell
    {
        private readonly ModelStateTableColumn column;
        private readonly ModelState state;

        internal ModelStateTableCell(ModelStateTableColumn column, ModelState state)
        {
            this.column = column;
            this.state = state;
        }

        public bool IsValid
        {
            // Always true in this stub, unlike Inventor, where the cell reports whether its value
            // is valid.
            get { return true; }
        }

        public object Value
        {
            get { return column.Property == null ? state.Name : column.Property.ValueIn(state); }
            set
            {
                if (column.Property == null)
                {
                    throw new InvalidOperationException("Member names are not edited here");
                }
                state.Parent.Document.CheckModifiable();
                state.Parent.Document.Change(column.Property, () => column.Property.SetValueIn(state, value));
            }
        }
    }
}
