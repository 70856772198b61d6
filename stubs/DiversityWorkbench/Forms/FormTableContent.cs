// Replacement of the maker's DiversityWorkbench library for IxreZa: a window that shows the
// content of a table and can save it as a tab-separated text file.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DiversityWorkbench.WorkbenchResources;

namespace DiversityWorkbench.Forms
{
    public class FormTableContent : Form
    {
        private readonly DataTable _table;
        private readonly Label _status;

        /// <summary>With allowSave the window offers to save the table as a tab-separated file.</summary>
        public FormTableContent(string title, string header, DataTable table, bool allowSave)
        {
            _table = table ?? new DataTable();
            DataGridView grid = new DataGridView
            {
                Name = "dataGridViewContent",
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
                DataSource = _table
            };
            FlowLayoutPanel buttons = Ui.Layout(this, title, header, grid, new Size(800, 500));
            MinimizeBox = true;
            CancelButton = Ui.AddButton(buttons, "Close", DialogResult.Cancel, (s, e) => Close());
            if (allowSave)
                Ui.AddButton(buttons, "Save ...", DialogResult.None, (s, e) => Save());
            _status = Ui.AddStatus(buttons);
            _status.Text = _table.Rows.Count + " rows";
        }

        public void setIcon(Image image)
        {
            Ui.SetIcon(this, image);
        }

        private void Save()
        {
            string folder = WorkbenchDirectory.Folder(WorkbenchDirectory.FolderType.Results);
            string name = _table.TableName.Length > 0 ? _table.TableName : Text;
            using (SaveFileDialog dialog = new SaveFileDialog
            {
                Filter = "Text files|*.txt|All files|*.*",
                FileName = string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)) + ".txt",
                OverwritePrompt = true
            })
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    dialog.InitialDirectory = folder;
                }
                catch (Exception)
                {
                    // start wherever the dialog starts
                }
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    WriteText(dialog.FileName);
                    _status.Text = _table.Rows.Count + " rows saved in " + dialog.FileName;
                }
                catch (Exception ex)
                {
                    Ui.ShowError(_status, ex);
                }
            }
        }

        /// <summary>
        /// Writes the column names and then the rows, one line each, fields separated by tabs
        /// (tabs and line breaks inside values become blanks), in UTF-8.
        /// </summary>
        private void WriteText(string path)
        {
            Func<object, string> field = v => (v == null || v is DBNull ? "" : v.ToString()).Replace("\t", " ").Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", _table.Columns.Cast<DataColumn>().Select(c => field(c.ColumnName))));
            foreach (DataRow row in _table.Rows)
                text.AppendLine(string.Join("\t", row.ItemArray.Select(field)));
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
        }
    }
}
