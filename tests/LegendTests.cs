/*
 * Checks that LEGEND, after LEGENDOPTIONS, draws each ticked block with its text in a column
 * starting at the picked point and skips unticked blocks. It also checks that a second run leaves
 * the drawing as it was.
 */
using System.Windows.Forms;
using EvraRo;
using Xunit;

public class LegendTests
{
    const string Drawing = "0\nBLOCK\n2\nGNIAZDO\n0\nBLOCK\n2\nOPRAWA\n0\nBLOCK\n2\nLACZNIK\n";

    [Fact]
    public void LegendDrawsTheTickedBlocksWithTheirTextsAtThePoint()
    {
        Cad.Open(Drawing, "100,200\n\n");
        User.Answers<LegendDialog>(dialog =>
        {
            var grid = DialogTests.Field<DataGridView>(dialog, "blockGrid");
            // Each block definition in the drawing gives one grid row, ticked by default.
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal(true, grid.Rows[1].Cells[0].Value);
            Assert.Equal("OPRAWA", grid.Rows[1].Cells[2].Value);
            grid.Rows[1].Cells[0].Value = false;
            grid.Rows[2].Cells[2].Value = "Łącznik";
            User.Click(dialog, "btnOK");
        });
        Assert.True(Cad.Host.Run("LEGENDOPTIONS"));
        Cad.Host.Run("LEGEND");
        string saved = Cad.Saved();
        Assert.Contains("0\nINSERT\n5\n1\n8\n0\n2\nGNIAZDO\n10\n100\n20\n200\n30\n0\n", saved);
        Assert.Contains("0\nTEXT\n5\n2\n8\n0\n10\n120\n20\n200\n30\n0\n40\n2.5\n50\n0\n1\nGNIAZDO\n", saved);
        Assert.Contains("0\nINSERT\n5\n3\n8\n0\n2\nLACZNIK\n10\n100\n20\n190\n", saved);
        Assert.Contains("0\nTEXT\n5\n4\n8\n0\n10\n120\n20\n190\n30\n0\n40\n2.5\n50\n0\n1\nŁącznik\n", saved);
        // With OPRAWA unticked, LACZNIK takes the second row 10 units lower at y 190, and each
        // text sits 20 to the right at height 2.5.
        Assert.DoesNotContain("OPRAWA\n10", saved);

        Cad.Host.Run("LEGEND");
        Assert.Equal(saved, Cad.Saved());
    }
}
