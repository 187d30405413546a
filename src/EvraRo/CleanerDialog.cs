/*
 * Modal options form whose checkboxes and colour list GetOption packs into one integer. Start
 * closes it with OK and Koniec with Cancel, so a caller checks the dialog result before reading
 * the options.
 */
namespace EvraRo
{
    public class CleanerDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox opDimension;
        private System.Windows.Forms.CheckBox opArch;
        private System.Windows.Forms.CheckBox opZero;
        private System.Windows.Forms.CheckBox opColor;
        private System.Windows.Forms.CheckBox opPline;
        private System.Windows.Forms.CheckBox opLTScale;
        private System.Windows.Forms.CheckBox opZZero;
        private System.Windows.Forms.CheckBox opSimplex;
        private System.Windows.Forms.CheckBox opAnsi;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.Button btEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbColors;
        private System.ComponentModel.Container components = null;

        public CleanerDialog()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Bits 0 to 8 hold the nine checkboxes in declaration order, and bits from 9 up hold the
        /// colour list index. For example, Arch and LTScale checked with index 2 gives
        /// 2|32|(2&lt;&lt;9) = 1058.
        /// </summary>
        public int GetOption()
        {
            int option = 0;
            // Plain assignment works like the |= below because option is still 0 here.
            if (this.opDimension.Checked) option = 1;
            if (this.opArch.Checked) option |= 2;
            if (this.opZero.Checked) option |= 4;
            if (this.opColor.Checked) option |= 8;
            if (this.opPline.Checked) option |= 16;
            if (this.opLTScale.Checked) option |= 32;
            if (this.opZZero.Checked) option |= 64;
            if (this.opSimplex.Checked) option |= 128;
            if (this.opAnsi.Checked) option |= 256;
            // SelectedIndex is -1 when no item is selected, and -1 << 9 sets every bit from 9
            // upward.
            return this.cmbColors.SelectedIndex << 9 | option;
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanerDialog));
            this.opDimension = new System.Windows.Forms.CheckBox();
            this.opArch = new System.Windows.Forms.CheckBox();
            this.opZero = new System.Windows.Forms.CheckBox();
            this.opColor = new System.Windows.Forms.CheckBox();
            this.opPline = new System.Windows.Forms.CheckBox();
            this.opLTScale = new System.Windows.Forms.CheckBox();
            this.opZZero = new System.Windows.Forms.CheckBox();
            this.opSimplex = new System.Windows.Forms.CheckBox();
            this.opAnsi = new System.Windows.Forms.CheckBox();
            this.btStart = new System.Windows.Forms.Button();
            this.btEnd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbColors = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // opDimension
            // 
            this.opDimension.AutoSize = true;
            this.opDimension.BackColor = System.Drawing.Color.White;
            this.opDimension.Location = new System.Drawing.Point(25, 121);
            this.opDimension.Name = "opDimension";
            this.opDimension.Size = new System.Drawing.Size(91, 17);
            this.opDimension.TabIndex = 0;
            this.opDimension.Text = "Usuń wymiary";
            this.opDimension.UseVisualStyleBackColor = false;
            // 
            // opArch
            // 
            this.opArch.AutoSize = true;
            this.opArch.BackColor = System.Drawing.Color.White;
            this.opArch.Location = new System.Drawing.Point(25, 153);
            this.opArch.Name = "opArch";
            this.opArch.Size = new System.Drawing.Size(112, 17);
            this.opArch.TabIndex = 1;
            this.opArch.Text = "Przedrostek arch_";
            this.opArch.UseVisualStyleBackColor = false;
            // 
            // opZero
            // 
            this.opZero.AutoSize = true;
            this.opZero.BackColor = System.Drawing.Color.White;
            this.opZero.Location = new System.Drawing.Point(25, 185);
            this.opZero.Name = "opZero";
            this.opZero.Size = new System.Drawing.Size(126, 17);
            this.opZero.TabIndex = 2;
            this.opZero.Text = "Warstwa 0 -> zerowa";
            this.opZero.UseVisualStyleBackColor = false;
            // 
            // opColor
            // 
            this.opColor.AutoSize = true;
            this.opColor.BackColor = System.Drawing.Color.White;
            this.opColor.Location = new System.Drawing.Point(25, 217);
            this.opColor.Name = "opColor";
            this.opColor.Size = new System.Drawing.Size(187, 17);
            this.opColor.TabIndex = 3;
            this.opColor.Text = "Zmiana koloru obiektu na ByLayer";
            this.opColor.UseVisualStyleBackColor = false;
            // 
            // opPline
            // 
            this.opPline.AutoSize = true;
            this.opPline.BackColor = System.Drawing.Color.White;
            this.opPline.Location = new System.Drawing.Point(25, 249);
            this.opPline.Name = "opPline";
            this.opPline.Size = new System.Drawing.Size(125, 17);
            this.opPline.TabIndex = 4;
            this.opPline.Text = "Szerokość polilini = 0";
            this.opPline.UseVisualStyleBackColor = false;
            // 
            // opLTScale
            // 
            this.opLTScale.AutoSize = true;
            this.opLTScale.BackColor = System.Drawing.Color.White;
            this.opLTScale.Location = new System.Drawing.Point(25, 281);
            this.opLTScale.Name = "opLTScale";
            this.opLTScale.Size = new System.Drawing.Size(87, 17);
            this.opLTScale.TabIndex = 5;
            this.opLTScale.Text = "LT Scale = 1";
            this.opLTScale.UseVisualStyleBackColor = false;
            // 
            // opZZero
            // 
            this.opZZero.AutoSize = true;
            this.opZZero.BackColor = System.Drawing.Color.White;
            this.opZZero.Location = new System.Drawing.Point(25, 313);
            this.opZZero.Name = "opZZero";
            this.opZZero.Size = new System.Drawing.Size(116, 17);
            this.opZZero.TabIndex = 6;
            this.opZZero.Text = "Współrzędna z = 0";
            this.opZZero.UseVisualStyleBackColor = false;
            // 
            // opSimplex
            // 
            this.opSimplex.AutoSize = true;
            this.opSimplex.BackColor = System.Drawing.Color.White;
            this.opSimplex.Location = new System.Drawing.Point(26, 345);
            this.opSimplex.Name = "opSimplex";
            this.opSimplex.Size = new System.Drawing.Size(126, 17);
            this.opSimplex.TabIndex = 7;
            this.opSimplex.Text = "Czcionka simplex.shx";
            this.opSimplex.UseVisualStyleBackColor = false;
            // 
            // opAnsi
            // 
            this.opAnsi.AutoSize = true;
            this.opAnsi.BackColor = System.Drawing.Color.White;
            this.opAnsi.Location = new System.Drawing.Point(25, 377);
            this.opAnsi.Name = "opAnsi";
            this.opAnsi.Size = new System.Drawing.Size(199, 17);
            this.opAnsi.TabIndex = 8;
            this.opAnsi.Text = "Strona kodowa czcionek ANSI 1250";
            this.opAnsi.UseVisualStyleBackColor = false;
            // 
            // btStart
            // 
            this.btStart.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btStart.Location = new System.Drawing.Point(25, 416);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(199, 39);
            this.btStart.TabIndex = 9;
            this.btStart.Text = "Start";
            this.btStart.UseVisualStyleBackColor = true;
            // 
            // btEnd
            // 
            this.btEnd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btEnd.Location = new System.Drawing.Point(279, 416);
            this.btEnd.Name = "btEnd";
            this.btEnd.Size = new System.Drawing.Size(121, 39);
            this.btEnd.TabIndex = 10;
            this.btEnd.Text = "Koniec";
            this.btEnd.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(276, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 18);
            this.label1.TabIndex = 11;
            this.label1.Text = "Kolor obiektu";
            // 
            // cmbColors
            // 
            this.cmbColors.FormattingEnabled = true;
            this.cmbColors.Items.AddRange(new object[] {
            "Brak Zmian",
            "Czerwony",
            "Żółty",
            "Zielony",
            "Błękitny",
            "Niebieski",
            "Fioletowy",
            "Biały",
            "Szary"});
            this.cmbColors.Location = new System.Drawing.Point(279, 181);
            this.cmbColors.Name = "cmbColors";
            this.cmbColors.Size = new System.Drawing.Size(121, 21);
            this.cmbColors.TabIndex = 12;
            this.cmbColors.Text = "Brak Zmian";
            // 
            // CleanerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(413, 467);
            this.ControlBox = false;
            this.Controls.Add(this.cmbColors);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btEnd);
            this.Controls.Add(this.btStart);
            this.Controls.Add(this.opAnsi);
            this.Controls.Add(this.opSimplex);
            this.Controls.Add(this.opZZero);
            this.Controls.Add(this.opLTScale);
            this.Controls.Add(this.opPline);
            this.Controls.Add(this.opColor);
            this.Controls.Add(this.opZero);
            this.Controls.Add(this.opArch);
            this.Controls.Add(this.opDimension);
            this.Name = "CleanerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Opcje przygotowania podkładu architektonicznego";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
