// Example caller for the add-in's BKS_Dialog, which nothing in the add-in hosts: started by the example host with --bks.
using System.Collections.Generic;
using System.Windows.Forms;
using Inventor;

namespace InventorHost
{
    /// <summary>
    /// A small window hosting BKS_Dialog for the occurrences selected in the active assembly, or
    /// its first occurrence when none is selected. Align and rotate-by-axis pick further
    /// occurrences (click them in the host's list); the position fields and the rotate buttons
    /// act on the occurrences given.
    /// </summary>
    public static class BksExample
    {
        public static Form Show(Inventor.Application app, IWin32Window owner)
        {
            var assembly = (AssemblyDocument)app.ActiveDocument;
            var occurrences = new List<ComponentOccurrence>();
            foreach (object item in assembly.SelectSet)
            {
                if (item is ComponentOccurrence occurrence)
                {
                    occurrences.Add(occurrence);
                }
            }
            if (occurrences.Count == 0)
            {
                occurrences.Add(assembly.ComponentDefinition.Occurrences[1]);
            }
            var dialog = new ITiPropertyBrowser2025.BKS_Dialog(app, occurrences) { Dock = DockStyle.Fill };
            var form = new Form { Text = "BKS_Dialog", FormBorderStyle = FormBorderStyle.FixedToolWindow, ClientSize = dialog.Size };
            form.Controls.Add(dialog);
            form.Show(owner);
            return form;
        }
    }
}
