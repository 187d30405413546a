/*
 * Checks that SCHEMA inserts the symbol chosen in its dialog at the typed point, and that closing
 * the dialog leaves the empty drawing empty.
 */
using System;
using System.Windows.Forms;
using EvraRo;
using Xunit;

public class SchemaTests
{
    [Fact]
    public void WstawInsertsTheChosenSymbolAtThePoint()
    {
        Cad.Open("", "10,20\n");
        User.Answers<SchemaDialog>(dialog =>
        {
            DialogTests.Field<TreeView>(dialog, "libraryTree").SelectedNode = dialog.hashTable[3];
            DialogTests.Field<ListBox>(dialog, "productListBox").SelectedIndex = 0;
            User.Click(dialog, "buttonInsert");
        });
        Assert.True(Cad.Host.Run("SCHEMA"));
        string symbol = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/Symbols/lampa_widok.dwg";
        // The block definition names the symbol file under the application folder, and the insert
        // uses scale 1 on both axes and no rotation.
        Assert.Equal("0\nBLOCK\n2\nlampa_widok\n1\n" + symbol + "\n" +
            "0\nINSERT\n5\n1\n8\n0\n2\nlampa_widok\n10\n10\n20\n20\n30\n0\n41\n1\n42\n1\n50\n0\n0\nEOF\n", Cad.Saved());
    }

    [Fact]
    public void ZamknijInsertsNothing()
    {
        Cad.Open("", "10,20\n");
        User.Answers<SchemaDialog>(dialog => User.Click(dialog, "buttonClose"));
        Cad.Host.Run("SCHEMA");
        Assert.Equal("0\nEOF\n", Cad.Saved());
    }
}
