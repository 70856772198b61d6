// Stand-in for the external program DiversityCollection.exe that IxreZa's "Starten von
// DiversityCollection" launches: a window that shows the arguments it was given. The arguments
// of mode "singleUnit" are named: mode, server, port, database, specimen ID, unit ID.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiversityCollection
{
    internal static class Program
    {
        private static readonly string[] SingleUnitNames = { "Mode", "Server", "Port", "Database", "CollectionSpecimenID", "IdentificationUnitID" };

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ListView list = new ListView { Name = "listViewArguments", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Argument", 160);
            list.Columns.Add("Value", 260);
            bool singleUnit = args.Length > 0 && args[0] == "singleUnit";
            for (int i = 0; i < args.Length; i++)
            {
                string name = singleUnit && i < SingleUnitNames.Length ? SingleUnitNames[i] : (i + 1).ToString();
                list.Items.Add(new ListViewItem(new[] { name, args[i] }));
            }
            Label header = new Label
            {
                Dock = DockStyle.Top,
                Height = 28,
                Padding = new Padding(6, 0, 0, 0),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = args.Length == 0 ? "DiversityCollection (stand-in) was started without arguments" : "DiversityCollection (stand-in) was started with " + args.Length + " arguments"
            };
            Form form = new Form { Text = "DiversityCollection", ClientSize = new Size(460, 260), StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(list);
            form.Controls.Add(header);
            Application.Run(form);
        }
    }
}
