/*
 * Runs the CLEANER command on a small DXF drawing and checks the saved text. Each test opens the
 * drawing, registers an answer with User.Answers, and then runs the command. The answer must be
 * registered first: the command blocks inside ShowDialog, and the handler only runs on that modal
 * loop's Application.Idle. The handler ticks boxes, picks a colour and clicks a button, and
 * Cad.Saved then returns the resulting drawing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EvraRo;
using Xunit;

/// <summary>Answers the next dialog of type T that the command shows, as the user would.</summary>
static class User
{
    public static void Answers<T>(Action<T> answer) where T : Form
    {
        // Declared as null first so that the lambda can refer to itself when unsubscribing.
        EventHandler idle = null;
        idle = (sender, e) =>
        {
            // Idle can fire before the dialog is visible; in that case nothing happens and the
            // next Idle tries again.
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form != null)
            {
                // Removing the handler before answering means only one dialog gets answered,
                // although Idle keeps firing while the form is open.
                Application.Idle -= idle;
                answer(form);
            }
        };
        Application.Idle += idle;
    }

    public static void Click(Form form, string button) => DialogTests.Field<Button>(form, button).PerformClick();
}

public class CleanerTests
{
    const string Drawing =
        "9\n$LTSCALE\n40\n10.0\n9\n$DWGCODEPAGE\n3\nANSI_1252\n" +
        "0\nLAYER\n2\n0\n0\nLAYER\n2\narch_mury\n0\nSTYLE\n2\nSTANDARD\n3\ntxt.shx\n" +
        "0\nDIMENSION\n5\n10\n8\n0\n" +
        "0\nLINE\n5\n11\n8\n0\n62\n5\n10\n1.0\n20\n2.0\n30\n3.0\n11\n4.0\n21\n5.0\n31\n6.0\n" +
        "0\nLWPOLYLINE\n5\n12\n8\narch_mury\n38\n7.0\n43\n2.0\n40\n1.5\n41\n1.5\n10\n0.0\n20\n0.0\n" +
        "0\nCIRCLE\n5\n13\n8\nsciany\n10\n0.0\n20\n0.0\n30\n9.0\n40\n4.0\n";

    [Fact]
    public void StartAppliesEachTickedOptionToTheDrawing()
    {
        Cad.Open(Drawing);
        User.Answers<CleanerDialog>(dialog =>
        {
            foreach (string box in new[] { "opDimension", "opArch", "opZero", "opColor", "opPline", "opLTScale", "opZZero", "opSimplex", "opAnsi" })
                DialogTests.Field<CheckBox>(dialog, box).Checked = true;
            DialogTests.Field<ComboBox>(dialog, "cmbColors").SelectedIndex = 8;
            User.Click(dialog, "btStart");
        });
        Assert.True(Cad.Host.Run("CLEANER"));
        // Traced from the input: LTSCALE 10.0 becomes 1, the code page becomes ANSI_1250, layer 0
        // becomes arch_0 and the style font becomes simplex.shx. The DIMENSION is gone, and Z
        // values, polyline widths and elevation become 0. Each entity gets colour 8, and sciany
        // gains the arch_ prefix.
        Assert.Equal(
            "9\n$LTSCALE\n40\n1\n9\n$DWGCODEPAGE\n3\nANSI_1250\n" +
            "0\nLAYER\n2\narch_0\n0\nLAYER\n2\narch_mury\n0\nSTYLE\n2\nSTANDARD\n3\nsimplex.shx\n" +
            "0\nLINE\n5\n11\n8\narch_zerowa\n62\n8\n10\n1\n20\n2\n30\n0\n11\n4\n21\n5\n31\n0\n" +
            "0\nLWPOLYLINE\n5\n12\n8\narch_mury\n38\n0\n43\n0\n40\n0\n41\n0\n10\n0\n20\n0\n30\n0\n62\n8\n" +
            "0\nCIRCLE\n5\n13\n8\narch_sciany\n10\n0\n20\n0\n30\n0\n40\n4\n62\n8\n0\nEOF\n", Cad.Saved());
    }

    [Fact]
    public void LayerZeroMovesAndColourTurnsByLayerWithoutPrefix()
    {
        Cad.Open(Drawing);
        User.Answers<CleanerDialog>(dialog =>
        {
            DialogTests.Field<CheckBox>(dialog, "opZero").Checked = true;
            DialogTests.Field<CheckBox>(dialog, "opColor").Checked = true;
            DialogTests.Field<ComboBox>(dialog, "cmbColors").SelectedIndex = 0;
            User.Click(dialog, "btStart");
        });
        Cad.Host.Run("CLEANER");
        string saved = Cad.Saved();
        // Without opArch, no layer gets the arch_ prefix and layer 0's table entry stays. Colour
        // index 0 gives 256, and LTSCALE stays at 10.0.
        Assert.Contains("0\nDIMENSION\n5\n10\n8\nzerowa\n", saved);
        Assert.Contains("0\nLINE\n5\n11\n8\nzerowa\n62\n256\n", saved);
        Assert.Contains("0\nLAYER\n2\n0\n", saved);
        Assert.Contains("$LTSCALE\n40\n10.0\n", saved);
    }

    [Fact]
    public void KoniecLeavesTheDrawingAsItWas()
    {
        Cad.Open(Drawing);
        string before = Cad.Saved();
        User.Answers<CleanerDialog>(dialog =>
        {
            DialogTests.Field<CheckBox>(dialog, "opDimension").Checked = true;
            User.Click(dialog, "btEnd");
        });
        Cad.Host.Run("CLEANER");
        Assert.Equal(before, Cad.Saved());
    }
}
