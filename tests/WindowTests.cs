/*
 * Opens, from the main window on the production database, the windows that belong to a search or a
 * project, and checks their content: the map symbols and the legend, the SQL generated with a
 * parameter and its result, and the two export grids. The map and legend windows are found through
 * Application.OpenForms and disposed at once. The dialog windows are handled through answers, as
 * in the other test classes.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// The windows that the main window opens for a search or a project: map, legend, Generate
    /// SQL and the two exports.
    /// </summary>
    [Collection("Database")]
    public class WindowTests
    {
        private static T Opened<T>() where T : Form
        {
            // Last returns the most recently opened form of that type, and it throws if none is
            // open.
            return Application.OpenForms.OfType<T>().Last();
        }

        [Fact]
        public void DrawsTheMapOfTheSearchAndItsLegend()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "IxreZa Bayern");
            MainWindow.Search(form, "Pulsatilla vulgaris Mill.", true, true);
            List<WpfSamplingPlotPage.GeoObject> objects = Ui.Run(() =>
            {
                // The click and the lookup run in one Ui.Run call, so the map window is found on
                // the UI thread right after it opens.
                Ui.Call(form, "buttonSpreadsheetMap_Click", null, null);
                DiversityWorkbench.FormGeography map = Opened<DiversityWorkbench.FormGeography>();
                // The window is disposed first, and its private _objects list is read afterwards;
                // it still holds the objects the map was given.
                map.Dispose();
                return Ui.Field<List<WpfSamplingPlotPage.GeoObject>>(map, "_objects");
            });
            // One symbol a find, by status: 6929/1 twice (status 4 and none), 6931/2 and 7032/3.
            Assert.Equal(4, objects.Count);
            Assert.Equal(4, objects.Select(o => o.Symbol).Distinct().Count());
            Dictionary<string, DiversityWorkbench.Spreadsheet.MapSymbol> symbols = Ui.Run(() =>
            {
                Ui.Call(form, "buttonMapLegende_Click", null, null);
                Opened<DiversityWorkbench.Spreadsheet.FormMapLegend>().Dispose();
                // The symbols are read from a new sheet object, not from the legend window, which
                // has already been disposed.
                return new Karte().Sheet().MapSymbols();
            });
            // Three status values plus "MISSING" give the four symbols, one for each find on the
            // map.
            Assert.Equal(new[] { "2", "4", "7", "MISSING" }, symbols.Keys);
            MainWindow.Close(form);
        }

        [Fact]
        public void GeneratesAndRunsTheSqlOfTheFinds()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            MainWindow.ChooseProject(form, "IxreZa Bayern");
            DataTable rows = null;
            string sql = null;
            Ui.Answer<FormSQL>(f =>
            {
                // The TK25 option is set to 6929 and applied with UpdateOption, and the SQL text
                // read next is taken after that update.
                GenerateSQL.Option tk = f.CurrentOptions().Single(o => o.Name == "TK25");
                tk.Value = "6929";
                f.UpdateOption(tk);
                sql = Ui.Find<TextBox>(f, "textBoxSql").Text;
                Ui.Call(f, "buttonRun_Click", null, null);
                rows = (DataTable)Ui.Find<DataGridView>(f, "dataGridViewResult").DataSource;
            });
            Ui.Run(() => Ui.Call(form, "buttonSQL_Click", null, null));
            Ui.AssertAnswered();
            Assert.Contains("= @p0", sql);
            // The sheet number is passed only as the value of @p0, not written into the SQL text;
            // running the query returns units 1 and 6, the two finds on 6929.
            Assert.DoesNotContain("6929", sql);
            Assert.Equal(new[] { 1, 6 }, rows.Rows.Cast<DataRow>().Select(r => (int)r["IdentificationUnitID"]));
            MainWindow.Close(form);
        }

        private static DataTable Export<T>(FormIxreZa form, string Button, string Project) where T : Form
        {
            // Picks the project by its exact name in the window's box, starts the export and keeps
            // the grid's table; Button is the name of the main window's handler to call.
            DataTable rows = null;
            Ui.Answer<T>(f =>
            {
                ComboBox project = Ui.Find<ComboBox>(f, "comboBoxProject");
                project.SelectedIndex = project.FindStringExact(Project);
                Ui.Call(f, "buttonStart_Click", null, null);
                rows = (DataTable)Ui.Find<DataGridView>(f, "dataGridViewResult").DataSource;
            });
            Ui.Run(() => Ui.Call(form, Button, null, null));
            Ui.AssertAnswered();
            return rows;
        }

        [Fact]
        public void ExportsTheSippenOfEachQuadrant()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            DataTable rows = Export<Export.FormExport>(form, "buttonSippen_Click", "IxreZa Bayern");
            // The subspecies and the synonym count for Pulsatilla vulgaris.
            Assert.Contains("6931 2 Pulsatilla vulgaris Mill. 101 1", rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            Assert.Contains("7032 3 Pulsatilla vulgaris Mill. 101 1", rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            Assert.Contains("6929 1 Pulsatilla vulgaris Mill. 101 2", rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            MainWindow.Close(form);
        }

        [Fact]
        public void ExportsForPublication()
        {
            FormIxreZa form = MainWindow.Open(Database: Connection.DatabaseProduction);
            DataTable rows = Export<Export.FormExportPublikation>(form, "buttonLiteratur_Click", "Herbarbelege Regensburg");
            // The newest status and the first and last year of the taxon's finds in the quadrant.
            List<string> lines = rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToList();
            // The joined values are the name, the sheet, the quadrant, the status and then the
            // first and last year, so a taxon found in a single year shows that year twice.
            Assert.Contains("Adonis vernalis L. 4622 3 - 1901 1901", lines);
            Assert.Contains("Anemone pulsatilla L. 7032 3 7 2018 2021", lines);
            MainWindow.Close(form);
        }
    }
}
