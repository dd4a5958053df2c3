/*
 * Supplies Inventor colour helpers and fixed lookup tables for property labels. The colour
 * extensions on TransientObjects turn a preset name, a System.Drawing colour, or raw RGB bytes
 * with an opacity into an Inventor.Color, all routed to TransientObjects.CreateColor.
 * InventorIProperties holds three static dictionaries that the static constructor creates empty
 * and Create fills with translated dialog labels, internal names and column headers from
 * StringTable and Translator. Create must run once before the tables are read. iPropInfo is a
 * settable record of a name, a value type, a value list and flags.
 */
using Inventor;
using IT2023Translate;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ITiPropertyBrowser2025
{
    public static class InventorColorExtensions
    {
        /// <summary>
        /// The four presets are numbered 0 to 3 in declaration order; a member added here without a
        /// matching branch in CreateColorFromRGBO(ColorRGBO) falls into that method's fallback
        /// branch.
        /// </summary>
        public enum ColorRGBO
        {
            Rot,
            Gelb,
            Blau,
            Weiss
        }

        /// <summary>
        /// Converts a System.Drawing colour at a caller-chosen opacity and ignores the source alpha
        /// channel. CreateColorFromRGBO(Color) is the one that keeps the alpha.
        /// </summary>
        public static Inventor.Color CreateColor(this TransientObjects transObjects, System.Drawing.Color windowsColor, double opacity = 0.25)
        {
            return transObjects.CreateColorFromRGBO(windowsColor.R, windowsColor.G, windowsColor.B, opacity);
        }

        /// <summary>
        /// Each named preset maps to fixed RGB values at 0.25 opacity, except Weiss, which is the
        /// light grey 240,240,240 at 0.5.
        /// </summary>
        public static Inventor.Color CreateColorFromRGBO(this TransientObjects transObjects, ColorRGBO rgbo)
        {
            Inventor.Color IColor;

            if (rgbo == ColorRGBO.Blau)
            {
                IColor = transObjects.CreateColorFromRGBO(0, 148, 255, 0.25);
            }
            else if (rgbo == ColorRGBO.Gelb)
            {
                IColor = transObjects.CreateColorFromRGBO(255, 216, 0, 0.25);
            }
            else if (rgbo == ColorRGBO.Rot)
            {
                IColor = transObjects.CreateColorFromRGBO(255, 0, 0, 0.25);
            }
            else if (rgbo == ColorRGBO.Weiss)
            {
                IColor = transObjects.CreateColorFromRGBO(240, 240, 240, 0.5);
            }
            else
            {
                // Reached only for a value outside the four named members, e.g. (ColorRGBO)7: it
                // returns opaque black and shows a StringTable message followed by the value,
                // which ToString prints as "7" because that value has no name.
                IColor = transObjects.CreateColorFromRGBO(0, 0, 0, 1);
                MessageBox.Show(StringTable.GetString(8247) + rgbo.ToString());
            }

            return IColor;
        }

        public static Inventor.Color CreateColorFromRGBO(this TransientObjects transObjects, byte R, byte G, byte B, double O)
        {
            // This binds to the TransientObjects instance method and not to the CreateColor
            // extension above, because C# prefers instance methods over extension methods, so
            // there is no recursion.
            return transObjects.CreateColor(R, G, B, O);
        }

        public static Inventor.Color CreateColorFromRGBO(this TransientObjects transObjects, System.Drawing.Color color)
        {
            // Alpha 0–255 becomes an opacity from 0 to 1, e.g. A = 128 gives 128 / 255.0 ≈ 0.502;
            // the 255.0 literal keeps the division from truncating to 0.
            return transObjects.CreateColor(color.R, color.G, color.B, (color.A / 255.0));
        }
    }

    public static class InventorIProperties
    {
        /// <summary>
        /// Keyed by internal name; Create fills it by reversing DialogLabelToInternalName.
        /// </summary>
        public static Dictionary<string, string> InternalNameToDialogLabel;
        /// <summary>
        /// Keyed by translated dialog label; this is the primary table that the reverse table is
        /// built from.
        /// </summary>
        public static Dictionary<string, string> DialogLabelToInternalName;
        /// <summary>
        /// Keyed by internal name, with fewer entries than the other two tables, so lookups by any
        /// internal name need TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<string, string> InternalNameToColumnheader;

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a key that is already present. A second call,
        /// or two entries whose translated labels or internal names coincide, fails part-way and
        /// leaves the tables half filled. The labels hold whatever Translator returns at the time
        /// of the call, and nothing here refreshes them later.
        /// </summary>
        public static void Create()
        {
            // Each entry pairs a label with an internal name. The label is a StringTable text
            // passed through Translator with its own id from 1001 upward, and the internal name
            // comes from a second StringTable id; in two entries both come from the same id.
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(9187), 1001, "", ""), StringTable.GetString(8814));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1326), 1002, "", ""), StringTable.GetString(1316));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1283), 1003, "", ""), StringTable.GetString(1080));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(8790), 1004, "", ""), StringTable.GetString(8790));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(9556), 1005, "", ""), StringTable.GetString(9530));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1974), 1006, "", ""), StringTable.GetString(1952));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1834), 1007, "", ""), StringTable.GetString(2817));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10835), 1032, "", ""), StringTable.GetString(10828));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10823), 1008, "", ""), StringTable.GetString(10805));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14733), 1009, "", ""), StringTable.GetString(14714));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(481), 1010, "", ""), StringTable.GetString(477));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(9522), 1011, "", ""), StringTable.GetString(9486));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(9470), 1012, "", ""), StringTable.GetString(9272));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13964), 1013, "", ""), StringTable.GetString(13942));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(14744), 1014, "", ""), StringTable.GetString(14738));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10892), 1015, "", ""), StringTable.GetString(10878));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10856), 1016, "", ""), StringTable.GetString(10855));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(9237), 1017, "", ""), StringTable.GetString(11099));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(11078), 1018, "", ""), StringTable.GetString(10999));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1370), 1019, "", ""), StringTable.GetString(1367));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1356), 1020, "", ""), StringTable.GetString(1343));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(1052), 1021, "", ""), StringTable.GetString(2029));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2009), 1022, "", ""), StringTable.GetString(1998));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(457), 1023, "", ""), StringTable.GetString(440));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(790), 1024, "", ""), StringTable.GetString(1428));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10981), 1025, "", ""), StringTable.GetString(10958));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10929), 1026, "", ""), StringTable.GetString(10907));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(10785), 1027, "", ""), StringTable.GetString(12948));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(13462), 1028, "", ""), StringTable.GetString(14051));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2808), 1029, "", ""), StringTable.GetString(2814));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2805), 1030, "", ""), StringTable.GetString(2805));
            DialogLabelToInternalName.Add(Translator.Translate(StringTable.GetString(2754), 1031, "", ""), StringTable.GetString(3495));

            // Building the reverse from the finished forward table keeps both directions in step;
            // every internal name must be distinct, since a repeated value would throw on Add
            // here.
            foreach (KeyValuePair<string, string> entry in DialogLabelToInternalName)
            {
                InternalNameToDialogLabel.Add(entry.Value, entry.Key);
            }

            // Column headers cover every internal name above except those from StringTable ids
            // 2814 and 3495, which therefore have no entry in this table.
            InternalNameToColumnheader.Add(StringTable.GetString(8814), StringTable.GetString(3472));
            InternalNameToColumnheader.Add(StringTable.GetString(1316), StringTable.GetString(6494));
            InternalNameToColumnheader.Add(StringTable.GetString(1080), StringTable.GetString(6464));
            InternalNameToColumnheader.Add(StringTable.GetString(8790), StringTable.GetString(6601));
            InternalNameToColumnheader.Add(StringTable.GetString(9530), StringTable.GetString(6587));
            InternalNameToColumnheader.Add(StringTable.GetString(1952), StringTable.GetString(5271));
            InternalNameToColumnheader.Add(StringTable.GetString(2817), StringTable.GetString(5240));
            InternalNameToColumnheader.Add(StringTable.GetString(10828), StringTable.GetString(5922));
            InternalNameToColumnheader.Add(StringTable.GetString(10805), StringTable.GetString(5911));
            InternalNameToColumnheader.Add(StringTable.GetString(14714), StringTable.GetString(3456));
            InternalNameToColumnheader.Add(StringTable.GetString(477), StringTable.GetString(3422));
            InternalNameToColumnheader.Add(StringTable.GetString(9486), StringTable.GetString(6653));
            InternalNameToColumnheader.Add(StringTable.GetString(9272), StringTable.GetString(6631));
            InternalNameToColumnheader.Add(StringTable.GetString(13942), StringTable.GetString(3370));
            InternalNameToColumnheader.Add(StringTable.GetString(14738), StringTable.GetString(5303));
            InternalNameToColumnheader.Add(StringTable.GetString(10878), StringTable.GetString(6451));
            InternalNameToColumnheader.Add(StringTable.GetString(10855), StringTable.GetString(6439));
            InternalNameToColumnheader.Add(StringTable.GetString(11099), StringTable.GetString(5677));
            InternalNameToColumnheader.Add(StringTable.GetString(10999), StringTable.GetString(5652));
            InternalNameToColumnheader.Add(StringTable.GetString(1367), StringTable.GetString(6573));
            InternalNameToColumnheader.Add(StringTable.GetString(1343), StringTable.GetString(6556));
            InternalNameToColumnheader.Add(StringTable.GetString(2029), StringTable.GetString(6021));
            InternalNameToColumnheader.Add(StringTable.GetString(1998), StringTable.GetString(5988));
            InternalNameToColumnheader.Add(StringTable.GetString(440), StringTable.GetString(5962));
            InternalNameToColumnheader.Add(StringTable.GetString(1428), StringTable.GetString(5951));
            InternalNameToColumnheader.Add(StringTable.GetString(10958), StringTable.GetString(5872));
            InternalNameToColumnheader.Add(StringTable.GetString(10907), StringTable.GetString(5808));
            InternalNameToColumnheader.Add(StringTable.GetString(12948), StringTable.GetString(6542));
            InternalNameToColumnheader.Add(StringTable.GetString(14051), StringTable.GetString(6519));
            InternalNameToColumnheader.Add(StringTable.GetString(2805), StringTable.GetString(6398));
        }

        /// <summary>
        /// The static constructor runs before the first access to any member of the class, so the
        /// three tables exist, empty, by the time Create adds to them; the [] collection
        /// expressions create empty Dictionary instances.
        /// </summary>
        static InventorIProperties() 
        {
            InternalNameToDialogLabel = [];
            DialogLabelToInternalName = [];
            InternalNameToColumnheader = [];
        }




    }





    /// <summary>
    /// Passive data holder: a parameterless constructor and get/set properties over private fields,
    /// with no validation or change notification; until they are set, the strings are null and the
    /// flags false.
    /// </summary>
    public class iPropInfo
    {
        private string name;
        private string valueType;
        private bool readOnly;
        private string valueList;
        private bool isFixed;
        private bool isFile;
        private bool isInstance;
        private bool isUnique;
        private bool createNew;
        private bool isSystem;

        public iPropInfo()
        {
        }



        /// <summary>
        /// Returns whatever was last assigned, including null.
        /// </summary>
        public string iPropName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string iPropWerteTyp
        {
            get
            {
                return valueType;
            }
            set
            {
                valueType = value;
            }
        }

        public bool NurLesen
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }

        /// <summary>
        /// Stores a single string as given; nothing in this class splits or checks it.
        /// </summary>
        public string Werteliste
        {
            get
            {
                return valueList;
            }
            set
            {
                valueList = value;
            }
        }

        public bool Fix
        {
            get
            {
                return isFixed;
            }
            set
            {
                isFixed = value;
            }
        }

        public bool Datei
        {
            get
            {
                return isFile;
            }
            set
            {
                isFile = value;
            }
        }

        public bool Exemplar
        {
            get
            {
                return isInstance;
            }
            set
            {
                isInstance = value;
            }
        }

        public bool Eindeutig
        {
            get
            {
                return isUnique;
            }
            set
            {
                isUnique = value;
            }
        }

        public bool NeuAnlegen
        {
            get
            {
                return createNew;
            }
            set
            {
                createNew = value;
            }
        }

        /// <summary>
        /// The flags are independent; no combination is rejected or kept consistent here, so e.g.
        /// NurLesen and NeuAnlegen can both be true.
        /// </summary>
        public bool IstSystem
        {
            get
            {
                return isSystem;
            }
            set
            {
                isSystem = value;
            }
        }
    }
}
