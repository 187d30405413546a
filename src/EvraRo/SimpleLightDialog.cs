/*
 * A results dialog that lists named values in a read-only grid and shows their sum, an area and a
 * computed figure. Callers fill it with Add and then call SetUp to write the text boxes. Clear
 * resets the list, totals and boxes so the dialog can be reused. The grid is bound to a
 * BindingList of Elements, whose two getter-only properties supply its columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace EvraRo
{
    public class SimpleLightDialog : System.Windows.Forms.Form
    {
        private BindingList<Elements> elemList;
        private double area;
        private double totalValue;
        private System.ComponentModel.Container components;

        public SimpleLightDialog()
            : base()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            elemList = new BindingList<Elements>();
            // Headers are set only after DataSource is assigned, because the columns are generated
            // from the properties of Elements.
            this.dataGridView1.DataSource = elemList;
            this.dataGridView1.Columns[0].HeaderText = "Nazwa";
            this.dataGridView1.Columns[0].Width = 180;
            this.dataGridView1.Columns[1].HeaderText = "Wartość";
            this.dataGridView1.Columns[1].Width = 100;
            area = 0;
            totalValue = 0;
        }

        public void Add(string name, double value, double _area)
        {
            Elements el = new Elements(name, value);
            this.elemList.Add(el);
            // The area is replaced on each call rather than summed, so SetUp uses the area from
            // the last Add, while values accumulate in totalValue.
            this.area = _area;
            this.totalValue += value;
        }

        public void Clear()
        {
            this.elemList.Clear();
            this.area = 0;
            this.totalValue = 0;
            this.txtArea.Text = "";
            // txtSolve is left as it is until the next SetUp.
            this.txtTotalValue.Text = "";
        }

        public void SetUp(double n, double k)
        {
            this.txtArea.Text = this.area.ToString();
            this.txtTotalValue.Text = this.totalValue.ToString();
            // With no elements, or with area or k at zero, the result shows "0" instead of
            // dividing by zero.
            if (elemList.Count > 0 && Math.Abs(this.area) > double.Epsilon &&  Math.Abs(k) > double.Epsilon)
            {
                // Example: 2 elements, total 300, n 1.5, area 50, k 0.6 give res1 =
                // 2*300*1.5*10000 = 9,000,000 and res2 = 9,000,000 / (50*0.6) = 300,000.
                double res1 = elemList.Count * this.totalValue * n * 10000;
                double res2 = res1 / (this.area * k);
                this.txtSolve.Text = res2.ToString();
            }
            else
                this.txtSolve.Text = "0";
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    IDisposable disposableList = elemList as IDisposable;
                    if (disposableList != null)
                    {
                        disposableList.Dispose();
                    }

                }
                finally
                {
                    // Runs in finally so the form's own resources are released even if disposing
                    // the components throws.
                    base.Dispose(true);
                }
            }
            else base.Dispose(false);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSolve = new System.Windows.Forms.TextBox();
            this.txtArea = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.txtTotalValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtSolve);
            this.panel1.Controls.Add(this.txtArea);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(409, 431);
            this.panel1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 405);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Powierzchnia:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(205, 405);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Średnia wartość";
            // 
            // txtSolve
            // 
            this.txtSolve.BackColor = System.Drawing.Color.Bisque;
            this.txtSolve.Location = new System.Drawing.Point(294, 402);
            this.txtSolve.Name = "txtSolve";
            this.txtSolve.Size = new System.Drawing.Size(100, 20);
            this.txtSolve.TabIndex = 2;
            // 
            // txtArea
            // 
            this.txtArea.Location = new System.Drawing.Point(91, 402);
            this.txtArea.Name = "txtArea";
            this.txtArea.Size = new System.Drawing.Size(79, 20);
            this.txtArea.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Controls.Add(this.txtTotalValue);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(385, 369);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Znalezione oprawy:";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(16, 19);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(353, 303);
            this.dataGridView1.TabIndex = 7;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // txtTotalValue
            // 
            this.txtTotalValue.BackColor = System.Drawing.Color.Linen;
            this.txtTotalValue.Enabled = false;
            this.txtTotalValue.Location = new System.Drawing.Point(279, 340);
            this.txtTotalValue.Name = "txtTotalValue";
            this.txtTotalValue.Size = new System.Drawing.Size(100, 20);
            this.txtTotalValue.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(178, 343);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Całkowita wartość:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(169, 441);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // SimpleLightDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 472);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Name = "SimpleLightDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wynik";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private Panel panel1;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private TextBox txtSolve;
        private TextBox txtArea;
        private TextBox txtTotalValue;
        private Label label3;
        private Button btnOK;
        private DataGridViewTextBoxColumn NameColumn;
        private DataGridViewTextBoxColumn ValueColumn;
        private DataGridView dataGridView1;


    };

    /// <summary>
    /// Values are set once in the constructor; the getter-only Name and Value properties are what
    /// the grid binds to.
    /// </summary>
    public class Elements {
        private double value;
        private string name;

        public Elements(string _name, double _value)
        {
            this.value = _value;
            this.name = _name;
        }

        public string Name {
            get {
                return this.name;
            }
        }

        public double Value {
            get 
            {
                return this.value;
            }
        }
    }
}
