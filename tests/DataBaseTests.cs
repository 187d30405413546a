/*
 * Tests loading and saving the product database, its row serializer and the symbol dialog. xUnit
 * makes a new instance per test, so each test gets its own temporary directory with a copy of the
 * shipped ObroTiaCAD.xml, which Dispose deletes with its contents. Tests load through
 * DataBaseHandling.Load into a fresh ObroTiaCADDataBase, change the custom tables and save. They
 * then load again to see what was written.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using EvraRo;
using Xunit;

public class DataBaseTests : IDisposable
{
    // A module directory of its own, with the shipped data file, ending with a separator.
    readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";

    public DataBaseTests()
    {
        Directory.CreateDirectory(directory + "Database");
        File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/Database/ObroTiaCAD.xml", directory + "Database/ObroTiaCAD.xml");
    }

    public void Dispose() => Directory.Delete(directory, true);

    internal ObroTiaCADDataBase Load()
    {
        var dataBase = new ObroTiaCADDataBase();
        Assert.True(DataBaseHandling.Load(dataBase, directory));
        return dataBase;
    }

    [Fact]
    public void CustomItemsAreCachedAndLoadedBack()
    {
        var dataBase = Load();
        // The shipped file holds four schema products.
        Assert.Equal(4, dataBase.db_schema_products.Rows.Count);
        // The values follow db_products' column order: name, description, symbol, six nulls, ID
        // 100, category 3 and type 2. The type is passed as a short to match its column.
        dataBase.db_products_custom.Rows.Add("Moja oprawa", "opis", "M", null, null, null, null, null, null, 100, 3, (short)2);
        dataBase.db_categories_custom.Rows.Add(100, 1, "Moje", 1, null);
        Assert.True(DataBaseHandling.SaveCustom(dataBase, true, true));

        var reloaded = Load();
        // After reloading, the custom product is in db_products and appears once in
        // db_products_custom. The custom category is in db_categories.
        Assert.Equal("Moja oprawa", Row(reloaded.db_products, 100)["name"]);
        Assert.Single(reloaded.db_products_custom.Rows.Cast<DataRow>());
        Assert.Equal("Moje", Row(reloaded.db_categories, 100)["name"]);
    }

    [Fact]
    public void DeletingACategoryTakesItsProductsAndRewritesTheCache()
    {
        var dataBase = Load();
        // Product 100 is in category 2 in both tables, and product 101 has no category. After the
        // delete only IDs 2 and 101 remain: category 2's products go, while the uncategorised
        // product and product 2 from the file stay.
        dataBase.db_products_custom.Rows.Add("Moja", "opis", "M", null, null, null, null, null, null, 100, 2, (short)2);
        dataBase.db_products.Rows.Add("Moja", "opis", "M", null, null, null, null, null, null, 100, 2, (short)2);
        dataBase.db_products.Rows.Add("Bez kategorii", "opis", "B", null, null, null, null, null, null, 101, null, (short)2);
        Assert.True(DataBaseHandling.DeleteCategory(dataBase, 2));
        Assert.Null(Row(dataBase.db_categories, 2));
        Assert.Equal(new[] { 2, 101 }, dataBase.db_products.Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
        // A fresh load finds no custom products, which shows that DeleteCategory rewrote the saved
        // custom data.
        Assert.Empty(Load().db_products_custom.Rows.Cast<DataRow>());
    }

    [Fact]
    public void DeletingAProductRemovesItFromBothTables()
    {
        var dataBase = Load();
        dataBase.db_products_custom.Rows.Add("Moja", "opis", "M", null, null, null, null, null, null, 100, 2, (short)2);
        Assert.True(DataBaseHandling.SaveCustom(dataBase, true, false));
        dataBase = Load();
        Assert.True(DataBaseHandling.DeleteProduct(dataBase, 100));
        Assert.Null(Row(dataBase.db_products, 100));
        Assert.Empty(Load().db_products_custom.Rows.Cast<DataRow>());
    }

    [Fact]
    public void SerializerRoundTripsRowsAndRefusesOtherTypes()
    {
        var table = new ObroTiaCADDataBase().db_categories;
        table.Rows.Add(7, DBNull.Value, "Kategoria", 0, null);
        var ghost = new GhostDataTableSerializer();
        // The row goes from the table into a serializer, then to a file, a second serializer and
        // an empty table. The item arrays match, including the DBNull parent.
        ghost.Load(table);
        ghost.Serialize(directory + "rows.bak");
        var copy = new ObroTiaCADDataBase().db_categories;
        var back = new GhostDataTableSerializer();
        back.Deserialize(directory + "rows.bak");
        back.Save(copy);
        Assert.Equal(table.Rows[0].ItemArray, copy.Rows[0].ItemArray);

        // A list holding a Hashtable instead of rows is written without complaint but refused on
        // reading.
        back.dataRows = new ArrayList { new Hashtable() };
        back.Serialize(directory + "other.bak");
        Assert.Throws<SerializationException>(() => back.Deserialize(directory + "other.bak"));
    }

    [Fact]
    public void SchemaDialogTreeFilterSearchAndConfig()
    {
        // The lamp has only its first view's bitmap here.
        Directory.CreateDirectory(directory + "Symbols");
        File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/Symbols/lampa_widok.bmp", directory + "Symbols/lampa_widok.bmp");
        var dataBase = Load();
        // A product with neither symbol nor description, which the search passes over.
        DataRow bare = dataBase.db_schema_products.NewRow();
        bare["ID"] = 5;
        bare["category_ID"] = 3;
        dataBase.db_schema_products.Rows.Add(bare);
        using (var dialog = new SchemaDialog(directory, dataBase))
        {
            dialog.Show();
            var tree = DialogTests.Field<TreeView>(dialog, "libraryTree");
            var list = DialogTests.Field<ListBox>(dialog, "productListBox");
            var top = Assert.Single(tree.Nodes.Cast<TreeNode>());
            // The single top node has categories 2, 3 and 4 as children, tagged with their IDs.
            // hashTable maps a category ID to its node.
            Assert.Equal(new object[] { 2, 3, 4 }, top.Nodes.Cast<TreeNode>().Select(n => n.Tag));
            Assert.Same(dialog.hashTable[3], top.Nodes[1]);

            var preview = DialogTests.Field<PictureBox>(dialog, "previewImage");
            tree.SelectedNode = dialog.hashTable[3];
            // Selecting entry 1 of category 3 shows no picture.
            list.SelectedIndex = 1;
            Assert.Null(preview.Image);
            // Without its multiline bitmap, the lamp shows its first view.
            DialogTests.Field<RadioButton>(dialog, "rb_view3").Checked = true;
            list.SelectedIndex = 0;
            Assert.True(DialogTests.Field<RadioButton>(dialog, "rb_view1").Checked);
            Assert.NotNull(preview.Image);

            tree.SelectedNode = dialog.hashTable[2];
            Assert.Equal(2, list.Items.Count);
            list.SelectedIndex = 1;
            Assert.Equal("Gniazdo podwójne", dialog.GetProduct("symbol"));

            // Searching from the last "gniazdo" wraps round to the first one.
            DialogTests.Field<TextBox>(dialog, "findText").Text = "gniazdo";
            DialogTests.Field<Button>(dialog, "findButton").PerformClick();
            Assert.Equal("1", dialog.GetProduct("ID"));
            DialogTests.Field<TextBox>(dialog, "findText").Text = "jednobiegunowy";
            DialogTests.Field<Button>(dialog, "findButton").PerformClick();
            // The search also moves the tree to the matching product's category, which is 4 here.
            Assert.Same(dialog.hashTable[4], tree.SelectedNode);
            Assert.Equal("3", dialog.GetProduct("ID"));

            string fileName = null;
            Assert.True(dialog.GetConfig(ref fileName));
            // GetConfig returns a full path under the module directory's Symbols folder.
            Assert.Equal(directory + "Symbols/wylacznik_widok.dwg", fileName);
        }
    }

    /// <summary>
    /// Returns null when no row has that ID. A DBNull ID would make the int cast throw.
    /// </summary>
    static DataRow Row(DataTable table, int id) =>
        table.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["ID"] == id);
}
