/*
 * These tests cover the jobs that change finds: a new identification, a new status, the qualifier,
 * and copying a record. Each test opens the main window, chooses the test project, searches and
 * shows a find. It then calls the form's event handlers directly inside Ui.Run, and checks the
 * list's DisplayText and the detail text boxes. Dialogs a handler opens are answered by handlers
 * registered beforehand with Ui.Answer, and Ui.AssertAnswered confirms they came up. The Database
 * collection keeps these tests from running in parallel with the other database tests. The changes
 * stay in the test database, which is why most checks look only at the start or end of a text.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// The jobs that change finds; they work in the test database.
    /// </summary>
    [Collection("Database")]
    public class MainWindowEditTests
    {
        /// <summary>
        /// Hierarchy is on so that finds filed under taxa below Carex are listed as well; the tests
        /// rely on units 4 and 9 being among them.
        /// </summary>
        private static FormIxreZa OpenCarex()
        {
            FormIxreZa form = MainWindow.Open();
            MainWindow.ChooseProject(form, "IxreZa Bayern (Test)");
            MainWindow.Search(form, "Carex L.", Hierarchy: true);
            return form;
        }

        private static string DisplayText(FormIxreZa form, int UnitID)
        {
            // DisplayText is read from the list's data table, not from the control. Single throws
            // if the unit is missing or listed twice.
            return Ui.Run(() => ((DataTable)Ui.Field<ListBox>(form, "listBoxTaxa").DataSource).Select("IdentificationUnitID = " + UnitID).Single()["DisplayText"].ToString());
        }

        private static void SelectUnits(FormIxreZa form, params int[] UnitIDs)
        {
            Ui.Run(() =>
            {
                ListBox list = Ui.Field<ListBox>(form, "listBoxTaxa");
                DataTable dt = (DataTable)list.DataSource;
                // Clearing first means only the given units end up selected. SetSelected with true
                // then adds each one to the selection, which needs a list box that allows several
                // selected items.
                list.ClearSelected();
                foreach (int id in UnitIDs)
                {
                    list.SetSelected(dt.Rows.IndexOf(dt.Select("IdentificationUnitID = " + id).Single()), true);
                }
            });
        }

        [Fact]
        public void EntersANewIdentificationForTheShownAndTheSelectedFinds()
        {
            FormIxreZa form = OpenCarex();
            MainWindow.Show(form, 4);
            Ui.Run(() =>
            {
                Ui.Field<ComboBox>(form, "comboBoxNewIdent").Text = "Carex lepidocarpa";
                // The drop-down handler fills the list from the typed text, and index 0 takes its
                // first match. The button stays unused until an entry is chosen this way.
                Ui.Call(form, "comboBoxNewIdent_DropDown", null, null);
                Ui.Field<ComboBox>(form, "comboBoxNewIdent").SelectedIndex = 0;
                Ui.Field<TextBox>(form, "textBoxNewIdentNotes").Text = "am Bach";
                Ui.Call(form, "buttonNewIdent_Click", null, null);
            });
            // The display text now ends in the full name with author, so the list was refreshed
            // after the save.
            Assert.EndsWith("| Carex lepidocarpa Tausch", DisplayText(form, 4));
            Assert.Equal("Carex lepidocarpa Tausch", MainWindow.Text(form, "textBoxLastIdent"));
            Assert.Equal("Anna Admin", MainWindow.Text(form, "textBoxLastIdentDet"));
            Assert.EndsWith("; am Bach", MainWindow.Text(form, "textBoxIdentificationNotes"));

            SelectUnits(form, 4, 9);
            Ui.Run(() =>
            {
                Ui.Field<ComboBox>(form, "comboBoxNewIdent").Text = "Carex x fulva";
                Ui.Call(form, "comboBoxNewIdent_DropDown", null, null);
                Ui.Field<ComboBox>(form, "comboBoxNewIdent").SelectedIndex = 0;
                // This button applies the chosen name to both selected finds, 4 and 9, while the
                // earlier button applied it only to the find shown.
                Ui.Call(form, "buttonNewIdentForAll_Click", null, null);
            });
            Assert.EndsWith("| Carex x fulva Gooden.", DisplayText(form, 4));
            Assert.EndsWith("| Carex x fulva Gooden.", DisplayText(form, 9));
            MainWindow.Close(form);
        }

        [Fact]
        public void EntersANewStatusForTheShownAndTheSelectedFinds()
        {
            FormIxreZa form = OpenCarex();
            MainWindow.Show(form, 9);
            // The responsible list offers the team's agents after an empty entry.
            DataTable responsible = Ui.Run(() =>
            {
                // The list is filled only by its drop-down handler, so the handler must run before
                // the data source is read.
                Ui.Call(form, "comboBoxStatusNeuResponsible_DropDown", null, null);
                return (DataTable)Ui.Field<ComboBox>(form, "comboBoxStatusNeuResponsible").DataSource;
            });
            Assert.Equal(new[] { "", "Expertenteam", "Huber, Maria", "Meier, Josef" }, responsible.Rows.Cast<DataRow>().Select(r => r["ResponsibleName"].ToString()));
            Ui.Run(() =>
            {
                // Index 1 is the first agent after the leading empty entry.
                Ui.Field<ComboBox>(form, "comboBoxStatusNeuResponsible").SelectedIndex = 1;
                ComboBox status = Ui.Field<ComboBox>(form, "comboBoxStatusNeu");
                Ui.Call(form, "comboBoxStatusNeu_DropDown", null, null);
                // The status is chosen by its value, not its display text. This works only after
                // the drop-down handler has loaded the status table.
                status.SelectedValue = "3";
                Ui.Call(form, "buttonStatusNeu_Click", null, null);
            });
            // The display text starts with the quadrant, then the status, padded before the next
            // separator.
            Assert.StartsWith("6928/4 | 3  |", DisplayText(form, 9));
            Assert.Equal("3", MainWindow.Text(form, "textBoxLastStatus"));
            Assert.Equal("Expertenteam", MainWindow.Text(form, "textBoxLastStatusResponsible"));

            SelectUnits(form, 4, 9);
            Ui.Run(() =>
            {
                // The status list is still loaded from the previous step, so no drop-down call is
                // needed here.
                Ui.Field<ComboBox>(form, "comboBoxStatusNeu").SelectedValue = "D";
                Ui.Call(form, "buttonStatusNeuAlle_Click", null, null);
            });
            Assert.StartsWith("6928/4 | D  |", DisplayText(form, 4));
            Assert.StartsWith("6928/4 | D  |", DisplayText(form, 9));
            MainWindow.Close(form);
        }

        [Fact]
        public void ChangesTheQualifier()
        {
            FormIxreZa form = MainWindow.Open();
            MainWindow.ChooseProject(form, "IxreZa Bayern (Test)");
            MainWindow.Search(form, "Anemone pulsatilla");
            MainWindow.Show(form, 3);
            // The answer has to be registered before the click, because the list dialog opens
            // inside the button handler and blocks until it is answered.
            Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => MainWindow.Pick(f, "cf. sp."));
            Ui.Run(() => Ui.Call(form, "buttonQualifier_Click", null, null));
            Ui.AssertAnswered();
            Assert.Equal("cf. sp.", MainWindow.Text(form, "textBoxQualifier"));
            MainWindow.Close(form);
        }

        [Fact]
        public void CopiesARecordWithItsOwnIdentificationStatusAndTK()
        {
            FormIxreZa form = MainWindow.Open();
            MainWindow.ChooseProject(form, "IxreZa Bayern (Test)");
            MainWindow.Search(form, "Orchis militaris");
            MainWindow.Show(form, 5);
            string title = null;
            // The empty list collects any message boxes, so they do not block the run.
            Ui.AnswerMessage(new List<string>());
            Ui.Answer<DiversityWorkbench.FormGetString>(f => Ui.Find<TextBox>(f, "textBoxString").Text = "Zweitfund");
            Ui.Answer<FormKopieren>(k =>
            {
                // This answer is registered inside the copy dialog's answer because the TK dialog
                // opens only from within that dialog.
                Ui.Answer<FormEditMTB>(m =>
                {
                    // Sheet 7036 with quadrant 2 is what makes the title start with "7036/2 ".
                    Ui.Find<NumericUpDown>(m, "numericUpDownTK").Value = 7036;
                    Ui.Find<NumericUpDown>(m, "numericUpDownQuadrant").Value = 2;
                });
                Ui.Call(k, "buttonEditMTB_Click", null, null);
                Ui.Field<ComboBox>(k, "comboBoxNewIdent").Text = "Orchis purpurea";
                Ui.Call(k, "comboBoxNewIdent_DropDown", null, null);
                Ui.Field<ComboBox>(k, "comboBoxNewIdent").SelectedIndex = 0;
                Ui.Call(k, "buttonNewIdent_Click", null, null);
                Ui.Call(k, "comboBoxStatusNeu_DropDown", null, null);
                Ui.Field<ComboBox>(k, "comboBoxStatusNeu").SelectedValue = "+";
                Ui.Call(k, "buttonStatusNeu_Click", null, null);
                // The title is read while the copy dialog is still open. It combines the new TK,
                // the status "+", the new name and its taxon number.
                title = Ui.Field<GroupBox>(k, "groupBoxDetails").Text;
            });
            Ui.Run(() => Ui.Call(form, "buttonDatensatzKopieren_Click", null, null));
            Ui.AssertAnswered();
            Assert.StartsWith("7036/2 ", title);
            Assert.EndsWith(" +     Orchis purpurea Huds.  (taxnr: 122)", title);
            // The copy is a find of its own; the original stays as it was.
            DataTable copy = MainWindow.Search(form, "Orchis purpurea");
            MainWindow.Show(form, (int)copy.Rows.Cast<DataRow>().Single()["IdentificationUnitID"]);
            // The note joins the text typed into the string dialog with a reference to the source
            // unit ID 5.
            Assert.Equal("Zweitfund; Kopie von Datensatz 5 (Unit ID)", MainWindow.Text(form, "textBoxNotes"));
            // Opened with the main window's data set, the window works on the shown find.
            Ui.Answer<FormKopieren>(k =>
            {
                Ui.Call(k, "comboBoxStatusNeu_DropDown", null, null);
                Ui.Field<ComboBox>(k, "comboBoxStatusNeu").SelectedValue = "D";
                Ui.Call(k, "buttonStatusNeu_Click", null, null);
            });
            // This copy dialog gets no answer for a string dialog or a TK dialog, unlike the first
            // copy.
            Ui.Run(() => new FormKopieren(Ui.Field<DataSetFund>(form, "dataSetFund")).ShowDialog());
            Ui.AssertAnswered();
            // A fresh search shows the copy's new status D while its TK stays 7036/2.
            Assert.StartsWith("7036/2 | D  |", MainWindow.Search(form, "Orchis purpurea").Rows.Cast<DataRow>().Single()["DisplayText"].ToString());
            // The source find keeps its own TK, status and name.
            Assert.Equal("7037/1 | 2  | Orchis militaris L.", MainWindow.Search(form, "Orchis militaris").Rows.Cast<DataRow>().Single()["DisplayText"]);
            MainWindow.Close(form);
        }
    }
}
