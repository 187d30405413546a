/*
 * Lets the user browse a category tree, pick a schema product, preview its bitmap and hand the
 * caller a DWG path for the chosen view. The constructor fills hashTable and the tree from
 * db_categories. Selecting a node filters one DataView over db_schema_products that stays bound to
 * productListBox. Each selection change reads the current row through GetProduct to fill the
 * description, size and mark fields and to call RefreshPicture. The three view radio buttons pick
 * the column that names both the preview bitmap and the returned DWG file, and the search scans
 * the whole product table and selects a match by driving the tree and the list box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace EvraRo
{
	public partial class SchemaDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox productListBox;
		private System.Windows.Forms.PictureBox previewImage;
		private ObroTiaCADDataBase database = null;
		private System.Windows.Forms.RadioButton rb_view1;
		private System.Windows.Forms.RadioButton rb_view3;
		private System.Windows.Forms.RadioButton rb_view2;
		private string directoryPath = "";
		private System.Windows.Forms.TextBox descriptionTXT;
		private System.Windows.Forms.Button buttonOptions;
		private PictureInternalDialog pid = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button findButton;
		private System.Windows.Forms.RadioButton searchDescriptions;
		private System.Windows.Forms.RadioButton searchName;
		private System.Windows.Forms.TextBox findText;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label labelSize;
		private System.Windows.Forms.Label labelSizeValue;
		private System.Windows.Forms.Label labelMark;
		private System.Windows.Forms.Label labelMarkValue;
		/// <summary>
		/// Maps each category ID to its tree node; BuildTree fills it and the search uses it to
		/// find and select the node of a matching product's category.
		/// </summary>
		public Dictionary<int,TreeNode> hashTable;
		/// <summary>
		/// last_category_ID starts at -1, meaning no filter has been applied yet.
		/// </summary>
		private int last_category_ID,currentSelectedCategory;
		private System.Windows.Forms.Button buttonInsert;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TreeView libraryTree;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Get the selected product column with symbol attributes
		/// </summary>
		public string GetProduct(string column)
		{
			// The DataView follows the current RowFilter, so SelectedIndex indexes the filtered
			// rows, not the whole table.
			DataView view = (DataView)productListBox.DataSource;
			DataRowView row;
			if (view!=null && productListBox.SelectedIndex>=0)
			{
				row = view[productListBox.SelectedIndex];
				// A missing data source, no selection or a DBNull value all give an empty string,
				// so callers test Length rather than null.
				if (row!=null && row.Row!=null && !row.Row.IsNull(column))
					return row[column].ToString();
				else 
				    return "";
			}				
			else
				return "";
		}

		/// <summary>
		/// Copies the column into _column only when it is non-empty; for example, an empty size
		/// leaves the caller's existing value in place.
		/// </summary>
		public bool GetProductParm(ref string _column, string columnName)
		{
			string row = GetProduct(columnName);
			if (row.Length>0)
				_column = row;
			return true;
		}

		/// <summary>
		/// Loads the preview bitmap for the checked view radio button. When it is missing, this
		/// switches to the first view and loads its bitmap, or clears the image if the first view
		/// is already shown. For example, directoryPath "C:/lib/" and value "A1" give
		/// "C:/lib/Symbols/A1.bmp", so directoryPath must end with a separator.
		/// </summary>
		private bool RefreshPicture()
		{
			bool ret = true;
			string pic="";
			string extension="";
			// The buttons share one container, so only one is checked and only one column is read.
			if (rb_view1.Checked == ret) 
				pic = GetProduct("dwg_view");
			if (rb_view2.Checked == ret) 
				pic = GetProduct("dwg_symbol");
			if (rb_view3.Checked == ret) 
				pic = GetProduct("dwg_symbol_multiline");
			try
			{
				if (pic.Length > 0)
				{
					string sfile = directoryPath+"Symbols/"+pic+extension+".bmp";
					if (System.IO.File.Exists(sfile))
					{
						previewImage.Load("File://"+sfile);
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			// With view 1 not checked, checking it and calling again retries with dwg_view; if
			// that also fails, the second call ends in the else branch, so the recursion is one
			// level deep.
			if (!rb_view1.Checked)
			{
				rb_view1.Checked = true;
				RefreshPicture();
			}
			else
			{
				previewImage.Image = null;
				previewImage.Refresh();
			}
			return false;
		}

		public bool GetConfig(
			ref string _fileName,
			ref string _symbol, 
			ref string _description,
			ref string _category_ID,
			ref string _prefix,
			ref string _description_2,
			ref string _description_3,
			ref string _size,
			ref string _width,
			ref string _attribute_list,
			ref string _attribute_accessories,
			ref string _attribute,
			ref string _dwg_symbol,
			ref string _dwg_symbol_multiline,
			ref string _dwg_view)
		{
			return false;
		}

		/// <summary>
		/// Builds the DWG path for the checked view as RefreshPicture builds the bitmap path, then
		/// turns every backslash into a forward slash: "C:\lib\" and "A1" give
		/// "C:/lib/Symbols/A1.dwg". With no product or an empty column, _fileName is left as it is
		/// and true is returned; the disk is not checked.
		/// </summary>
		public bool GetConfig(ref string _fileName)
		{
			bool ret = true;
			string pic="";
			string extension="";
			if (rb_view1.Checked == ret) 
				pic = GetProduct("dwg_view");
			if (rb_view2.Checked == ret) 
				pic = GetProduct("dwg_symbol");
			if (rb_view3.Checked == ret) 
				pic = GetProduct("dwg_symbol_multiline");
			try
			{
				if (pic.Length > 0)
				{
					_fileName = (directoryPath+"Symbols\\"+pic+extension+".dwg").Replace('\\','/');
					
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Symbol DWG nie istnieje na dysku");
				return false;
			}
			return true;
		}
		public SchemaDialog(string _directoryPath,ObroTiaCADDataBase _database)
		{
			// done stays false if anything below throws, so the finally block releases the form
			// before the exception leaves the constructor.
			bool done=false;
			try{
				hashTable = new Dictionary<int,TreeNode>();
				last_category_ID = -1;
				currentSelectedCategory = 0;
				database = _database;
				directoryPath = _directoryPath;
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				pid = new PictureInternalDialog();
				// BuildTree must run after InitializeComponent, because it adds nodes to
				// libraryTree, and after database is set, because it reads db_categories.
				BuildTree();
				done = true;
			}
			finally
			{
				if(!done){
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned objects are released first, and base.Dispose runs in finally so the form is
			// torn down even if one of them throws.
			if(disposing){
				try{
					if( components != null )
						components.Dispose();
					if (pid!=null) pid.Dispose();
					if (hashTable!=null)
					{
						IDisposable iHashTable = hashTable as IDisposable;
						if (iHashTable!=null) iHashTable.Dispose();
					}
				}
				finally{
				 	base.Dispose(true);
				}
			}else{
				base.Dispose(false);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaDialog));
			this.buttonInsert = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.libraryTree = new System.Windows.Forms.TreeView();
			this.productListBox = new System.Windows.Forms.ListBox();
			this.previewImage = new System.Windows.Forms.PictureBox();
			this.rb_view1 = new System.Windows.Forms.RadioButton();
			this.rb_view3 = new System.Windows.Forms.RadioButton();
			this.rb_view2 = new System.Windows.Forms.RadioButton();
			this.descriptionTXT = new System.Windows.Forms.TextBox();
			this.buttonOptions = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.findButton = new System.Windows.Forms.Button();
			this.searchDescriptions = new System.Windows.Forms.RadioButton();
			this.searchName = new System.Windows.Forms.RadioButton();
			this.findText = new System.Windows.Forms.TextBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.labelSize = new System.Windows.Forms.Label();
			this.labelSizeValue = new System.Windows.Forms.Label();
			this.labelMark = new System.Windows.Forms.Label();
			this.labelMarkValue = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.previewImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBox8.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonInsert
			// 
			this.buttonInsert.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonInsert.Location = new System.Drawing.Point(43, 629);
			this.buttonInsert.Name = "buttonInsert";
			this.buttonInsert.Size = new System.Drawing.Size(107, 27);
			this.buttonInsert.TabIndex = 0;
			this.buttonInsert.Text = "Wstaw";
			this.buttonInsert.UseVisualStyleBackColor = true;
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(494, 629);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(107, 27);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Zamknij";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// libraryTree
			// 
			this.libraryTree.HideSelection = false;
			this.libraryTree.Location = new System.Drawing.Point(12, 108);
			this.libraryTree.Name = "libraryTree";
			this.libraryTree.Size = new System.Drawing.Size(335, 238);
			this.libraryTree.TabIndex = 2;
			this.libraryTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.libraryTree_AfterSelect);
			this.libraryTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.libraryTree_NodeMouseClick);
			// 
			// productListBox
			// 
			this.productListBox.DisplayMember = "symbol";
			this.productListBox.FormattingEnabled = true;
			this.productListBox.Location = new System.Drawing.Point(360, 108);
			this.productListBox.Name = "productListBox";
			this.productListBox.Size = new System.Drawing.Size(276, 238);
			this.productListBox.TabIndex = 3;
			this.productListBox.ValueMember = "ID";
			this.productListBox.SelectedIndexChanged += new System.EventHandler(this.productListBox_SelectedIndexChanged);
			// 
			// previewImage
			// 
			this.previewImage.BackColor = System.Drawing.Color.Black;
			this.previewImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.previewImage.Location = new System.Drawing.Point(12, 368);
			this.previewImage.Name = "previewImage";
			this.previewImage.Size = new System.Drawing.Size(335, 189);
			this.previewImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.previewImage.TabIndex = 7;
			this.previewImage.TabStop = false;
			// 
			// rb_view1
			// 
			this.rb_view1.BackColor = System.Drawing.Color.White;
			this.rb_view1.Checked = true;
			this.rb_view1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rb_view1.ForeColor = System.Drawing.Color.Black;
			this.rb_view1.Location = new System.Drawing.Point(12, 582);
			this.rb_view1.Name = "rb_view1";
			this.rb_view1.Size = new System.Drawing.Size(62, 20);
			this.rb_view1.TabIndex = 8;
			this.rb_view1.TabStop = true;
			this.rb_view1.Text = "Widok";
			this.rb_view1.UseVisualStyleBackColor = false;
			this.rb_view1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_view1_MouseClick);
			// 
			// rb_view3
			// 
			this.rb_view3.BackColor = System.Drawing.Color.White;
			this.rb_view3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rb_view3.ForeColor = System.Drawing.Color.Black;
			this.rb_view3.Location = new System.Drawing.Point(183, 582);
			this.rb_view3.Name = "rb_view3";
			this.rb_view3.Size = new System.Drawing.Size(152, 20);
			this.rb_view3.TabIndex = 10;
			this.rb_view3.TabStop = true;
			this.rb_view3.Text = "Symbol wielokreskowy";
			this.rb_view3.UseVisualStyleBackColor = false;
			this.rb_view3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_view3_MouseClick);
			// 
			// rb_view2
			// 
			this.rb_view2.BackColor = System.Drawing.Color.White;
			this.rb_view2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.rb_view2.ForeColor = System.Drawing.Color.Black;
			this.rb_view2.Location = new System.Drawing.Point(84, 582);
			this.rb_view2.Name = "rb_view2";
			this.rb_view2.Size = new System.Drawing.Size(93, 20);
			this.rb_view2.TabIndex = 9;
			this.rb_view2.TabStop = true;
			this.rb_view2.Text = "Symbol";
			this.rb_view2.UseVisualStyleBackColor = false;
			this.rb_view2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_view2_MouseClick);
			// 
			// descriptionTXT
			// 
			this.descriptionTXT.Location = new System.Drawing.Point(360, 368);
			this.descriptionTXT.Multiline = true;
			this.descriptionTXT.Name = "descriptionTXT";
			this.descriptionTXT.Size = new System.Drawing.Size(274, 66);
			this.descriptionTXT.TabIndex = 11;
			// 
			// buttonOptions
			// 
			this.buttonOptions.Location = new System.Drawing.Point(268, 629);
			this.buttonOptions.Name = "buttonOptions";
			this.buttonOptions.Size = new System.Drawing.Size(107, 27);
			this.buttonOptions.TabIndex = 12;
			this.buttonOptions.Text = "Opcje dodatkowe";
			this.buttonOptions.UseVisualStyleBackColor = true;
			this.buttonOptions.Click += new System.EventHandler(this.buttonOptions_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(656, 665);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 14;
			this.pictureBox1.TabStop = false;
			// 
			// findButton
			// 
			this.findButton.BackColor = System.Drawing.SystemColors.Control;
			this.findButton.ForeColor = System.Drawing.Color.Navy;
			this.findButton.Location = new System.Drawing.Point(197, 19);
			this.findButton.Name = "findButton";
			this.findButton.Size = new System.Drawing.Size(71, 23);
			this.findButton.TabIndex = 10;
			this.findButton.Text = "Znajdź";
			this.findButton.UseVisualStyleBackColor = false;
			this.findButton.Click += new System.EventHandler(this.findButton_Click);
			// 
			// searchDescriptions
			// 
			this.searchDescriptions.ForeColor = System.Drawing.Color.Navy;
			this.searchDescriptions.Location = new System.Drawing.Point(120, 40);
			this.searchDescriptions.Name = "searchDescriptions";
			this.searchDescriptions.Size = new System.Drawing.Size(84, 17);
			this.searchDescriptions.TabIndex = 9;
			this.searchDescriptions.TabStop = true;
			this.searchDescriptions.Text = "w opisach";
			this.searchDescriptions.UseVisualStyleBackColor = false;
			// 
			// searchName
			// 
			this.searchName.Checked = true;
			this.searchName.ForeColor = System.Drawing.Color.Navy;
			this.searchName.Location = new System.Drawing.Point(23, 40);
			this.searchName.Name = "searchName";
			this.searchName.Size = new System.Drawing.Size(91, 17);
			this.searchName.TabIndex = 8;
			this.searchName.TabStop = true;
			this.searchName.Text = "w nazwach";
			this.searchName.UseVisualStyleBackColor = false;
			// 
			// findText
			// 
			this.findText.Location = new System.Drawing.Point(33, 14);
			this.findText.Name = "findText";
			this.findText.Size = new System.Drawing.Size(156, 20);
			this.findText.TabIndex = 7;
			// 
			// groupBox8
			// 
			this.groupBox8.BackColor = System.Drawing.Color.White;
			this.groupBox8.Controls.Add(this.findButton);
			this.groupBox8.Controls.Add(this.searchDescriptions);
			this.groupBox8.Controls.Add(this.searchName);
			this.groupBox8.Controls.Add(this.findText);
			this.groupBox8.Location = new System.Drawing.Point(360, 560);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(274, 63);
			this.groupBox8.TabIndex = 15;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Szukaj";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(521, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 20);
			this.button1.TabIndex = 13;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// labelSize
			// 
			this.labelSize.AutoSize = true;
			this.labelSize.BackColor = System.Drawing.Color.White;
			this.labelSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelSize.Location = new System.Drawing.Point(369, 459);
			this.labelSize.Name = "labelSize";
			this.labelSize.Size = new System.Drawing.Size(64, 16);
			this.labelSize.TabIndex = 16;
			this.labelSize.Text = "Wymiary:";
			// 
			// labelSizeValue
			// 
			this.labelSizeValue.AutoSize = true;
			this.labelSizeValue.BackColor = System.Drawing.Color.White;
			this.labelSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelSizeValue.Location = new System.Drawing.Point(433, 459);
			this.labelSizeValue.Name = "labelSizeValue";
			this.labelSizeValue.Size = new System.Drawing.Size(17, 16);
			this.labelSizeValue.TabIndex = 17;
			this.labelSizeValue.Text = "   ";
			// 
			// labelMark
			// 
			this.labelMark.AutoSize = true;
			this.labelMark.BackColor = System.Drawing.Color.White;
			this.labelMark.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelMark.Location = new System.Drawing.Point(369, 495);
			this.labelMark.Name = "labelMark";
			this.labelMark.Size = new System.Drawing.Size(81, 16);
			this.labelMark.TabIndex = 18;
			this.labelMark.Text = "Oznaczenie:";
			// 
			// labelMarkValue
			// 
			this.labelMarkValue.AutoSize = true;
			this.labelMarkValue.BackColor = System.Drawing.Color.White;
			this.labelMarkValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelMarkValue.Location = new System.Drawing.Point(447, 495);
			this.labelMarkValue.Name = "labelMarkValue";
			this.labelMarkValue.Size = new System.Drawing.Size(17, 16);
			this.labelMarkValue.TabIndex = 19;
			this.labelMarkValue.Text = "   ";
			// 
			// SchemaDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(648, 663);
			this.Controls.Add(this.labelMarkValue);
			this.Controls.Add(this.labelMark);
			this.Controls.Add(this.labelSizeValue);
			this.Controls.Add(this.labelSize);
			this.Controls.Add(this.groupBox8);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.buttonOptions);
			this.Controls.Add(this.previewImage);
			this.Controls.Add(this.rb_view1);
			this.Controls.Add(this.rb_view3);
			this.Controls.Add(this.rb_view2);
			this.Controls.Add(this.descriptionTXT);
			this.Controls.Add(this.productListBox);
			this.Controls.Add(this.libraryTree);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonInsert);
			this.Controls.Add(this.pictureBox1);
			this.Name = "SchemaDialog";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Schematy";
			((System.ComponentModel.ISupportInitialize)(this.previewImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Builds the category tree from db_categories: a category goes under the node of its
		/// parent_ID, or at the top when it has no such parent.
		/// </summary>
		private void BuildTree()
		{
			// The first pass creates a node for every category, so the second pass can attach
			// children to parents regardless of row order.
			foreach (DataRow row in database.db_categories.Rows)
			{
				TreeNode node = new TreeNode((string)row["name"]);
				node.Tag = (int)row["ID"];
				hashTable[(int)row["ID"]] = node;
			}
			foreach (DataRow row in database.db_categories.Rows)
			{
				TreeNode parent;
				// A null parent_ID, or one that matches no category, puts the node at the top
				// level.
				if (!row.IsNull("parent_ID") && hashTable.TryGetValue((int)row["parent_ID"], out parent))
					parent.Nodes.Add(hashTable[(int)row["ID"]]);
				else
					libraryTree.Nodes.Add(hashTable[(int)row["ID"]]);
			}
		}

		private void libraryTree_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			// Selecting the clicked node raises AfterSelect, which loads that category's products.
			libraryTree.SelectedNode = e.Node;
		}

        private void button2_Click(object sender, System.EventArgs e)
        {
        }

		private void libraryTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode node = libraryTree.SelectedNode;
			if (node!=null)
			{
				int current = (int)node.Tag;
				// Reselecting the current category skips refiltering and keeps the list's
				// selection.
				if (current!=last_category_ID)
				{
					DataView view = (DataView)productListBox.DataSource;
					if (view==null)
					{
						// The first selection creates the view; later ones reuse the bound view
						// and only change its filter.
						view = new DataView(database.db_schema_products);
					}
					// For category 7 the filter is "category_ID=7".
					view.RowFilter = "category_ID="+current;
					// Refreshes the detail fields for the newly filtered list; on the first
					// selection the list has no data source yet, so GetProduct returns empty
					// strings and the fields are cleared.
					productListBox_SelectedIndexChanged(null,null);
					last_category_ID = current;
					if (productListBox.DataSource==null)
						productListBox.DataSource = view;
				}
			}
		}

		private void productListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string row;
			string descr;
			string descr2;

		    row = GetProduct("description");
			descr = GetProduct("size");
			labelSizeValue.Text = descr;
			descr2 = GetProduct("description_2");
			labelMarkValue.Text = descr2;
			descriptionTXT.Text = row;
			// RefreshPicture may switch the radio buttons back to the first view when the chosen
			// bitmap is missing.
			RefreshPicture();
		}

		private void rb_view2_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Each view button reloads the preview of the same product using its own column.
		/// </summary>
		private void rb_view1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			RefreshPicture();
		}

		private void rb_view2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			RefreshPicture();
		}

		private void rb_view3_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			RefreshPicture();
		}

		private void buttonOptions_Click(object sender, System.EventArgs e)
		{
			// The options dialog is modal and is disposed as soon as it closes.
			SchemaOptionsDialog form = new SchemaOptionsDialog();
			form.ShowDialog();
			form.Dispose();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SchemaAccessoriesDialog form = new SchemaAccessoriesDialog();
			form.ShowDialog();
			form.Dispose();
		}

		private void findButton_Click(object sender, System.EventArgs e)
		{
			bool found_item=false;
            int currentID=0;      
			// The search starts after the selected product's ID, or from 0 when nothing is
			// selected.
			DataView view = (DataView)productListBox.DataSource;
			if (view!=null && productListBox.SelectedIndex>=0)
			{
				currentID = (int)view[productListBox.SelectedIndex]["ID"];
			}
			string toSearch = findText.Text;
			bool wrapAround = false;
			// There are at most two passes: the first takes rows with IDs above the start, and the
			// second restarts from 0 when the start was above 0. For example, with ID 5 selected
			// and the only match at ID 3, pass one finds nothing and pass two finds 3. When the
			// start is 0, a failed first pass ends the loop.
			while (!found_item)
			{
				if (currentID > 0)
				{
					if (wrapAround)
						currentID = 0;
				}
				else				
					if (wrapAround)
					    break;
				// Rows are taken in table order, so the first match whose ID exceeds the start is
				// chosen, not necessarily the next higher ID.
				foreach ( DataRow row in database.db_schema_products.Rows)
				{
					if (!row.IsNull("category_ID") && !row.IsNull("ID") && (int)row["ID"]> currentID)
					{
						int category_ID = (int)row["category_ID"];
						TreeNode node;
						// Products whose category has no tree node cannot be shown, so they are
						// skipped.
						if (!hashTable.TryGetValue(category_ID, out node) || node==null)
							continue;
						int value;
						// Case-insensitive substring match in the current culture, against symbol
						// or description depending on the checked search button.
						if (searchName.Checked)
							value = row["symbol"].ToString().IndexOf(toSearch,StringComparison.CurrentCultureIgnoreCase);
						else
							value = row["description"].ToString().IndexOf(toSearch,StringComparison.CurrentCultureIgnoreCase);
						if (value>=0)
						{
							found_item = true;
							{
								// The handler is detached while the node changes, so list
								// selection changes caused by the refilter in AfterSelect do not
								// run it; AfterSelect refreshes the details itself.
								productListBox.SelectedIndexChanged -= new 
									System.EventHandler(this.productListBox_SelectedIndexChanged);
								libraryTree.SelectedNode = node;
								productListBox.SelectedIndexChanged += new 
									System.EventHandler(this.productListBox_SelectedIndexChanged);
							}
							
							// After AfterSelect the view holds the match's category, so the match
							// is located by ID and selected, which raises SelectedIndexChanged and
							// shows its details.
							DataView dataView = (DataView)productListBox.DataSource;
							for (int i=0;i<dataView.Count; i++)
								if ((int)dataView[i]["ID"]==(int)row["ID"])
								{
									productListBox.SelectedIndex = i;
									break;
								}
                            // Leaves the row scan; found_item then ends the outer loop.
                            break;
						}
					}
				}
				wrapAround = true;			
			}

		}

	}

}
