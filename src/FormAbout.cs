using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxreZa
{
    /// <summary>
    /// Info about the program: name, version and purpose.
    /// </summary>
    public class FormAbout : Form
    {
        public FormAbout()
        {
            Label label = new Label
            {
                Dock = DockStyle.Fill,
                Name = "labelAbout",
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "IxreZa-Editor\r\nVersion " + Application.ProductVersion +
                    "\r\n\r\nBearbeitung der Funde der Pflanzenkartierung:\r\nSuche, Bestimmung, Status, Kopie, Export und Karte."
            };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Name = "buttonOK" };
            this.AcceptButton = buttonOK;
            this.ClientSize = new Size(360, 180);
            this.Controls.Add(label);
            this.Controls.Add(buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Info";
        }
    }
}
