using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxreZa.GUC;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// "Export für GUC": the cache's tables, their contents and the two transfers. The transfers
    /// rebuild the cache from the taxon names, so after the test it holds what it held before.
    /// </summary>
    [Collection("Database")]
    public class GUCTests
    {
        /// <summary>
        /// Shows the first rows of the table chosen in the box with the button's handler; returns
        /// the header of the window that opens and its rows, and closes it.
        /// </summary>
        private static KeyValuePair<string, DataTable> Details(FormGUC g, string Box, string Spinner, string Button, string Table, int Rows)
        {
            Ui.Field<ComboBox>(g, Box).SelectedItem = Table;
            Ui.Field<NumericUpDown>(g, Spinner).Value = Rows;
            Ui.Call(g, Button, null, null);
            DiversityWorkbench.Forms.FormTableContent content = Application.OpenForms.OfType<DiversityWorkbench.Forms.FormTableContent>().Single();
            KeyValuePair<string, DataTable> shown = new KeyValuePair<string, DataTable>(Ui.Find<Label>(content, "labelHeader").Text,
                (DataTable)Ui.Find<DataGridView>(content, "dataGridViewContent").DataSource);
            content.Close();
            content.Dispose();
            return shown;
        }

        private static KeyValuePair<string, DataTable> Taxa(FormGUC g, string Table, int Rows)
        {
            return Details(g, "comboBoxGucArtenTransferVonTNT", "numericUpDownGucArtenTransferVonTNT", "buttonGucArtenTransferVonTNTDetails_Click", Table, Rows);
        }

        private static KeyValuePair<string, DataTable> Artcode(FormGUC g, int Rows)
        {
            return Details(g, "comboBoxGucArtcode", "numericUpDownGucArtcode", "buttonGucArtcode_Click", "Artcode", Rows);
        }

        [Fact]
        public void ListsShowsAndTransfersTheCacheTables()
        {
            FormIxreZa form = MainWindow.Open();
            int taxa = int.Parse(TestSql.Table("SELECT COUNT(*) FROM TaxonSynonymy", true).Rows[0][0].ToString());
            int status = int.Parse(TestSql.Table("SELECT COUNT(*) FROM TaxonStatus", true).Rows[0][0].ToString());
            List<string> taxonTables = null;
            List<string> artcodeTables = null;
            KeyValuePair<string, DataTable> first = default(KeyValuePair<string, DataTable>);
            KeyValuePair<string, DataTable> emptied = default(KeyValuePair<string, DataTable>);
            KeyValuePair<string, DataTable> transferred = default(KeyValuePair<string, DataTable>);
            KeyValuePair<string, DataTable> artcodeEmpty = default(KeyValuePair<string, DataTable>);
            KeyValuePair<string, DataTable> artcode = default(KeyValuePair<string, DataTable>);
            string statusShown = null;
            string statusTransferred = null;
            List<string> messages = new List<string>();
            Ui.Answer<FormGUC>(g =>
            {
                taxonTables = Ui.Field<ComboBox>(g, "comboBoxGucArtenTransferVonTNT").Items.Cast<string>().OrderBy(s => s).ToList();
                artcodeTables = Ui.Field<ComboBox>(g, "comboBoxGucArtcode").Items.Cast<string>().ToList();
                first = Taxa(g, "TaxonSynonymy", 5);
                statusShown = Taxa(g, "TaxonStatus", 100).Key;

                // What the transfers fill is emptied first, so that the transfers show.
                TestSql.Execute("DELETE FROM TaxonSynonymy WHERE NameID <> 101; DELETE FROM TaxonStatus; DELETE FROM Artcode", true);
                emptied = Taxa(g, "TaxonSynonymy", 5);
                Ui.Call(g, "buttonGucArtenTransferVonTNT_Click", null, null);
                transferred = Taxa(g, "TaxonSynonymy", 5);
                statusTransferred = Taxa(g, "TaxonStatus", 100).Key;
                artcodeEmpty = Artcode(g, 100);
                Ui.Call(g, "buttonGucArtenTransferInArtcode_Click", null, null);
                artcode = Artcode(g, 100);

                // Without a table there is nothing to show.
                Ui.Field<ComboBox>(g, "comboBoxGucArtcode").SelectedIndex = -1;
                Ui.AnswerMessage(messages);
                Ui.Call(g, "buttonGucArtcode_Click", null, null);
            }, DialogResult.Cancel);
            try
            {
                Ui.Run(() => Ui.Call(form, "buttonGUC_Click", null, null));
                Ui.AssertAnswered();
            }
            finally
            {
                // Whatever happened, the cache is filled again as the transfers fill it.
                TestSql.Execute("EXEC dbo.GUC_TransferTaxa; EXEC dbo.GUC_TransferInArtcode", true);
                MainWindow.Close(form);
            }

            Assert.Equal(new[] { "TaxonStatus", "TaxonSynonymy" }, taxonTables);
            Assert.Equal(new[] { "Artcode" }, artcodeTables);
            Assert.Equal("First 5 datasets of " + taxa + " in TaxonSynonymy", first.Key);
            Assert.Equal(5, first.Value.Rows.Count);
            Assert.Equal(new[] { "NameID", "TaxonName", "TaxonomicRank", "AcceptedNameID", "AcceptedName", "NameParentID" }, first.Value.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("First 100 datasets of " + status + " in TaxonStatus", statusShown);
            Assert.Equal("First 5 datasets of 1 in TaxonSynonymy", emptied.Key);
            Assert.Single(emptied.Value.Rows.Cast<DataRow>());
            Assert.Equal("First 5 datasets of " + taxa + " in TaxonSynonymy", transferred.Key);
            Assert.Equal(statusShown, statusTransferred);
            Assert.Equal("First 100 datasets of 0 in Artcode", artcodeEmpty.Key);
            // Artcode has a row for each name, with its accepted name and that name's status.
            Assert.Equal("First 100 datasets of " + taxa + " in Artcode", artcode.Key);
            Assert.Equal(taxa, artcode.Value.Rows.Count);
            Assert.Equal("115|Carex oederi Retz.|114|Carex viridula Michx.|V", string.Join("|", artcode.Value.Select("Artcode = 115").Single().ItemArray));
            Assert.Equal(new[] { "Bitte eine Tabelle auswählen" }, messages);
        }

        [Fact]
        public void InfoLooksForItsPageInTheWorkingDirectory()
        {
            // The program starts in its own folder (README's start command), and Info looks for the
            // page relative to it and hands it to the shell (under Mono without a handler for
            // .html files that fails, and the error goes to the error log).
            string current = Environment.CurrentDirectory;
            string folder = Path.GetDirectoryName(typeof(FormGUC).Assembly.Location);
            FormIxreZa form = MainWindow.Open();
            string page = null;
            try
            {
                Environment.CurrentDirectory = folder;
                Ui.Answer<FormGUC>(g =>
                {
                    FileInfo fi = new FileInfo(".\\GUC\\Arten\\DokuArten.html");
                    page = fi.Exists ? File.ReadAllText(fi.FullName) : null;
                    Ui.Call(g, "buttonArtenInfo_Click", null, null);
                }, DialogResult.Cancel);
                Ui.Run(() => Ui.Call(form, "buttonGUC_Click", null, null));
                Ui.AssertAnswered();
            }
            finally
            {
                Environment.CurrentDirectory = current;
                MainWindow.Close(form);
            }
            Assert.Contains("<title>Export für GUC: Arten</title>", page);
            Assert.Contains("GUC_TransferInArtcode", page);
        }
    }
}
