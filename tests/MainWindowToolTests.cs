/*
 * Drives the main window's tool buttons by calling their handlers through reflection, and checks
 * what they produce: exports, generated SQL, the query timeout, the launch of an external program,
 * login administration, the about box, the specimen reference, the font size and the saved
 * settings. Most tests follow one pattern. They register an answer for the window a button opens,
 * run the button's handler through Ui.Run, and then call Ui.AssertAnswered, so the test fails if
 * that window never opened. The class is in the xUnit "Database" collection, so its tests never
 * run in parallel with the other classes that share the databases and the user settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// The main window's exports, tools and windows that only read.
    /// </summary>
    [Collection("Database")]
    public class MainWindowToolTests
    {
        /// <summary>
        /// Opens the main window on the production database, chooses the project and searches one
        /// taxon; the tests that use it expect finds 1, 2, 3 and 6 in the list.
        /// </summary>
        private static FormIxreZa OpenPulsatilla()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "IxreZa Bayern");
            MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true);
            return form;
        }

        [Fact]
        public void ExportsTheSearchAndSavesIt()
        {
            FormIxreZa form = OpenPulsatilla();
            // GetTempFileName creates an empty file, which the table window then fills through
            // WriteText; the file is deleted at the end of the test.
            string file = Path.GetTempFileName();
            DataTable shown = null;
            // The answer first keeps the grid's table, so its columns can still be checked after
            // the window has closed, and then saves that table to the file.
            Ui.Answer<DiversityWorkbench.Forms.FormTableContent>(f =>
            {
                shown = (DataTable)Ui.Find<DataGridView>(f, "dataGridViewContent").DataSource;
                Ui.Call(f, "WriteText", file);
            });
            Ui.Run(() => Ui.Call(form, "buttonExportSuche_Click", null, null));
            Ui.AssertAnswered();
            // The rows come in unit order, so row index 1 below is unit 2 and row index 2 is unit
            // 3.
            Assert.Equal(new[] { 1, 2, 3, 6 }, shown.Rows.Cast<DataRow>().Select(r => (int)r["IdentificationUnitID"]));
            DataRow first = shown.Rows[0];
            Assert.Equal("6929", first["TK25"]);
            Assert.Equal("Huber, Maria", first["Finder1"]);
            Assert.Equal("Meier, Josef", first["Finder2"]);
            Assert.Equal("4", first["Aktueller Status"]);
            // Up to three collectors, in their sequence.
            Assert.Equal(new object[] { "Bauer, Anna", "Schmidt, Karl", "Vollmann, F." }, new[] { shown.Rows[2]["Finder1"], shown.Rows[2]["Finder2"], shown.Rows[2]["Finder3"] });
            // The category of the last identification (the first one of find 2 is a determination).
            Assert.Equal("confirmation", shown.Rows[1]["Bestimmungskategorie"]);
            string[] lines = File.ReadAllLines(file);
            // Five lines are one header line followed by one line for each of the four finds, and
            // the columns are tab-separated.
            Assert.Equal(5, lines.Length);
            Assert.StartsWith("Fundortnummer\tFundort\t", lines[0]);
            File.Delete(file);
            MainWindow.Close(form);
        }

        [Fact]
        public void ShowsTheSqlOfTheExport()
        {
            FormIxreZa form = OpenPulsatilla();
            string sql = null;
            // Only the text box's content is kept; the window itself is not used further.
            Ui.Answer<DiversityWorkbench.FormEditText>(f => sql = Ui.Find<TextBox>(f, "textBoxText").Text);
            Ui.Run(() => Ui.Call(form, "buttonExportSql_Click", null, null));
            Ui.AssertAnswered();
            // The listed finds, in the order of the list.
            string units = Ui.Run(() => string.Join(", ", ((DataTable)Ui.Field<ListBox>(form, "listBoxTaxa").DataSource).Rows.Cast<DataRow>().Select(r => r["IdentificationUnitID"])));
            Assert.Equal(4, units.Split(',').Length);
            Assert.Contains("where u.IdentificationUnitID in (" + units + ");", sql);
            MainWindow.Close(form);
        }

        [Fact]
        public void ChangesTheTimeout()
        {
            FormIxreZa form = MainWindow.Open();
            // Typing 0 into the integer prompt is the whole answer; the assert then expects the
            // handler to have passed that value on to Connection.Timeout unchanged.
            Ui.Answer<DiversityWorkbench.FormGetInteger>(f => Ui.Find<TextBox>(f, "textBoxInteger").Text = "0");
            Ui.Run(() => Ui.Call(form, "buttonTimeout_Click", null, null));
            Ui.AssertAnswered();
            Assert.Equal(0, Connection.Timeout);
            // 0 means no limit: the program's queries still run.
            Assert.Equal("3", Connection.ExecuteScalar("SELECT COUNT(*) FROM ProjectProxy"));
            // Sets the timeout back to 30, so the rest of the collection does not run with 0.
            Connection.setTimeout(30);
            MainWindow.Close(form);
        }

        [Fact]
        public void StartsDiversityCollectionWithTheShownFind()
        {
            FormIxreZa form = OpenPulsatilla();
            // Makes find 2 the shown one before the click; the last two arguments of the expected
            // command line depend on it.
            MainWindow.Show(form, 2);
            Ui.Run(() => Ui.Call(form, "buttonStartDC_Click", null, null));
            // The stand-in of DiversityCollection runs with mode, server, port, database, specimen and unit.
            string expected = "DiversityCollection.exe singleUnit " + DiversityWorkbench.Settings.DatabaseServer + " 5432 DiversityCollection_IxreZa 2 2";
            string found = null;
            // Polls up to 100 times at 100 ms, about ten seconds in all, because the launched
            // program may need time to appear in the process list.
            for (int i = 0; i < 100 && found == null; i++)
            {
                Thread.Sleep(100);
                // Walks every directory under /proc, and Where(File.Exists) drops the entries that
                // have no cmdline file; this lookup depends on a Linux-style /proc.
                foreach (string cmdline in Directory.GetDirectories("/proc").Select(d => Path.Combine(d, "cmdline")).Where(File.Exists))
                {
                    string text;
                    try
                    {
                        // Arguments in cmdline are separated by NUL bytes, and turning them into
                        // spaces makes the whole line comparable with the expected string.
                        text = File.ReadAllText(cmdline).Replace('\0', ' ');
                    }
                    catch (IOException)
                    {
                        // A process can end between listing and reading, which makes the read
                        // fail; that entry is simply skipped.
                        continue;
                    }
                    if (text.Contains(expected))
                    {
                        found = cmdline;
                        // The directory name is the process ID, and the matched program is killed
                        // so it does not outlive the test.
                        Process.GetProcessById(int.Parse(Path.GetFileName(Path.GetDirectoryName(cmdline)))).Kill();
                    }
                }
            }
            Assert.True(found != null, "No process: " + expected);
            MainWindow.Close(form);
        }

        [Fact]
        public void AdministersUsersAndTheirRoles()
        {
            FormIxreZa form = MainWindow.Open();
            // Reads every row of the user grid as "login/role" from its first two cells, so
            // additions and removals can be compared as plain strings.
            Func<DiversityWorkbench.Forms.FormLoginAdministration, List<string>> users = f =>
                Ui.Find<DataGridView>(f, "dataGridViewUsers").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "/" + r.Cells[1].Value).ToList();
            List<string> added = null, removed = null;
            Ui.Answer<DiversityWorkbench.Forms.FormLoginAdministration>(f =>
            {
                Ui.Find<TextBox>(f, "textBoxLogin").Text = "IxTester";
                Ui.Find<TextBox>(f, "textBoxPassword").Text = "Tester-2024";
                ComboBox role = Ui.Find<ComboBox>(f, "comboBoxRole");
                role.SelectedIndex = role.FindStringExact("Editor");
                Ui.Find<Button>(f, "buttonAdd").PerformClick();
                added = users(f);
                DataGridView grid = Ui.Find<DataGridView>(f, "dataGridViewUsers");
                // The row index comes from the list just read, which was built from the same grid
                // in row order, so it selects the new user's row before removing it.
                grid.CurrentCell = grid.Rows[added.IndexOf("IxTester/Editor")].Cells[0];
                Ui.Find<Button>(f, "buttonRemove").PerformClick();
                removed = users(f);
            });
            Ui.Run(() => Ui.Call(form, "buttonLogins_Click", null, null));
            Ui.AssertAnswered();
            Assert.Contains("IxTester/Editor", added);
            // An existing reader login must still be listed next to the new one.
            Assert.Contains("IxReader/db_datareader", added);
            Assert.DoesNotContain("IxTester/Editor", removed);
            // The new login can open the database.
            using (SqlConnection c = new SqlConnection(Connection.ConnectionString(false, 0).Replace("User ID=IxAdmin;Password=Admin-2024;", "User ID=IxTester;Password=Tester-2024;")))
            {
                c.Open();
            }
            MainWindow.Close(form);
        }

        [Fact]
        public void ShowsTheInfo()
        {
            FormIxreZa form = MainWindow.Open();
            string text = null;
            // Only the label text is kept; it must start with the product name line, followed by
            // the running assembly's ProductVersion.
            Ui.Answer<FormAbout>(f => text = Ui.Find<Label>(f, "labelAbout").Text);
            Ui.Run(() => Ui.Call(form, "buttonInfo_Click", null, null));
            Ui.AssertAnswered();
            Assert.StartsWith("IxreZa-Editor\r\nVersion " + Application.ProductVersion, text);
            MainWindow.Close(form);
        }

        [Fact]
        public void ShowsTheSpecimenReference()
        {
            FormIxreZa form = OpenPulsatilla();
            MainWindow.Show(form, 3);
            List<string> fields = null;
            Ui.Answer<DiversityWorkbench.FormRemoteQuery>(f => fields = Ui.Find<ListView>(f, "listViewRecord").Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToList());
            Ui.Run(() => Ui.Call(form, "buttonSpecimenReference_Click", null, null));
            Ui.AssertAnswered();
            Assert.Contains("Title: Flora von Bayern", fields);
            MainWindow.Close(form);
        }

        [Fact]
        public void ChangesTheFontSize()
        {
            FormIxreZa form = MainWindow.Open();
            // Setting the value on the UI thread fires the control's change handler, which the two
            // asserts expect to store the size in the settings and apply it to the buttons at
            // once.
            Ui.Run(() => Ui.Field<NumericUpDown>(form, "numericUpDownFontSize").Value = 10);
            Assert.Equal(10, Properties.Settings.Default.FontSize);
            Assert.Equal(10f, Ui.Run(() => Ui.Field<Button>(form, "buttonSuche").Font.Size));
            // 8 gives back the designer's 8.25.
            Ui.Run(() => Ui.Field<NumericUpDown>(form, "numericUpDownFontSize").Value = 8);
            Assert.Equal(8.25f, Ui.Run(() => Ui.Field<Button>(form, "buttonSuche").Font.Size));
            MainWindow.Close(form);
        }

        [Fact]
        public void KeepsTheSettingsAfterClosing()
        {
            FormIxreZa form = MainWindow.Open();
            MainWindow.ChooseProject(form, "Kartierung Mittelfranken (Test)");
            Ui.Run(() =>
            {
                Ui.Field<CheckBox>(form, "checkBoxSynonyms").Checked = true;
                Ui.Field<CheckBox>(form, "checkBoxHierarchy").Checked = false;
                form.Close();
            });
            // Reload rereads the saved settings, so the asserts see what closing the window wrote,
            // not values still held in memory.
            Properties.Settings.Default.Reload();
            Assert.True(Properties.Settings.Default.IncludeSynonyms);
            Assert.False(Properties.Settings.Default.IncludeHierarchy);
            Assert.Equal(2, Properties.Settings.Default.SelectedProject);
            Assert.Equal(StandIn.Admin, Properties.Settings.Default.Login);
            // The next start selects the saved project.
            Connection.setLogin(StandIn.Admin);
            Connection.setPassword(StandIn.AdminPassword);
            Ui.Answer<DiversityWorkbench.FormGetStringFromList>(f => MainWindow.Pick(f, Connection.DatabaseTest));
            form = Ui.Run(() => new FormIxreZa());
            Ui.AssertAnswered();
            // Project 2 is the one chosen before closing, restored from the saved SelectedProject.
            Assert.Equal("2", Connection.ProjectID());
            Assert.True(Ui.Run(() => Ui.Field<CheckBox>(form, "checkBoxSynonyms").Checked));
            MainWindow.Close(form);
        }
    }
}
