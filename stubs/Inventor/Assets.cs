// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    public class AssetLibraries : ItemList<AssetLibrary>
    {
        internal AssetLibraries()
        {
        }

        /// <summary>
        /// The loaded library with that file; the stand-in reads no library files, so any other
        /// file name throws.
        /// </summary>
        public AssetLibrary Open(string FullFileName)
        {
            return items.Find(library => string.Equals(library.FullFileName, FullFileName, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("Cannot open asset library " + FullFileName);
        }
    }

    /// <summary>
    /// A read-only set of materials and appearances. The standard library holds a few materials,
    /// each with a density and an appearance, and a few appearances.
    /// </summary>
    public class AssetLibrary
    {
        internal const string DefaultMaterial = "Generic";
        internal const string DensityValueName = "structural_density";

        private readonly List<Asset> assets = new List<Asset>();

        internal AssetLibrary(string displayName, string internalName, string fullFileName)
        {
            DisplayName = displayName;
            InternalName = internalName;
            FullFileName = fullFileName;
        }

        public string DisplayName { get; }
        public string InternalName { get; }
        public string FullFileName { get; }

        public bool IsReadOnly
        {
            // Fixed to true here; in Inventor a user-created library can be writable.
            get { return true; }
        }

        public AssetsEnumerator MaterialAssets
        {
            get { return new AssetsEnumerator(assets.Where(a => a.AssetType == AssetTypeEnum.kAssetTypeMaterial)); }
        }

        public AssetsEnumerator AppearanceAssets
        {
            get { return new AssetsEnumerator(assets.Where(a => a.AssetType == AssetTypeEnum.kAssetTypeAppearance)); }
        }

        internal static AssetLibrary CreateStandard(Application application)
        {
            var library = new AssetLibrary("Standard Library", "StandardLibrary", "StandardLibrary.adsklib");
            library.AddAppearance(application, "Generic", "Generic", 200, 200, 200);
            library.AddAppearance(application, "Red", "Rot", 200, 30, 30);
            library.AddAppearance(application, "Blue", "Blau", 30, 60, 200);
            library.AddAppearance(application, "Yellow", "Gelb", 240, 210, 40);
            library.AddAppearance(application, "Steel - Satin", "Stahl - satiniert", 160, 160, 165);
            library.AddAppearance(application, "Aluminum - Polished", "Aluminium - poliert", 220, 222, 225);
            library.AddAppearance(application, "Plastic - Black", "Kunststoff - schwarz", 20, 20, 20);
            library.AddAppearance(application, "Checker", "Schachbrett", 255, 255, 255);
            // A texture holds values of its own.
            var checker = new AssetTexture { TextureType = AssetTextureTypeEnum.kTextureTypeChecker };
            checker.items.Add(new BooleanAssetValue("checker_soften", true));
            library.assets.Last().values.Add(new TextureAssetValue("generic_diffuse_texture", checker));
            library.AddMaterial(application, DefaultMaterial, "Standard", 1.0, "Generic");
            library.AddMaterial(application, "Steel", "Stahl", 7.85, "Steel - Satin");
            library.AddMaterial(application, "Aluminum 6061", "Aluminium 6061", 2.70, "Aluminum - Polished");
            library.AddMaterial(application, "ABS Plastic", "ABS-Kunststoff", 1.06, "Plastic - Black");
            return library;
        }

        private void AddAppearance(Application application, string name, string displayName, int red, int green, int blue)
        {
            var asset = new Asset(application, AssetTypeEnum.kAssetTypeAppearance, "PaintGlossy", name, displayName, true);
            asset.SetAppearanceValues(application.TransientObjects.CreateColor(red, green, blue));
            assets.Add(asset);
        }

        private void AddMaterial(Application application, string name, string displayName, double density, string appearanceName)
        {
            var asset = new Asset(application, AssetTypeEnum.kAssetTypeMaterial, "Material", name, displayName, true);
            asset.values.Add(new FloatAssetValue(DensityValueName, density));
            asset.MaterialAppearance = assets.First(a => a.Name == appearanceName);
            assets.Add(asset);
        }
    }

    /// <summary>
    /// Assets found by 1-based position, name or display name; an unknown name throws.
    /// </summary>
    public class AssetsEnumerator : ItemList<Asset>
    {
        internal AssetsEnumerator()
        {
        }

        internal AssetsEnumerator(IEnumerable<Asset> assets)
        {
            items.AddRange(assets);
        }

        public Asset this[string Name]
        {
            get
            {
                return items.Find(asset => asset.Name == Name || asset.DisplayName == Name) ?? throw new ArgumentException("No asset named " + Name);
            }
        }
    }

    /// <summary>
    /// The assets of a document.
    /// </summary>
    public class Assets : AssetsEnumerator
    {
        private readonly Document document;

        internal Assets(Document document)
        {
            this.document = document;
        }

        public Asset Add(AssetTypeEnum AssetType, string CategoryName, string Name, string DisplayName)
        {
            if (items.Any(a => a.Name == Name))
            {
                throw new ArgumentException("Asset exists: " + Name);
            }
            document.CheckModifiable();
            var asset = new Asset(document.application, AssetType, CategoryName, Name, DisplayName, false);
            if (AssetType == AssetTypeEnum.kAssetTypeAppearance)
            {
                asset.SetAppearanceValues(document.application.TransientObjects.CreateColor(200, 200, 200));
            }
            else
            {
                asset.values.Add(new FloatAssetValue(AssetLibrary.DensityValueName, 1.0));
            }
            items.Add(asset);
            return asset;
        }

        /// <summary>
        /// The document's asset of that name, copied in from the library asset when missing.
        /// </summary>
        internal Asset Copy(Asset source)
        {
            if (source == null)
            {
                return null;
            }
            Asset existing = items.FirstOrDefault(a => a.Name == source.Name);
            if (existing != null)
            {
                return existing;
            }
            var copy = new Asset(document.application, source.AssetType, source.CategoryName, source.Name, source.DisplayName, false);
            foreach (AssetValue value in source.values)
            {
                copy.values.Add(value.Copy());
            }
            copy.MaterialAppearance = source.MaterialAppearance;
            items.Add(copy);
            return copy;
        }

        internal void CheckOwned(Asset asset, AssetTypeEnum type)
        {
            if (asset == null || !items.Contains(asset) || asset.AssetType != type)
            {
                throw new ArgumentException("The asset must be a " + type + " of the document");
            }
        }
    }

    /// <summary>
    /// A material or appearance: named values, found by name (unknown names throw).
    /// </summary>
    public class Asset : System.Collections.IEnumerable
    {
        internal readonly List<AssetValue> values = new List<AssetValue>();
        private readonly Application application;

        internal Asset(Application application, AssetTypeEnum assetType, string categoryName, string name, string displayName, bool isReadOnly)
        {
            this.application = application;
            AssetType = assetType;
            CategoryName = categoryName;
            Name = name;
            DisplayName = displayName;
            IsReadOnly = isReadOnly;
        }

        public object Application
        {
            get { return application; }
        }

        public AssetTypeEnum AssetType { get; }
        public string CategoryName { get; }
        public string Name { get; }
        public string DisplayName { get; set; }
        public bool IsReadOnly { get; }

        public bool HasTexture
        {
            get { return values.Any(v => v.ValueType == AssetValueTypeEnum.kAssetValueTypeTexture); }
        }

        /// <summary>
        /// For a material: the appearance it brings along.
        /// </summary>
        internal Asset MaterialAppearance { get; set; }

        public AssetValue this[string Name]
        {
            get
            {
                foreach (AssetValue value in values)
                {
                    if (value.Name == Name)
                    {
                        return value;
                    }
                }
                throw new ArgumentException("No asset value named " + Name);
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }

        /// <summary>
        /// Copies the asset into a part or assembly and returns the document's copy.
        /// </summary>
        public Asset CopyTo(object Target)
        {
            // Only a Document is accepted here, anything else fails the cast, and an asset already
            // there by name is returned as it is; Inventor's CopyTo also takes an asset library
            // and has a ReplaceExisting argument.
            return ((Document)Target).Assets.Copy(this);
        }

        internal void SetAppearanceValues(Color diffuse)
        {
            values.Add(new ColorAssetValue("generic_diffuse", diffuse));
            values.Add(new FloatAssetValue("generic_reflectivity_at_0deg", 0.2));
            values.Add(new FloatAssetValue("generic_reflectivity_at_90deg", 0.5));
            values.Add(new FloatAssetValue("generic_specular_tint", 0.0));
        }
    }

    public abstract class AssetValue
    {
        protected AssetValue(string name, AssetValueTypeEnum valueType)
        {
            Name = name;
            // The display name is the internal name here; in Inventor it is the label shown in the
            // user interface.
            DisplayName = name;
            ValueType = valueType;
        }

        public string Name { get; }
        public string DisplayName { get; }
        public AssetValueTypeEnum ValueType { get; }

        internal abstract AssetValue Copy();
    }

    public class ColorAssetValue : AssetValue
    {
        internal ColorAssetValue(string name, Color value)
            : base(name, AssetValueTypeEnum.kAssetValueTypeColor)
        {
            Value = value;
        }

        public Color Value { get; set; }

        internal override AssetValue Copy()
        {
            return new ColorAssetValue(Name, new Color { Red = Value.Red, Green = Value.Green, Blue = Value.Blue, Opacity = Value.Opacity });
        }
    }

    public class FloatAssetValue : AssetValue
    {
        internal FloatAssetValue(string name, double value)
            : base(name, AssetValueTypeEnum.kAssetValueTypeFloat)
        {
            Value = value;
        }

        public double Value { get; set; }

        internal override AssetValue Copy()
        {
            return new FloatAssetValue(Name, Value);
        }
    }

    public class BooleanAssetValue : AssetValue
    {
        internal BooleanAssetValue(string name, bool value)
            : base(name, AssetValueTypeEnum.kAssetValueTypeBoolean)
        {
            Value = value;
        }

        public bool Value { get; set; }

        internal override AssetValue Copy()
        {
            return new BooleanAssetValue(Name, Value);
        }
    }

    public class TextureAssetValue : AssetValue
    {
        internal TextureAssetValue(string name, AssetTexture value)
            : base(name, AssetValueTypeEnum.kAssetValueTypeTexture)
        {
            Value = value;
        }

        public AssetTexture Value { get; }

        internal override AssetValue Copy()
        {
            return new TextureAssetValue(Name, Value);
        }
    }

    public class AssetTexture : ItemList<AssetValue>
    {
        public AssetTextureTypeEnum TextureType { get; internal set; }
    }
}
