// Replacement of the maker's DiversityWorkbench library for IxreZa: the administration of the
// users of the connected database (Settings.ConnectionString): lists the users with their roles,
// adds a login with password to a role, removes a user from a role.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DiversityWorkbench.Forms
{
    public class FormLoginAdministration : Form
    {
        internal const string UsersSql =
            "SELECT m.name AS UserName, r.name AS RoleName FROM sys.database_role_members rm " +
            "INNER JOIN sys.database_principals r ON rm.role_principal_id = r.principal_id " +
            "INNER JOIN sys.database_principals m ON rm.member_principal_id = m.principal_id ORDER BY m.name, r.name";
        internal const string RolesSql = "SELECT name FROM sys.database_principals WHERE type = 'R' ORDER BY name";
        internal const string LoginExistsSql = "SELECT COUNT(*) FROM sys.server_principals WHERE name = @name";
        internal const string UserExistsSql = "SELECT COUNT(*) FROM sys.database_principals WHERE name = @name";

        private readonly DataGridView _grid;
        private readonly TextBox _login;
        private readonly TextBox _password;
        private readonly ComboBox _role;
        private readonly Label _status;

        public FormLoginAdministration()
        {
            _grid = new DataGridView
            {
                Name = "dataGridViewUsers",
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            _login = new TextBox { Name = "textBoxLogin", Width = 120 };
            _password = new TextBox { Name = "textBoxPassword", Width = 120, UseSystemPasswordChar = true };
            _role = new ComboBox { Name = "comboBoxRole", Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            Button add = new Button { Name = "buttonAdd", Text = "Add to role", AutoSize = true };
            add.Click += (s, e) => Run(AddToRole);
            FlowLayoutPanel addRow = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, WrapContents = true };
            foreach (Control c in new Control[] { Caption("Login"), _login, Caption("Password"), _password, Caption("Role"), _role, add })
                addRow.Controls.Add(c);
            Panel body = new Panel();
            body.Controls.Add(_grid);
            body.Controls.Add(addRow);

            string database = "";
            try { database = new SqlConnectionStringBuilder(Settings.ConnectionString).InitialCatalog; }
            catch (ArgumentException) { }
            FlowLayoutPanel buttons = Ui.Layout(this, "Users and roles", "Users of the database " + database + " and their roles", body, new Size(680, 440));
            CancelButton = Ui.AddButton(buttons, "Close", DialogResult.Cancel);
            Ui.AddButton(buttons, "Remove from role", DialogResult.None, (s, e) => Run(RemoveFromRole)).Name = "buttonRemove";
            _status = Ui.AddStatus(buttons);

            Run(() =>
            {
                DataTable roles = new DataTable();
                FormFunctions.SqlFillTable(RolesSql, ref roles, "");
                _role.Items.AddRange(roles.Rows.Cast<DataRow>().Select(r => (object)r[0].ToString()).ToArray());
                if (_role.Items.Count > 0)
                    _role.SelectedIndex = 0;
                return "";
            });
        }

        private static Label Caption(string text) => new Label { Text = text, AutoSize = true, Margin = new Padding(3, 7, 0, 3) };

        /// <summary>Runs an action, shows its result or error in the status line, and reloads the user list.</summary>
        private void Run(Func<string> action)
        {
            try
            {
                _status.Text = action();
            }
            catch (Exception ex)
            {
                Ui.ShowError(_status, ex);
            }
            try
            {
                DataTable users = new DataTable();
                FormFunctions.SqlFillTable(UsersSql, ref users, "");
                _grid.DataSource = users;
            }
            catch (Exception ex)
            {
                Ui.ShowError(_status, ex);
            }
        }

        private string AddToRole()
        {
            string login = _login.Text.Trim();
            string role = _role.SelectedItem as string;
            if (login.Length == 0 || role == null)
                return "Please enter a login and choose a role";
            string result = "";
            using (SqlConnection connection = FormFunctions.Open(""))
            {
                if (Count(connection, LoginExistsSql, login) == 0)
                {
                    if (_password.Text.Length == 0)
                        return "Please enter a password for the new login " + login;
                    Execute(connection, "CREATE LOGIN " + Quote(login) + " WITH PASSWORD = N'" + _password.Text.Replace("'", "''") + "'");
                }
                else if (_password.Text.Length > 0)
                    result = " (the login existed, its password is unchanged)";
                if (Count(connection, UserExistsSql, login) == 0)
                    Execute(connection, "CREATE USER " + Quote(login) + " FOR LOGIN " + Quote(login));
                Execute(connection, "ALTER ROLE " + Quote(role) + " ADD MEMBER " + Quote(login));
            }
            _password.Clear();
            return login + " added to " + role + result;
        }

        private string RemoveFromRole()
        {
            DataGridViewRow row = _grid.SelectedRows.Cast<DataGridViewRow>().FirstOrDefault() ?? _grid.CurrentRow;
            if (row == null)
                return "Please select a user and role in the list";
            string user = row.Cells["UserName"].Value.ToString();
            string role = row.Cells["RoleName"].Value.ToString();
            using (SqlConnection connection = FormFunctions.Open(""))
                Execute(connection, "ALTER ROLE " + Quote(role) + " DROP MEMBER " + Quote(user));
            return user + " removed from " + role;
        }

        /// <summary>A name as a bracket-quoted identifier (names in DDL cannot be parameters).</summary>
        private static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";

        private static int Count(SqlConnection connection, string sql, string name)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@name", name);
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private static void Execute(SqlConnection connection, string sql)
        {
            using (SqlCommand command = new SqlCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
