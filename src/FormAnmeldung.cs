using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxreZa
{
    /// <summary>
    /// Login dialog: asks for login and password, or for the trusted (Windows) login.
    /// </summary>
    public class FormAnmeldung : Form
    {
        private TextBox textBoxLogin;
        private TextBox textBoxPW;
        private CheckBox checkBoxTrusted;

        public FormAnmeldung(string Login)
        {
            this.InitializeComponent();
            this.textBoxLogin.Text = Login;
            // With a known login the cursor starts in the password box.
            if (Login.Length > 0)
            {
                this.ActiveControl = this.textBoxPW;
            }
        }

        private void InitializeComponent()
        {
            this.textBoxLogin = new TextBox { Dock = DockStyle.Fill, Name = "textBoxLogin" };
            this.textBoxPW = new TextBox { Dock = DockStyle.Fill, Name = "textBoxPW", UseSystemPasswordChar = true };
            this.checkBoxTrusted = new CheckBox { Dock = DockStyle.Fill, Name = "checkBoxTrusted", Text = "Windows-Anmeldung" };
            this.checkBoxTrusted.CheckedChanged += (s, e) =>
            {
                this.textBoxLogin.Enabled = !this.checkBoxTrusted.Checked;
                this.textBoxPW.Enabled = !this.checkBoxTrusted.Checked;
            };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right, Name = "buttonOK" };
            Button buttonCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Left, Name = "buttonCancel" };
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(6) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.Controls.Add(new Label { Text = "Login:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 0);
            panel.Controls.Add(this.textBoxLogin, 1, 0);
            panel.Controls.Add(new Label { Text = "Passwort:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight }, 0, 1);
            panel.Controls.Add(this.textBoxPW, 1, 1);
            panel.Controls.Add(this.checkBoxTrusted, 1, 2);
            panel.Controls.Add(buttonOK, 0, 3);
            panel.Controls.Add(buttonCancel, 1, 3);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(320, 130);
            this.Controls.Add(panel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAnmeldung";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Anmeldung";
        }

        public string Login()
        {
            return this.checkBoxTrusted.Checked ? "" : this.textBoxLogin.Text.Trim();
        }

        public string PW()
        {
            return this.checkBoxTrusted.Checked ? "" : this.textBoxPW.Text;
        }

        public bool IsTrusted()
        {
            return this.checkBoxTrusted.Checked;
        }
    }
}
