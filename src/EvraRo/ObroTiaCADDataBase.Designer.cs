namespace EvraRo {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ObroTiaCADDataBase : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class db_schema_productsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn dwg_symbolColumn {
                get {
                    return this.columndwg_symbol;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn attribute_accessoriesColumn {
                get {
                    return this.columnattribute_accessories;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn attribute_listColumn {
                get {
                    return this.columnattribute_list;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn widthColumn {
                get {
                    return this.columnwidth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn sizeColumn {
                get {
                    return this.columnsize;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn description_3Column {
                get {
                    return this.columndescription_3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn description_2Column {
                get {
                    return this.columndescription_2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn prefixColumn {
                get {
                    return this.columnprefix;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public db_schema_productsRow this[int index] {
                get {
                    return ((db_schema_productsRow)(this.Rows[index]));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public db_schema_productsRow Adddb_schema_productsRow(string description, string symbol, int ID, int category_ID, string dwg_view, string dwg_symbol_multiline, string dwg_symbol, double attribute_accessories, double attribute_list, double width, string size, string description_3, string description_2, string prefix) {
                db_schema_productsRow rowdb_schema_productsRow = ((db_schema_productsRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        description,
                        symbol,
                        ID,
                        category_ID,
                        dwg_view,
                        dwg_symbol_multiline,
                        dwg_symbol,
                        attribute_accessories,
                        attribute_list,
                        width,
                        size,
                        description_3,
                        description_2,
                        prefix};
                rowdb_schema_productsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowdb_schema_productsRow);
                return rowdb_schema_productsRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Adddb_schema_productsRow(db_schema_productsRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                db_schema_productsDataTable cln = ((db_schema_productsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new db_schema_productsDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columndescription = base.Columns["description"];
                this.columnsymbol = base.Columns["symbol"];
                this.columnID = base.Columns["ID"];
                this.columncategory_ID = base.Columns["category_ID"];
                this.columndwg_view = base.Columns["dwg_view"];
                this.columndwg_symbol_multiline = base.Columns["dwg_symbol_multiline"];
                this.columndwg_symbol = base.Columns["dwg_symbol"];
                this.columnattribute_accessories = base.Columns["attribute_accessories"];
                this.columnattribute_list = base.Columns["attribute_list"];
                this.columnwidth = base.Columns["width"];
                this.columnsize = base.Columns["size"];
                this.columndescription_3 = base.Columns["description_3"];
                this.columndescription_2 = base.Columns["description_2"];
                this.columnprefix = base.Columns["prefix"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columndescription = new global::System.Data.DataColumn("description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndescription);
                this.columnsymbol = new global::System.Data.DataColumn("symbol", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsymbol);
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columncategory_ID = new global::System.Data.DataColumn("category_ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncategory_ID);
                this.columndwg_view = new global::System.Data.DataColumn("dwg_view", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndwg_view);
                this.columndwg_symbol_multiline = new global::System.Data.DataColumn("dwg_symbol_multiline", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndwg_symbol_multiline);
                this.columndwg_symbol = new global::System.Data.DataColumn("dwg_symbol", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndwg_symbol);
                this.columnattribute_accessories = new global::System.Data.DataColumn("attribute_accessories", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnattribute_accessories);
                this.columnattribute_list = new global::System.Data.DataColumn("attribute_list", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnattribute_list);
                this.columnwidth = new global::System.Data.DataColumn("width", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnwidth);
                this.columnsize = new global::System.Data.DataColumn("size", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsize);
                this.columndescription_3 = new global::System.Data.DataColumn("description_3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndescription_3);
                this.columndescription_2 = new global::System.Data.DataColumn("description_2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndescription_2);
                this.columnprefix = new global::System.Data.DataColumn("prefix", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnprefix);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, false));
                this.columndescription.MaxLength = 255;
                this.columnsymbol.MaxLength = 25;
                this.columnID.Unique = true;
                this.columndwg_view.MaxLength = 255;
                this.columndwg_symbol_multiline.MaxLength = 255;
                this.columndwg_symbol.MaxLength = 255;
                this.columnsize.MaxLength = 255;
                this.columndescription_3.MaxLength = 255;
                this.columndescription_2.MaxLength = 255;
                this.columnprefix.MaxLength = 255;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public db_schema_productsRow Newdb_schema_productsRow() {
                return ((db_schema_productsRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new db_schema_productsRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(db_schema_productsRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.db_schema_productsRowChanged != null)) {
                    this.db_schema_productsRowChanged(this, new db_schema_productsRowChangeEvent(((db_schema_productsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.db_schema_productsRowChanging != null)) {
                    this.db_schema_productsRowChanging(this, new db_schema_productsRowChangeEvent(((db_schema_productsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.db_schema_productsRowDeleted != null)) {
                    this.db_schema_productsRowDeleted(this, new db_schema_productsRowChangeEvent(((db_schema_productsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.db_schema_productsRowDeleting != null)) {
                    this.db_schema_productsRowDeleting(this, new db_schema_productsRowChangeEvent(((db_schema_productsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Removedb_schema_productsRow(db_schema_productsRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ObroTiaCADDataBase ds = new ObroTiaCADDataBase();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "db_schema_productsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Reflection.DefaultMember("Item")]
        public class db_productsRow : global::System.Data.DataRow {
            
            private db_productsDataTable tabledb_products;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal db_productsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledb_products = ((db_productsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tabledb_products.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'name\' w tabeli \'db_products\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_products.nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string description {
                get {
                    try {
                        return ((string)(this[this.tabledb_products.descriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'description\' w tabeli \'db_products\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_products.descriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string symbol {
                get {
                    try {
                        return ((string)(this[this.tabledb_products.symbolColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'symbol\' w tabeli \'db_products\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_products.symbolColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double w {
                set {
                    this[this.tabledb_products.wColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double d {
                set {
                    this[this.tabledb_products.dColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double s {
                set {
                    this[this.tabledb_products.sColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double m {
                set {
                    this[this.tabledb_products.mColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double mi {
                set {
                    this[this.tabledb_products.miColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string prompt {
                get {
                    try {
                        return ((string)(this[this.tabledb_products.promptColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'prompt\' w tabeli \'db_products\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_products.promptColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                set {
                    this[this.tabledb_products.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int category_ID {
                set {
                    this[this.tabledb_products.category_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short type {
                set {
                    this[this.tabledb_products.typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnameNull() {
                return this.IsNull(this.tabledb_products.nameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnameNull() {
                this[this.tabledb_products.nameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdescriptionNull() {
                return this.IsNull(this.tabledb_products.descriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdescriptionNull() {
                this[this.tabledb_products.descriptionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssymbolNull() {
                return this.IsNull(this.tabledb_products.symbolColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsymbolNull() {
                this[this.tabledb_products.symbolColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IswNull() {
                return this.IsNull(this.tabledb_products.wColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetwNull() {
                this[this.tabledb_products.wColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdNull() {
                return this.IsNull(this.tabledb_products.dColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdNull() {
                this[this.tabledb_products.dColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IssNull() {
                return this.IsNull(this.tabledb_products.sColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetsNull() {
                this[this.tabledb_products.sColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsmNull() {
                return this.IsNull(this.tabledb_products.mColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetmNull() {
                this[this.tabledb_products.mColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsmiNull() {
                return this.IsNull(this.tabledb_products.miColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetmiNull() {
                this[this.tabledb_products.miColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IspromptNull() {
                return this.IsNull(this.tabledb_products.promptColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetpromptNull() {
                this[this.tabledb_products.promptColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iscategory_IDNull() {
                return this.IsNull(this.tabledb_products.category_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setcategory_IDNull() {
                this[this.tabledb_products.category_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IstypeNull() {
                return this.IsNull(this.tabledb_products.typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SettypeNull() {
                this[this.tabledb_products.typeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Reflection.DefaultMember("Item")]
        public class db_categoriesRow : global::System.Data.DataRow {
            
            private db_categoriesDataTable tabledb_categories;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal db_categoriesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledb_categories = ((db_categoriesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                set {
                    this[this.tabledb_categories.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int parent_ID {
                set {
                    this[this.tabledb_categories.parent_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tabledb_categories.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'name\' w tabeli \'db_categories\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_categories.nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int level {
                set {
                    this[this.tabledb_categories.levelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name_temp {
                get {
                    try {
                        return ((string)(this[this.tabledb_categories.name_tempColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'name_temp\' w tabeli \'db_categories\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_categories.name_tempColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIDNull() {
                return this.IsNull(this.tabledb_categories.IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIDNull() {
                this[this.tabledb_categories.IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isparent_IDNull() {
                return this.IsNull(this.tabledb_categories.parent_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setparent_IDNull() {
                this[this.tabledb_categories.parent_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnameNull() {
                return this.IsNull(this.tabledb_categories.nameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnameNull() {
                this[this.tabledb_categories.nameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IslevelNull() {
                return this.IsNull(this.tabledb_categories.levelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetlevelNull() {
                this[this.tabledb_categories.levelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isname_tempNull() {
                return this.IsNull(this.tabledb_categories.name_tempColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setname_tempNull() {
                this[this.tabledb_categories.name_tempColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Reflection.DefaultMember("Item")]
        public partial class db_cablesRow : global::System.Data.DataRow {
            
            private db_cablesDataTable tabledb_cables;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal db_cablesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledb_cables = ((db_cablesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double ID {
                set {
                    this[this.tabledb_cables.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tabledb_cables.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'name\' w tabeli \'db_cables\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_cables.nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int manufacture_ID {
                set {
                    this[this.tabledb_cables.manufacture_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string catalog_ID {
                get {
                    try {
                        return ((string)(this[this.tabledb_cables.catalog_IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'catalog_ID\' w tabeli \'db_cables\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_cables.catalog_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double type_ID {
                set {
                    this[this.tabledb_cables.type_IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double width {
                set {
                    this[this.tabledb_cables.widthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double height {
                set {
                    this[this.tabledb_cables.heightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int is_special {
                set {
                    this[this.tabledb_cables.is_specialColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string description {
                get {
                    try {
                        return ((string)(this[this.tabledb_cables.descriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("Wartość z kolumny \'description\' w tabeli \'db_cables\' to DBNull.", e);
                    }
                }
                set {
                    this[this.tabledb_cables.descriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnameNull() {
                return this.IsNull(this.tabledb_cables.nameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnameNull() {
                this[this.tabledb_cables.nameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismanufacture_IDNull() {
                return this.IsNull(this.tabledb_cables.manufacture_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmanufacture_IDNull() {
                this[this.tabledb_cables.manufacture_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iscatalog_IDNull() {
                return this.IsNull(this.tabledb_cables.catalog_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setcatalog_IDNull() {
                this[this.tabledb_cables.catalog_IDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Istype_IDNull() {
                return this.IsNull(this.tabledb_cables.type_IDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Settype_IDNull() {
                this[this.tabledb_cables.type_IDColumn] = global::System.Convert.DBNull;
            }
        }
    }
}
