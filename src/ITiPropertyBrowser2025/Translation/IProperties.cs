/*
 * Builds three lookup tables between the program's internal property names and the texts shown to
 * users. Create first fills DialogLabelToInternalName from translated labels. It then derives
 * InternalNameToDialogLabel by swapping every pair, and finally fills InternalNameToColumnheader
 * with fixed, untranslated header strings. The tables are static and start empty, so code reading
 * them finds nothing until Create has run. Create must run only once, because Dictionary.Add
 * throws ArgumentException on a key already present and nothing here clears the tables.
 */
using System;
using System.Collections.Generic;
using System.Text;


using IT2023Translate;

namespace ITiPropertyBrowser2025.Translation
{
    public static class IProperties
    {

        /// <summary>
        /// Within Create it is filled only by the swap loop, never directly, so it holds the same
        /// pairs as DialogLabelToInternalName with key and value swapped.
        /// </summary>
        public static Dictionary<string, string> InternalNameToDialogLabel = new Dictionary<string, string>();                        // (Inventor.Name, DialogLabel)
        /// <summary>
        /// Keys are whatever Translator.Translate returned while Create ran and are not recomputed
        /// here. The default string comparer makes lookups case-sensitive, so a label must match
        /// exactly.
        /// </summary>
        public static Dictionary<string, string> DialogLabelToInternalName = new Dictionary<string, string>();                        // (DialogLabel, Inventor.Name)
        /// <summary>
        /// Values are literal strings, not translated, so they stay the same whatever the interface
        /// language.
        /// </summary>
        public static Dictionary<string, string> InternalNameToColumnheader = new Dictionary<string, string>();                        // (Inventor.Name, Columnname)




