/*
 * Loads a typed data set from its XML file plus binary cache files of user-added products and
 * categories. It writes the custom tables back out, and deletes categories or products with an
 * immediate re-save. Load has to run first, since it stores the directory in a static field that
 * SaveCustom reads. Cache files go through GhostDataTableSerializer as arrays of row values.
 * Helpers report failure as a non-empty string, and the public methods turn that into a bool.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using EvraRo;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;

class DataBaseHandling
{
    /// <summary>
    /// Stays null until Load runs; null concatenates as an empty string, so a save before Load
    /// would use a path relative to the working directory.
    /// </summary>
    private static string directoryPath;

    /**
      * Tries to load cached custom products and categories and add it to data set
      */
    static string LoadCacheCustom(ObroTiaCADDataBase dataBase, string name, string mainName, string directory)
    {
        // Example: directory "C:/App/" and name "db_products_custom" give
        // "C:/App/Database/cache_custom_db_products_custom.bak".
        string filename = directory + "Database/cache_custom_" + name + ".bak";
        // A missing cache file is not an error: with no custom data yet, this returns empty, the
        // same as success.
        if (File.Exists(filename))
        {
            try
            {
                GhostDataTableSerializer ghostTable = new GhostDataTableSerializer();
                ghostTable.Deserialize(filename);
                // The same rows go into the main table and then the custom table, so custom items
                // appear alongside built-in ones; LoadDataRow updates a row whose primary key
                // matches instead of adding it again, if the table has a key.
                ghostTable.Save(dataBase.Tables[mainName]); //custom addition
                ghostTable.Save(dataBase.Tables[name]); //custom data
                return "";
            }
            catch (Exception ex)
            {
                // Yields a non-empty result so Load returns false; rows written by the first Save
                // before a failure in the second remain in the table.
                MessageBox.Show("Uszkodzony plik wymiany bazy danych:" +
                    filename + "\nUruchom program ponownie.\nOpis błędu:\n" + ex.ToString());
                return "error";
            }
        }
        return "";
    }

    /**
      * Saves cached custom products and categories to file
      */
    static string SaveCacheCustom(ObroTiaCADDataBase dataBase, string name, string directory)
    {
        string filename = directory + "Database/cache_custom_" + name + ".bak";
        try
        {
            GhostDataTableSerializer ghostTable = new GhostDataTableSerializer();
            // Only the custom table is written; the main table's copies of these rows come back
            // from this file on the next Load.
            ghostTable.Load(dataBase.Tables[name]);
            ghostTable.Serialize(filename);
            return "";
        }
        catch (Exception ex)
        {
            // No message is shown here; SaveCustom displays the returned text.
            return "Opis błędu: " + ex.ToString();
        }
    }

    /**
      * Loads the built-in data file and the cached custom products and categories into the data set
      */
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Load(ObroTiaCADDataBase dataBase, string directory)
    {
        // The directory is kept for SaveCustom; like the cache paths it must end with a separator.
        directoryPath = directory;
        // The XML is read before the caches, so built-in rows are present before custom rows merge
        // in; a missing or bad file throws out of Load.
        dataBase.ReadXml(directory + "Database/ObroTiaCAD.xml");
        // && short-circuits: if the products cache fails, the categories cache is not loaded at
        // all.
        return LoadCacheCustom(dataBase, "db_products_custom", "db_products", directory).Length == 0 &&
            LoadCacheCustom(dataBase, "db_categories_custom", "db_categories", directory).Length == 0;
    }

    /**
      * Saves custom products and/or categories from data set to file
      */
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool SaveCustom(ObroTiaCADDataBase dataBase, [MarshalAs(UnmanagedType.U1)] bool product, [MarshalAs(UnmanagedType.U1)] bool categories)
    {
        // Turns false when either requested save fails; with both flags false nothing is written
        // and true is returned.
        bool ret = true;
        string errorProduct = null;
        string errorCategories = null;

        if (product)
        {
            try
            {
                errorProduct = SaveCacheCustom(dataBase, "db_products_custom", directoryPath);
                if (errorProduct.Length > 0)
                {
                    MessageBox.Show("Nie udało utworzyć się pliku wymiany (db_products_custom) i zapisać obiektów użytkownika.\nSprawdź uprawnienia do zapisu w katalogu " +
                        directoryPath + " i uruchom program ponownie.\nOpis błędu:\n" + errorProduct);
                    ret = false;
                }
            }
            catch (Exception e)
            { }
        }

        if (categories)
        {
            try
            {
                errorCategories = SaveCacheCustom(dataBase, "db_categories_custom", directoryPath);
                if (errorCategories.Length > 0)
                {
                    MessageBox.Show("Nie udało utworzyć się pliku wymiany (db_categories_custom) i zapisać obiektów użytkownika.\nSprawdź uprawnienia do zapisu w katalogu " +
                        directoryPath + " i uruchom program ponownie.\nOpis błędu:\n" + errorCategories);
                    ret = false;
                }
            }
            catch (Exception e)
            { }
        }

        return ret;
    }

    /**
      * Deletes category and its products from data set
      */
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool DeleteCategory(ObroTiaCADDataBase dataBase, int ID)
    {
        // Only the first matching row is removed from each category table, so IDs are taken as
        // unique per table.
        for (int i = 0; i < dataBase.db_categories.Rows.Count; ++i)
        {
            if ((int)dataBase.db_categories.Rows[i]["ID"] == ID)
            {
                dataBase.db_categories.Rows.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < dataBase.db_categories_custom.Rows.Count; ++i)
        {
            if ((int)dataBase.db_categories_custom.Rows[i]["ID"] == ID)
            {
                dataBase.db_categories_custom.Rows.RemoveAt(i);
                break;
            }
        }

        // Null category_ID rows are skipped before the cast, which would throw on DBNull.
        for (int i = 0; i < dataBase.db_products.Rows.Count; ++i)
        {
            DataRow row = dataBase.db_products.Rows[i];
            if (!row.IsNull("category_ID") && (int)row["category_ID"] == ID)
            {
                dataBase.db_products.Rows.RemoveAt(i);
                // After RemoveAt the next row shifts into slot i; stepping back keeps it from
                // being skipped, so matches at 2 and 3 are both removed.
                --i;
            }
        }

        for (int i = 0; i < dataBase.db_products_custom.Rows.Count; ++i)
        {
            DataRow row = dataBase.db_products_custom.Rows[i];
            if (!row.IsNull("category_ID") && (int)row["category_ID"] == ID)
            {
                dataBase.db_products_custom.Rows.RemoveAt(i);
                --i;
            }
        }

        // True means only that both cache files were written.
        return SaveCustom(dataBase, true, true);
    }

    /**
      * Deletes custom product from data set
      */
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool DeleteProduct(ObroTiaCADDataBase dataBase, int ID)
    {
        // Removed from both tables, since Load copies custom rows into the main table too.
        for (int i = 0; i < dataBase.db_products.Rows.Count; ++i)
        {
            if ((int)dataBase.db_products.Rows[i]["ID"] == ID)
            {
                dataBase.db_products.Rows.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < dataBase.db_products_custom.Rows.Count; ++i)
        {
            if ((int)dataBase.db_products_custom.Rows[i]["ID"] == ID)
            {
                dataBase.db_products_custom.Rows.RemoveAt(i);
                break;
            }
        }

        return SaveCustom(dataBase, true, false);
    }
};
