// Replacement of the maker's DiversityWorkbench library for IxreZa: a dialog showing the parts of
// a ServerConnection; the user can change server, port, login and password, and OK writes them
// back into the ServerConnection.
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench.Forms
{
    public class FormConnectToDatabase : Form
    {
        public FormConnectToDatabase(ServerConnection serverConnection)
        {
            TableLayoutPanel fields = new TableLayoutPanel { ColumnCount = 2, RowCount = 5 };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            TextBox server = AddField(fields, "Server", "textBoxServer", serverConnection.DatabaseServer);
            NumericUpDown port = new NumericUpDown { Name = "numericUpDownPort", Minimum = 1, Maximum = 65535, Value = serverConnection.Port, Width = 80 };
            AddField(fields, "Port", port);
            TextBox database = AddField(fields, "Database", "textBoxDatabase", serverConnection.DatabaseName);
            database.ReadOnly = true;
            TextBox login = AddField(fields, "Login", "textBoxLogin", serverConnection.LoginName);
            TextBox password = AddField(fields, "Password", "textBoxPassword", serverConnection.Password);
            password.UseSystemPasswordChar = true;

            FlowLayoutPanel buttons = Ui.Layout(this, "Connect to database", "Connection to the database " + serverConnection.DatabaseName, fields, new Size(380, 230));
            Ui.AddOkCancel(this, buttons, () =>
            {
                serverConnection.DatabaseServer = server.Text.Trim();
                serverConnection.Port = (int)port.Value;
                serverConnection.LoginName = login.Text.Trim();
                serverConnection.Password = password.Text;
            });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
        }

        private static TextBox AddField(TableLayoutPanel fields, string label, string name, string text)
        {
            TextBox textBox = new TextBox { Name = name, Text = text ?? "" };
            AddField(fields, label, textBox);
            return textBox;
        }

        private static void AddField(TableLayoutPanel fields, string label, Control control)
        {
            int row = fields.Controls.Count / 2;
            if (!(control is NumericUpDown))
                control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            fields.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            fields.Controls.Add(control, 1, row);
        }
    }
}
