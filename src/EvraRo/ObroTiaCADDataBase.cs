/*
 * Builds a typed DataSet of six tables: schema products, products, categories, cables, and custom
 * products and categories. The custom tables reuse the product and category table types and differ
 * only in table name, so main and custom rows share their columns. Each table class lays out its
 * columns in its constructor. It also overrides CreateInstance, GetRowType and NewRowFromBuilder,
 * so that NewRow, Clone and Copy yield the typed classes. The constructor makes each table once,
 * and the read-only properties hand back those same instances.
 */
using System.Data;

namespace EvraRo {

    public partial class ObroTiaCADDataBase : DataSet {

        private db_schema_productsDataTable tabledb_schema_products;
        private db_productsDataTable tabledb_products;
        private db_categoriesDataTable tabledb_categories;
        private db_cablesDataTable tabledb_cables;
        private db_productsDataTable tabledb_products_custom;
        private db_categoriesDataTable tabledb_categories_custom;

        public ObroTiaCADDataBase() {
            this.DataSetName = "ObroTiaCADDataBase";
            this.tabledb_schema_products = new db_schema_productsDataTable();
            this.tabledb_products = new db_productsDataTable("db_products");
            this.tabledb_categories = new db_categoriesDataTable("db_categories");
            this.tabledb_cables = new db_cablesDataTable();
            // This second db_productsDataTable needs a name of its own. Tables.Add throws a
            // DuplicateNameException for a second table named db_products in the same DataSet.
            this.tabledb_products_custom = new db_productsDataTable("db_products_custom");
            this.tabledb_categories_custom = new db_categoriesDataTable("db_categories_custom");
            // The order of these calls fixes each table's index in Tables, from schema products at
            // 0 to custom categories at 5.
            this.Tables.Add(this.tabledb_schema_products);
            this.Tables.Add(this.tabledb_products);
            this.Tables.Add(this.tabledb_categories);
            this.Tables.Add(this.tabledb_cables);
            this.Tables.Add(this.tabledb_products_custom);
            this.Tables.Add(this.tabledb_categories_custom);
        }

        /// <summary>
        /// The properties have no setters, so callers always get the instance added to Tables
        /// above. Rows added through a property therefore belong to this DataSet.
        /// </summary>
        public db_schema_productsDataTable db_schema_products { get { return this.tabledb_schema_products; } }
        public db_productsDataTable db_products { get { return this.tabledb_products; } }
        public db_categoriesDataTable db_categories { get { return this.tabledb_categories; } }
        public db_cablesDataTable db_cables { get { return this.tabledb_cables; } }
        public db_productsDataTable db_products_custom { get { return this.tabledb_products_custom; } }
        public db_categoriesDataTable db_categories_custom { get { return this.tabledb_categories_custom; } }

        /// <summary>
        /// Handler type for the schema table's four row events. Its argument carries the row and
        /// its DataRowAction.
        /// </summary>
        public delegate void db_schema_productsRowChangeEventHandler(object sender, db_schema_productsRowChangeEvent e);

        public partial class db_schema_productsDataTable {

            private DataColumn columndescription;
            private DataColumn columnsymbol;
            private DataColumn columnID;
            private DataColumn columncategory_ID;
            private DataColumn columndwg_view;
            private DataColumn columndwg_symbol_multiline;
            private DataColumn columndwg_symbol;
            private DataColumn columnattribute_accessories;
            private DataColumn columnattribute_list;
            private DataColumn columnwidth;
            private DataColumn columnsize;
            private DataColumn columndescription_3;
            private DataColumn columndescription_2;
            private DataColumn columnprefix;

            public event db_schema_productsRowChangeEventHandler db_schema_productsRowChanging;
            public event db_schema_productsRowChangeEventHandler db_schema_productsRowChanged;
            public event db_schema_productsRowChangeEventHandler db_schema_productsRowDeleting;
            public event db_schema_productsRowChangeEventHandler db_schema_productsRowDeleted;

            public db_schema_productsDataTable() {
                this.TableName = "db_schema_products";
                this.InitClass();
            }
        }

        /// <summary>
        /// The constructor is internal and takes a DataRowBuilder, so code outside the assembly
        /// gets rows through the table's NewRow.
        /// </summary>
        public class db_schema_productsRow : DataRow {
            internal db_schema_productsRow(DataRowBuilder rb) : base(rb) {
            }
        }

        /// <summary>
        /// The row and action are fixed at construction and are exposed read-only.
        /// </summary>
        public class db_schema_productsRowChangeEvent : System.EventArgs {
            private db_schema_productsRow eventRow;
            private DataRowAction eventAction;

            public db_schema_productsRowChangeEvent(db_schema_productsRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            public db_schema_productsRow Row { get { return this.eventRow; } }
            public DataRowAction Action { get { return this.eventAction; } }
        }

