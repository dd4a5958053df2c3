// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Linq;

namespace Inventor
{
    public class ComponentDefinition
    {
        internal readonly Document document;

        internal ComponentDefinition(Document document)
        {
            this.document = document;
        }

        public object Document
        {
            get { return document; }
        }

        public object Application
        {
            get { return document.application; }
        }
    }

    public class PartComponentDefinition : ComponentDefinition
    {
        internal PartComponentDefinition(PartDocument document)
            : base(document)
        {
            ModelStates = new ModelStates(document);
            MassProperties = new MassProperties(this);
            Parameters = new Parameters(document);
            Features = new PartFeatures(this);
        }

        public ModelStates ModelStates { get; }
        public MassProperties MassProperties { get; }
        public Parameters Parameters { get; }
        public PartFeatures Features { get; }
    }

    public class AssemblyComponentDefinition : ComponentDefinition
    {
        internal AssemblyComponentDefinition(AssemblyDocument document)
            : base(document)
        {
            ModelStates = new ModelStates(document);
            MassProperties = new MassProperties(this);
            Parameters = new Parameters(document);
            Occurrences = new ComponentOccurrences(this);
        }

        public ModelStates ModelStates { get; }
        public MassProperties MassProperties { get; }
        public Parameters Parameters { get; }
        public ComponentOccurrences Occurrences { get; }

        /// <summary>
        /// The occurrence edited in place; null while the assembly itself is edited.
        /// </summary>
        public ComponentOccurrence ActiveOccurrence
        {
            // This stub always returns null, so editing an occurrence in place is never reported;
            // the host returns the occurrence being edited.
            get { return null; }
        }
    }

    /// <summary>
    /// A component without a file of its own; its properties live on the definition.
    /// </summary>
    public class VirtualComponentDefinition : ComponentDefinition
    {
        internal VirtualComponentDefinition(AssemblyDocument assembly)
            : base(assembly)
        {
            PropertySets = new PropertySets(this, assembly);
            PropertySets.AddUserDefinedSet();
        }

        public PropertySets PropertySets { get; }
    }

    public class ComponentOccurrences : ItemList<ComponentOccurrence>
    {
        private readonly AssemblyComponentDefinition parent;

        internal ComponentOccurrences(AssemblyComponentDefinition parent)
        {
            this.parent = parent;
        }

        public ComponentOccurrence get_ItemByName(string Name)
        {
            return items.Find(occurrence => occurrence.Name == Name) ?? throw new ArgumentException("No occurrence named " + Name);
        }

        /// <summary>
        /// Places a loaded document into the assembly at Position; named "file:n".
        /// </summary>
        public ComponentOccurrence Add(string FullDocumentName, Matrix Position)
        {
            // The document must already be open in Documents here, while the host's Add also opens
            // a file that is not loaded.
            Document document = parent.document.application.Documents.ItemByName[FullDocumentName];
            if (document == parent.document || !(document is PartDocument || document is AssemblyDocument))
            {
                throw new ArgumentException("Cannot place " + FullDocumentName);
            }
            string baseName = System.IO.Path.GetFileNameWithoutExtension(FullDocumentName);
            int number = 1;
            while (items.Any(o => o.Name == baseName + ":" + number))
            {
                number++;
            }
            var occurrence = new ComponentOccurrence(parent, document, baseName + ":" + number, Position.Copy());
            var assembly = (AssemblyDocument)parent.document;
            Raise.Around(t => assembly.application.AssemblyEvents.NewOccurrence(assembly, occurrence, t, assembly.application.Context(assembly)),
                () => items.Add(occurrence));
            return occurrence;
        }

        /// <summary>
        /// Places a virtual component, which stands on the assembly and has no file of its own.
        /// </summary>
        public ComponentOccurrence AddVirtual(string ComponentName, Matrix Position)
        {
            var assembly = (AssemblyDocument)parent.document;
            var occurrence = new ComponentOccurrence(parent, assembly, ComponentName, Position.Copy()) { VirtualDefinition = new VirtualComponentDefinition(assembly) };
            Raise.Around(t => assembly.application.AssemblyEvents.NewOccurrence(assembly, occurrence, t, assembly.application.Context(assembly)),
                () => items.Add(occurrence));
            return occurrence;
        }
    }

    /// <summary>
    /// A placed document in an assembly. Changes raise AssemblyEvents.OnOccurrenceChange.
    /// </summary>
    public class ComponentOccurrence
    {
        private readonly AssemblyComponentDefinition parent;
        private Matrix transformation;
        private bool grounded;
        private bool suppressed;
        private string activeModelState;
        private Asset appearance;
        private AppearanceSourceTypeEnum appearanceSourceType = AppearanceSourceTypeEnum.kPartAppearance;
        private PropertySets occurrencePropertySets;

        internal ComponentOccurrence(AssemblyComponentDefinition parent, Document document, string name, Matrix position)
        {
            this.parent = parent;
            DefinitionDocument = document;
            Name = name;
            transformation = position;
            ModelStates states = document.States;
            activeModelState = states == null ? "" : states[1].Name;
            occurrencePropertySets = new PropertySets(this, parent.document);
        }

