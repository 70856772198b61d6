// Replacement of the maker's DiversityWorkbench library for IxreZa: a dialog asking for a whole
// number.
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    public class FormGetInteger : Form
    {
        private readonly TextBox _textBox;

        /// <summary>hint, if not empty, is shown under the header.</summary>
        public FormGetInteger(int? value, string title, string header, string hint)
        {
            _textBox = new TextBox { Name = "textBoxInteger", Text = value?.ToString() ?? "" };
            string text = string.IsNullOrEmpty(hint) ? header : header + "\r\n" + hint;
            Ui.AddOkCancel(this, Ui.Layout(this, title, text, _textBox, new Size(360, 140)));
        }

        /// <summary>The number entered; null if the text is empty or not a whole number.</summary>
        public int? Integer
        {
            get
            {
                int value;
                return int.TryParse(_textBox.Text.Trim(), out value) ? value : (int?)null;
            }
        }

        public void setIcon(Image image)
        {
            Ui.SetIcon(this, image);
        }
    }
}
