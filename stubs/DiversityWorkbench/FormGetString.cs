// Replacement of the maker's DiversityWorkbench library for IxreZa: a dialog asking for a text.
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public class FormGetString : Form
    {
        private readonly TextBox _textBox;

        public FormGetString(string title, string header, string text, Image icon = null)
        {
            _textBox = new TextBox { Name = "textBoxString", Text = text ?? "" };
            Ui.AddOkCancel(this, Ui.Layout(this, title, header, _textBox, new Size(400, 130)));
            Ui.SetIcon(this, icon);
        }

        /// <summary>The text entered.</summary>
        public string String => _textBox.Text;
    }
}
