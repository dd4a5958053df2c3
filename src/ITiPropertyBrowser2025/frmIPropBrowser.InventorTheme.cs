/*
 * Declares a two-member theme enum nested in the form, valued 0 and 1.
 */
using System.Windows.Forms;

namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser : Form
    {
        public enum InventorTheme
        {
            Hell = 0,
            Dunkel = 1
        }
    }
}
