/*
 * Matches a plain-text list of taxon names or numeric NameIDs against the TaxonSynonymy table,
 * gathers related names for each matched accepted name, and flattens everything into an export
 * grid. The user works through three steps in order: read the file into dataGridViewQuelle and
 * match it, then build _Taxa from the accepted IDs in grid column 4, then export. Each step reads
 * the grid cells the previous one wrote: source text in column 0, and taxon name, NameID, accepted
 * name and accepted ID in columns 1 to 4. The _UseNames flag, set by the radio buttons, decides
 * both how lines are read and which matching routine runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace IxreZa.Export
{
    public partial class FormExportAnalogListe : Form
    {
        /// <summary>
        /// Ambiguous search results, keyed by the source cell text or by a search term the user
        /// typed, each holding every candidate row so buttonNamenAbgleichen can offer them in a
        /// pick list later.
        /// </summary>
        private Dictionary<string, DataTable> _Names;
        /// <summary>
        /// Distinct accepted NameIDs from grid column 4, each mapped to the accepted name in column
        /// 3; AcceptedIDs rebuilds it from the grid on every call.
        /// </summary>
        private SortedDictionary<int, string> _AcceptedIDs;
        /// <summary>
        /// One entry per accepted NameID, holding the related names found by
        /// getHierarchyAndSynonyms, keyed by NameID; buttonExport_Click reads it, so
        /// buttonGetHierarchy_Click must run before an export.
        /// </summary>
        private SortedDictionary<int, SortedDictionary<int, string>> _Taxa;

        public FormExportAnalogListe()
        {
            this.InitializeComponent();
            this.setEncodingList();
            // setEncodingList has already selected index 1; this later assignment wins, so the
            // third key of DiversityWorkbench.Import.Import.Encodings is the starting choice.
            this.comboBoxSourceFileEncoding.SelectedIndex = 2;
        }

        private void buttonQuelleEinlesen_Click(object sender, EventArgs e)
        {
            // A fresh dialog is created on each click, so its FileName starts empty and a
            // cancelled dialog leaves the length check below false.
            this.openFileDialog = new OpenFileDialog();
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.Multiselect = false;
            // file
            if (this.textBoxSourceFile.Text.Length > 0)
            {
                // The last chosen file's folder is reused as the start folder; otherwise the
                // Workbench folder is used, and it is created first when it is missing.
                System.IO.FileInfo fiSource = new System.IO.FileInfo(this.textBoxSourceFile.Text);
                this.openFileDialog.InitialDirectory = fiSource.DirectoryName;
            }
            else
            {
                // Workbench folder
                System.IO.DirectoryInfo diWorkbench = new System.IO.DirectoryInfo(DiversityWorkbench.WorkbenchResources.WorkbenchDirectory.Folder(DiversityWorkbench.WorkbenchResources.WorkbenchDirectory.FolderType.Workbench));
                if (!diWorkbench.Exists) diWorkbench.Create(); this.openFileDialog.InitialDirectory = diWorkbench.FullName;
            }
            this.openFileDialog.Filter = "Text Files|*.txt|All Files|*.*";
            try
            {
                this.openFileDialog.ShowDialog();
                if (this.openFileDialog.FileName.Length > 0)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(this.openFileDialog.FileName);
                    this.textBoxSourceFile.Text = fi.FullName;
                    // The radio buttons are locked once the file loads, so the rows in the grid
                    // keep matching the chosen source type until buttonReset_Click unlocks them.
                    if( this.SetFile())
                    {
                        this.EnableSourceType(false);
                    }
                }
            }
            catch (Exception ex)
            { DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex); }
        }

        /// <summary>
        /// Returns false only when an exception escapes the grid setup. When readFileInDataGridView
        /// reports failure, the grid is hidden but the result is still true.
        /// </summary>
        private bool SetFile()
        {
            bool OK = true;
            try
            {
                // The grid is made read-only before filling so the user cannot edit source rows
                // directly; later code fills and reads cells only by index.
                this.dataGridViewQuelle.AllowUserToAddRows = false;
                this.dataGridViewQuelle.ReadOnly = true;
                if (this.readFileInDataGridView())
                {
                    this.dataGridViewQuelle.Visible = true;
                }
                else
                {
                    this.dataGridViewQuelle.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                OK = false;
            }
            return OK;
        }

        private System.IO.StreamReader StreamReader(string File, System.Text.Encoding Encoding)
        {
            return new System.IO.StreamReader(File, Encoding);
        }

        private bool readFileInDataGridView()
        {
            try
            {
                System.IO.FileInfo fiSource = new System.IO.FileInfo(this.textBoxSourceFile.Text);
                System.IO.StreamReader SourceReader;
                // The encoding comes from the combo box through the Encoding property and falls
                // back to UTF-8.
                SourceReader = this.StreamReader(fiSource.FullName, this.Encoding);

                using (SourceReader)
                {
                    int iRow;
                    string SourceRow;
                    // Because AllowUserToAddRows is false there is no placeholder row, so each
                    // Rows.Add(1) appends at index iRow and iRow always equals the count of added
                    // rows.
                    this.dataGridViewQuelle.Rows.Clear();
                    iRow = 0;
                    while ((SourceRow = SourceReader.ReadLine()) != null)
                    {
                        if (this._UseNames)
                        {
                            // Names mode keeps every line, empty ones included, trimmed into
                            // column 0.
                            this.dataGridViewQuelle.Rows.Add(1);
                            this.dataGridViewQuelle[0, iRow].Value = SourceRow.Trim();
                            iRow++;
                        }
                        else
                        {
                            int Id;
                            // ID mode keeps only lines whose trimmed text parses as an int and
                            // writes them into column 2. For example, " 123 " becomes a row with
                            // "123", while "abc" or "12a" is skipped without a row.
                            if (int.TryParse(SourceRow.Trim(), out Id))
                            {
                                this.dataGridViewQuelle.Rows.Add(1);
                                this.dataGridViewQuelle[2, iRow].Value = SourceRow.Trim();
                                iRow++;
                            }
                        }
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                // I/O failures such as a locked or missing file are shown to the user and logged;
                // any other exception is only logged. Both return false so SetFile hides the grid.
                MessageBox.Show(ex.Message);
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                return false;
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                return false;
            }
            return true;
        }

        private System.Text.Encoding Encoding
        {
            get
            {
                // fallback is utf8
                System.Text.Encoding _Encoding = System.Text.Encoding.UTF8;
                // The selected combo text is used as the dictionary key; setEncodingList filled
                // the combo from the same dictionary's keys, so a selected item has a matching
                // entry.
                if (DiversityWorkbench.Import.Import.Encodings.Count > 0 && this.comboBoxSourceFileEncoding.SelectedItem != null)
                    _Encoding = DiversityWorkbench.Import.Import.Encodings[this.comboBoxSourceFileEncoding.SelectedItem.ToString()];
                return _Encoding;
            }
        }
        
        private void setEncodingList()
        {
            try
            {
                foreach (KeyValuePair<string, System.Text.Encoding> encoding in DiversityWorkbench.Import.Import.Encodings)
                {
                    this.comboBoxSourceFileEncoding.Items.Add(encoding.Key);
                }
                // This index is overwritten by the constructor right after the call returns.
                this.comboBoxSourceFileEncoding.SelectedIndex = 1;
            }
            catch (Exception ex)
            { DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex); }
        }

        private void buttonQuelleAbgleichen_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            string Result = "";
            // Names mode fills _Names with ambiguous hits; ID mode only looks up exact NameIDs and
            // leaves _Names as it was.
            if (this._UseNames)
                Result = this.AlleNamenMitQuelleAbgleichen();
            else
                Result = this.IDsMitQuelleAbgleichen();
            // The manual-matching button is enabled only once a names run has created _Names,
            // because buttonNamenAbgleichen_Click looks up candidates there.
            if (this._Names != null)
            {
                this.buttonNamenAbgleichen.Enabled = true;
            }
            this.Cursor = Cursors.Default;
            MessageBox.Show(Result);   
        }

        /// <summary>
        /// Matches each source row by how many space-separated words it has, trying a strict query
        /// first and a looser one if that finds nothing. Every row ends up green with values from
        /// setRowValues when one row matches, light blue with its candidates stored in _Names when
        /// several match, or pink when none do. A row whose handling throws is skipped without
        /// colour or count. The returned text reports the three counts.
        /// </summary>
        private string AlleNamenMitQuelleAbgleichen()
        {
            this._Names = new Dictionary<string, DataTable>();
            int gefunden = 0;
            int gefundenFehler = 0;
            int nichtGefunden = 0;
            foreach (DataGridViewRow r in this.dataGridViewQuelle.Rows)
            {
                try
                {
                    string sqlFrom = "";
                    DataTable dtTaxa = new DataTable();

                    // Single quotes are doubled before splitting so every word can go straight
                    // into a SQL string literal; the splitting uses single spaces only.
                    string[] namesParts = r.Cells[0].Value.ToString().Replace("'", "''").Split(new char[] { ' ' });
                    // A single word, say "Abies", first looks for names starting with "Abies " of
                    // rank gen. or fam., leaving out names that contain " x ".
                    if (namesParts.Length == 1)
                    {
                        // wenn genau ein Wort im Suchbegriff
                        // suche genau diesen Rank
                        sqlFrom = "(TaxonName LIKE '" + r.Cells[0].Value.ToString().Replace("'", "''") + " %' AND TaxonomicRank IN('gen.', 'fam.') AND TaxonName NOT LIKE '% x %') ";
                        dtTaxa = this.DtTaxa(sqlFrom);
                        if (dtTaxa.Rows.Count == 1)
                        {
                            this.setRowValues(r, dtTaxa.Rows[0]);
                            gefunden++;
                        }
                        else if (dtTaxa.Rows.Count > 1)
                        {
                            // Rows with several candidates are stored under the raw cell text for
                            // buttonNamenAbgleichen; a second source line with the same text
                            // stores the same candidates again and is counted as well.
                            this._Names[r.Cells[0].Value.ToString()] = dtTaxa;
                            r.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                            gefundenFehler++;
                        }
                        else
                        {
                            // wenn kein Ergebnis herauskommt 1. Wort ohne den Rank
                            sqlFrom = "TaxonName LIKE '" + r.Cells[0].Value.ToString().Replace("'", "''") + " %'";
                            // Second try for a single word: the same prefix with no rank or " x "
                            // filter, so names of any rank starting with "Abies " are found.
                            dtTaxa = this.DtTaxa(sqlFrom);
                            if (dtTaxa.Rows.Count == 1)
                            {
                                this.setRowValues(r, dtTaxa.Rows[0]);
                                gefunden++;
                            }
                            else if (dtTaxa.Rows.Count > 1)
                            {
                                this._Names[r.Cells[0].Value.ToString()] = dtTaxa;
                                r.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                                gefundenFehler++;
                            }
                            else
                            {
                                // wenn noch kein Ergebnis herauskommt
                                r.DefaultCellStyle.BackColor = Color.Pink;
                                nichtGefunden++;
                            }
                        }
                    }
                    else if (namesParts.Length == 2)
                    {
                        // wenn genau zwei Wörter im Suchbegriff
                        // suche entweder Wort plus Rank oder nur das erste Wort (und Rank)
                        sqlFrom = "(TaxonName LIKE '" + r.Cells[0].Value.ToString().Replace("'", "''") + " %' AND TaxonomicRank IN('sp.') AND TaxonName NOT LIKE '% x %') " +
                            " OR (TaxonName = '" + r.Cells[0].Value.ToString().Replace("'", "''") + "' AND TaxonomicRank IN('gen.', 'fam.') AND TaxonName NOT LIKE '% x %')";
                        // Two words, say "Abies alba", match either a sp.-rank name starting with
                        // "Abies alba " or an exact "Abies alba" of rank gen. or fam.; names
                        // containing " x " are left out in both branches.
                        dtTaxa = this.DtTaxa(sqlFrom);
                        if (dtTaxa.Rows.Count == 1)
                        {
                            this.setRowValues(r, dtTaxa.Rows[0]);
                            gefunden++;
                        }
                        else if (dtTaxa.Rows.Count > 1)
                        {
                            this._Names[r.Cells[0].Value.ToString()] = dtTaxa;
                            r.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                            gefundenFehler++;
                        }
                        else
                        {
                            // wenn kein Ergebnis herauskommt 1. Wort oder die Kombination ohne den Rank
                            sqlFrom = "TaxonName LIKE '" + r.Cells[0].Value.ToString().Replace("'", "''") + " %'";
                            // Second try for two words: the plain prefix "Abies alba " with no
                            // rank or " x " filter.
                            dtTaxa = this.DtTaxa(sqlFrom);
                            if (dtTaxa.Rows.Count == 1)
                            {
                                this.setRowValues(r, dtTaxa.Rows[0]);
                                gefunden++;
                            }
                            else if (dtTaxa.Rows.Count > 1)
                            {
                                this._Names[r.Cells[0].Value.ToString()] = dtTaxa;
                                r.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                                gefundenFehler++;
                            }
                            else
                            {
                                // wenn noch kein Ergebnis herauskommt
                                r.DefaultCellStyle.BackColor = Color.Pink;
                                nichtGefunden++;
                            }
                        }
                    }
                    else if (namesParts.Length > 2)
                    {
                        bool matched = false;
                        // Builds a pattern with a wildcard after every word and drops the last
                        // word after each empty result, so the last pattern tried has two words.
                        // For example, "Abies alba var. pardei" tries 'Abies% alba% var.%
                        // pardei%', then 'Abies% alba% var.%', then 'Abies% alba%'.
                        while (namesParts.Length > 1)
                        {
                            sqlFrom = "TaxonName LIKE '";
                            for (int i = 0; i < namesParts.Length; i++)
                            {
                                sqlFrom += namesParts[i] + "% ";
                            }
                            // Trim removes the space after the last "%" before the closing quote
                            // is added.
                            sqlFrom = sqlFrom.Trim();
                            sqlFrom += "'";
                            dtTaxa = this.DtTaxa(sqlFrom);
                            if (dtTaxa.Rows.Count == 1)
                            {
                                this.setRowValues(r, dtTaxa.Rows[0]);
                                gefunden++;
                                matched = true;
                                break;
                            }
                            else if (dtTaxa.Rows.Count > 1)
                            {
                                this._Names[r.Cells[0].Value.ToString()] = dtTaxa;
                                gefundenFehler++;
                                r.DefaultCellStyle.BackColor = Color.LightSkyBlue;
                                matched = true;
                                break;
                            }
                            else
                            {
                                // wenn kein Ergebnis 
                                // entfernt das letzte Wort
                                string[] newNamesParts = new string[(namesParts.Length - 1)];
                                for (int j = 0; j < newNamesParts.Length; j++)
                                {
                                    newNamesParts[j] = namesParts[j];
                                }
                                // und sucht das mit dem neuen Suchbegriff
                                namesParts = newNamesParts;
                            }
                        }
                        // matched is true when any shortened pattern found at least one row,
                        // whether unique or ambiguous. Only when every pattern down to two words
                        // gives nothing is the row counted as not found.
                        if (!matched)
                        {
                            r.DefaultCellStyle.BackColor = Color.Pink;
                            nichtGefunden++;
                        }
                    }
                    else
                    {
                        r.DefaultCellStyle.BackColor = Color.Pink;
                        nichtGefunden++;
                    }
                }
                catch (Exception)
                {
                }
            }
            // The three counts add up to the rows handled, leaving out rows skipped by the empty
            // catch.
            return gefunden.ToString() + " Namen konnten eindeutig zugeordnet werden\r\n"
                + gefundenFehler.ToString() + " Namen war nicht eindeutig\r\n"
                + nichtGefunden.ToString() + " Namen konnten nicht zugeordnet werden";
        }

        /// <summary>
        /// Findet die bestehenden Einträge in der DTN Datenbank anhand der IDs
        /// </summary>
        /// <returns>Liste über das Finden bzw Nichtfinden der eingescannten Objekte</returns>
        private string IDsMitQuelleAbgleichen()
        {
            // Collects one line for each ID that returned zero or several rows; the final text
            // puts the count of unique matches in front of that list.
            string result = "";
            int found = 0;
            foreach (DataGridViewRow r in this.dataGridViewQuelle.Rows)
            {
                try
                {
                    DataTable dt = new DataTable();
                    // Column 2 was filled only with text that parsed as an int, so it goes into
                    // the WHERE clause unquoted.
                    string SqlWhere = "NameID = " + r.Cells[2].Value.ToString();
                    dt = this.DtTaxa(SqlWhere);
                    if (dt.Rows.Count == 1)
                    {
                        this.setRowValues(r, dt.Rows[0]);
                        found++;
                    }
                    else
                    {
                        result += r.Cells[2].Value.ToString() + " konnte nicht gefunden werden\r\n";
                    }
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex.Message, false);
                }
            }
            result = found.ToString() + " Namen abgeglichen\r\n\r\n" + result;
            return result;
        }

        /// <summary>
        /// Holt gefundenen Taxa aus DTN
        /// </summary>
        /// <param name="WhereClause">Ihr extrahierter Suchwortlaut</param>
        /// <returns>DataTable mit den gefundenen Taxa</returns>
        private DataTable DtTaxa(string WhereClause)
        {
            // Synonyms, whose NameID differs from AcceptedNameID, get three leading spaces so they
            // stand out in pick lists; setRowValues trims them off again. The four columns, in
            // this order, line up with grid columns 1 to 4.
            string sql = "SELECT CASE WHEN NameID = AcceptedNameID THEN '' ELSE '   ' END + TaxonName AS TaxonName, NameID, AcceptedName, AcceptedNameID FROM TaxonSynonymy AS T WHERE " + WhereClause;
            DataTable dt = new DataTable();
            // Connection.FillTable runs the query and fills dt; callers only look at the row count
            // and the row values.
            Connection.FillTable(sql, dt, true);
            return dt;
        }

        /// <summary>
        /// Copies the first four columns of a DtTaxa row into grid columns 1 to 4 by position and
        /// colours the row green. Both the automatic matching and the manual pick list use it.
        /// </summary>
        private void setRowValues(DataGridViewRow GridRow, DataRow DataRow)
        {
            GridRow.Cells[1].Value = DataRow[0].ToString().Trim();
            GridRow.Cells[2].Value = DataRow[1].ToString();
            GridRow.Cells[3].Value = DataRow[2].ToString();
            GridRow.Cells[4].Value = DataRow[3].ToString();
            GridRow.DefaultCellStyle.BackColor = Color.LightGreen;
        }

        private void buttonNamenAbgleichen_Click(object sender, EventArgs e)
        {
            try
            {
                string sTaxon = "";
                int currentRow = 0;
                // A whole selected row is used when exactly one row is selected; otherwise the row
                // of the first selected cell is used. The column 0 text becomes the lookup key for
                // _Names.
                if(this.dataGridViewQuelle.SelectedRows.Count == 1)
                {
                    sTaxon = this.dataGridViewQuelle.SelectedRows[0].Cells[0].Value.ToString();
                    currentRow = this.dataGridViewQuelle.SelectedRows[0].Index;
                }
                else if (this.dataGridViewQuelle.SelectedCells != null)
                {
                    sTaxon = dataGridViewQuelle.Rows[dataGridViewQuelle.SelectedCells[0].RowIndex].Cells[0].Value.ToString();
                    currentRow = this.dataGridViewQuelle.SelectedCells[0].RowIndex;
                }
                if (sTaxon.Length > 0 && this._Names != null)
                {
                    // Text stored as ambiguous by AlleNamenMitQuelleAbgleichen opens a pick list
                    // of its candidates, showing TaxonName and returning NameID.
                    if (this._Names.ContainsKey(sTaxon))
                    {
                        DiversityWorkbench.FormGetStringFromList formE = new DiversityWorkbench.FormGetStringFromList(this._Names[sTaxon], "TaxonName", "NameID", "Please select a taxon from the list", "Taxa", "", false, true, false, null);
                        formE.ShowDialog();
                        if (formE.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The chosen NameID selects the matching candidate row from the stored
                            // table, so the grid gets that candidate's name and accepted values.
                            DataRow[] drSel = this._Names[sTaxon].Select("NameID = " + formE.SelectedValue);
                            this.setRowValues(this.dataGridViewQuelle.Rows[currentRow], drSel[0]);
                        }
                    }
                    else
                    {
                        // For rows without stored candidates the user types a new search term;
                        // nothing happens if the dialog is cancelled or the text is left
                        // unchanged.
                        DiversityWorkbench.FormGetString frm = new DiversityWorkbench.FormGetString("Taxon", "Bitte einen gültigen Namen fuer die Suche eingeben", sTaxon, null);
                        frm.ShowDialog();
                        if (frm.DialogResult == System.Windows.Forms.DialogResult.OK && frm.String != sTaxon)
                        {
                            // The typed term is used as a prefix pattern, so "Abies al" also finds
                            // "Abies alba" and every other name starting with those letters.
                            DataTable dtSel = this.DtTaxa("TaxonName LIKE N'" + frm.String.Replace("'", "''") + "%'");
                            if (dtSel.Rows.Count == 1)
                            {
                                this.setRowValues(this.dataGridViewQuelle.Rows[currentRow], dtSel.Rows[0]);
                            }
                            else if(dtSel.Rows.Count > 1)
                            {
                                // Several hits are stored under the typed term, unless that term
                                // already has an entry, and then offered in the same kind of pick
                                // list; zero hits change nothing.
                                if (!this._Names.ContainsKey(frm.String))
                                    this._Names.Add(frm.String, dtSel);
                                DiversityWorkbench.FormGetStringFromList formE = new DiversityWorkbench.FormGetStringFromList(this._Names[frm.String], "TaxonName", "NameID", "Please select a taxon from the list", "Taxa", "", false, true, false, null);
                                formE.ShowDialog();
                                if (formE.DialogResult == System.Windows.Forms.DialogResult.OK)
                                {
                                    DataRow[] drSel = this._Names[frm.String].Select("NameID = " + formE.SelectedValue);
                                    this.setRowValues(this.dataGridViewQuelle.Rows[currentRow], drSel[0]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Nothing selected");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Walks all grid rows and keeps the first accepted name seen for each distinct int in
        /// column 4, so two source rows that lead to the same accepted name share one entry. Rows
        /// with no accepted ID are skipped.
        /// </summary>
        private SortedDictionary<int, string> AcceptedIDs()
        {
            this._AcceptedIDs = new SortedDictionary<int, string>();
            foreach (DataGridViewRow r in this.dataGridViewQuelle.Rows)
            {
                try
                {
                    int id;
                    if (r.Cells[4].Value != null && int.TryParse(r.Cells[4].Value.ToString(), out id) && !this._AcceptedIDs.ContainsKey(id))
                        this._AcceptedIDs.Add(id, r.Cells[3].Value.ToString());
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return this._AcceptedIDs;
        }

        /// <summary>
        /// Erstellt die Listen für ein den akzeptierten Namen übergeordnetem und für Synonyme Hierarchielevel
        /// </summary>
        /// <param name="NameID">Id des akzeptierten Namens</param>
        /// <returns></returns>
        private SortedDictionary<int, string> getHierarchyAndSynonyms(int NameID)
        {
            SortedDictionary<int, string> sdHierarchy = new SortedDictionary<int, string>();
            string IDs = NameID.ToString();
            string ExcludeIDs = "";

            // The first query finds names whose NameParentID is the accepted name; each later
            // query takes every collected ID as a parent and leaves those IDs out, so only new
            // names come back. For example, with 10 as the accepted name and children 11 and 12,
            // the next query asks for parents 11, 12 excluding 11, 12 and might find 13; the loop
            // stops when a query returns no rows.
            DataTable dtChildren = this.DtHierarchy(IDs, ExcludeIDs);
            // erstellt die Übergeordneten Level
            while (dtChildren.Rows.Count > 0)
            {
                foreach (DataRow r in dtChildren.Rows)
                {
                    int i;
                    // Rows are added only with an int ID and a non-empty TaxonName, and a key
                    // already present is not added twice.
                    if (int.TryParse(r[0].ToString(), out i) && !r[1].Equals(System.DBNull.Value) && r[1].ToString().Length > 0
                       && !sdHierarchy.ContainsKey(i))
                        sdHierarchy.Add(i, r[1].ToString());
                }
                // Stopping here keeps IDs from being empty, which would put an empty IN () list
                // into the next DtHierarchy query.
                if (sdHierarchy.Count == 0)
                    break;
                IDs = this.IDs(sdHierarchy);
                ExcludeIDs = IDs;
                dtChildren = this.DtHierarchy(IDs, ExcludeIDs);
            }
            // erzeugt die Synonyme
            SortedDictionary<int, string> sdSynonyms = new SortedDictionary<int, string>();
            foreach (KeyValuePair<int, string> kv in sdHierarchy)
            {
                // The exclusion list is recomputed on each pass even though sdHierarchy does not
                // change inside this loop. It keeps names already in the hierarchy out of the
                // synonym list.
                ExcludeIDs = this.IDs(sdHierarchy);
                // Each collected name's synonyms are those rows whose AcceptedNameID is that
                // name's ID.
                foreach (DataRow r in this.DtSynonyms(kv.Key, ExcludeIDs).Rows)
                {
                    if (!sdSynonyms.ContainsKey(int.Parse(r[0].ToString())))
                        sdSynonyms.Add(int.Parse(r[0].ToString()), r[1].ToString());

                }
            }
            // Merging after the loop keeps sdHierarchy unchanged while it is being enumerated
            // above.
            foreach (KeyValuePair<int, string> kv in sdSynonyms)
            {
                if (!sdHierarchy.ContainsKey(kv.Key))
                    sdHierarchy.Add(kv.Key, kv.Value);
            }

            // erstellt Synonyme für den akzeptierten Namen
            sdSynonyms.Clear();
            // Synonyms of the accepted name itself are added last; the accepted ID is filtered out
            // by hand, and ExcludeIDs still holds the collected IDs from the loop above, or is
            // empty if nothing was collected.
            foreach (DataRow r in this.DtSynonyms(NameID, ExcludeIDs).Rows)
            {
                if (int.Parse(r[0].ToString()) != NameID && !sdSynonyms.ContainsKey(int.Parse(r[0].ToString())))
                    sdSynonyms.Add(int.Parse(r[0].ToString()), r[1].ToString());
                
            }
            foreach (KeyValuePair<int, string> kv in sdSynonyms)
            {
                if (!sdHierarchy.ContainsKey(kv.Key))
                    sdHierarchy.Add(kv.Key, kv.Value);
            }

            // Keys are NameIDs in ascending order, so the tree and the export list names by ID and
            // not by level.
            return sdHierarchy;
        }

        /// <summary>
        /// Joins the keys in ascending order with ", " for use in a SQL IN list, so {3, 7} becomes
        /// "3, 7"; an empty dictionary gives an empty string.
        /// </summary>
        private string IDs(SortedDictionary<int, string> SD)
        {
            string IDs = "";
            foreach (KeyValuePair<int, string> kv in SD)
            {
                if (IDs.Length > 0)
                    IDs += ", ";
                IDs += kv.Key.ToString();
            }
            return IDs;
        }

        /// <summary>
        /// Returns names whose NameParentID is in ParentIDs, less any IDs in ExcludeIDs. A failing
        /// query shows its message and returns an empty table, which ends the loop in
        /// getHierarchyAndSynonyms.
        /// </summary>
        private DataTable DtHierarchy(string ParentIDs, string ExcludeIDs)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "SELECT NameID, TaxonName FROM TaxonSynonymy WHERE(NameParentID IN(" + ParentIDs + "))";
                if (ExcludeIDs.Length > 0)
                    sql += " AND NameID NOT IN (" + ExcludeIDs + ")";
                Connection.FillTable(sql, dt, true);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return dt;
        }

        /// <summary>
        /// Returns all names whose AcceptedNameID is NameID, less any IDs in ExcludeIDs. A failing
        /// query shows its message and yields an empty table.
        /// </summary>
        private DataTable DtSynonyms(int NameID, string ExcludeIDs)
        {
            DataTable dt = new DataTable();
            try
            {
                string sql = "SELECT NameID, TaxonName FROM TaxonSynonymy WHERE(AcceptedNameID = " + NameID.ToString() + ")";
                if (ExcludeIDs.Length > 0)
                    sql += " AND NameID NOT IN (" + ExcludeIDs + ")";
                Connection.FillTable(sql, dt, true);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return dt;
        }

        private void buttonGetHierarchy_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                this.treeViewHierarchy.Nodes.Clear();
                // _Taxa is replaced, not extended, so matches changed in the source grid since the
                // last run are picked up.
                this._Taxa = new SortedDictionary<int, SortedDictionary<int, string>>();
                SortedDictionary<int, string> SDAccepted = this.AcceptedIDs();
                foreach (KeyValuePair<int, string> kv in SDAccepted)
                {
                    this._Taxa.Add(kv.Key, this.getHierarchyAndSynonyms(kv.Key));
                }
                foreach (KeyValuePair<int, SortedDictionary<int, string>> kv in this._Taxa)
                {
                    // One root node per accepted name, labelled "Name [ID]", with the related
                    // names below it as "Name [ID]" children.
                    TreeNode tn = new TreeNode(SDAccepted[kv.Key] + " [" + kv.Key.ToString() + "]");
                    this.treeViewHierarchy.Nodes.Add(tn);
                    foreach (KeyValuePair<int, string> kvT in kv.Value)
                    {
                        tn.Nodes.Add(kvT.Value + " [" + kvT.Key.ToString() + "]");
                    }
                }
                this.treeViewHierarchy.ExpandAll();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Connect to testserver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonConnectToDTN_Click(object sender, EventArgs e)
        {
            // DiversityTaxonNames_Plants connection DWBTestServer; login and password are entered in the dialog
            DiversityWorkbench.ServerConnection serverConnection = new DiversityWorkbench.ServerConnection("Data Source=taxa.example,5432;Initial Catalog=DiversityTaxonNames_Plants;Encrypt=true;TrustServerCertificate=false;Connection Timeout = 5;");
            // The dialog edits the same serverConnection object, which is passed to tn once the
            // dialog closes.
            DiversityWorkbench.TaxonName tn = new DiversityWorkbench.TaxonName(serverConnection);
            DiversityWorkbench.Forms.FormConnectToDatabase frmConnection = new DiversityWorkbench.Forms.FormConnectToDatabase(serverConnection);
            frmConnection.ShowDialog();
            tn.setServerConnection(serverConnection);
        }

        /// <summary>
        /// Fills dataGridViewExport from the source grid; no file is written here. Each source row
        /// with an accepted ID gives a first row whose synonym columns hold the source text and the
        /// accepted ID, then one row per related name from _Taxa. For example, a row whose accepted
        /// name has two related names gives three export rows. Any exception stops the loop, keeps
        /// the rows added so far and reports failure.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            string Message = "";
            try
            {
                this.dataGridViewExport.Rows.Clear();
                foreach (DataGridViewRow r in this.dataGridViewQuelle.Rows)
                {
                    if(r.Cells[4].Value != null)
                    {
                        string Source = "";
                        // In ID mode column 0 stays empty, so the matched taxon name from column 1
                        // stands in as the source text.
                        if (r.Cells[0].Value != null)
                            Source = r.Cells[0].Value.ToString();
                        else
                            Source = r.Cells[1].Value.ToString();
                        string Name = r.Cells[1].Value.ToString();
                        string NameID = r.Cells[2].Value.ToString();
                        int AccId = int.Parse(r.Cells[4].Value.ToString());
                        // AcceptedIDs rebuilds the whole dictionary from the grid for each
                        // exported row before the lookup.
                        string Acc = this.AcceptedIDs()[AccId];
                        // Throws if buttonGetHierarchy_Click has not run, or has not run since
                        // this accepted ID appeared, and that ends the export with a failure
                        // message.
                        SortedDictionary<int, string> Taxa = this._Taxa[AccId];

                        //insert first A row
                        this.dataGridViewExport.Rows.Add(1);
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[0].Value = Source;
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[1].Value = Name;
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[2].Value = NameID;
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[3].Value = Acc;
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[4].Value = AccId.ToString();
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[5].Value = Source;
                        this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[6].Value = AccId.ToString();
                        foreach (KeyValuePair<int, string> kv in Taxa)
                        {
                            this.dataGridViewExport.Rows.Add(1);
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[0].Value = Source;
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[1].Value = Name;
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[2].Value = NameID;
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[3].Value = Acc;
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[4].Value = AccId.ToString();
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[5].Value = kv.Value.ToString();
                            this.dataGridViewExport.Rows[this.dataGridViewExport.Rows.Count - 1].Cells[6].Value = kv.Key.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                Message = ex.Message;
            }
            if (Message.Length == 0)
                MessageBox.Show("Daten wurden exportiert");
            else
                MessageBox.Show("Export fehlgeschlagen: " + Message);
        }

        /// <summary>
        /// Starts true to agree with radioButtonNamen, which the designer marks as checked.
        /// </summary>
        private bool _UseNames = true;

        private void radioButtonID_Click(object sender, EventArgs e)
        {
            this.SetSource(false);
        }

        private void radioButtonNamen_Click(object sender, EventArgs e)
        {
            this.SetSource(true);
        }

        /// <summary>
        /// Keeps the flag and both radio buttons in agreement and enables manual name matching only
        /// in names mode, because ID mode never fills _Names.
        /// </summary>
        private void SetSource(bool UseNames)
        {
            this._UseNames = UseNames;
            this.radioButtonID.Checked = !this._UseNames;
            this.radioButtonNamen.Checked = this._UseNames;
            this.buttonNamenAbgleichen.Enabled = this._UseNames;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Only the source rows and the source-type lock are reset; _Names, _Taxa, the file
            // path and the other grids keep their contents.
            this.dataGridViewQuelle.Rows.Clear();
            this.EnableSourceType(true);
        }

        /// <summary>
        /// Turns both radio buttons on or off together, so the source type cannot change while rows
        /// read in one mode are in the grid.
        /// </summary>
        private void EnableSourceType(bool Enabled)
        {
            this.radioButtonID.Enabled = Enabled;
            this.radioButtonNamen.Enabled = Enabled;
        }
    }
}
