/*
 * Runs NUMBERING on a drawing of two switchboards and three elements and picks element B1. The
 * saved drawing shows that OK rewrites only the picked element's switchboard and circuit
 * attributes, while Cancel changes nothing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvraRo;
using Xunit;

public class NumberingTests
{
    static string Insert(string handle, string block, params string[] attributes)
    {
        // Group 5 is the handle, 2 the block name, and 66 = 1 marks that attributes follow;
        // attributes come as tag, value pairs, so an odd count throws.
        string text = "0\nINSERT\n5\n" + handle + "\n2\n" + block + "\n66\n1\n";
        for (int i = 0; i < attributes.Length; i += 2)
            text += "0\nATTRIB\n2\n" + attributes[i] + "\n1\n" + attributes[i + 1] + "\n";
        return text + "0\nSEQEND\n";
    }

    static readonly string Drawing =
        Insert("A0", "ROZDZIELNICA", "ROZDZIELNIA", "RG") + Insert("A1", "ROZDZIELNICA", "ROZDZIELNIA", "R1") +
        Insert("B0", "GNIAZDO", "ROZDZIELNIA", "RG", "OBWOD", "1") + Insert("B1", "OPRAWA", "ROZDZIELNIA", "RG", "OBWOD", "2") +
        Insert("B2", "LACZNIK", "OBWOD", "2");

    [Fact]
    public void OkRenumbersThePickedElements()
    {
        Cad.Open(Drawing, "B1\n\n");
        User.Answers<NumberingDialog>(dialog =>
        {
            var main = DialogTests.Field<ListBox>(dialog, "elemMain");
            var sub = DialogTests.Field<ListBox>(dialog, "elemSub");
            Assert.Equal(new object[] { "RG", "R1" }, main.Items.Cast());
            main.SelectedIndex = 1;
            // The circuit list still shows 1 and 2 for R1, which no element names, and circuit 2
            // lists B2 although B2 has no switchboard attribute.
            Assert.Equal(new object[] { "1", "2" }, sub.Items.Cast());
            sub.SelectedIndex = 1;
            Assert.Equal(new object[] { "OPRAWA", "LACZNIK" }, DialogTests.Field<ListBox>(dialog, "elemName").Items.Cast());
            sub.SelectedIndex = 0;
            User.Click(dialog, "btnOK");
        });
        Assert.True(Cad.Host.Run("NUMBERING"));
        string saved = Cad.Saved();
        Assert.Equal("ROZDZIELNIA=R1 OBWOD=1", AttributesOf(saved, "B1"));
        Assert.Equal("ROZDZIELNIA=RG OBWOD=1", AttributesOf(saved, "B0"));
        Assert.Equal("OBWOD=2", AttributesOf(saved, "B2"));
        Assert.Equal("ROZDZIELNIA=R1", AttributesOf(saved, "A1"));
    }

    static string AttributesOf(string saved, string handle)
    {
        // The lazy match stops at the first SEQEND after the handle, so only that insert's
        // attributes are read, in order, as TAG=value.
        string insert = Regex.Match(saved, "0\nINSERT\n5\n" + handle + "\n(.|\n)*?SEQEND").Value;
        return string.Join(" ", Regex.Matches(insert, @"ATTRIB\n5\n\w+\n2\n(\w+)\n1\n(\w+)\n").Cast<Match>().Select(m => m.Groups[1] + "=" + m.Groups[2]));
    }

    [Fact]
    public void AnulujChangesNothing()
    {
        Cad.Open(Drawing, "B1\n\n");
        string before = Cad.Saved();
        User.Answers<NumberingDialog>(dialog => User.Click(dialog, "btnCancel"));
        Cad.Host.Run("NUMBERING");
        Assert.Equal(before, Cad.Saved());
    }
}
