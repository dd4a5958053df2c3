using ITiPropertyBrowser2025.InventorThemeFactory;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ITiPropertyBrowser2025.DGV
{
    /// <summary>
    /// Klasse um das Erscheinungsbild der Instanz-Eigenschaften im DGV anzupassen
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// Färbt die Zeilen mit den Eigenschaften der Instanzen (ComponentOccurrence) ein
        /// </summary>
        public static void FormatiereInstanceProperties(System.Windows.Forms.DataGridView dataGridView)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                string valueString = (string)row.Cells[0].Value;
                if (row.Tag is Inventor.ComponentOccurrence)
                {
                    row.DefaultCellStyle = ColorDefintions.CellStyleInstanceProperties;
                    row.Cells[0].Style = ColorDefintions.CellStyleInstanceProperties;
                }
            }
        }

        /// <summary>
        /// Schreibgeschützte Zeilen farben und Ausfüllen
        /// </summary>
        public static void FormatiereSchreibschutz(System.Windows.Forms.DataGridView dataGridView)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if ((bool)row.Cells[2].Value) //Schreibschutz
                {
                    row.DefaultCellStyle = ColorDefintions.CellStyleReadOnly;
                }
                else if (row.Cells[0].Value is String)
                {
                    string value = row.Cells[0].Value.ToString();
                    if (value == IT2023Translate.Translator.Translate("Revisionsnummer", 25)
                        || value == IT2023Translate.Translator.Translate("Bauteilbenennung1", 26)
                        || value == IT2023Translate.Translator.Translate("Bauteilbenennung2", 27))
                    {
                        row.DefaultCellStyle = ColorDefintions.CellStyleReadOnly;
                        row.Cells[2].Value = true;
                    }
                }

            }
        }

        /// <summary>
        /// Formatiert das aussehen von EigenschaftenWerten mit einer URL
        /// </summary>
        public static void FormatiereLink(System.Windows.Forms.DataGridView dataGridView)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.Cells[0].Value == null)
                    continue;
                var value = row.Cells[0].Value.ToString();
                if (IstLinkOderExistierenderPfad(row.Cells[1].Value.ToString()))
                {
                    row.Cells[0].Style = ColorDefintions.CellStyleURL;
                }
                else
                {
                    row.Cells[0].Style = ColorDefintions.CellStyleNormal;
                }
            }
        }
        /// <summary>
        /// Zellen mit unterschiedlichen Model States der Lernenden Objekte werden markiert.
        /// </summary>
        public static void FormatiereModelStateUnterschiede(System.Windows.Forms.DataGridView dataGridView)
        {
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (!(row.Tag is Inventor.ComponentOccurrence)) // Ist Component Occurrence
                    continue;
                string[] paths = new string[0]; if ((string)row.Cells[5].Value != "")
                {//Element Pfade mit Model State
                    paths = ((string)row.Cells[5].Value).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (paths.Length > 2)// Hat pfade definiert, die aussenherum gehen.
                {
                    if (paths[0] == true.ToString())
                    {
                        row.DefaultCellStyle = ColorDefintions.CellStyleModelStateUnterschiedlich;
                    }

                    row.Cells[1].ToolTipText = string.Join(Environment.NewLine, paths, 1, paths.Length - 1);

                }
            }
        }

        /// <summary>
        /// Prüft das der pfad existiert oder eine URL ist
        /// </summary>
        private static bool IstLinkOderExistierenderPfad(string path)
        {
            // Prüfung, ob es eine gültige URL ist (http oder https)
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps))
            {
                return true;
            }

            // Prüfung, ob der Pfad zu einem existierenden Ordner führt
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            // Prüfung, ob der Pfad zu einer existierenden Datei führt
            if (System.IO.File.Exists(path))
            {
                return true;
            }

            return false; // Wenn nichts zutrifft, gib false zurück
        }

    }
}
