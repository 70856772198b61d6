/*
 * These tests drive the main window through start-up, switching databases, logging in, choosing a
 * project, taxon lookup, the search filters and the display of a single find. They use both the
 * test and the production database and check what each role may see. All steps run through the
 * form's own handlers inside Ui.Run, and every dialog is answered beforehand with Ui.Answer. The
 * Database collection runs them one after another, since they share the one static Connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    [Collection("Database")]
    public class MainWindowTests
    {
        [Fact]
        public void StartsWithLoginAndDatabaseChoice()
        {
            // By default, Open logs in as the administrator and picks the test database from the
            // start-up list.
            FormIxreZa form = MainWindow.Open();
            Assert.Equal(Connection.DatabaseTest, Connection.Database());
            Assert.True(Ui.Run(() => Ui.Field<SplitContainer>(form, "splitContainerMain").Enabled));
            Assert.Equal("Test-Datenbank", MainWindow.Text(form, "labelTest"));
            Assert.Contains("Benutzer: Anna Admin", Ui.Run(() => form.Text));
            // The project list holds three entries for this login and database.
            Assert.Equal(3, Ui.Run(() => Ui.Field<ComboBox>(form, "comboBoxProject").Items.Count));
            // The administrator sees maintenance, user administration and the GUC export.
            Assert.True(Ui.Run(() => Ui.Field<Button>(form, "buttonWartung").Visible && Ui.Field<Button>(form, "buttonLogins").Visible && Ui.Field<Button>(form, "buttonGUC").Visible));
            MainWindow.Close(form);
        }

        [Fact]
        public void SwitchesBetweenTestAndProductionDatabase()
        {
            FormIxreZa form = MainWindow.Open();
            // Clicking the label shows the database list again, and here it is answered with the
            // production database.
            Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => MainWindow.Pick(f, Connection.DatabaseProduction));
            Ui.Run(() => Ui.Call(form, "labelTest_Click", null, null));
            Ui.AssertAnswered();
            Assert.Equal(Connection.DatabaseProduction, Connection.Database());
            // On the production database the label shows the application name instead of the test
            // notice.
            Assert.Equal("IxreZa", MainWindow.Text(form, "labelTest"));
            Assert.Contains("IxreZa Bayern", Ui.Run(() => Ui.Field<ComboBox>(form, "comboBoxProject").Items.Cast<DataRowView>().Select(r => r["Project"].ToString()).ToList()));
            MainWindow.Close(form);
        }

        [Fact]
        public void LogsInAsAnotherUser()
        {
            FormIxreZa form = MainWindow.Open();
            // A read-only user: no maintenance, no user administration, nothing to edit.
            Ui.Answer<FormAnmeldung>(f =>
            {
                Ui.Find<TextBox>(f, "textBoxLogin").Text = "IxReader";
                Ui.Find<TextBox>(f, "textBoxPW").Text = "Reader-2024";
            });
            Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => MainWindow.Pick(f, Connection.DatabaseTest));
            Ui.Run(() => Ui.Call(form, "buttonLogin_Click", null, null));
            Ui.AssertAnswered();
            Assert.Equal("IxReader", Connection.Login());
            Assert.Contains("Benutzer: Rudi Reader", Ui.Run(() => form.Text));
            Assert.False(Ui.Run(() => Ui.Field<Button>(form, "buttonWartung").Visible || Ui.Field<Button>(form, "buttonLogins").Visible));
            MainWindow.ChooseProject(form, "IxreZa Bayern (Test)");
            // Whether the connection is read-only is checked here, after a project has been
            // chosen.
            Assert.True(Connection.IsReadOnly());
            Assert.False(Ui.Run(() => Ui.Field<GroupBox>(form, "groupBoxNeueBestimmung").Enabled));

            // A wrong password ends in "Login fehlgeschlagen".
            List<string> messages = new List<string>();
            Ui.Answer<FormAnmeldung>(f =>
            {
                Ui.Find<TextBox>(f, "textBoxLogin").Text = "IxEditor";
                Ui.Find<TextBox>(f, "textBoxPW").Text = "wrong";
            });
            // The error text goes into the list instead of a message box, so Single checks that
            // exactly one message came up.
            Ui.AnswerMessage(messages);
            Ui.Run(() => Ui.Call(form, "buttonLogin_Click", null, null));
            Ui.AssertAnswered();
            Assert.StartsWith("Login fehlgeschlagen", messages.Single());
            // After the failed login the connection string is empty, so the previous session does
            // not carry on.
            Assert.Equal("", Connection.ConnectionString(false, 0));
            MainWindow.Close(form);
        }

        [Fact]
        public void ChoosesAProject()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "Kartierung Mittelfranken");
            // The project ID is returned as text.
            Assert.Equal("2", Connection.ProjectID());
            Assert.Contains("Projekt: Kartierung Mittelfranken", Ui.Run(() => form.Text));
            Assert.False(Connection.IsReadOnly());
            // The TK list is the project's own.
            Ui.Run(() => Ui.Call(form, "comboBoxTK_DropDown", null, null));
            DataTable tk = Ui.Run(() => (DataTable)Ui.Field<ComboBox>(form, "comboBoxTK").DataSource);
            // The empty first entry is what Search picks when TK is "", and it means the TK filter
            // is off.
            Assert.Equal(new[] { "", "6928", "8432" }, tk.Rows.Cast<DataRow>().Select(r => r["TK"].ToString()));
            MainWindow.Close(form);
        }

        [Fact]
        public void ListsTaxaStartingWithTheText()
        {
            FormIxreZa form = MainWindow.Open();
            DataTable taxa = Ui.Run(() =>
            {
                // The lower-case "carex f" still finds "Carex flava ...", so the lookup matches
                // the start of names without regard to case.
                Ui.Field<ComboBox>(form, "comboBoxTaxon").Text = "carex f";
                Ui.Call(form, "comboBoxTaxon_DropDown", null, null);
                return (DataTable)Ui.Field<ComboBox>(form, "comboBoxTaxon").DataSource;
            });
            Assert.Equal(new[] { "TaxonName", "NameURI" }, taxa.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The ignored name "Carex flava auct. non L." is left out.
            Assert.Equal(new[] { "Carex flava L.", "Carex flava var. alpina Kneuck." }, taxa.Rows.Cast<DataRow>().Select(r => r["TaxonName"].ToString()));
            Assert.Equal("http://tnt.diversityworkbench.de/TaxonNames_Plants/111", taxa.Rows[0]["NameURI"]);
            MainWindow.Close(form);
        }

        [Fact]
        public void SearchesFindsWithFiltersSynonymsAndSubTaxa()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "IxreZa Bayern");
            // The IDs are sorted as text so the results can be compared regardless of list order;
            // with single-digit IDs this matches numeric order.
            Func<DataTable, string[]> units = dt => dt.Rows.Cast<DataRow>().Select(r => r["IdentificationUnitID"].ToString()).OrderBy(s => s).ToArray();
            DataTable found = MainWindow.Search(form, "Pulsatilla vulgaris Mill.");
            Assert.Equal(new[] { "1", "6" }, units(found));
            Assert.Contains("6929/1 | 4  | Pulsatilla vulgaris Mill.", found.Rows.Cast<DataRow>().Select(r => r["DisplayText"].ToString()));
            Assert.Equal("2 Funde", MainWindow.Text(form, "labelResult"));
            // Sub-taxa add the subspecies, synonyms the basionym.
            Assert.Equal(new[] { "1", "2", "6" }, units(MainWindow.Search(form, "Pulsatilla vulgaris Mill.", Hierarchy: true)));
            Assert.Equal(new[] { "1", "2", "3", "6" }, units(MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true)));
            // The TK and status filters narrow the four matches: TK 6931 leaves only unit 2, and
            // status 4 leaves only unit 1.
            Assert.Equal(new[] { "2" }, units(MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true, TK: "6931")));
            Assert.Equal(new[] { "1" }, units(MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true, Status: "4")));
            // The status entry "MISSING" leaves only unit 6, the one listed without a status.
            Assert.Equal(new[] { "6" }, units(MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true, Status: "MISSING")));
            MainWindow.Close(form);
        }

        [Fact]
        public void ShowsAFind()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "IxreZa Bayern");
            MainWindow.Search(form, "Anemone pulsatilla");
            MainWindow.Show(form, 3);
            Assert.Equal("Altmühlhänge bei Solnhofen", MainWindow.Text(form, "textBoxLocality"));
            // Only the year of this date is set, so month and day show as dashes.
            Assert.Equal("2018/-/-", MainWindow.Text(form, "textBoxDatumVon"));
            Assert.Equal("Flora von Bayern", MainWindow.Text(form, "textBoxReference"));
            Assert.Equal("Herbarium M (München)", MainWindow.Text(form, "textBoxSammlung"));
            Assert.Equal("7", MainWindow.Text(form, "textBoxLastStatus"));
            Assert.Equal("cf.", MainWindow.Text(form, "textBoxQualifier"));
            // Collectors in their sequence; the taxon number in the title.
            Assert.Equal(new[] { "Bauer, Anna", "Schmidt, Karl", "Vollmann, F.", "Zeller, Otto" },
                Ui.Run(() => ((DataSetFund)Ui.Field<DataSetFund>(form, "dataSetFund")).CollectionAgent.Rows.Cast<DataRow>().Select(r => r["CollectorsName"].ToString()).ToArray()));
            // The taxon number is given in the title of the details group box.
            Assert.EndsWith("(taxnr: 104)", Ui.Run(() => Ui.Field<GroupBox>(form, "groupBoxDetails").Text));
            // The withhold label stays hidden for a find that is not withheld.
            Assert.False(Ui.Run(() => Ui.Field<Label>(form, "labelDataWithhold").Visible));
            // A withheld find says so, with the reasons of specimen and unit.
            MainWindow.Search(form, "Orchis militaris");
            MainWindow.Show(form, 5);
            // The reasons of the specimen and of the unit are joined by " / " after the "Daten
            // gesperrt: " prefix.
            Assert.Equal("Daten gesperrt: Withheld: Fundort geschützt / Withheld: Orchidee", MainWindow.Text(form, "labelDataWithhold"));
            MainWindow.Close(form);
        }
    }
}
