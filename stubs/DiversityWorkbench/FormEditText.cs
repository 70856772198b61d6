// Replacement of the maker's DiversityWorkbench library for IxreZa: a dialog that shows a long
// text (e.g. SQL), wrapped, in a fixed-width font, to read and copy.
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public class FormEditText : Form
    {
        public FormEditText(string title, string text, bool readOnly)
        {
            TextBox textBox = new TextBox
            {
                Name = "textBoxText",
                Multiline = true,
                WordWrap = true,
                ScrollBars = ScrollBars.Vertical,
                ReadOnly = readOnly,
                Text = text ?? "",
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            FlowLayoutPanel buttons = Ui.Layout(this, title, "", textBox, new Size(640, 420));
            if (readOnly)
                CancelButton = AcceptButton = Ui.AddButton(buttons, "Close", DialogResult.OK);
            else
                Ui.AddOkCancel(this, buttons);
            Ui.AddButton(buttons, "Copy", DialogResult.None, (s, e) => { if (textBox.Text.Length > 0) Clipboard.SetText(textBox.Text); });
            textBox.Select(0, 0);
        }
    }
}
