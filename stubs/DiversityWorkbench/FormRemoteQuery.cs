// Replacement of the maker's DiversityWorkbench library for IxreZa: a window that shows the
// record a module URI names; here the reference of a DiversityReferences URI.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public class FormRemoteQuery : Form
    {
        public FormRemoteQuery(string uri, Reference reference)
        {
            ListView list = new ListView { Name = "listViewRecord", View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            list.Columns.Add("Field", 110);
            list.Columns.Add("Value", 420);
            FlowLayoutPanel buttons = Ui.Layout(this, "Reference", uri, list, new Size(560, 260));
            CancelButton = AcceptButton = Ui.AddButton(buttons, "Close", DialogResult.OK);
            Label status = Ui.AddStatus(buttons);

            int? refID = Reference.RefID(uri);
            if (refID == null)
            {
                status.Text = "The URI does not end in a reference number";
                return;
            }
            try
            {
                DataTable record = reference.Record(refID.Value);
                if (record.Rows.Count == 0)
                {
                    status.Text = "No reference " + refID + " in " + reference.ServerConnection.DatabaseName;
                    return;
                }
                foreach (DataColumn column in record.Columns)
                    list.Items.Add(new ListViewItem(new[] { column.ColumnName, record.Rows[0][column].ToString() }));
            }
            catch (Exception ex)
            {
                Ui.ShowError(status, ex);
            }
        }
    }
}
