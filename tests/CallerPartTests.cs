/*
 * Drives three caller-facing parts as a host would: BKS_Dialog moving and turning occurrences of
 * the sample assembly, the TextBoxContextMenuHandler menu on a plain text box, and
 * ExtendedNumericUpDown stepping, rounding and pasting. Each control sits in Host for the span of
 * its checks. Keys, private fields and the protected OnOpening and OnKeyDown are reached through
 * KeyPress or reflection, so the controls' own handlers run. Expected numbers are formatted in the
 * current culture, so the checks hold under any decimal separator.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using InventorHost;
using ITiPropertyBrowser2025;
using Xunit;
using static SyncAndPartsTests;
using Application = Inventor.Application;
using TextBox = System.Windows.Forms.TextBox;

/// <summary>
/// The parts offered to callers, used as a caller hosts them: BKS_Dialog and the value-list
/// context menu on a text box.
/// </summary>
public class CallerPartTests
{
    [Fact]
    public void BksComparesEveryPositionKeepsAllSelectedAndEnterTurnsLikePlus()
    {
        Application app = SampleModel.Build();
        var assembly = (AssemblyDocument)app.ActiveDocument;
        ComponentOccurrences occurrences = assembly.ComponentDefinition.Occurrences;
        Matrix at = app.TransientGeometry.CreateMatrix();
        // The third occurrence is added at (10, 5, 0); the first two come from the sample
        // assembly.
        at.SetTranslation(app.TransientGeometry.CreateVector(10, 5, 0));
        // At X 0, X 10 and X 10 Y 5: X differs at the second, Y only at the third.
        var given = new List<ComponentOccurrence> { occurrences[1], occurrences[2], occurrences.Add(app.Documents[1].FullFileName, at) };
        var dialog = new BKS_Dialog(app, given);
        // A field stays blank where the occurrences differ and shows the shared value where they
        // agree: X and Y differ, and Z is 0 for all three.
        Assert.Equal(new[] { "", "", "0" }, new[] { "num_X", "num_Y", "num_Z" }.Select(n => Field<ExtendedNumericUpDown>(dialog, n).Value));
        using (Host(dialog))
        {
            // Enter with a blank Y moves nothing.
            var numX = Field<ExtendedNumericUpDown>(dialog, "num_X");
            numX.Value = "250";
            // Enter goes to the text box inside num_X, which is where the control handles its
            // keys.
            KeyPress(Field<TextBox>(numX, "TextBox1"), '\r');
            // Y of the third occurrence is still 5 to six decimals, so the blank Y field was not
            // applied as zero.
            Assert.Equal(5.0, given[2].Transformation.Translation.Y, 6);

            var txtZ = Field<TextBox>(dialog, "txt_Z");
            txtZ.Text = "90";
            // Enter in txt_Z turns every occurrence by 90 degrees about Z, as the plus button
            // would.
            KeyPress(txtZ, '\r');
            foreach (ComponentOccurrence occurrence in given)
            {
                // Cell (2,1) of a rotation about Z is sin 90° = 1, so this holds only after the
                // quarter turn.
                Assert.Equal(1.0, occurrence.Transformation.get_Cell(2, 1), 6);
                // The turn leaves every occurrence the dialog was given in the selection.
                Assert.Contains(occurrence, assembly.SelectSet.Cast<object>());
            }
        }
    }

    [Fact]
    public void ValueListMenuFitsLongEntriesAndEnablesUndoAndPasteAfterAReadOnlyBox()
    {
        // Sixty W's make an entry wide enough that the menu has to grow to fit it.
        string entry = new string('W', 60);
        var box = new TextBox { ReadOnly = true };
        using (Host(box))
        {
            new TextBoxContextMenuHandler(box, new List<iPropInfo> { new iPropInfo { iPropName = "Werkstoff", Werteliste = "Stahl|" + entry } }, "Werkstoff");
            ContextMenuStrip menu = box.ContextMenuStrip;
            Open(menu);
            // Entry 0 is disabled while the box is read-only.
            Assert.False(menu.Items[0].Enabled);

            box.ReadOnly = false;
            // Opening again after ReadOnly is cleared must enable entries 0 and 4, so their state
            // is decided at each Opening, not once.
            Open(menu);
            Assert.True(menu.Items[0].Enabled && menu.Items[4].Enabled);
            // The menu is wider than the long entry's rendered width in the box's font.
            Assert.True(menu.Width > TextRenderer.MeasureText(entry, box.Font).Width);
        }
    }

    [Fact]
    public void ValueListMenuDeletesOnlyTheSelection()
    {
        var box = new TextBox { Text = "Stahl S235" };
        using (Host(box))
        {
            new TextBoxContextMenuHandler(box, new List<iPropInfo>(), "Werkstoff");
            Open(box.ContextMenuStrip);
            // Select(5, 5) marks " S235", the space and the four characters after "Stahl"; entry 5
            // removes only that.
            box.Select(5, 5);
            box.ContextMenuStrip.Items[5].PerformClick();
            Assert.Equal("Stahl", box.Text);
        }
    }

    [Fact]
    public void NumericUpDownStepsByItsDefaultsWithinItsBoundsAndPastesIntoASignedDecimal()
    {
        // The pasted text uses the current culture's separator so that it parses as a decimal
        // wherever the test runs.
        string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        var box = new ExtendedNumericUpDown { MinValue = 0 };
        using (Host(box))
        {
            box.Value = "1";
            // With the defaults a small step is 0.5 and a large step 2: 1 + 0.5 = 1.5.
            Field<Button>(box, "BtnPlusSmall").PerformClick();
            Assert.Equal(1.5.ToString("#,##0.0"), box.Value);
            // 1.5 − 2 = −0.5, which is held at MinValue 0.
            Field<Button>(box, "BtnMinusLarge").PerformClick();
            Assert.Equal(0.0.ToString("#,##0.0"), box.Value);

            box.Value = "4";
            box.RundenAktiviert = true;
            // With rounding on, 4 + 2 = 6 is rounded to 10 by the default RundenWert.
            Field<Button>(box, "BtnPlusLarge").PerformClick();
            Assert.Equal(10.0.ToString("#,##0.0"), box.Value);
            box.RundenWert = 0;
            // With RundenWert 0 nothing is rounded: 10 + 2 = 12.
            Field<Button>(box, "BtnPlusLarge").PerformClick();
            Assert.Equal(12.0.ToString("#,##0.0"), box.Value);

            TextBox text = Field<TextBox>(box, "TextBox1");
            box.Value = "-3" + separator + "2";
            text.SelectionStart = text.Text.Length;
            Clipboard.SetText("-1" + separator + "5 mm");
            // OnKeyDown is protected, so Ctrl+V is raised through reflection as the text box would
            // receive it.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
            // The value already has a sign and a separator, so the paste keeps only the digits 1
            // and 5 and puts them at the caret: -3.2 becomes -3.215.
            Assert.Equal("-3" + separator + "215", box.Value);
        }
    }

    /// <summary>
    /// The menu's Opening, where the handler fills and sizes it; its layout stays suspended, as
    /// Mono's layout would size the menu anew.
    /// </summary>
    private static void Open(ContextMenuStrip menu)
    {
        menu.SuspendLayout();
        // OnOpening is protected; invoking it raises Opening without showing the menu.
        typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new CancelEventArgs() });
    }
}