        /// <summary>
        /// Backs both db_products and db_products_custom. The name passed in becomes TableName, and
        /// CreateInstance keeps it.
        /// </summary>
        public class db_productsDataTable : DataTable {
            public db_productsDataTable(string name) {
                this.TableName = name;
                this.Columns.Add("name", typeof(string));
                this.Columns.Add("description", typeof(string));
                this.Columns.Add("symbol", typeof(string));
                // Rows.Add stores DBNull.Value in these double columns when a row is added with
                // null for them.
                this.Columns.Add("w", typeof(double));
                this.Columns.Add("d", typeof(double));
                this.Columns.Add("s", typeof(double));
                this.Columns.Add("m", typeof(double));
                this.Columns.Add("mi", typeof(double));
                this.Columns.Add("prompt", typeof(string));
                // With Unique set, Rows.Add throws a ConstraintException when another row in the
                // same table already has that ID.
                this.Columns.Add("ID", typeof(int)).Unique = true;
                this.Columns.Add("category_ID", typeof(int));
                this.Columns.Add("type", typeof(short));
            }

            public db_productsDataTable() : this("db_products") {
            }

            /// <summary>
            /// Each accessor looks its column up by name on every call. It returns null if no
            /// column has that name.
            /// </summary>
            public DataColumn nameColumn { get { return this.Columns["name"]; } }
            public DataColumn descriptionColumn { get { return this.Columns["description"]; } }
            public DataColumn symbolColumn { get { return this.Columns["symbol"]; } }
            public DataColumn wColumn { get { return this.Columns["w"]; } }
            public DataColumn dColumn { get { return this.Columns["d"]; } }
            public DataColumn sColumn { get { return this.Columns["s"]; } }
            public DataColumn mColumn { get { return this.Columns["m"]; } }
            public DataColumn miColumn { get { return this.Columns["mi"]; } }
            public DataColumn promptColumn { get { return this.Columns["prompt"]; } }
            public DataColumn IDColumn { get { return this.Columns["ID"]; } }
            public DataColumn category_IDColumn { get { return this.Columns["category_ID"]; } }
            public DataColumn typeColumn { get { return this.Columns["type"]; } }

            /// <summary>
            /// The copy is made with this.TableName, so a clone of db_products_custom is still
            /// named db_products_custom.
            /// </summary>
            protected override DataTable CreateInstance() { return new db_productsDataTable(this.TableName); }
            /// <summary>
            /// These two overrides make NewRow and Rows.Add create db_productsRow objects rather
            /// than plain DataRow ones.
            /// </summary>
            protected override System.Type GetRowType() { return typeof(db_productsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new db_productsRow(builder); }
        }

        /// <summary>
        /// Shared by categories and custom categories. parent_ID is a plain int column here; no
        /// DataRelation or constraint ties it to ID.
        /// </summary>
        public class db_categoriesDataTable : DataTable {
            public db_categoriesDataTable(string name) {
                this.TableName = name;
                this.Columns.Add("ID", typeof(int)).Unique = true;
                this.Columns.Add("parent_ID", typeof(int));
                this.Columns.Add("name", typeof(string));
                this.Columns.Add("level", typeof(int));
                this.Columns.Add("name_temp", typeof(string));
            }

            public db_categoriesDataTable() : this("db_categories") {
            }

            public DataColumn IDColumn { get { return this.Columns["ID"]; } }
            public DataColumn parent_IDColumn { get { return this.Columns["parent_ID"]; } }
            public DataColumn nameColumn { get { return this.Columns["name"]; } }
            public DataColumn levelColumn { get { return this.Columns["level"]; } }
            public DataColumn name_tempColumn { get { return this.Columns["name_temp"]; } }

            /// <summary>
            /// As with products, clones keep the table name and rows are db_categoriesRow objects.
            /// </summary>
            protected override DataTable CreateInstance() { return new db_categoriesDataTable(this.TableName); }
            protected override System.Type GetRowType() { return typeof(db_categoriesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new db_categoriesRow(builder); }
        }

        /// <summary>
        /// A single table with a fixed name. Its ID is a double with no unique constraint, so
        /// duplicate IDs are accepted.
        /// </summary>
        public class db_cablesDataTable : DataTable {
            public db_cablesDataTable() {
                this.TableName = "db_cables";
                this.Columns.Add("ID", typeof(double));
                this.Columns.Add("name", typeof(string));
                this.Columns.Add("manufacture_ID", typeof(int));
                this.Columns.Add("catalog_ID", typeof(string));
                this.Columns.Add("type_ID", typeof(double));
                this.Columns.Add("width", typeof(double));
                this.Columns.Add("height", typeof(double));
                this.Columns.Add("is_special", typeof(int));
                this.Columns.Add("description", typeof(string));
            }

            public DataColumn IDColumn { get { return this.Columns["ID"]; } }
            public DataColumn nameColumn { get { return this.Columns["name"]; } }
            public DataColumn manufacture_IDColumn { get { return this.Columns["manufacture_ID"]; } }
            public DataColumn catalog_IDColumn { get { return this.Columns["catalog_ID"]; } }
            public DataColumn type_IDColumn { get { return this.Columns["type_ID"]; } }
            public DataColumn widthColumn { get { return this.Columns["width"]; } }
            public DataColumn heightColumn { get { return this.Columns["height"]; } }
            public DataColumn is_specialColumn { get { return this.Columns["is_special"]; } }
            public DataColumn descriptionColumn { get { return this.Columns["description"]; } }

            /// <summary>
            /// No name is passed, so every clone is named db_cables.
            /// </summary>
            protected override DataTable CreateInstance() { return new db_cablesDataTable(); }
            protected override System.Type GetRowType() { return typeof(db_cablesRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new db_cablesRow(builder); }
        }
    }
}
