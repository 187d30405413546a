/*
 * Checks what SIMPLELIGHT shows for the luminaires of a drawing: one grid row per insert carrying
 * a STRUMIEN attribute, then the picked area, the summed flux and the lighting estimate.
 */
using System.Windows.Forms;
using EvraRo;
using Xunit;

public class SimpleLightTests
{
    /// <summary>
    /// The two header variables give the factors 0.8 and 1.25 used in the estimate.
    /// </summary>
    const string Variables = "9\n$USERR1\n40\n0.8\n9\n$USERR2\n40\n1.25\n";
    /// <summary>
    /// GNIAZDO has no STRUMIEN attribute and is not listed; DOWNLIGHT's flux is found although it
    /// is its second attribute.
    /// </summary>
    const string Luminaires =
        "0\nINSERT\n2\nOPRAWA\n0\nATTRIB\n2\nSTRUMIEN\n1\n3350\n0\nSEQEND\n" +
        "0\nINSERT\n2\nDOWNLIGHT\n0\nATTRIB\n2\nOBWOD\n1\n2\n0\nATTRIB\n2\nSTRUMIEN\n1\n1000\n0\nSEQEND\n" +
        "0\nINSERT\n2\nGNIAZDO\n0\nATTRIB\n2\nOBWOD\n1\n1\n0\nSEQEND\n";

    static string[] Shown(string drawing)
    {
        // The four corners outline a 10 by 5 rectangle, area 50.
        Cad.Open(drawing, "0,0\n10,0\n10,5\n0,5\n\n");
        string[] shown = null;
        User.Answers<SimpleLightDialog>(dialog =>
        {
            var grid = DialogTests.Field<DataGridView>(dialog, "dataGridView1");
            shown = new string[grid.Rows.Count + 3];
            for (int i = 0; i < grid.Rows.Count; i++)
                shown[i] = grid.Rows[i].Cells[0].Value + " " + grid.Rows[i].Cells[1].Value;
            shown[grid.Rows.Count] = DialogTests.Field<TextBox>(dialog, "txtArea").Text;
            shown[grid.Rows.Count + 1] = DialogTests.Field<TextBox>(dialog, "txtTotalValue").Text;
            shown[grid.Rows.Count + 2] = DialogTests.Field<TextBox>(dialog, "txtSolve").Text;
            User.Click(dialog, "btnOK");
        });
        Assert.True(Cad.Host.Run("SIMPLELIGHT"));
        return shown;
    }

    [Fact]
    public void LuminairesAreaAndEstimateAreShown()
    {
        // 2 luminaires * 4350 lm * 0.8 * 10000 / (50 * 1.25)
        Assert.Equal(new[] { "OPRAWA 3350", "DOWNLIGHT 1000", "50", "4350", "1113600" }, Shown(Variables + Luminaires));
    }

    [Fact]
    public void NoLuminairesShowZero()
    {
        // With no luminaires even the area reads 0, though the same outline is picked.
        Assert.Equal(new[] { "0", "0", "0" }, Shown(Variables));
    }
}
