// Stand-in for the vendor's paid Windows Forms controls (CheckBoxAdv), built on the standard CheckBox.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public class CheckBoxAdv : CheckBox, ISupportInitialize
    {
        public bool AccessibilityEnabled { get; set; }

        public Size BeforeTouchSize { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
