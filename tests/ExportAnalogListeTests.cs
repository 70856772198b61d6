using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxreZa.Export;
using Xunit;

namespace IxreZa.Tests
{
    /// <summary>
    /// "Export von Taxa wie in Liste": a list of names or IDs is matched against the GUC cache's
    /// TaxonSynonymy, completed with hierarchy and synonyms and exported.
    /// </summary>
    [Collection("Database")]
    public class ExportAnalogListeTests
    {
        /// <summary>
        /// Opens the main window and the export from it; the answer works the export window.
        /// </summary>
        private static void Export(Action<FormExportAnalogListe> work)
        {
            FormIxreZa form = MainWindow.Open();
            Ui.Answer<FormExportAnalogListe>(work, DialogResult.Cancel);
            Ui.Run(() => Ui.Call(form, "buttonExportTaxa_Click", null, null));
            Ui.AssertAnswered();
            MainWindow.Close(form);
        }

        /// <summary>
        /// Writes the lines to a file in the encoding and reads it as the list, with the encoding
        /// of that name chosen. The file dialog is not answered: the chosen file goes into the box,
        /// and the handler's part after the dialog reads it.
        /// </summary>
        private static void Read(FormExportAnalogListe f, string Encoding, params string[] Lines)
        {
            string file = Path.Combine(Path.GetTempPath(), "ixreza-liste-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(file, Lines, DiversityWorkbench.Import.Import.Encodings[Encoding]);
            try
            {
                Ui.Field<ComboBox>(f, "comboBoxSourceFileEncoding").SelectedItem = Encoding;
                Ui.Field<TextBox>(f, "textBoxSourceFile").Text = file;
                if ((bool)Ui.Call(f, "SetFile"))
                {
                    Ui.Call(f, "EnableSourceType", false);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The rows of the list: list text, taxon, ID, accepted name, accepted ID and colour.
        /// </summary>
        private static string[] Rows(FormExportAnalogListe f)
        {
            Dictionary<Color, string> colours = new Dictionary<Color, string> { { Color.LightGreen, "green" }, { Color.LightSkyBlue, "blue" }, { Color.Pink, "pink" }, { Color.Empty, "" } };
            return Ui.Field<DataGridView>(f, "dataGridViewQuelle").Rows.Cast<DataGridViewRow>().Select(r =>
                string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value == null ? "" : c.Value.ToString())) + "|" + colours[r.DefaultCellStyle.BackColor]).ToArray();
        }

        private static void Select(FormExportAnalogListe f, int Row)
        {
            DataGridView grid = Ui.Field<DataGridView>(f, "dataGridViewQuelle");
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[Row].Cells[0];
            grid.Rows[Row].Selected = true;
        }

        [Fact]
        public void NamesAreMatchedByTheirNumberOfWords()
        {
            string[] rows = null;
            List<string> messages = new List<string>();
            Export(f =>
            {
                Read(f, "UTF-8",
                    // One word: a genus or family starting with the word and a blank, then any
                    // name (so the bare family name is not found).
                    "Carex", "Orchis", "Ranunculaceae",
                    // Two words: a species starting with them, or the genus of that name, then
                    // any name starting with them (a synonym takes its accepted name along).
                    "Carex flava", "Anemone pulsatilla", "Carex L.", "Carex x",
                    // More words: each word a prefix; words are dropped from the end until
                    // something is found.
                    "Carex flava var. alpina", "Pulsatilla vulgaris subsp. montana", "Adonis flammea Jacq.");
                Ui.AnswerMessage(messages);
                Ui.Call(f, "buttonQuelleAbgleichen_Click", null, null);
                rows = Rows(f);
            });
            Assert.Equal(new[]
            {
                "Carex|Carex L.|110|Carex L.|110|green",
                "Orchis|||||blue",
                "Ranunculaceae|||||pink",
                "Carex flava|Carex flava L.|111|Carex flava L.|111|green",
                "Anemone pulsatilla|Anemone pulsatilla L.|104|Pulsatilla vulgaris Mill.|101|green",
                "Carex L.|Carex L.|110|Carex L.|110|green",
                "Carex x|Carex x fulva Gooden.|116|Carex x fulva Gooden.|116|green",
                "Carex flava var. alpina|Carex flava var. alpina Kneuck.|112|Carex flava var. alpina Kneuck.|112|green",
                "Pulsatilla vulgaris subsp. montana|||||blue",
                "Adonis flammea Jacq.|||||pink",
            }, rows);
            Assert.Equal(new[] { "6 Namen konnten eindeutig zugeordnet werden\r\n2 Namen war nicht eindeutig\r\n2 Namen konnten nicht zugeordnet werden" }, messages);
        }

        [Fact]
        public void ReadsMatchesResolvesExportsAndResets()
        {
            string[] read = null;
            string[] matched = null;
            string[] resolved = null;
            string[] tree = null;
            string[] exported = null;
            bool typeLocked = false;
            bool typeUnlocked = false;
            int left = -1;
            List<string> messages = new List<string>();
            Export(f =>
            {
                // Read in the chosen encoding: the list was written in Latin-1.
                Read(f, "ANSI (Latin-1)", "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis", "Orchis", "Bellis perennis");
                read = Rows(f);
                typeLocked = !Ui.Field<RadioButton>(f, "radioButtonID").Enabled;
                Ui.AnswerMessage(messages);
                Ui.Call(f, "buttonQuelleAbgleichen_Click", null, null);
                matched = Rows(f);

                // The ambiguous name: pick one of its candidates.
                Select(f, 1);
                Ui.Answer<DiversityWorkbench.FormGetStringFromList>(l => MainWindow.Pick(l, "   Orchis galeata Poir."));
                Ui.Call(f, "buttonNamenAbgleichen_Click", null, null);
                // The unmatched name: search another one.
                Select(f, 2);
                Ui.Answer<DiversityWorkbench.FormGetString>(s => Ui.Find<TextBox>(s, "textBoxString").Text = "Adonis vern");
                Ui.Call(f, "buttonNamenAbgleichen_Click", null, null);
                resolved = Rows(f);

                Ui.Call(f, "buttonGetHierarchy_Click", null, null);
                tree = Ui.Field<TreeView>(f, "treeViewHierarchy").Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
                Ui.AnswerMessage(messages);
                Ui.Call(f, "buttonExport_Click", null, null);
                exported = Ui.Field<DataGridView>(f, "dataGridViewExport").Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

                Ui.Call(f, "buttonReset_Click", null, null);
                left = Ui.Field<DataGridView>(f, "dataGridViewQuelle").Rows.Count;
                typeUnlocked = Ui.Field<RadioButton>(f, "radioButtonID").Enabled;
            });
            Assert.Equal(new[] { "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|||||", "Orchis|||||", "Bellis perennis|||||" }, read);
            Assert.True(typeLocked);
            Assert.Equal(new[]
            {
                "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|green",
                "Orchis|||||blue",
                "Bellis perennis|||||pink",
            }, matched);
            Assert.Equal(new[]
            {
                "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|green",
                "Orchis|Orchis galeata Poir.|121|Orchis militaris L.|120|green",
                "Bellis perennis|Adonis vernalis L.|130|Adonis vernalis L.|130|green",
            }, resolved);
            Assert.Equal(new[]
            {
                "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis [103]: ",
                "Orchis militaris L. [120]: Orchis galeata Poir. [121]",
                "Adonis vernalis L. [130]: ",
            }, tree);
            Assert.Equal(new[]
            {
                "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103|Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|103",
                "Orchis|Orchis galeata Poir.|121|Orchis militaris L.|120|Orchis|120",
                "Orchis|Orchis galeata Poir.|121|Orchis militaris L.|120|Orchis galeata Poir.|121",
                "Bellis perennis|Adonis vernalis L.|130|Adonis vernalis L.|130|Bellis perennis|130",
            }, exported);
            Assert.Equal(new[] { "1 Namen konnten eindeutig zugeordnet werden\r\n1 Namen war nicht eindeutig\r\n1 Namen konnten nicht zugeordnet werden", "Daten wurden exportiert" }, messages);
            Assert.Equal(0, left);
            Assert.True(typeUnlocked);
        }

        [Fact]
        public void ReadsAListOfIDsAndBuildsTheHierarchy()
        {
            string[] matched = null;
            string[] tree = null;
            List<string> messages = new List<string>();
            Export(f =>
            {
                Ui.Field<RadioButton>(f, "radioButtonID").Checked = true;
                Ui.Call(f, "radioButtonID_Click", null, null);
                // Lines that are no number are left out.
                Read(f, "UTF-8", "110", "Carex", "999", "123");
                Ui.AnswerMessage(messages);
                Ui.Call(f, "buttonQuelleAbgleichen_Click", null, null);
                matched = Rows(f);
                Ui.Call(f, "buttonGetHierarchy_Click", null, null);
                tree = Ui.Field<TreeView>(f, "treeViewHierarchy").Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray();
            });
            Assert.Equal(new[]
            {
                "|Carex L.|110|Carex L.|110|green",
                "||999|||",
                "|Orchis fusca Jacq.|123|Orchis purpurea Huds.|122|green",
            }, matched);
            Assert.Equal(new[] { "2 Namen abgeglichen\r\n\r\n999 konnte nicht gefunden werden\r\n" }, messages);
            // Below Carex its species and their varieties, then the synonyms of these.
            Assert.Equal(new[]
            {
                "Carex L. [110]: Carex flava L. [111], Carex flava var. alpina Kneuck. [112], Carex viridula Michx. [114], Carex oederi Retz. [115], Carex x fulva Gooden. [116]",
                "Orchis purpurea Huds. [122]: Orchis fusca Jacq. [123]",
            }, tree);
        }

        [Fact]
        public void ConnectOpensTheConnectionWhoseServerCanBeChanged()
        {
            string[] shown = null;
            Export(f =>
            {
                Ui.Answer<DiversityWorkbench.Forms.FormConnectToDatabase>(c =>
                {
                    shown = new[] { "textBoxServer", "textBoxDatabase", "textBoxLogin", "textBoxPassword" }.Select(n => Ui.Find<TextBox>(c, n).Text)
                        .Concat(new[] { Ui.Find<NumericUpDown>(c, "numericUpDownPort").Value.ToString(), Ui.Find<TextBox>(c, "textBoxServer").ReadOnly.ToString() }).ToArray();
                    Ui.Find<TextBox>(c, "textBoxServer").Text = "127.0.0.1";
                });
                Ui.Find<Button>(f, "buttonConnectToDTN").PerformClick();
            });
            // Login and password are the user's to enter.
            Assert.Equal(new[] { "taxa.example", "DiversityTaxonNames_Plants", "", "", "5432", "False" }, shown);
        }
    }
}
