/*
 * Tests the maintenance window: withholding finds outside Bavaria, deriving statuses for a
 * project's finds, and assigning the specimens of listed quadrants to a target project. Each test
 * opens the window through the main window's button on the test database and does all of its work
 * inside one answer. The grid rows are collected as "|"-joined strings and asserted after the
 * window has closed. TestSql reads the database changes back and undoes them directly, and every
 * test undoes its changes in a finally block, so reruns start from the same data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreZa.Wartung;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// Runs SQL of the tests' own (to look at or put back what a job changed) on the current
    /// database, or with GUC on the GUC cache; values are parameters @p0, @p1, ...
    /// </summary>
    public static class TestSql
    {
        /// <summary>
        /// The adapter opens and closes the connection by itself, so unlike Execute no Open call is
        /// needed; the connection is disposed once the table is filled.
        /// </summary>
        public static DataTable Table(string SQL, bool GUC = false, params object[] Values)
        {
            DataTable dt = new DataTable();
            using (SqlConnection c = new SqlConnection(Connection.ConnectionString(GUC, 30)))
            using (SqlDataAdapter a = new SqlDataAdapter(Command(SQL, c, Values)))
            {
                a.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// Opens a new connection for each statement and uses no transaction, so every call takes
        /// effect on its own and nothing stays open between calls.
        /// </summary>
        public static void Execute(string SQL, bool GUC = false, params object[] Values)
        {
            using (SqlConnection c = new SqlConnection(Connection.ConnectionString(GUC, 30)))
            {
                c.Open();
                Command(SQL, c, Values).ExecuteNonQuery();
            }
        }

        private static SqlCommand Command(string SQL, SqlConnection c, object[] Values)
        {
            SqlCommand command = new SqlCommand(SQL, c);
            for (int i = 0; i < Values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, Values[i]);
            }
            return command;
        }
    }

    /// <summary>
    /// "Wartung": withholding finds outside Bavaria, status analysis, quadrant assignment. The jobs
    /// work in the test database and put back what they changed.
    /// </summary>
    [Collection("Database")]
    public class WartungTests
    {
        /// <summary>
        /// Opens the main window on the test database and "Wartung" from it; the answer works the
        /// maintenance window, which is closed afterwards.
        /// </summary>
        private static void Wartung(Action<FormWartung> work)
        {
            FormIxreZa form = MainWindow.Open();
            MainWindow.ChooseProject(form, "IxreZa Bayern (Test)");
            // The maintenance button must be enabled for the chosen project; otherwise the test
            // stops here, before any click.
            Assert.True(Ui.Run(() => Ui.Field<Button>(form, "buttonWartung").Enabled));
            // The work runs inside the maintenance window, and Cancel is the result that window
            // closes with once the work is done.
            Ui.Answer<FormWartung>(work, DialogResult.Cancel);
            Ui.Run(() => Ui.Call(form, "buttonWartung_Click", null, null));
            Ui.AssertAnswered();
            MainWindow.Close(form);
        }

        private static void SelectProject(ComboBox box, string Project)
        {
            // FindStringExact returns -1 for an unknown name, which leaves nothing selected
            // instead of throwing.
            box.SelectedIndex = box.FindStringExact(Project);
        }

        private static string[] Rows(DataGridView grid, params int[] columns)
        {
            // Joins the chosen cells of each row with "|", and an empty cell gives "", so a find
            // without a quadrant shows as "8432||project".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", columns.Select(c => r.Cells[c].Value == null ? "" : r.Cells[c].Value.ToString()))).ToArray();
        }

        [Fact]
        public void WithholdsTheFindsOutsideBavariaWithAReason()
        {
            List<string> messages = new List<string>();
            string[] found = null;
            string[] foundAgain = null;
            // The reason contains an apostrophe; it is compared through a parameter below and
            // cleared the same way in the finally block.
            const string Reason = "Ausserhalb Bayerns (Hessen's Grenze)";
            try
            {
                Wartung(w =>
                {
                    DataGridView grid = Ui.Field<DataGridView>(w, "dataGridViewSperren");
                    // One answer is registered before every call that shows a message box, four in
                    // all, and each answer adds the box's text to the list in call order.
                    Ui.AnswerMessage(messages);
                    Ui.Call(w, "buttonSucheNichtBayern_Click", null, null);
                    // Columns 0, 1 and 2 hold the sheet, the quadrant and the project, as the
                    // expected rows show.
                    found = Rows(grid, 0, 1, 2);
                    // An empty reason is refused.
                    Ui.Field<TextBox>(w, "textBoxSperrgrund").Text = "";
                    Ui.AnswerMessage(messages);
                    Ui.Call(w, "buttonSperreEintragen_Click", null, null);
                    Ui.Field<TextBox>(w, "textBoxSperrgrund").Text = Reason;
                    Ui.AnswerMessage(messages);
                    // With a reason set, the withholding is entered for the rows found, and the
                    // second search afterwards lists none.
                    Ui.Call(w, "buttonSperreEintragen_Click", null, null);
                    Ui.AnswerMessage(messages);
                    Ui.Call(w, "buttonSucheNichtBayern_Click", null, null);
                    foundAgain = Rows(grid, 0);
                });
                // Kassel (4622/3) lies outside; the find on 8432 without quadrant cannot be placed
                // in a Bavarian quadrant and is listed too.
                Assert.Equal(new[] { "4622|3|Herbarbelege Regensburg (Test)", "8432||Kartierung Mittelfranken (Test)" }, found);
                Assert.Equal(new[] { "2 Funde ausserhalb Bayerns gefunden", "Bitte Grund für die Sperrung angeben", "Sperrung eingetragen", "0 Funde ausserhalb Bayerns gefunden" }, messages);
                Assert.Empty(foundAgain);
                // Reads back the localisation value of every specimen that carries this reason,
                // sorted, and these must be the two sheets found above.
                DataTable withheld = TestSql.Table("SELECT L.Location1 FROM CollectionSpecimen S INNER JOIN CollectionEventLocalisation L ON L.CollectionEventID = S.CollectionEventID AND L.LocalisationSystemID = 3 " +
                    "WHERE S.DataWithholdingReason = @p0 ORDER BY L.Location1", false, Reason);
                Assert.Equal(new[] { "4622", "8432" }, withheld.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            }
            finally
            {
                // Runs even when an assert fails, so the test data is not left withheld for later
                // tests.
                TestSql.Execute("UPDATE CollectionSpecimen SET DataWithholdingReason = NULL WHERE DataWithholdingReason = @p0", false, Reason);
            }
        }

        [Fact]
        public void AnalysesTheStatusOfAProjectAndInsertsTheFoundStatuses()
        {
            // The notes text marks the inserted analyses, so they can be found by it here and
            // removed in the finally block.
            const string Notes = "Status aus Bayernstatus abgeleitet und ergänzt";
            string[] found = null;
            string[] left = null;
            string synonym = null;
            string noSynonym = null;
            bool insertEnabled = true;
            try
            {
                Wartung(w =>
                {
                    ComboBox project = Ui.Field<ComboBox>(w, "comboBoxStatusProject");
                    DataGridView grid = Ui.Field<DataGridView>(w, "dataGridViewStatus");
                    SelectProject(project, "Herbarbelege Regensburg (Test)");
                    Ui.Call(w, "comboBoxStatusProject_SelectionChangeCommitted", null, null);
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // that handler is called directly before the query runs.
                    Ui.Call(w, "buttonStatusStartQuery_Click", null, null);
                    // Columns 0, 3 and 5 hold the tick, the name and the derived status.
                    found = Rows(grid, 0, 3, 5);
                    Ui.Call(w, "buttonStatusInsert_Click", null, null);
                    // The button state is read right after inserting, before the next query runs.
                    insertEnabled = Ui.Field<Button>(w, "buttonStatusInsert").Enabled;
                    Ui.Call(w, "buttonStatusStartQuery_Click", null, null);
                    left = Rows(grid, 0, 3, 5);

                    // A name whose status is 'x' takes, with synonyms, that of its accepted name.
                    SelectProject(project, "Kartierung Mittelfranken (Test)");
                    Ui.Call(w, "comboBoxStatusProject_SelectionChangeCommitted", null, null);
                    Ui.Call(w, "buttonStatusStartQuery_Click", null, null);
                    synonym = Rows(grid, 0, 3, 5).Where(r => r.Contains("Carex oederi")).Single();
                    // With synonyms unticked, a second query shows the name's own 'x' instead of
                    // the status of its accepted name.
                    Ui.Field<CheckBox>(w, "checkBoxStatusIncludeSynonyms").Checked = false;
                    Ui.Call(w, "buttonStatusStartQuery_Click", null, null);
                    noSynonym = Rows(grid, 0, 3, 5).Where(r => r.Contains("Carex oederi")).Single();
                });
                // Orchis purpurea has its status through its synonym Orchis fusca, Carex
                // lepidocarpa's 'H' is stored as 'I'; the variety has none and is not ticked.
                Assert.Equal(new[] { "True|Orchis purpurea Huds.|3", "False|Carex flava var. alpina Kneuck.|", "True|Carex lepidocarpa Tausch|I" }, found);
                Assert.False(insertEnabled);
                // The ticked finds have a status now; the other one is still found.
                Assert.Equal(new[] { "False|Carex flava var. alpina Kneuck.|" }, left);
                // Units 10 and 12 received analysis 2, number 1, with results 3 and I, which match
                // the two ticked rows found.
                DataTable inserted = TestSql.Table("SELECT IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult FROM IdentificationUnitAnalysis WHERE Notes = @p0 ORDER BY IdentificationUnitID", false, Notes);
                Assert.Equal(new[] { "10|2|1|3", "12|2|1|I" }, inserted.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
                Assert.Equal("True|Carex oederi Retz.|V", synonym);
                Assert.Equal("True|Carex oederi Retz.|x", noSynonym);
            }
            finally
            {
                // Removes only the rows carrying this note, so the other analyses of the projects
                // stay in place.
                TestSql.Execute("DELETE FROM IdentificationUnitAnalysis WHERE Notes = @p0", false, Notes);
            }
        }

        [Fact]
        public void AssignsTheSpecimensOfTheQuadrantsInAFileToTheTargetProject()
        {
            // A GUID in the name keeps the file from clashing with files left behind by other
            // runs.
            string file = Path.Combine(Path.GetTempPath(), "ixreza-quadranten-" + Guid.NewGuid().ToString("N") + ".txt");
            // Each line is a sheet and a quadrant separated by a tab: sheet 6929 with quadrant 1,
            // and sheet 7032 with quadrant 3.
            File.WriteAllText(file, "6929\t1\n7032\t3\n");
            string[] missing = null;
            string[] missingExcluded = null;
            string[] inserted = null;
            string[] missingAfter = null;
            string[] excluded = null;
            string[] excludedAfter = null;
            try
            {
                Wartung(w =>
                {
                    DataGridView grid = Ui.Field<DataGridView>(w, "dataGridViewQuadranten");
                    ListBox exclusions = Ui.Field<ListBox>(w, "listBoxQuadrantenProjektAusschluss");
                    // The file dialog is not answered: the chosen file goes into the box, and the
                    // handler's part after the dialog reads it.
                    Ui.Field<TextBox>(w, "textBoxQuadrantenFile").Text = file;
                    Ui.Call(w, "SetFile", true);
                    SelectProject(Ui.Field<ComboBox>(w, "comboBoxQuadrantenProjekt"), "Kartierung Mittelfranken (Test)");
                    Ui.Call(w, "buttonQuadrantenSuchen_Click", null, null);
                    // Columns 0, 1 and 2 hold the sheet, the quadrant and the count of specimens
                    // missing from the target project.
                    missing = Rows(grid, 0, 1, 2);

                    // A project excluded leaves its specimens out.
                    Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => MainWindow.Pick(f, "Herbarbelege Regensburg (Test)"));
                    Ui.Call(w, "toolStripButtonQuadrantenProjektAusschlussAdd_Click", null, null);
                    // The list is bound to data rows, so the project names are read from the
                    // Project column of each DataRowView.
                    excluded = exclusions.Items.Cast<DataRowView>().Select(r => r["Project"].ToString()).ToArray();
                    Ui.Call(w, "buttonQuadrantenSuchen_Click", null, null);
                    // With the project excluded, the only missing specimen of the second quadrant
                    // is left out, giving counts of 2 and 0.
                    missingExcluded = Rows(grid, 2);

                    // Inserting adds the listed specimens to the target project, so the grid
                    // reports 2 and 0 inserted, and a new search finds none missing.
                    Ui.Call(w, "buttonQuadrantenZuordnungEintragen_Click", null, null);
                    inserted = Rows(grid, 2);
                    Ui.Call(w, "buttonQuadrantenSuchen_Click", null, null);
                    missingAfter = Rows(grid, 2);

                    // Removing the only exclusion must empty both the list and
                    // WartungSettings.Default.ProjekteAusgeschlossen, which is asserted after the
                    // window has closed.
                    exclusions.SelectedIndex = 0;
                    Ui.Call(w, "toolStripButtonQuadrantenProjektAusschlussDelete_Click", null, null);
                    excludedAfter = exclusions.Items.Cast<DataRowView>().Select(r => r["Project"].ToString()).ToArray();
                });
                Assert.Equal(new[] { "6929|1|2 specimen missing", "7032|3|1 specimen missing" }, missing);
                Assert.Equal(new[] { "Herbarbelege Regensburg (Test)" }, excluded);
                Assert.Equal(new[] { "2 specimen missing", "0 specimen missing" }, missingExcluded);
                Assert.Equal(new[] { "2 specimen inserted", "0 specimen inserted" }, inserted);
                Assert.Equal(new[] { "0 specimen missing", "0 specimen missing" }, missingAfter);
                Assert.Empty(excludedAfter);
                Assert.Empty(WartungSettings.Default.ProjekteAusgeschlossen);
            }
            finally
            {
                File.Delete(file);
                // The stored exclusions outlive the window, so they are cleared for the next test.
                // The delete then undoes the assignment of specimens 1 and 6 to project 2.
                WartungSettings.Default.ProjekteAusgeschlossen?.Clear();
                TestSql.Execute("DELETE FROM CollectionProject WHERE ProjectID = 2 AND CollectionSpecimenID IN (1, 6)");
            }
        }

        [Fact]
        public void QuadrantKeysOfBavariaAndTheRestrictionsOfTheAssignment()
        {
            // The Bavarian keys are sheet and quadrant, quoted for an IN list; the file's comment
            // line is no key.
            string[] keys = Connection.SqlBayernQuadranten().Split(new[] { ", " }, StringSplitOptions.None);
            // The number of keys must equal the number of non-"#" lines in the
            // BayernQuadranten.txt file next to the assembly, one key per line.
            Assert.Equal(File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(FormWartung).Assembly.Location), "Wartung", "BayernQuadranten.txt")).Count(l => !l.StartsWith("#")), keys.Length);
            // Each key is five digits, the four-digit sheet followed by the quadrant, so 6929/1
            // becomes '69291'.
            Assert.All(keys, k => Assert.Matches("^'[0-9]{5}'$", k));
            Assert.Contains("'69291'", keys);
            Assert.Contains("'84324'", keys);
            Assert.DoesNotContain("'46223'", keys);

            // Specimens missing from the target project on 6929/1 (1 and 6, both in "IxreZa
            // Bayern") and 7032/3 (3, also in "Herbarbelege Regensburg"): a source project
            // keeps only its own specimens, an excluded project drops its own.
            string file = Path.Combine(Path.GetTempPath(), "ixreza-quadranten-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "6929\t1\n7032\t3\n");
            List<string> found = new List<string>();
            try
            {
                Wartung(w =>
                {
                    DataGridView grid = Ui.Field<DataGridView>(w, "dataGridViewQuadranten");
                    ComboBox source = Ui.Field<ComboBox>(w, "comboBoxQuadrantenProjektQuelle");
                    // Each search adds "name: counts" to the list, so the whole sequence can be
                    // compared in one assert after the window has closed.
                    Action<string> search = name =>
                    {
                        Ui.Call(w, "buttonQuadrantenSuchen_Click", null, null);
                        found.Add(name + ": " + string.Join(", ", Rows(grid, 2)));
                    };
                    Ui.Field<TextBox>(w, "textBoxQuadrantenFile").Text = file;
                    Ui.Call(w, "SetFile", true);
                    SelectProject(Ui.Field<ComboBox>(w, "comboBoxQuadrantenProjekt"), "Kartierung Mittelfranken (Test)");
                    search("none");
                    SelectProject(source, "Herbarbelege Regensburg (Test)");
                    search("source 3");
                    // Index 0 leaves no source chosen, and the counts return to 2 and 1, the same
                    // as without a source.
                    source.SelectedIndex = 0;
                    search("empty source");
                    // The exclusion list in the settings is changed directly, not through the
                    // window's buttons, and the next search picks the change up; it holds project
                    // IDs as strings.
                    WartungSettings.Default.ProjekteAusgeschlossen.Add("1");
                    search("excluded 1");
                    // Replacing the only entry keeps a single exclusion, now "3", while project 1
                    // becomes the source.
                    WartungSettings.Default.ProjekteAusgeschlossen[0] = "3";
                    SelectProject(source, "IxreZa Bayern (Test)");
                    search("source 1, excluded 3");
                });
            }
            finally
            {
                File.Delete(file);
                WartungSettings.Default.ProjekteAusgeschlossen?.Clear();
            }
            // The comparison runs after the finally block, so the settings are already cleared
            // even if the window work failed.
            Assert.Equal(new[]
            {
                "none: 2 specimen missing, 1 specimen missing",
                "source 3: 0 specimen missing, 1 specimen missing",
                "empty source: 2 specimen missing, 1 specimen missing",
                "excluded 1: 0 specimen missing, 0 specimen missing",
                "source 1, excluded 3: 2 specimen missing, 0 specimen missing",
            }, found);
        }
    }
}
