// Replacement of the maker's DiversityWorkbench library for IxreZa: layout helpers shared by the
// library's forms (not part of the library's interface).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiversityWorkbench
{
    internal static class Ui
    {
        /// <summary>
        /// Lays a form out as a header text on top, the body filling the middle and a row of
        /// buttons at the bottom (right-aligned; the first button added is the rightmost).
        /// Returns the button row.
        /// </summary>
        internal static FlowLayoutPanel Layout(Form form, string title, string header, Control body, Size clientSize)
        {
            form.Text = title ?? "";
            form.ClientSize = clientSize;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Label label = new Label
            {
                Name = "labelHeader",
                Text = header ?? "",
                AutoSize = true,
                MaximumSize = new Size(clientSize.Width - 20, 0),
                Margin = new Padding(3, 3, 3, 6),
                Visible = !string.IsNullOrEmpty(header)
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
            body.Dock = body is TextBox tb && !tb.Multiline ? DockStyle.Top : DockStyle.Fill;
            table.Controls.Add(label, 0, 0);
            table.Controls.Add(body, 0, 1);
            table.Controls.Add(buttons, 0, 2);
            form.Controls.Add(table);
            return buttons;
        }

        internal static Button AddButton(FlowLayoutPanel row, string text, DialogResult result, EventHandler click = null)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(75, 0) };
            if (click != null)
                button.Click += click;
            row.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Adds OK and Cancel and makes them the form's accept and cancel buttons. OK runs onOk
        /// (if given) before it closes the form.
        /// </summary>
        internal static Button AddOkCancel(Form form, FlowLayoutPanel row, Action onOk = null)
        {
            form.CancelButton = AddButton(row, "Cancel", DialogResult.Cancel);
            Button ok = AddButton(row, "OK", DialogResult.None, (s, e) =>
            {
                onOk?.Invoke();
                form.DialogResult = DialogResult.OK;
            });
            form.AcceptButton = ok;
            return ok;
        }

        internal static Label AddStatus(FlowLayoutPanel row)
        {
            Label status = new Label { Name = "labelStatus", AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 8, 12, 3) };
            row.Controls.Add(status);
            return status;
        }

        /// <summary>Writes the error to the error log and shows the first line of its message in the status label.</summary>
        internal static void ShowError(Label status, Exception exception)
        {
            ExceptionHandling.WriteToErrorLogFile(exception);
            status.Text = exception.Message.Split('\r', '\n')[0];
        }

        /// <summary>Uses the image as the form's icon (ignored if it is not a bitmap).</summary>
        internal static void SetIcon(Form form, Image image)
        {
            if (!(image is Bitmap bitmap))
                return;
            try
            {
                form.Icon = Icon.FromHandle(bitmap.GetHicon());
            }
            catch (Exception)
            {
                // keep the default icon
            }
        }
    }
}
