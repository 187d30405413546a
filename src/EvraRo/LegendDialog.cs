/*
 * Lists blocks in a modal grid where the user ticks which ones go into a legend and edits each
 * one's text. Callers add one row per block with Add, show the form, and after OK read GetOption,
 * which turns the rows back into a block-to-text map. Add and GetOption both rely on the column
 * order: tick at 0, block name at 1, text at 2.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvraRo
{
    /// <summary>
    /// Opcje legendy: bloki rysunku, które z nich wchodzą do legendy i z jakim opisem.
    /// </summary>
    public class LegendDialog : Form
    {
        private DataGridView blockGrid;
        private Button btnOK;
        private Button btnCancel;

        public LegendDialog()
        {
            this.blockGrid = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            // Because users cannot add rows, the grid has no empty new-row line. A null block cell
            // from such a line would make the dictionary indexer in GetOption throw.
            this.blockGrid.AllowUserToAddRows = false;
            this.blockGrid.AllowUserToDeleteRows = false;
            this.blockGrid.Location = new System.Drawing.Point(8, 8);
            this.blockGrid.Size = new System.Drawing.Size(400, 240);
            this.blockGrid.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "W legendzie", Width = 80 });
            this.blockGrid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Blok", ReadOnly = true, Width = 120 });
            this.blockGrid.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Opis", Width = 150 });
            // Clicking a button ends ShowDialog with that button's DialogResult. With the control
            // box off, these two buttons are the form's only way to close.
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(242, 256);
            this.btnOK.Text = "&OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(333, 256);
            this.btnCancel.Text = "&Anuluj";
            this.ClientSize = new System.Drawing.Size(416, 288);
            this.Controls.Add(this.blockGrid);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Opcje legendy";
        }

        public void Add(string block, bool inLegend, string text)
        {
            this.blockGrid.Rows.Add(inLegend, block, text);
        }

        /// <summary>
        /// Each block with its text when it goes into the legend, with null when it does not.
        /// </summary>
        public Dictionary<string, string> GetOption()
        {
            Dictionary<string, string> option = new Dictionary<string, string>();
            // Rows are read in grid order, so a repeated block name keeps the last row's value.
            // Only a boxed true counts as ticked. For example, rows (true, "A", null) and (false,
            // "B", "x") give A → "" and B → null.
            foreach (DataGridViewRow row in this.blockGrid.Rows)
                option[(string)row.Cells[1].Value] = true.Equals(row.Cells[0].Value) ? (string)row.Cells[2].Value ?? "" : null;
            return option;
        }
    }
}