        internal Document DefinitionDocument { get; }
        internal VirtualComponentDefinition VirtualDefinition { get; set; }

        public string Name { get; }

        public AssemblyComponentDefinition Parent
        {
            get { return parent; }
        }

        public object Application
        {
            get { return parent.document.application; }
        }

        public ComponentDefinition Definition
        {
            get
            {
                if (VirtualDefinition != null)
                {
                    return VirtualDefinition;
                }
                if (DefinitionDocument is PartDocument part)
                {
                    return part.ComponentDefinition;
                }
                return ((AssemblyDocument)DefinitionDocument).ComponentDefinition;
            }
        }

        public DocumentTypeEnum DefinitionDocumentType
        {
            get { return DefinitionDocument.DocumentType; }
        }

        public Matrix Transformation
        {
            get { return transformation.Copy(); }
            set { Change(() => transformation = value.Copy()); }
        }

        public void SetTransformWithoutConstraints(Matrix Matrix)
        {
            Change(() => transformation = Matrix.Copy());
        }

        public bool Grounded
        {
            get { return grounded; }
            set { Change(() => grounded = value); }
        }

        public bool Suppressed
        {
            get { return suppressed; }
        }

        public void Suppress()
        {
            Change(() => suppressed = true);
        }

        public void Unsuppress()
        {
            Change(() => suppressed = false);
        }

        /// <summary>
        /// Nothing in this stub adds to these enumerators, so both stay empty; the host lists the
        /// constraints and joints that involve the occurrence.
        /// </summary>
        public AssemblyConstraintsEnumerator Constraints { get; } = new AssemblyConstraintsEnumerator();
        public AssemblyJointsEnumerator Joints { get; } = new AssemblyJointsEnumerator();

        /// <summary>
        /// The model state of the referenced document this occurrence shows.
        /// </summary>
        public string ActiveModelState
        {
            get { return activeModelState; }
            set
            {
                ModelStates states = DefinitionDocument.States;
                if (states == null)
                {
                    throw new InvalidOperationException(Name + " has no model states");
                }
                string name = states[value].Name;
                Change(() => activeModelState = name);
            }
        }

        /// <summary>
        /// The appearance set on the occurrence, or the part's own while the source follows the part.
        /// </summary>
        public Asset Appearance
        {
            get
            {
                if (appearanceSourceType == AppearanceSourceTypeEnum.kOverrideAppearance && appearance != null)
                {
                    return appearance;
                }
                return DefinitionDocument is PartDocument part ? part.ActiveAppearance : null;
            }
            set
            {
                Change(() =>
                {
                    appearance = value;
                    appearanceSourceType = AppearanceSourceTypeEnum.kOverrideAppearance;
                });
            }
        }

        public AppearanceSourceTypeEnum AppearanceSourceType
        {
            get { return appearanceSourceType; }
            set { Change(() => appearanceSourceType = value); }
        }

        public bool OccurrencePropertySetsEnabled
        {
            get { return occurrencePropertySets.Count > 0; }
            set
            {
                if (value == OccurrencePropertySetsEnabled)
                {
                    return;
                }
                Change(() =>
                {
                    occurrencePropertySets = new PropertySets(this, parent.document);
                    if (value)
                    {
                        occurrencePropertySets.AddUserDefinedSet();
                    }
                });
            }
        }

        /// <summary>
        /// Empty while occurrence properties are off; one user-defined set while they are on.
        /// </summary>
        public PropertySets OccurrencePropertySets
        {
            get { return occurrencePropertySets; }
        }

        private void Change(Action change)
        {
            var assembly = (AssemblyDocument)parent.document;
            Raise.Around(t => assembly.application.AssemblyEvents.OccurrenceChange(assembly, this, t, assembly.application.Context(assembly)), change);
        }
    }

    /// <summary>
    /// An occurrence seen from a higher assembly; NativeObject is the occurrence itself.
    /// </summary>
    public class ComponentOccurrenceProxy : ComponentOccurrence
    {
        internal ComponentOccurrenceProxy(ComponentOccurrence native, AssemblyComponentDefinition parent, Matrix position)
            : base(parent, native.DefinitionDocument, native.Name, position)
        {
            NativeObject = native;
        }

        public ComponentOccurrence NativeObject { get; }
    }

    public class AssemblyConstraintsEnumerator : ItemList<AssemblyConstraint>
    {
    }

    public class AssemblyConstraint
    {
        public ComponentOccurrence AffectedOccurrenceOne { get; internal set; }
        public ComponentOccurrence AffectedOccurrenceTwo { get; internal set; }
    }

    public class AssemblyJointsEnumerator : ItemList<object>
    {
    }

    public class SurfaceBodyProxy
    {
        public object Parent { get; internal set; }
    }

    /// <summary>
    /// Mass in kg: a part's volume (cm³) times its material density (g/cm³) / 1000, an
    /// assembly's the sum of its unsuppressed occurrences. Setting Mass overrides it.
    /// </summary>
    public class MassProperties
    {
        private readonly ComponentDefinition definition;
        private double overriddenMass;
        private double volume;

