using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// Opens the main window the way Program.Main does and works it through its own handlers.
    /// </summary>
    public static class MainWindow
    {
        /// <summary>
        /// Starts the main window as the given user, who picks the database at start-up.
        /// </summary>
        public static FormIxreZa Open(string Login = StandIn.Admin, string Password = StandIn.AdminPassword, string Database = Connection.DatabaseTest)
        {
            Properties.Settings.Default.SelectedProject = -1;
            Connection.setLogin(Login);
            Connection.setPassword(Password);
            Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => Pick(f, Database));
            FormIxreZa form = Ui.Run(() =>
            {
                FormIxreZa f = new FormIxreZa();
                f.Show();
                return f;
            });
            Ui.AssertAnswered();
            return form;
        }

        /// <summary>
        /// Selects the list entry with that text in a FormGetStringFromList.
        /// </summary>
        public static void Pick(DiversityWorkbench.FormGetStringFromList f, string Text)
        {
            ListBox list = Ui.Find<ListBox>(f, "listBoxList");
            list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(Text);
        }

        public static void ChooseProject(FormIxreZa form, string Project)
        {
            Ui.Run(() =>
            {
                ComboBox box = Ui.Field<ComboBox>(form, "comboBoxProject");
                box.SelectedIndex = box.FindStringExact(Project);
                Ui.Call(form, "comboBoxProject_SelectionChangeCommitted", null, null);
            });
        }

        /// <summary>
        /// Types the taxon, opens the list and chooses its first entry, sets the filters and
        /// searches; returns the listed finds.
        /// </summary>
        public static DataTable Search(FormIxreZa form, string Taxon, bool Synonyms = false, bool Hierarchy = false, string TK = "", string Status = "")
        {
            return Ui.Run(() =>
            {
                ComboBox taxon = Ui.Field<ComboBox>(form, "comboBoxTaxon");
                taxon.Text = Taxon;
                Ui.Call(form, "comboBoxTaxon_DropDown", null, null);
                taxon.SelectedIndex = 0;
                Ui.Call(form, "comboBoxTaxon_SelectionChangeCommitted", null, null);
                Ui.Field<CheckBox>(form, "checkBoxSynonyms").Checked = Synonyms;
                Ui.Field<CheckBox>(form, "checkBoxHierarchy").Checked = Hierarchy;
                Choose(form, "comboBoxTK", TK);
                Choose(form, "comboBoxStatus", Status);
                Ui.Call(form, "buttonSuche_Click", null, null);
                return (DataTable)Ui.Field<ListBox>(form, "listBoxTaxa").DataSource;
            });
        }

        /// <summary>
        /// Opens a list of the main window and chooses the entry with that text.
        /// </summary>
        public static void Choose(FormIxreZa form, string Box, string Text)
        {
            ComboBox box = Ui.Field<ComboBox>(form, Box);
            Ui.Call(form, Box + "_DropDown", null, null);
            box.SelectedIndex = box.FindStringExact(Text);
        }

        /// <summary>
        /// Shows the listed find with that unit ID.
        /// </summary>
        public static void Show(FormIxreZa form, int UnitID)
        {
            Ui.Run(() =>
            {
                ListBox list = Ui.Field<ListBox>(form, "listBoxTaxa");
                DataTable dt = (DataTable)list.DataSource;
                list.SelectedIndex = dt.Rows.IndexOf(dt.Select("IdentificationUnitID = " + UnitID).Single());
            });
        }

        public static string Text(FormIxreZa form, string TextBox)
        {
            return Ui.Run(() => Ui.Field<Control>(form, TextBox).Text);
        }

        public static void Close(FormIxreZa form)
        {
            Ui.Run(() => form.Dispose());
        }
    }
}
