/*
 * Opens Inventor asset libraries and finds, copies, creates and assigns appearance and material
 * assets on part documents and assembly occurrences, and also lists library contents as text
 * lines. Lookups go from the document to the library: a name is first searched in the document,
 * and if it is missing the library asset is copied into the document. A new appearance is built
 * from a color only when the caller passes one. The static oApp field is shared by all methods and
 * is set by the loading methods or taken lazily from an asset or occurrence.
 */
using Inventor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ITiPropertyBrowser2025
{
    public static class AssetManager
    {
        /// <summary>
        /// Shared Inventor application; AlleBibliothekenAuflisten reads it without a null check, so
        /// one of the methods that assign it must run first.
        /// </summary>
        public static Application oApp;

        // Bibliotheken des aktiven Projekts laden, wenn noch nicht geladen
        public static void LoadLibraries(Application inventorApplication)
        {
            oApp = inventorApplication;
            // Project libraries are opened only when exactly one asset library is open; with a
            // count of 3, for example, nothing is loaded.
            if (oApp.AssetLibraries.Count == 1)
            {
                DesignProject oDesignProj = oApp.DesignProjectManager.ActiveDesignProject;
                // Appearance libraries of the active project are opened first, then its material
                // libraries.
                foreach (ProjectAssetLibrary appearanceLibrary in oDesignProj.AppearanceLibraries)
                    LoadLibrary(oApp, appearanceLibrary.LibraryFilename);

                foreach (ProjectAssetLibrary materialLibrary in oDesignProj.MaterialLibraries)
                    LoadLibrary(oApp, materialLibrary.LibraryFilename);
            }
        }

        // Library laden
        public static AssetLibrary LoadLibrary(Application inventorApplication, string libraryFilename)
        {
            // Overwrites the shared application reference on every call, not only when it is
            // unset.
            oApp = inventorApplication;
            return oApp.AssetLibraries.Open(libraryFilename); 
        }

        // Gibt vorhandene Appearance im Dokument bzw. ext. Lib zurück
        public static Asset GetDocumentAppearance(AssetLibrary sourceLibrary, Document oDoc, string name)
        {
            Asset tmpAsset = null;
            if (oDoc != null)
            {
                // Dispatches on the runtime type so the typed overloads below are called; any
                // other document type leaves the result null.
                switch (oDoc.DocumentType)
                {
                    case DocumentTypeEnum.kPartDocumentObject:
                        tmpAsset = GetDocumentAppearance(sourceLibrary, (PartDocument)oDoc, name);
                        break;
                    case DocumentTypeEnum.kAssemblyDocumentObject:
                        tmpAsset = GetDocumentAppearance(sourceLibrary, (AssemblyDocument)oDoc, name);
                        break;
                }
            }
            return tmpAsset;
        }

        public static Asset GetDocumentAppearance(AssetLibrary sourceLibrary, PartDocument oPartDoc, string name)
        {
            Asset oAsset = null;
            // The name indexer throws when no asset has that name, so the empty catch turns a
            // missing asset into null.
            try
            {
                if (oPartDoc != null)
                    oAsset = oPartDoc.AppearanceAssets[name];
            }
            catch { }

            // On a miss the library asset is copied into the document, so a later call with the
            // same name finds the document copy.
            if (oAsset == null)
            {
                Asset libraryAppearance = GetLibraryAppearance(sourceLibrary, name);
                if(libraryAppearance != null)
                    oAsset = libraryAppearance.CopyTo(oPartDoc);
            }

            return oAsset;
        }

        public static Asset GetDocumentAppearance(AssetLibrary sourceLibrary, AssemblyDocument oAssmDoc, string name)
        {
            Asset oAsset = null;

            // Unlike the part overload there is no null check here; a null document only ends up
            // in the catch.
            try { oAsset = oAssmDoc.AppearanceAssets[name]; } catch { }

            if (oAsset == null)
            {
                Asset libraryAppearance = GetLibraryAppearance(sourceLibrary, name);
                if (libraryAppearance != null)
                    oAsset = libraryAppearance.CopyTo(oAssmDoc);
            }

            return oAsset;
        }

        // Material im Dokument erzeugen
        public static Asset GetDocumentMaterial(AssetLibrary sourceLibrary, PartDocument oPartDoc, string name)
        {
            Asset oAsset = null;

            // Same lookup order as for appearances: document material first, then a copy from the
            // library.
            try
            {
                if (oPartDoc != null)
                    oAsset = oPartDoc.MaterialAssets[name];
            }
            catch { }

            if (oAsset == null)
            {
                Asset libraryMaterial = GetLibraryMaterial(sourceLibrary, name);
                if (libraryMaterial != null)
                    oAsset = libraryMaterial.CopyTo(oPartDoc);
            }

            return oAsset;
        }

        // Gibt Appearance aus Library zurück
        public static Asset GetLibraryAppearance(AssetLibrary sourceLibrary, string assetName)
        {
            Asset appearanceAsset = null;

            // Wenn die Appearance vorhanden ist die Appearance aus der Library holen
            try { appearanceAsset = sourceLibrary.AppearanceAssets[assetName]; } catch { }

            return appearanceAsset;
        }

        // Gibt Material aus Library zurück
        public static Asset GetLibraryMaterial(AssetLibrary sourceLibrary, string assetName)
        {
            Asset materialAsset = null;
            // wenn die Material vorhanden ist
            try { materialAsset = sourceLibrary.MaterialAssets[assetName]; } catch { }

            return materialAsset;
        }

        // Appearance im Dokument erzeugen
        public static Asset CreateDocumentAppearance(PartDocument oPartDoc, string appearanceName, byte[] farbe)
        {
            Asset createdAsset = null;
            try
            {
                // The asset is added as an appearance with appearanceName passed for both name
                // arguments, and is then filled by SetAppearanceValues.
                createdAsset = oPartDoc.Assets.Add(AssetTypeEnum.kAssetTypeAppearance,
                    "PaintGlossy", appearanceName, appearanceName);
                SetAppearanceValues(farbe, createdAsset);
            }
            catch
            {
                MessageBoxEx.Show("Erstellen des Appearance im Dokument '" + oPartDoc.DisplayName +
                    "' nicht möglich.", "Appearance erstellen");
            }
            return createdAsset;
        }

        // Appearance im Assembly erzeugen
        public static Asset CreateDocumentAppearance(AssemblyDocument oAssmDoc, string appearanceName, byte[] farbe)
        {
            Asset createdAsset = null;

            try
            {
                createdAsset = oAssmDoc.Assets.Add(AssetTypeEnum.kAssetTypeAppearance,
                    "PaintGlossy", appearanceName, appearanceName);
                SetAppearanceValues(farbe, createdAsset);
            }
            catch
            {
                MessageBoxEx.Show("Erstellen des Appearance im Assembly '" + oAssmDoc.DisplayName +
                    "' nicht möglich.", "Appearance erstellen");
            }
            return createdAsset;
        }

        // set appearance values for unknown document 
        public static void SetAppearanceValues(byte[] farbe, Asset oAppearanceAsset)
        {
            // Lets this method work before any library was loaded, by taking the application from
            // the asset itself.
            if (oApp == null)
                oApp = (Application)oAppearanceAsset.Application;

            ((ColorAssetValue)oAppearanceAsset["generic_diffuse"]).Value = oApp.TransientObjects.
                CreateColor(farbe[0], farbe[1], farbe[2], 1);
            // Of i from 10 to 15 only 13, 14 and 15 act, so the loop sets reflectivity at 0 and 90
            // degrees and then specular tint to 0, once each and in that order.
            for (int i = 10; i < 16; i++)
            {
                switch (i)
                {
                    case 13:
                        ((FloatAssetValue)oAppearanceAsset["generic_reflectivity_at_0deg"]).Value = 0;
                        break;
                    case 14:
                        ((FloatAssetValue)oAppearanceAsset["generic_reflectivity_at_90deg"]).Value = 0;
                        break;
                    case 15:
                        ((FloatAssetValue)oAppearanceAsset["generic_specular_tint"]).Value = 0;
                        break;
                    default:
                        break;
                }
            }
        }

        // Appearance im Dokument erzeugen
        public static void SetAppearance(string appearanceName, PartDocument oPartDoc,
            AssetLibrary sourceLibrary, byte[] farbeFallsNichtVorhanden = null)
        {
            // Finds the appearance in the part or copies it from the library before any fallback
            // is used.
            Asset oAsset = GetDocumentAppearance(sourceLibrary, oPartDoc, appearanceName);

            // A new appearance is created only when the name is neither in the document nor in the
            // library and a fallback color was given; otherwise nothing is assigned.
            if (oAsset == null)               //wenn die Appearance im Doc nicht vorhanden ist
                if(farbeFallsNichtVorhanden != null)
                    oAsset = CreateDocumentAppearance(oPartDoc, appearanceName, farbeFallsNichtVorhanden);
            
            // wenn die Appearance vorhanden ist die Appearance am Dokument setzen
            if (oAsset != null)
                SetDocumentAppearance(oAsset, oPartDoc);
        }

        // Appearance im Assemlby zuweisen
        public static void SetAppearance(string appearanceName, ComponentOccurrence oOcc, 
            AssetLibrary sourceLibrary, byte[] farbeFallsNichtVorhanden = null)
        {
            if (oApp == null)
                oApp = (Application)oOcc.Application;

            // The appearance is looked up in and created on the active document, not the
            // occurrence's own document.
            Document oDoc = oApp.ActiveDocument;

            // Appearance aus Dokument holen, wenn nicht im aktuellen Assembly vorhanden, 
            // dann aus Lib holen und am Assembly erzeugen 
            Asset oAsset = GetDocumentAppearance(sourceLibrary, oDoc, appearanceName);

            if (oAsset == null)               //wenn die Appearance im Doc nicht vorhanden ist
                if (farbeFallsNichtVorhanden != null)
                    oAsset = CreateDocumentAppearance((AssemblyDocument)oDoc, appearanceName, farbeFallsNichtVorhanden);

            // wenn die Appearance vorhanden ist die Appearance am Occ setzen
            if (oAsset != null)
                SetDocumentAppearance(oAsset, oOcc);
        }

        // Material im Dokument zuweisen
        public static void SetMaterial(string materialName, PartDocument oPartDoc,
            AssetLibrary sourceLibrary, bool resetAppearance)
        {
            Asset oMaterialAsset = GetDocumentMaterial(sourceLibrary, oPartDoc, materialName);

            if (oMaterialAsset == null)
            {
                // Shows a message and returns without changing the part when the material is
                // neither in the document nor in the library.
                MessageBoxEx.Show("Material '" + materialName + "' ist nicht vorhanden", "Inventor Uploader Fehler!");
                return;
            }
            // wenn das Material vorhanden ist
            oPartDoc.ActiveMaterial = oMaterialAsset;

            // Looks for the material browser pane under either internal name; when none matches,
            // no node is selected.
            BrowserPane browserPane = oPartDoc.BrowserPanes.Cast<BrowserPane>().FirstOrDefault(e =>
                e.InternalName == "ModelByMaterialBrowser" || e.InternalName == "ModelByMaterial");

            if (browserPane != null)
                browserPane.TopNode.DoSelect();

            // Switching the source to the material appearance makes the part show the appearance
            // of the newly set material.
            if (resetAppearance)
                oPartDoc.AppearanceSourceType = AppearanceSourceTypeEnum.kMaterialAppearance;
        }

        // setze Appearance am Dokument
        public static void SetDocumentAppearance(Asset documentAppearance, PartDocument oPartDoc)
        {
            // Assignment errors are reported in a message box instead of being passed to the
            // caller.
            try
            {
                oPartDoc.ActiveAppearance = documentAppearance;
            }
            catch 
            {
                MessageBoxEx.Show("Appearance am Dokument '" + oPartDoc.DisplayName +
                    "' konnte nicht gesetzt werden.", "Fehler!");
            }
        }

        // setze Appearance am Occ
        public static void SetDocumentAppearance(Asset documentAppearance, ComponentOccurrence oOcc)
        {
            // As above, but the appearance is applied to the single occurrence.
            try
            {
                oOcc.Appearance = documentAppearance;
            }
            catch
            {
                MessageBoxEx.Show("Appearance an " + oOcc.Name + " konnte nicht gesetzt werden.", "Fehler!");
            }
        }

        // gibt alle vorhanden Assetbibliotheken aus
        public static List<string> AlleBibliothekenAuflisten()
        {
            AssetLibraries oAssetLibs = oApp.AssetLibraries;
            List<string> alleDokumente = new List<string>();

            // Joins the lines of each open library in enumeration order.
            foreach (AssetLibrary assetLib in oAssetLibs)
            {
                alleDokumente.AddRange(BibliothekAuflisten(assetLib));
            }
            return alleDokumente;
        }

        // Listet alle Eigenschaften der Bibliothek auf
        public static List<string> BibliothekAuflisten(AssetLibrary assetLib)
        {
            List<string> alleDokumente = new List<string>();

            // Five header lines per library, with DisplayName written twice, followed by the
            // appearance assets.
            alleDokumente.Add("IsReadOnly: " + assetLib.IsReadOnly.ToString());
            alleDokumente.Add("DisplayName: " + assetLib.DisplayName);
            alleDokumente.Add("FullFileName: " + assetLib.FullFileName);
            alleDokumente.Add("InternalName: " + assetLib.InternalName);
            alleDokumente.Add("DisplayName: " + assetLib.DisplayName);

            foreach (Asset item in assetLib.AppearanceAssets)
            {
                // Each appearance asset adds six lines; the ItemReference line has a label and no
                // value.
                alleDokumente.Add("CategoryName:" + item.CategoryName);
                alleDokumente.Add("HasTexture: " + item.HasTexture.ToString());
                alleDokumente.Add("ItemReference ");
                alleDokumente.Add("IsReadOnly: " + item.IsReadOnly.ToString());
                alleDokumente.Add("Name: " + item.Name);
                alleDokumente.Add("DisplayName: " + item.DisplayName);

                foreach (AssetValue aValue in item)
                {
                    // Each value of the asset is listed with a starting indent of eight dots.
                    alleDokumente.AddRange(ParameterAuflisten(aValue, 8));
                }
            }
            return alleDokumente;
        }

        // Listet alle Eigenschaften eines Materials auf
        private static List<string> ParameterAuflisten(AssetValue assetValue, int mindestAbstnd)
        {
            string sAbstandsMarke = default;
            var abstandsMarkerZaehler = 0;
            List<string> alleDokumente = new List<string>();

            while (true)
            {             
                // mindestAbstnd sets the number of dots in the indent marker: 8 gives "........"
                // and 12 gives twelve dots.
                for (abstandsMarkerZaehler = 0; abstandsMarkerZaehler < mindestAbstnd; abstandsMarkerZaehler++)
                {
                    sAbstandsMarke = sAbstandsMarke + ".";
                }

                // Only texture, boolean and invalid values produce lines; any other value type
                // returns an empty list.
                switch (assetValue.ValueType)
                {
                    case AssetValueTypeEnum.kAssetValueTypeTexture:
                        alleDokumente.Add(sAbstandsMarke + "---Anfang Textur---");
                        TextureAssetValue textureValue = (TextureAssetValue)assetValue;
                        AssetTextureTypeEnum oTexturTyp = textureValue.Value.TextureType;
                        // Drops the first character of the enum name, such as the leading k.
                        string sTexturTyp = oTexturTyp.ToString().Substring(1);
                        alleDokumente.Add(sAbstandsMarke + "TextureType: " + sTexturTyp);
                        alleDokumente.Add(sAbstandsMarke + "---Ende Textur---");
                        // Texture child values are listed after the end marker, four dots deeper,
                        // by recursion into this method.
                        foreach (AssetValue item in textureValue.Value)
                        {
                            alleDokumente.AddRange(ParameterAuflisten(item, mindestAbstnd + 4));
                        }
                        break;
                    case AssetValueTypeEnum.kAssetValueTypeBoolean:
                        alleDokumente.Add(sAbstandsMarke + "---Boolean---");
                        BooleanAssetValue bolAvalue = (BooleanAssetValue)assetValue;
                        alleDokumente.Add(sAbstandsMarke + "Value " + "= " + bolAvalue.Value);
                        break;
                    case AssetValueTypeEnum.kAssetValueTypeInvalid:
                        alleDokumente.Add(sAbstandsMarke + "---Ungueltig---");
                        break;
                    default:
                        break;
                }
                // Leaves the loop after one pass, so the loop body runs exactly once.
                break;
            }
            return alleDokumente;
            }
    }
}
