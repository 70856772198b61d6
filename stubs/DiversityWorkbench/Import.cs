// Replacement of the maker's DiversityWorkbench library for IxreZa: the import of text files
// (the current file, the encodings offered, and reading a tab-separated file into a grid).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DiversityWorkbench.Import
{
    public static class Import
    {
        /// <summary>Full name of the file being imported.</summary>
        public static string FileName { get; set; } = "";

        /// <summary>The encodings offered for import files, by display name.</summary>
        public static Dictionary<string, Encoding> Encodings { get; } = new Dictionary<string, Encoding>
        {
            { "ASCII", Encoding.ASCII },
            { "Unicode", Encoding.Unicode },
            { "UTF-8", Encoding.UTF8 },
            { "ANSI (Latin-1)", Encoding.GetEncoding(28591) },
        };

        /// <summary>
        /// Replaces the grid's columns and rows by the content of a tab-separated text file: every
        /// non-empty line is a row (there is no header line), the columns are named Column1,
        /// Column2, ... with headers 1, 2, ... and as many as the widest line has fields; missing
        /// fields are "". maxLines limits the lines read (null: all). encoding null means UTF-8.
        /// </summary>
        public static void readFileInDataGridView(FileInfo file, DataGridView grid, Encoding encoding, int? maxLines)
        {
            FileName = file.FullName;
            IEnumerable<string> lines = File.ReadLines(file.FullName, encoding ?? Encoding.UTF8);
            if (maxLines != null)
                lines = lines.Take(maxLines.Value);
            List<string[]> rows = lines.Where(l => l.Trim().Length > 0).Select(l => l.Split('\t')).ToList();
            int columnCount = rows.Count == 0 ? 1 : rows.Max(r => r.Length);

            grid.DataSource = null;
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int i = 1; i <= columnCount; i++)
                grid.Columns.Add("Column" + i, i.ToString());
            foreach (string[] fields in rows)
                grid.Rows.Add(Enumerable.Range(0, columnCount).Select(i => (object)(i < fields.Length ? fields[i] : "")).ToArray());
        }
    }
}
