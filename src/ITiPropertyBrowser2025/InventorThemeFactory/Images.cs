/*
 * Picks one set of toolbar and control images for the active Inventor colour theme, keeps them in
 * public static fields, and puts two of them straight onto the browser form. Initialize must run
 * before any of the image fields are read, because each field stays null until it is assigned
 * there. Each call overwrites all fifteen images and the stored theme, so calling it again after a
 * theme change swaps the whole set.
 */
using ITiPropertyBrowser2025.DGV;
using InventorTheme = ITiPropertyBrowser2025.frmIPropBrowser.InventorTheme;

namespace ITiPropertyBrowser2025.InventorThemeFactory
{
    public class Images
    {
        /// <summary>
        /// Theme from the last Initialize call. In this class it is only read inside Initialize to
        /// choose the image set.
        /// </summary>
        static InventorTheme inventor_Theme;
        /// <summary>
        /// Every public image field below is null until Initialize has run once, and it is
        /// reassigned on every later call.
        /// </summary>
        public static System.Drawing.Image BearbeitungsbereichAlle;
        public static System.Drawing.Image BearbeitungsbereichAktive;
        public static System.Drawing.Image Übernehmen;
        public static System.Drawing.Image FormelZeigen;
        public static System.Drawing.Image Komponentenpriorität;
        public static System.Drawing.Image Bauteilpriorität;
        public static System.Drawing.Image PinselAktiv;
        public static System.Drawing.Image PinselInaktiv;
        public static System.Drawing.Image Suchen;
        public static System.Drawing.Image BOM;
        public static System.Drawing.Image MasseAktiv;
        public static System.Drawing.Image MasseInaktiv;
        public static System.Drawing.Image IPropSync;
        public static System.Drawing.Image Excel;
        public static System.Drawing.Image IPropsAuswählen;
        /// <summary>
        /// The form must already have its applyButton and flagCheckBox created, because both are
        /// given images at the end of this method.
        /// </summary>
        public static void Initialize(frmIPropBrowser form, InventorTheme inventor_Theme)
        {
            Images.inventor_Theme = inventor_Theme;
            // Only InventorTheme.Dunkel gets the dark-mode images. Any other theme value falls
            // through to the light set in the else branch.
            if (Images.inventor_Theme == InventorTheme.Dunkel)
            {
                // Übernehmen uses the same ok resource for both themes, so the apply button looks
                // the same in dark and light mode.
                Übernehmen = global::ITiPropertyBrowser2025.Properties.Resources.ok;
                IPropSync = global::ITiPropertyBrowser2025.Properties.Resources.iPropSync_DM;
                PinselInaktiv = global::ITiPropertyBrowser2025.Properties.Resources.iPropBrowserPinsel_Deaktiviert_DM;
                Bauteilpriorität = global::ITiPropertyBrowser2025.Properties.Resources.AuswahlBauteil_DM;
                BOM = global::ITiPropertyBrowser2025.Properties.Resources.stueckliste_DM;
                Suchen = global::ITiPropertyBrowser2025.Properties.Resources.Lupe16_DM;
                Excel = global::ITiPropertyBrowser2025.Properties.Resources.Speichern_Excel16_DM;
                Komponentenpriorität = global::ITiPropertyBrowser2025.Properties.Resources.AuswahlKomponente_DM;
                BearbeitungsbereichAktive = global::ITiPropertyBrowser2025.Properties.Resources.BearbeitenAktive_DM;
                PinselAktiv = global::ITiPropertyBrowser2025.Properties.Resources.iPropBrowserPinsel_DM;
                MasseInaktiv = global::ITiPropertyBrowser2025.Properties.Resources.MasseInaktiv1_DM;
                MasseAktiv = global::ITiPropertyBrowser2025.Properties.Resources.MasseAktiv_DM;
                IPropsAuswählen = global::ITiPropertyBrowser2025.Properties.Resources.Schraubenschlüssel16_DM;
                BearbeitungsbereichAlle = global::ITiPropertyBrowser2025.Properties.Resources.BearbeitenAlle_DM;
                // The dark version of the formula image is fX_invertiert, not a resource with the
                // _DM suffix like the other dark images.
                FormelZeigen = global::ITiPropertyBrowser2025.Properties.Resources.fX_invertiert;
            }
            else
            {
                {
                    Übernehmen = global::ITiPropertyBrowser2025.Properties.Resources.ok;
                    Suchen = global::ITiPropertyBrowser2025.Properties.Resources.Lupe16;
                    BOM = global::ITiPropertyBrowser2025.Properties.Resources.stueckliste;
                    FormelZeigen = global::ITiPropertyBrowser2025.Properties.Resources.fX;
                    Bauteilpriorität = global::ITiPropertyBrowser2025.Properties.Resources.AuswahlBauteil;
                    PinselAktiv = global::ITiPropertyBrowser2025.Properties.Resources.iPropBrowserPinsel;
                    Komponentenpriorität = global::ITiPropertyBrowser2025.Properties.Resources.AuswahlKomponente;
                    MasseInaktiv = global::ITiPropertyBrowser2025.Properties.Resources.MasseInaktiv1;
                    BearbeitungsbereichAlle = global::ITiPropertyBrowser2025.Properties.Resources.BearbeitenAlle;
                    IPropSync = global::ITiPropertyBrowser2025.Properties.Resources.iPropSync;
                    BearbeitungsbereichAktive = global::ITiPropertyBrowser2025.Properties.Resources.BearbeitenAktive;
                    PinselInaktiv = global::ITiPropertyBrowser2025.Properties.Resources.iPropBrowserPinsel_Deaktiviert;
                    Excel = global::ITiPropertyBrowser2025.Properties.Resources.Speichern_Excel16;
                    MasseAktiv = global::ITiPropertyBrowser2025.Properties.Resources.MasseAktiv;
                    IPropsAuswählen = global::ITiPropertyBrowser2025.Properties.Resources.Schraubenschlüssel16;
                }
            }

            // These two assignments come after the branch so both controls get whichever image set
            // was just chosen.
            form.applyButton.Image = Übernehmen;
            form.flagCheckBox.Image = FormelZeigen;
        }
    }
}
