/*
 * Drives three dialogs directly through their public methods and through private controls read by
 * name with reflection. Field is shared with the other test classes, and Cast copies a control's
 * items into an array so Assert.Equal compares them element by element.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using EvraRo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test class shares the one loaded module and its open drawing, so the assembly attribute
/// above stops tests from running in parallel.
/// </summary>
public class DialogTests
{
    internal static T Field<T>(object form, string name) =>
        (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    [Fact]
    public void CleanerDialogPacksBoxesAndColourIndex()
    {
        using (var dialog = new CleanerDialog())
        {
            Field<CheckBox>(dialog, "opDimension").Checked = true;
            Field<CheckBox>(dialog, "opZero").Checked = true;
            Field<CheckBox>(dialog, "opAnsi").Checked = true;
            Field<ComboBox>(dialog, "cmbColors").SelectedIndex = 2;
            // The ticked boxes give bits 1, 4 and 256, and the colour index sits from bit 9 up: 2
            // << 9 = 1024, so the packed option is 1285.
            Assert.Equal(2 << 9 | 1 | 4 | 256, dialog.GetOption());
        }
    }

    [Fact]
    public unsafe void NumberingDialogListsSwitchboardsCircuitsAndElements()
    {
        using (var dialog = new NumberingDialog())
        {
            // InsertItem takes raw character pointers, so each string stays pinned during the
            // calls; rows with only the first pointer are switchboards.
            fixed (char* r1 = "R1", r2 = "R2", c1 = "1", c2 = "2", lamp = "Lampa", socket = "Gniazdo", empty = "")
            {
                dialog.InsertItem(r1, null, null);
                dialog.InsertItem(r2, null, null);
                dialog.InsertItem(null, c1, lamp);
                dialog.InsertItem(null, c2, socket);
                dialog.InsertItem(null, c1, socket);
                dialog.InsertItem(null, c2, empty);
            }
            dialog.Show();
            Application.DoEvents();
            var main = Field<ListBox>(dialog, "elemMain");
            var sub = Field<ListBox>(dialog, "elemSub");
            var names = Field<ListBox>(dialog, "elemName");
            Assert.Equal(new object[] { "R1", "R2" }, main.Items.Cast());
            main.SelectedIndex = 1;
            // Four element rows name only two circuits, and each circuit is listed once.
            Assert.Equal(new object[] { "1", "2" }, sub.Items.Cast());
            sub.SelectedIndex = 0;
            Assert.Equal(new object[] { "Lampa", "Gniazdo" }, names.Items.Cast());
            Field<Button>(dialog, "btnOK").PerformClick();
            string switchboard = null, circuit = null;
            dialog.GetResult(ref switchboard, ref circuit);
            Assert.Equal(("R2", "1"), (switchboard, circuit));
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Field<Button>(dialog, "btnCancel").PerformClick();
            dialog.GetResult(ref switchboard, ref circuit);
            // Cancel empties both results even after an earlier OK.
            Assert.Equal(("", ""), (switchboard, circuit));
        }
    }

    [Fact]
    public void SimpleLightDialogAveragesOverAreaOrShowsZero()
    {
        using (var dialog = new SimpleLightDialog())
        {
            dialog.SetUp(0.8, 1.25);
            Assert.Equal("0", Field<TextBox>(dialog, "txtSolve").Text);
            dialog.Add("A", 100, 50);
            dialog.Add("B", 200, 50);
            dialog.SetUp(0.8, 1.25);
            // The estimate is rows × total × 0.8 × 10000 / (area × 1.25) = 2 × 300 × 8000 / 62.5 =
            // 76800, and the area stays 50 although both rows passed 50.
            Assert.Equal("76800", Field<TextBox>(dialog, "txtSolve").Text);
            Assert.Equal("300", Field<TextBox>(dialog, "txtTotalValue").Text);
            Assert.Equal("50", Field<TextBox>(dialog, "txtArea").Text);
        }
    }
}

static class ItemsExtensions
{
    public static object[] Cast(this System.Collections.IList items)
    {
        var copy = new object[items.Count];
        items.CopyTo(copy, 0);
        return copy;
    }
}