        internal MassProperties(ComponentDefinition definition)
        {
            this.definition = definition;
        }

        /// <summary>
        /// This stub stores the flag but ignores it: nothing is cached, and each read of Volume or
        /// Mass computes the value again.
        /// </summary>
        public bool CacheResultsOnCompute { get; set; }
        public bool MassOverridden { get; set; }

        /// <summary>
        /// Volume in cm³; set for a part, summed for an assembly.
        /// </summary>
        public double Volume
        {
            get
            {
                if (definition is AssemblyComponentDefinition assembly)
                {
                    return assembly.Occurrences.items.Where(o => !o.Suppressed).Sum(o => MassOf(o).Volume);
                }
                return volume;
            }
            // The host's Volume is read-only and computed from the model's geometry; this stub
            // lets a part's volume be set and derives nothing from geometry.
            set
            {
                if (definition is AssemblyComponentDefinition)
                {
                    throw new InvalidOperationException("The volume of an assembly is computed");
                }
                volume = value;
            }
        }

        public double Mass
        {
            get
            {
                if (MassOverridden)
                {
                    return overriddenMass;
                }
                if (definition is AssemblyComponentDefinition assembly)
                {
                    return assembly.Occurrences.items.Where(o => !o.Suppressed).Sum(o => MassOf(o).Mass);
                }
                var part = (PartDocument)definition.document;
                FloatAssetValue density = (FloatAssetValue)part.ActiveMaterial[AssetLibrary.DensityValueName];
                return volume * density.Value / 1000.0;
            }
            set
            {
                definition.document.CheckModifiable();
                overriddenMass = value;
                MassOverridden = true;
            }
        }

        private static MassProperties MassOf(ComponentOccurrence occurrence)
        {
            ComponentDefinition definition = occurrence.Definition;
            return definition is PartComponentDefinition part ? part.MassProperties : ((AssemblyComponentDefinition)definition).MassProperties;
        }
    }

    public class Parameters : ItemList<Parameter>
    {
        internal Parameters(Document document)
        {
            UserParameters = new UserParameters(document, this);
        }

        public UserParameters UserParameters { get; }
    }

    public class UserParameters : ItemList<UserParameter>
    {
        private readonly Document document;
        private readonly Parameters all;

        internal UserParameters(Document document, Parameters all)
        {
            this.document = document;
            this.all = all;
        }

        public UserParameter AddByExpression(string Name, string Expression, object Units)
        {
            if (all.items.Any(p => p.Name == Name))
            {
                throw new ArgumentException("Parameter exists: " + Name);
            }
            // Because of this cast, Units must be a string here; the host also accepts a
            // UnitsTypeEnum value, which this stub rejects with an InvalidCastException.
            var parameter = new UserParameter(document, Name, (string)Units);
            parameter.Expression = Expression;
            items.Add(parameter);
            all.items.Add(parameter);
            return parameter;
        }
    }

    /// <summary>
    /// A named value: Expression is a number with an optional unit, Value is it in internal units.
    /// </summary>
    public class Parameter
    {
        private readonly Document document;
        private string expression;

        internal Parameter(Document document, string name, string units)
        {
            this.document = document;
            Name = name;
            Units = units;
        }

        public string Name { get; }
        public string Units { get; }

        public double Value { get; private set; }

        public string Expression
        {
            get { return expression; }
            set
            {
                double parsed = document.UnitsOfMeasure.GetValueFromExpression(value, Units);
                if (expression == null)
                {
                    expression = value;
                    Value = parsed;
                    return;
                }
                Raise.Around(t => document.application.ModelingEvents.ParameterChange(document, this, t, document.application.Context(document)), () =>
                {
                    expression = value;
                    Value = parsed;
                });
            }
        }
    }

    public class UserParameter : Parameter
    {
        internal UserParameter(Document document, string name, string units)
            : base(document, name, units)
        {
        }
    }

    public class PartFeatures : ItemList<PartFeature>
    {
        private readonly PartComponentDefinition parent;

        internal PartFeatures(PartComponentDefinition parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The host's PartFeatures has no Add method, and features are made through typed
        /// collections such as ExtrudeFeatures; this stub creates a bare named feature.
        /// </summary>
        public PartFeature Add(string Name)
        {
            var feature = new PartFeature(parent, Name);
            Document document = parent.document;
            Raise.Around(t => document.application.ModelingEvents.NewFeature(document, feature, t, document.application.Context(document)),
                () => items.Add(feature));
            return feature;
        }
    }

    public class PartFeature
    {
        private bool suppressed;

        internal PartFeature(PartComponentDefinition parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public PartComponentDefinition Parent { get; }
        public string Name { get; }

        public bool Suppressed
        {
            get { return suppressed; }
            set
            {
                Document document = Parent.document;
                Raise.Around(t => document.application.ModelingEvents.FeatureChange(document, this, t, document.application.Context(document)),
                    () => suppressed = value);
            }
        }
    }
}
