// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Inventor
{
    /// <summary>
    /// The property sets of a document, an occurrence or a virtual component. Sets are found by
    /// 1-based position, by name or by display name; an unknown name throws.
    /// </summary>
    public class PropertySets : ItemList<PropertySet>
    {
        internal const string UserDefinedName = "Inventor User Defined Properties";
        internal const string UserDefinedDisplayName = "Kundendefiniert";

        internal PropertySets(object parent, Document owner)
        {
            Parent = parent;
            Owner = owner;
        }

        public object Parent { get; }

        /// <summary>
        /// The document whose events and write protection apply to these sets.
        /// </summary>
        internal Document Owner { get; }

        public PropertySet this[string Index]
        {
            get
            {
                return items.Find(set => set.Name == Index || set.DisplayName == Index) ?? throw new ArgumentException("No property set named " + Index);
            }
        }

        internal static PropertySets CreateStandard(Document document)
        {
            var sets = new PropertySets(document, document);
            string baseName = System.IO.Path.GetFileNameWithoutExtension(document.FullFileName);
            // The sets are named Summary, Document Summary and Project here, unlike Inventor,
            // whose standard sets are Inventor Summary Information, Inventor Document Summary
            // Information and Design Tracking Properties; in this stub a lookup by one of those
            // names throws.
            sets.AddSet("Summary", "Zusammenfassung").AddInitial("Title", "").AddInitial("Author", Environment.UserName).AddInitial("Comments", "");
            sets.AddSet("Document Summary", "Dokument").AddInitial("Company", "");
            PropertySet project = sets.AddSet("Project", "Projekt").AddInitial("Part Number", baseName).AddInitial("Description", "").AddInitial("Creation Date", DateTime.Today);
            if (document is PartDocument || document is AssemblyDocument)
            {
                project.AddInitial("Weight", null).items[project.Count - 1].live = () => document.MassProperties.Mass * 1000.0;
            }
            sets.AddUserDefinedSet();
            return sets;
        }

        internal PropertySet AddUserDefinedSet()
        {
            return AddSet(UserDefinedName, UserDefinedDisplayName);
        }

        private PropertySet AddSet(string name, string displayName)
        {
            var set = new PropertySet(this, name, displayName);
            items.Add(set);
            return set;
        }

        /// <summary>
        /// The property of that name in any set (case ignored), used by expressions.
        /// </summary>
        internal Property Find(string name)
        {
            foreach (PropertySet set in items)
            {
                foreach (Property property in set.items)
                {
                    if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return property;
                    }
                }
            }
            return null;
        }
    }

    public class PropertySet : ItemList<Property>
    {
        /// <summary>
        /// IDs are handed out in order from 2 within each set, so standard properties get whatever
        /// number their position gives; in Inventor the standard properties carry fixed IDs.
        /// </summary>
        private int nextPropId = 2;

        internal PropertySet(PropertySets parent, string name, string displayName)
        {
            Parent = parent;
            Name = name;
            DisplayName = displayName;
        }

        public PropertySets Parent { get; }
        public string Name { get; }
        public string DisplayName { get; }

        public Property this[string Index]
        {
            get
            {
                Property found = Find(Index);
                if (found == null)
                {
                    throw new ArgumentException("No property named " + Index + " in " + Name);
                }
                return found;
            }
        }

        public Property Add(object PropValue, string Name, object PropId = null)
        {
            if (Find(Name) != null)
            {
                throw new ArgumentException("Property exists: " + Name);
            }
            Parent.Owner.CheckModifiable();
            int id = PropId is int given ? given : nextPropId;
            nextPropId = Math.Max(nextPropId, id) + 1;
            var property = new Property(this, Name, id, PropValue);
            Parent.Owner.Change(property, () => items.Add(property));
            return property;
        }

        internal PropertySet AddInitial(string name, object value)
        {
            items.Add(new Property(this, name, nextPropId++, value));
            return this;
        }

        private Property Find(string name)
        {
            foreach (Property property in items)
            {
                if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(property.DisplayName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return property;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A stored value. In a document with model states each state may hold its own value; writes
    /// go to the active state, or to all states while the member edit scope is all members. An
    /// expression starting with "=" is evaluated with &lt;Name&gt; replaced by that property's value.
    /// </summary>
    public class Property
    {
        private object value;
        private string formula;

        /// <summary>
        /// Set for a computed, read-only property (Weight: the mass in g).
        /// </summary>
        internal Func<object> live;
        private readonly Dictionary<ModelState, object> stateValues = new Dictionary<ModelState, object>();

        internal Property(PropertySet parent, string name, int propId, object value)
        {
            Parent = parent;
            Name = name;
            DisplayName = name;
            PropId = propId;
            this.value = value;
        }

        public PropertySet Parent { get; }
        public string Name { get; }
        public string DisplayName { get; set; }
        public int PropId { get; }

        private Document Owner
        {
            get { return Parent.Parent.Owner; }
        }

        private ModelStates States
        {
            get { return Parent.Parent.Parent is Document document ? document.States : null; }
        }

        public object Value
        {
            get
            {
                if (live != null)
                {
                    return live();
                }
                if (formula != null)
                {
                    return Evaluate(formula);
                }
                ModelStates states = States;
                return states == null ? value : ValueIn(states.ActiveModelState);
            }
            set
            {
                if (live != null)
                {
                    throw new InvalidOperationException(Name + " is computed and cannot be set");
                }
                Owner.CheckModifiable();
                Owner.Change(this, () =>
                {
                    formula = null;
                    ModelStates states = States;
                    if (states == null || states.MemberEditScope == MemberEditScopeEnum.kEditAllMembers)
                    {
                        this.value = value;
                        stateValues.Clear();
                    }
                    else
                    {
                        stateValues[states.ActiveModelState] = value;
                    }
                });
            }
        }

        public string Expression
        {
            get { return formula ?? Value?.ToString(); }
            set
            {
                if (value == null || !value.StartsWith("="))
                {
                    Value = value;
                    return;
                }
                Evaluate(value);
                Owner.CheckModifiable();
                Owner.Change(this, () => formula = value);
            }
        }

        internal object ValueIn(ModelState state)
        {
            return stateValues.TryGetValue(state, out object stateValue) ? stateValue : value;
        }

        internal void SetValueIn(ModelState state, object stateValue)
        {
            stateValues[state] = stateValue;
        }

        internal bool HasStateValues
        {
            get { return stateValues.Count > 0; }
        }

        private string Evaluate(string expression)
        {
            return Regex.Replace(expression.Substring(1), "<([^<>]+)>", m =>
            {
                Property referenced = Parent.Parent.Find(m.Groups[1].Value);
                if (referenced == null || referenced == this)
                {
                    throw new ArgumentException("Expression refers to unknown property " + m.Groups[1].Value);
                }
                return referenced.Value?.ToString();
            });
        }
    }
}
