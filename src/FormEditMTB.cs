using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxreZa
{
    /// <summary>
    /// Edits a TK25 sheet ("MTB") number and its quadrant 1 to 4.
    /// </summary>
    public class FormEditMTB : Form
    {
        private NumericUpDown numericUpDownTK;
        private NumericUpDown numericUpDownQuadrant;

        public FormEditMTB(int TK, int Quadrant)
        {
            this.InitializeComponent();
            this.numericUpDownTK.Value = Math.Max(this.numericUpDownTK.Minimum, Math.Min(this.numericUpDownTK.Maximum, TK));
            this.numericUpDownQuadrant.Value = Math.Max(this.numericUpDownQuadrant.Minimum, Math.Min(this.numericUpDownQuadrant.Maximum, Quadrant));
        }

        private void InitializeComponent()
        {
            this.numericUpDownTK = new NumericUpDown { Minimum = 101, Maximum = 9999, Dock = DockStyle.Fill, Name = "numericUpDownTK" };
            this.numericUpDownQuadrant = new NumericUpDown { Minimum = 1, Maximum = 4, Dock = DockStyle.Fill, Name = "numericUpDownQuadrant" };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right, Name = "buttonOK" };
            Button buttonCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Left, Name = "buttonCancel" };
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(6) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.Controls.Add(new Label { Text = "TK25:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 0);
            panel.Controls.Add(this.numericUpDownTK, 1, 0);
            panel.Controls.Add(new Label { Text = "Quadrant:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 1);
            panel.Controls.Add(this.numericUpDownQuadrant, 1, 1);
            panel.Controls.Add(buttonOK, 0, 2);
            panel.Controls.Add(buttonCancel, 1, 2);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(260, 100);
            this.Controls.Add(panel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditMTB";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "TK25 / Quadrant bearbeiten";
        }

        public int TK()
        {
            return (int)this.numericUpDownTK.Value;
        }

        public int Quadrant()
        {
            return (int)this.numericUpDownQuadrant.Value;
        }
    }
}
