// Replacement of the maker's DiversityWorkbench library for IxreZa: a dialog to pick one row of a
// table from a list.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public class FormGetStringFromList : Form
    {
        private sealed class Item
        {
            public string Display { get; set; }
            public string Value { get; set; }
            public override string ToString() => Display;
        }

        private readonly List<Item> _items = new List<Item>();
        private readonly ListBox _listBox;
        private readonly TextBox _filter;

        /// <summary>
        /// Lists the rows of table, showing displayColumn and returning valueColumn. A column
        /// name is matched case-insensitively; if the table has no such column, the list is empty.
        /// initialValue selects the row with that value (or text). allowEmpty adds an empty entry
        /// on top, sorted sorts the list by its text (leading blanks ignored), showFilter adds a
        /// box whose text narrows the list.
        /// </summary>
        public FormGetStringFromList(DataTable table, string displayColumn, string valueColumn, string title, string header,
            string initialValue, bool allowEmpty, bool sorted, bool showFilter, Image icon = null)
        {
            table = table ?? new DataTable();
            int display = ColumnIndex(table, displayColumn);
            int value = ColumnIndex(table, valueColumn);
            if (display >= 0 && value >= 0)
                foreach (DataRow row in table.Rows)
                    _items.Add(new Item { Display = row[display].ToString(), Value = row[value].ToString() });
            if (sorted)
                _items.Sort((a, b) => string.Compare(a.Display.TrimStart(), b.Display.TrimStart(), StringComparison.CurrentCultureIgnoreCase));
            if (allowEmpty)
                _items.Insert(0, new Item { Display = "", Value = "" });

            _listBox = new ListBox { Name = "listBoxList", IntegralHeight = false, Dock = DockStyle.Fill };
            _filter = new TextBox { Name = "textBoxFilter", Dock = DockStyle.Top, Visible = showFilter };
            Panel body = new Panel();
            body.Controls.Add(_listBox);
            body.Controls.Add(_filter);
            Button ok = Ui.AddOkCancel(this, Ui.Layout(this, title, header, body, new Size(380, 420)));
            Ui.SetIcon(this, icon);

            _filter.TextChanged += (s, e) => Fill();
            _listBox.SelectedIndexChanged += (s, e) => ok.Enabled = _listBox.SelectedItem != null;
            _listBox.DoubleClick += (s, e) => { if (_listBox.SelectedItem != null) { DialogResult = DialogResult.OK; } };
            Fill();
            Item initial = _items.FirstOrDefault(i => i.Value == initialValue) ?? _items.FirstOrDefault(i => i.Display == initialValue);
            if (!string.IsNullOrEmpty(initialValue) && initial != null)
                _listBox.SelectedItem = initial;
            ok.Enabled = _listBox.SelectedItem != null;
        }

        /// <summary>The value of the chosen row ("" if none).</summary>
        public string SelectedValue => (_listBox.SelectedItem as Item)?.Value ?? "";

        private void Fill()
        {
            string filter = _filter.Text.Trim();
            _listBox.BeginUpdate();
            _listBox.Items.Clear();
            _listBox.Items.AddRange(_items.Where(i => filter.Length == 0 || i.Display.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0).ToArray<object>());
            _listBox.EndUpdate();
        }

        private static int ColumnIndex(DataTable table, string name)
        {
            return table.Columns.IndexOf(name);
        }
    }
}