        /// <summary>
        /// Every translated label must be distinct. If two keys translate to the same text, the
        /// second Add throws ArgumentException and the tables are left partly filled.
        /// </summary>
        public static void Create()
        {




            // Each entry takes a StringTable string by numeric key and translates it with a second
            // number. The result is stored as the key, with the internal name as the value.
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(8784), 1001, "", ""), "ItPartWerkstoff");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2216), 1002, "", ""), "ItPartStueckZahl");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2214), 1003, "", ""), "Protoseriennummer");

            // Here the internal name itself, not a StringTable string, is the text handed to
            // Translate; the same holds for ItProtolizenserver below.
            DialogLabelToInternalName.Add(Translator.Translate("ItProtojahr", 1004, "", ""), "ItProtojahr");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2189), 1005, "", ""), "ItProtoname");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14787), 1006, "", ""), "ItCommonKopftext1");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(15258), 1007, "", ""), "ItCommonKopftext2");

            // The second numbers cover 1001 to 1032, each used once. 1032 appears here out of
            // sequence, so the highest number in use is 1032, not 1031.
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(868), 1032, "", ""), "ItCommonArtikelnummer");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(845), 1008, "", ""), "ItCommonJahr");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10667), 1009, "", ""), "ItPartArtikelnummer");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10623), 1010, "", ""), "ItPartOberflaeche");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(993), 1011, "", ""), "ItCommonKundenname");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(961), 1012, "", ""), "ItCommonKundennummer");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(124), 1013, "", ""), "ItCommonStatus");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(64), 1014, "", ""), "ItCommonKopftextMuster1");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(945), 1015, "", ""), "ItCommonProjekt");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(925), 1016, "", ""), "ItCommonBemerkung");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10582), 1017, "", ""), "ItPartBemerkung");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14037), 1018, "", ""), "ItAssemblyBeschreibung");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(53), 1019, "", ""), "ItCommonKopftextMuster2");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(15), 1020, "", ""), "ItAssemblyKopftextMuster2");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13845), 1021, "", ""), "ItAssemblyBeschreibungMuster1");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14835), 1022, "", ""), "ItAssemblyBeschreibungMuster2");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14002), 1023, "", ""), "ItCommonBeschreibungFreitext1");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13982), 1024, "", ""), "ItCommonBeschreibungFreitext2");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2171), 1025, "", ""), "ItCommonMassprodukt");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2124), 1026, "", ""), "ItCommonMassproduktnummer");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13921), 1027, "", ""), "ItCommonBeschreibungFreitext3");
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13881), 1028, "", ""), "ItCommonBeschreibungFreitext4");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(823), 1029, "", ""), "ItPartMaterial");
            DialogLabelToInternalName.Add(Translator.Translate("ItProtolizenserver", 1030, "", ""), "ItProtolizenserver");

            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2075), 1031, "", ""), "ItCommonKapitel");

            // This loop must follow all the forward Adds, since pairs added after it would be
            // missing from the reverse table. Internal names are distinct, so these Adds do not
            // collide. For example, the label produced for key 845 maps to ItCommonJahr, and the
            // loop adds ItCommonJahr mapped back to that label.
            foreach(var x in DialogLabelToInternalName)
            {
                InternalNameToDialogLabel.Add(x.Value, x.Key);
            }

            // Covers 30 of the 32 internal names. ItPartMaterial and ItCommonKapitel have no
            // entry, so reading them with the indexer throws KeyNotFoundException, while
            // TryGetValue returns false. For example, ItCommonJahr maps to Jahr.
            InternalNameToColumnheader.Add("ItPartWerkstoff", "Schriebbereich Werkstoff (BEARBEITEN)");

            InternalNameToColumnheader.Add("ItPartStueckZahl", "Bautielstueckzahl");
            InternalNameToColumnheader.Add("Protoseriennummer", "Protoseriennummer");

            InternalNameToColumnheader.Add("ItProtojahr", "Protojahr");
            InternalNameToColumnheader.Add("ItProtoname", "Protoname");

            InternalNameToColumnheader.Add("ItCommonKopftext1", "CKopftext1");
            InternalNameToColumnheader.Add("ItCommonKopftext2", "CKopftext2");

            InternalNameToColumnheader.Add("ItCommonArtikelnummer", "Artikelnummer");
            InternalNameToColumnheader.Add("ItCommonJahr", "Jahr");

            InternalNameToColumnheader.Add("ItPartArtikelnummer", "Schriebbereich Artikelnummer (BEARBEITEN)");
            InternalNameToColumnheader.Add("ItPartOberflaeche", "BShowOberflächebeisiebeeinteil");

            InternalNameToColumnheader.Add("ItCommonKundenname", "Kundenname");
            InternalNameToColumnheader.Add("ItCommonKundennummer", "Kundennummer");

            InternalNameToColumnheader.Add("ItCommonStatus", "CbmtStatus");
            InternalNameToColumnheader.Add("ItCommonKopftextMuster1", "CbmtKopftextMuster1");

            InternalNameToColumnheader.Add("ItCommonProjekt", "Projektnummer");
            InternalNameToColumnheader.Add("ItCommonBemerkung", "Bemerkung");

            InternalNameToColumnheader.Add("ItPartBemerkung", "BemerkungBauteil");
            InternalNameToColumnheader.Add("ItAssemblyBeschreibung", "BemerkungBauteil BEARBEITEN");

            InternalNameToColumnheader.Add("ItCommonKopftextMuster2", "CbmtKopftextMuster2");
            InternalNameToColumnheader.Add("ItAssemblyKopftextMuster2", "BbtmKopftextMuster2");

            InternalNameToColumnheader.Add("ItAssemblyBeschreibungMuster1", "BBeschreibungMuster1");
            InternalNameToColumnheader.Add("ItAssemblyBeschreibungMuster2", "BBeschreibungMuster2");

            InternalNameToColumnheader.Add("ItCommonBeschreibungFreitext1", "CBeschreibungFreitext1");
            InternalNameToColumnheader.Add("ItCommonBeschreibungFreitext2", "CBeschreibungFreitext2");

            InternalNameToColumnheader.Add("ItCommonMassprodukt", "Massenprodukt");
            InternalNameToColumnheader.Add("ItCommonMassproduktnummer", "Massenproduktnummer");

            InternalNameToColumnheader.Add("ItCommonBeschreibungFreitext3", "CBeschreibungFreitext3");
            InternalNameToColumnheader.Add("ItCommonBeschreibungFreitext4", "CBeschreibungFreitext4");

            // Adding a name to DialogLabelToInternalName does not give it a column header; that
            // needs its own line in this block.
            InternalNameToColumnheader.Add("ItProtolizenserver", "Protolizenserver");
        }


    }

}
