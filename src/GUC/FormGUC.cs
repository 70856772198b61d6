/*
 * Window for the Arten page. The constructor fills two combo boxes with DTN's cached table name
 * lists, and two buttons run DTN's transfer procedures under a wait cursor. Two magnifier buttons
 * open a preview of the chosen table. Both previews go through ShowDetails, which takes its row
 * limit from the numeric box beside the combo box.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace IxreZa.GUC
{
    public partial class FormGUC : Form
    {
        public FormGUC()
        {
            InitializeComponent();
            // Both combo boxes are filled once here, and since DTN keeps its lists, reopening the
            // form shows the same names.
            this.initArten();
        }

        private void initArten()
        {
            foreach (string t in IxreZa.GUC.Arten.DTN.TaxonTables())
                this.comboBoxGucArtenTransferVonTNT.Items.Add(t);
            foreach (string t in IxreZa.GUC.Arten.DTN.ArtcodeTables())
                this.comboBoxGucArtcode.Items.Add(t);

        }

        private void buttonArtenInfo_Click(object sender, EventArgs e)
        {
            try
            {
                // The path is relative, so it is resolved against the current working directory;
                // if the file is missing, the click does nothing.
                string FilePath = ".\\GUC\\Arten\\DokuArten.html";
                System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);
                if (fi.Exists)
                {
                    System.Diagnostics.Process.Start(FilePath);
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        private void buttonGucArtenTransferVonTNTDetails_Click(object sender, EventArgs e)
        {
            // Text is used rather than the selected item, so a name typed into the combo box is
            // also accepted.
            string Table = this.comboBoxGucArtenTransferVonTNT.Text;
            this.ShowDetails(Table, (int)this.numericUpDownGucArtenTransferVonTNT.Value);
        }

        private void buttonGucArtenTransferVonTNT_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            IxreZa.GUC.Arten.DTN.TransferFromTNT();
            this.Cursor = Cursors.Default;
        }

        private void buttonGucArtenTransferInArtcode_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            IxreZa.GUC.Arten.DTN.TransferToArtcodeTemp();
            this.Cursor = Cursors.Default;
       }

        private void buttonGucArtcode_Click(object sender, EventArgs e)
        {
            string Table = this.comboBoxGucArtcode.Text;
            this.ShowDetails(Table, (int)this.numericUpDownGucArtcode.Value);
        }

        private void ShowDetails(string Table, int Top)
        {
            // An empty combo box text stops here with an error message before any query runs.
            if (Table.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Bitte eine Tabelle auswählen", "Tabelle?", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            DataTable dt = IxreZa.GUC.Arten.DTN.TableContent(Table, Top);
            // The title needs a second query for the full row count; e.g. Top 100 with 2500 rows
            // in TaxonX gives First 100 datasets of 2500 in TaxonX.
            DiversityWorkbench.Forms.FormTableContent f = new DiversityWorkbench.Forms.FormTableContent(Table, 
                "First " + Top.ToString() + " datasets of " + IxreZa.GUC.Arten.DTN.TableCount(Table).ToString() + " in " + Table, dt, false);
            f.Width = this.Width - 10;
            f.Height = this.Height - 10;
            f.StartPosition = FormStartPosition.CenterParent;
            this.Cursor = Cursors.Default;
            f.Show();
        }

        private void buttonArtcodeExport_Click(object sender, EventArgs e)
        {
            MessageBox.Show("ToDo");
        }
    }
}
