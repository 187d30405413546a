/*
 * Shows a modal dialog where the user picks a main entry and a circuit from lists that the caller
 * fills beforehand. The caller passes null-terminated character buffers through InsertItem and
 * then shows the dialog. On Shown, the collected main entries fill the first list. Selecting a
 * main entry fills the circuit list with distinct circuit numbers. Selecting a circuit lists the
 * element names that share that number. OK stores both selections and Cancel stores empty strings;
 * GetResult reads them once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvraRo
{
    public partial class NumberingDialog : Form
    {
        /// <summary>
        /// Holds every inserted element, across all main entries; both selection handlers scan the
        /// whole list.
        /// </summary>
        private List<ElemBase> elementsList;
        private List<string> mainList;
        /// <summary>
        /// Set only by the OK or Cancel handlers, so GetResult returns null before either button is
        /// clicked.
        /// </summary>
        private string resultMain;
        private string resultSub;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox elemName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox elemSub;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox elemMain;
        private System.ComponentModel.Container components;

		/// <summary>
        /// Pobranie wyniku działania okna dialogowego
		/// </summary>
		/// <param name="_resultMain">rozdzielnica</param>
		/// <param name="_resultSub">obwody (numerowane) w rozdzielnicy</param>
		public void GetResult(ref string _resultMain, ref string _resultSub)
        {
            _resultMain = resultMain;
            _resultSub = resultSub;
        }

        /// <summary>
        /// Counts characters up to the first '\0'; the pointer must be non-null and terminated, or
        /// the loop reads past the buffer.
        /// </summary>
        private static unsafe int wcslen(char* text)
        {
            int length = 0;
            while (text[length] != '\0')
            {
                length++;
            }
            return length;
        }

		/// <summary>
        /// Dodawanie elementu do okna dialogowego
		/// </summary>
		/// <param name="_main">nazwa rozdzielnicy</param>
		/// <param name="_sub">numer obwodu</param>
		/// <param name="_name">nazwa elementu w obwodzie</param>
		public unsafe void InsertItem(char *_main, char *_sub, char *_name)
        {
            // A non-empty main string wins and the other arguments are ignored; for example ("A",
            // "1", "X") adds only "A". An element needs a non-null _sub and a non-empty _name,
            // while _sub itself may be empty.
            if (_main != null && wcslen(_main) > 0)
            {
                mainList.Add(new string(_main));
            }
            else if (_sub != null && _name != null && wcslen(_name) > 0)
            {
                ElemBase _e = new ElemBase();
                _e.CopyString(_sub, _name);
                elementsList.Add(_e);
            }
        }

		/// <summary>
        /// Czyszczenie elementów w oknie dialogowym
		/// </summary>
        public void ClearItems()
        {
            // Clears both the visible lists and the backing data so the dialog can be refilled;
            // stored results are left as they are.
            elemMain.Items.Clear();
            elemSub .Items.Clear();
            elemName.Items.Clear();
            mainList.Clear();
            elementsList.Clear();
        }

		/// <summary>
        /// Konstruktor okna dialogowego
		/// </summary>
        public NumberingDialog() 
        {
            // If InitializeComponent or list creation throws, the finally block disposes the
            // partly built form before the exception propagates.
            bool isSuccess = false;
            try
            {
                InitializeComponent();
                elementsList = new List<ElemBase>();
                mainList = new List<string>();
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeMembers()
        {
            IDisposable elements = elementsList as IDisposable;
            if (elements != null) elements.Dispose();
            IDisposable mains = mainList as IDisposable;
            if (mains != null) mains.Dispose();
            if (components != null) components.Dispose();
        }

        /// <summary>
        /// The finally block ensures the base form is disposed even if disposing members throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeMembers();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Pairs a circuit number with an element name; x, y and z start at -1.
        /// </summary>
        private class ElemBase : System.IDisposable
        {
            public string _elemSub;
            public string _elemName;
            public int x;
            public int y;
            public int z;

            public ElemBase()
            {
                _elemSub = null;
                _elemName = null;
                x = -1;
                y = -1;
                z = -1;
            }

            public unsafe void CopyString(char *_sub, char *_name)
            {
                _elemSub = new string(_sub);
                _elemName = new string(_name);
            }

            protected virtual void Dispose(bool disposing)
            {
            }

            public void Dispose()
            {
                // Virtual call to Dispose(true) 
                Dispose(true);
                // No finalization required 
                GC.SuppressFinalize(this);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.elemName = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.elemSub = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.elemMain = new System.Windows.Forms.ListBox();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(280, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Anuluj";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(189, 268);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(143, 168, 198);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(545, 262);
            this.panel1.TabIndex = 5;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.elemName);
            this.groupBox3.ForeColor = System.Drawing.Color.Navy;
            this.groupBox3.Location = new System.Drawing.Point(364, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(172, 245);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Elementy";
            // 
            // elemName
            // 
            this.elemName.Dock = System.Windows.Forms.DockStyle.Top;
            this.elemName.Enabled = false;
            this.elemName.FormattingEnabled = true;
            this.elemName.Location = new System.Drawing.Point(3, 16);
            this.elemName.Name = "elemName";
            this.elemName.Size = new System.Drawing.Size(166, 225);
            this.elemName.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.elemSub);
            this.groupBox2.ForeColor = System.Drawing.Color.Navy;
            this.groupBox2.Location = new System.Drawing.Point(186, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(172, 245);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Obwody";
            // 
            // elemSub
            // 
            this.elemSub.Dock = System.Windows.Forms.DockStyle.Top;
            this.elemSub.FormattingEnabled = true;
            this.elemSub.Location = new System.Drawing.Point(3, 16);
            this.elemSub.Name = "elemSub";
            this.elemSub.Size = new System.Drawing.Size(166, 225);
            this.elemSub.TabIndex = 1;
            this.elemSub.SelectedIndexChanged += new System.EventHandler(this.elemSub_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.elemMain);
            this.groupBox1.ForeColor = System.Drawing.Color.Navy;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 245);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rozdzielnie";
            // 
            // elemMain
            // 
            this.elemMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.elemMain.FormattingEnabled = true;
            this.elemMain.Location = new System.Drawing.Point(3, 16);
            this.elemMain.Name = "elemMain";
            this.elemMain.Size = new System.Drawing.Size(166, 225);
            this.elemMain.TabIndex = 0;
            this.elemMain.SelectedIndexChanged += new System.EventHandler(this.elemMain_SelectedIndexChanged);
            // 
            // NumberingDialog
            // 
            System.Drawing.SizeF _autoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleDimensions = _autoScaleDimensions;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(545, 297);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Name = "NumberingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Numeracja obwodów";
            this.Shown += new System.EventHandler(this.NumberingDialog_Shown);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        /// <summary>
        /// Rebuilds the main list on each showing, so items inserted before ShowDialog appear.
        /// </summary>
        private void NumberingDialog_Shown(object sender, EventArgs e)
        {
            elemMain.Items.Clear();
            foreach (string main in mainList)
                elemMain.Items.Add(main);
        }

        private void elemMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            elemSub.Items.Clear();
            elemName.Items.Clear();
            // Lists circuits from every element, whichever main entry is selected; Contains
            // removes duplicates in first-seen order, so circuits "1", "2", "1" appear as "1",
            // "2".
            foreach (ElemBase element in elementsList)
                if (!elemSub.Items.Contains(element._elemSub))
                    elemSub.Items.Add(element._elemSub);
        }

        private void elemSub_SelectedIndexChanged(object sender, EventArgs e)
        {
            elemName.Items.Clear();
            // The == operator on strings compares by value, so every element whose circuit number
            // matches the selected text is listed.
            foreach (ElemBase element in elementsList)
                if (element._elemSub == (string)elemSub.SelectedItem)
                    elemName.Items.Add(element._elemName);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, so either result can be null after
            // OK.
            resultMain = (string)elemMain.SelectedItem;
            resultSub = (string)elemSub.SelectedItem;
            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            resultMain = "";
            resultSub = "";
            DialogResult = DialogResult.Cancel;
        }
    }
}
