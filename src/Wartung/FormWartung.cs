/*
 * A maintenance form with three independent tabs, each a small workflow against the collection
 * database through the static Connection helper. On the first tab, a search fills the session temp
 * table #TK with collection events whose localisation quadrant is outside the list from
 * Connection.SqlBayernQuadranten and shows their specimens; a second button then writes a
 * withholding reason into every specimen joined to #TK, so the search has to run first. On the
 * second tab, a project choice enables a search that builds _DtStatus, filling each row from
 * lookups against a remote name database; checked rows are then inserted as analysis records. On
 * the third tab, a text file of TK/quadrant pairs is loaded into a grid. A search stores one
 * result table per grid row in _QuadTables, and the insert step adds those specimens to a target
 * project. Excluded projects persist in WartungSettings and narrow both queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxreZa.Wartung
{
    public partial class FormWartung : Form
    {
        #region Construction

        /// <summary>
        /// initStatus and initQuadranten bind data sources to controls created by
        /// InitializeComponent, so they must run after it.
        /// </summary>
        public FormWartung()
        {
            InitializeComponent();
            this.initStatus();
            this.initQuadranten();
        }

        #endregion

        #region Sperren

        /// <summary>
        /// Runs one SQL batch that builds #TK, then lists the specimens of the remaining events
        /// with their projects. Each #TK row holds a quadrant key made of the first four characters
        /// of Location1 plus the first of Location2, with null treated as empty. For example,
        /// "7834" and "21" give "78342". MAX keeps one key per event when it has several matching
        /// localisations, and only specimens without a withholding reason feed #TK.
        /// </summary>
        private void buttonSucheNichtBayern_Click(object sender, EventArgs e)
        {
            // Created outside the try so the count message after the catch still works; after a
            // failure it reports whatever rows were filled, usually zero.
            DataTable t = new DataTable();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The create is wrapped in try/catch so a #TK left over in the same session is
                // emptied instead of failing; the index creation is likewise tolerated if it
                // already exists. Deleting keys found in the quadrant list leaves only events
                // outside it.
                string SQL = "/*begin try drop table #TK; end try begin catch delete from #TK end catch;*/ " +
                    "begin try create table #TK (ID [int] Primary key, Quadrant varchar(5)); end try begin catch delete from #TK end catch; " +
                    "delete from #TK; " +
                    "insert into #TK(ID, Quadrant) " +
                    "SELECT L.CollectionEventID, MAX(substring(L.Location1, 1, 4) + SUBSTRING(CASE WHEN L.Location2 IS NULL THEN '' ELSE L.Location2 END, 1, 1)) " +
                    "FROM CollectionSpecimen AS S INNER JOIN CollectionEventLocalisation AS L ON S.CollectionEventID = L.CollectionEventID " +
                    "WHERE(L.LocalisationSystemID = 3) " +
                    "AND(S.DataWithholdingReason IS NULL OR S.DataWithholdingReason = '') " +
                    "group by L.CollectionEventID; " +
                    "begin try CREATE NONCLUSTERED INDEX[IX_Quadrant] ON #TK (Quadrant ASC) end try begin catch end catch ; " +
                    "delete T from #TK AS T where T.Quadrant IN (" + Connection.SqlBayernQuadranten() + "); " +
                    "SELECT L.Location1, L.Location2, PP.Project, S.CollectionSpecimenID " +
                    "FROM  CollectionProject AS P INNER JOIN CollectionSpecimen AS S ON P.CollectionSpecimenID = S.CollectionSpecimenID INNER JOIN ProjectProxy AS PP ON P.ProjectID = PP.ProjectID " +
                    "INNER JOIN CollectionEventLocalisation AS L ON S.CollectionEventID = L.CollectionEventID INNER JOIN #TK AS T ON T.ID = L.CollectionEventID " +
                    "WHERE (L.LocalisationSystemID = 3) AND (S.DataWithholdingReason IS NULL OR S.DataWithholdingReason = '')" +
                    "ORDER BY L.Location1, L.Location2, PP.Project;";
                Connection.FillTableWithDefaultConnection(SQL, 0, t);
                this.dataGridViewSperren.DataSource = t;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Cursor reset and the count message run on both the success and the error path.
            this.Cursor = Cursors.Default;
            MessageBox.Show(t.Rows.Count.ToString() + " Funde ausserhalb Bayerns gefunden");
        }

        /// <summary>
        /// Updates every specimen whose event is in #TK and has a localisation with
        /// LocalisationSystemID 3. Existing reasons are overwritten, because the update has no
        /// reason filter. An empty reason is refused. Single quotes are doubled so the text can sit
        /// inside the SQL literal.
        /// </summary>
        private void buttonSperreEintragen_Click(object sender, EventArgs e)
        {
            if (this.textBoxSperrgrund.Text.Length == 0)
            {
                MessageBox.Show("Bitte Grund für die Sperrung angeben");
                return;
            }
            else
            {
                if (Connection.ExecuteSQL("UPDATE C SET C.DataWithholdingReason = '" + this.textBoxSperrgrund.Text.Replace("'", "''") +
                    "' from CollectionSpecimen C where c.CollectionSpecimenID in ( " +
                    "SELECT S.CollectionSpecimenID FROM  CollectionSpecimen AS S INNER JOIN CollectionEventLocalisation AS L ON S.CollectionEventID = L.CollectionEventID INNER JOIN #TK AS T ON T.ID = L.CollectionEventID " +
                    "WHERE(L.LocalisationSystemID = 3))"))
                {
                    // Confirmation only appears when ExecuteSQL returns true.
                    MessageBox.Show("Sperrung eingetragen");
                }
            }
        }

        #endregion

        #region Statusanalyse

        /// <summary>
        /// The combo's ProjectID value is what StatusSuchen parses into the project filter.
        /// </summary>
        private void initStatus()
        {
            this.comboBoxStatusProject.DataSource = Connection.dtProjectList();
            this.comboBoxStatusProject.DisplayMember = "Project";
            this.comboBoxStatusProject.ValueMember = "ProjectID";
        }

        /// <summary>
        /// The search button starts disabled in the designer and is enabled only once the user
        /// commits a project choice.
        /// </summary>
        private void comboBoxStatusProject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.buttonStatusStartQuery.Enabled = true;
        }

        /// <summary>
        /// Filled by StatusSuchen and read by buttonStatusInsert_Click. Because it is the grid's
        /// data source, ticking or unticking the OK column writes straight back into these rows.
        /// </summary>
        private DataTable _DtStatus;

        /// <summary>
        /// Returns true once the table is built and bound. It returns false without touching the
        /// grid if the selected value is not an integer, and false after showing the message if any
        /// query throws.
        /// </summary>
        private bool StatusSuchen()
        {
            bool ok = false;
            try
            {
                int ProjektID;
                if (Int32.TryParse(this.comboBoxStatusProject.SelectedValue.ToString(), out ProjektID))
                {
                    // For each identification unit, keeps only the identification with the highest
                    // IdentificationSequence, via the grouped EXISTS with HAVING. It also requires
                    // a name URI under the fixed prefix, no existing analysis with AnalysisID 2,
                    // and membership in the chosen project. OK starts as true and AnalysisResult
                    // as an empty placeholder for the lookups below.
                    string SQL = "SELECT CAST(1 AS bit) AS OK, I.CollectionSpecimenID, I.IdentificationUnitID, I.TaxonomicName, I.NameURI, '' AS AnalysisResult " +
                        "FROM Identification AS I INNER JOIN CollectionProject AS P ON I.CollectionSpecimenID = P.CollectionSpecimenID " +
                        "WHERE EXISTS(select * from Identification L where I.CollectionSpecimenID = L.CollectionSpecimenID and I.IdentificationUnitID = L.IdentificationUnitID " +
                        "group by L.CollectionSpecimenID, L.IdentificationUnitID having I.IdentificationSequence = MAX(L.IdentificationSequence)) " +
                        "AND I.NameURI LIKE 'http://tnt.diversityworkbench.de/TaxonNames_Plants/%' " +
                        "AND NOT EXISTS(select * from IdentificationUnitAnalysis AS A where a.CollectionSpecimenID = I.CollectionSpecimenID and a.IdentificationUnitID = i.IdentificationUnitID and a.AnalysisID = 2) " +
                        "AND P.ProjectID = " + ProjektID.ToString();
                    this._DtStatus = new DataTable();
                    Connection.FillTable(SQL, this._DtStatus, false);
                    if (this._DtStatus.Rows.Count > 0)
                    {
                        // Shared projection for all three lookups: the value 'H' is returned as
                        // 'I', and every other single-character value passes through unchanged.
                        string SQL_Result = "CASE WHEN A.AnalysisValue = 'H' THEN 'I' ELSE A.AnalysisValue END AS AnalysisValue ";
                        foreach (DataRow r in this._DtStatus.Rows)
                        {
                            int NameID;
                            // NameID is what remains of the URI after stripping the prefix, e.g.
                            // prefix plus "12345" gives 12345. Rows whose remainder is not an
                            // integer are not looked up and keep OK true with an empty result.
                            if (Int32.TryParse(r["NameURI"].ToString().Replace("http://tnt.diversityworkbench.de/TaxonNames_Plants/", ""), out NameID))
                            {
                                SQL = "SELECT TOP 1 " + SQL_Result +
                                    "FROM [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonNameListAnalysis] A " +
                                    "WHERE A.AnalysisID = 2 AND LEN (A.AnalysisValue) = 1 AND A.ProjectID = 1129 AND LEN(A.AnalysisValue) = 1 AND A.NameID = " + NameID.ToString();
                                // The result is only tested by Length, so an empty string stands
                                // for no status found.
                                string Status = Connection.ExecuteScalar(SQL);
                                if (Status.Length > 0)
                                {
                                    r.BeginEdit();
                                    r["AnalysisResult"] = Status;
                                    r.EndEdit();
                                }
                                // A second lookup runs when the direct one found nothing, or when
                                // it found "x" and the synonym checkbox is ticked. If it found "x"
                                // with the box unticked, the row keeps "x" and stays checked.
                                if (Status.Length == 0 || (this.checkBoxStatusIncludeSynonyms.Checked == true && Status == "x"))
                                {
                                    // For an "x" result, follows the name as S.NameID to its
                                    // SynNameID and takes the status recorded for that name in the
                                    // accepted-name table.
                                    if (Status == "x")
                                    {
                                        SQL = "SELECT TOP 1 " + SQL_Result +
                                            "FROM [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonNameListAnalysis] A, [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonSynonymy] S, [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonAcceptedName] T " +
                                            "WHERE A.AnalysisID = 2 AND LEN(A.AnalysisValue) = 1 AND A.ProjectID = 1129 " +
                                            "AND S.ProjectID = 1128 AND T.NameID = A.NameID AND T.ProjectID = 1128 AND S.SynNameID = T.NameID " +
                                            "AND S.NameID = " + NameID.ToString();
                                    }
                                    else
                                    {
                                        // For no direct result, searches the names that list this
                                        // NameID as their SynNameID and takes the status of the
                                        // first one found.
                                        SQL = "SELECT TOP 1 " + SQL_Result +
                                            "FROM [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonNameListAnalysis] A, [TNT.DIVERSITYWORKBENCH.DE,5432].[DiversityTaxonNames_Plants].[dbo].[TaxonSynonymy] S " +
                                        "WHERE A.AnalysisID = 2 AND LEN(A.AnalysisValue) = 1 AND A.ProjectID = 1129 " +
                                        "AND S.ProjectID = 1128 AND S.NameID = A.NameID AND S.SynNameID = " + NameID.ToString();
                                    }
                                    // A hit overwrites the row's result, including a previous "x".
                                    // A miss unticks OK, so a row can show "x" yet be unchecked
                                    // and skipped on insert.
                                    Status = Connection.ExecuteScalar(SQL);
                                    if (Status.Length > 0)
                                    {
                                        r.BeginEdit();
                                        r["AnalysisResult"] = Status;
                                        r.EndEdit();
                                    }
                                    else
                                    {
                                        r[0] = false;
                                    }
                                }
                                else if (Status.Length == 0)
                                {
                                    r[0] = false;
                                }
                            }
                        }
                    }
                    // Columns 1 and 2 (CollectionSpecimenID and IdentificationUnitID) are hidden.
                    // All columns after OK are made read-only, so the checkbox is the only
                    // editable cell.
                    this.dataGridViewStatus.DataSource = this._DtStatus;
                    for (int i = 1; i < 3; i++)
                    {
                        this.dataGridViewStatus.Columns[i].Visible = false;
                    }
                    for (int i = 1; i < this.dataGridViewStatus.ColumnCount; i++)
                        this.dataGridViewStatus.Columns[i].ReadOnly = true;
                    ok = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Insert is enabled only after a successful search, which guarantees _DtStatus has been
        /// assigned.
        /// </summary>
        private void buttonStatusStartQuery_Click(object sender, EventArgs e)
        {
            if (this.StatusSuchen())
            {
                this.buttonStatusInsert.Enabled = true;
            }
        }

        /// <summary>
        /// For each row whose OK parses to true, inserts an analysis with AnalysisID 2,
        /// AnalysisNumber '1', the row's result and a fixed note. Unticked rows are skipped.
        /// Afterwards the grid is unbound and the button disabled, so inserting again requires a
        /// new search.
        /// </summary>
        private void buttonStatusInsert_Click(object sender, EventArgs e)
        {
            foreach (DataRow r in this._DtStatus.Rows)
            {
                bool ok = false;
                if (Boolean.TryParse(r["OK"].ToString(), out ok) && ok)
                {
                    Connection.ExecuteScalar("INSERT INTO IdentificationUnitAnalysis (CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, Notes) " +
                        "VALUES(" +
                        r["CollectionSpecimenID"].ToString() + ", " +
                        r["IdentificationUnitID"].ToString() + ", " +
                        "2, " +
                        "'1', '" +
                        r["AnalysisResult"].ToString().Replace("'", "''") + "', " +
                        "'Status aus Bayernstatus abgeleitet und ergänzt'" +
                        ")");
                }

            }
            this.dataGridViewStatus.DataSource = null;
            this.buttonStatusInsert.Enabled = false;
        }

        #endregion

        #region Quadranten zuordnen

        /// <summary>
        /// One DataTable per grid row, in grid row order. buttonQuadrantenZuordnungEintragen_Click
        /// relies on that position to write progress into the matching row. It stays null until the
        /// first search.
        /// </summary>
        private List<DataTable> _QuadTables;
        private DataTable _DtProjekteAusgeschlossen;

        /// <summary>
        /// The source-project combo is filled with the list including a null entry.
        /// QuadrantenEinschraenkung treats index 0 as no source restriction. Failures here are only
        /// logged, so the form still opens.
        /// </summary>
        private void initQuadranten()
        {
            try
            {
                this.comboBoxQuadrantenProjekt.DataSource = Connection.dtProjectList();
                this.comboBoxQuadrantenProjekt.DisplayMember = "Project";
                this.comboBoxQuadrantenProjekt.ValueMember = "ProjectID";
                this.comboBoxQuadrantenProjektQuelle.DataSource = Connection.dtProjectListIncludingNull();
                this.comboBoxQuadrantenProjektQuelle.DisplayMember = "Project";
                this.comboBoxQuadrantenProjektQuelle.ValueMember = "ProjectID";
                this.initQuadrantenProjekteAusgeschlossen();
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Rebuilds the list box from the IDs stored in settings. With no stored IDs, the query
        /// with a false predicate still gives the table its Project and ProjectID columns without
        /// rows, so DisplayMember and ValueMember stay valid.
        /// </summary>
        private void initQuadrantenProjekteAusgeschlossen()
        {
            try
            {
                this._DtProjekteAusgeschlossen = new DataTable();
                string Projekte = this.QuadrantenProjekteAusgeschlossen();
                if (Projekte.Length > 0)
                {
                    Projekte = "SELECT Project, ProjectID FROM ProjectProxy WHERE ProjectID IN ( " + Projekte + ")";
                    Connection.FillTableWithDefaultConnection(Projekte, 0, this._DtProjekteAusgeschlossen);
                }
                else
                {
                    Projekte = "SELECT Project, ProjectID FROM ProjectProxy WHERE 1 = 0";
                    Connection.FillTableWithDefaultConnection(Projekte, 0, this._DtProjekteAusgeschlossen);
                    this._DtProjekteAusgeschlossen.Clear();
                }
                this.listBoxQuadrantenProjektAusschluss.DataSource = this._DtProjekteAusgeschlossen;
                this.listBoxQuadrantenProjektAusschluss.DisplayMember = "Project";
                this.listBoxQuadrantenProjektAusschluss.ValueMember = "ProjectID";
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Joins the stored IDs with ", ", e.g. {"12", "40"} gives "12, 40", and an empty
        /// collection gives "". The result is pasted verbatim into SQL IN lists. A null collection
        /// is replaced by an empty one in memory but not saved here.
        /// </summary>
        private string QuadrantenProjekteAusgeschlossen()
        {
            string Projekte = "";
            try
            {
                if (WartungSettings.Default.ProjekteAusgeschlossen == null)
                {
                    WartungSettings.Default.ProjekteAusgeschlossen = new System.Collections.Specialized.StringCollection();
                }
                foreach (string s in WartungSettings.Default.ProjekteAusgeschlossen)
                {
                    if (Projekte.Length > 0)
                        Projekte += ", ";
                    Projekte += s;
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
            return Projekte;
        }

        /// <summary>
        /// A fresh dialog replaces the designer one on each click. It opens in the folder of the
        /// previously loaded file, or else in the workbench results folder, which is created if
        /// missing. Cancelling leaves the new dialog's FileName empty, so nothing is loaded.
        /// </summary>
        private void buttonQuadrantenEinlesen_Click(object sender, EventArgs e)
        {
            try
            {
                this.openFileDialog = new OpenFileDialog();
                this.openFileDialog.RestoreDirectory = true;
                this.openFileDialog.Multiselect = false;
                if (this.textBoxQuadrantenFile.Text.Length > 0)
                {
                    FileInfo fiOld = new FileInfo(this.textBoxQuadrantenFile.Text);
                    openFileDialog.InitialDirectory = fiOld.DirectoryName;
                }
                else
                {
                    var directory = new DirectoryInfo(DiversityWorkbench.WorkbenchResources.WorkbenchDirectory.Folder(DiversityWorkbench.WorkbenchResources.WorkbenchDirectory.FolderType.Results));
                    if (!directory.Exists) { directory.Create(); }
                    openFileDialog.InitialDirectory = directory.FullName;
                }
                openFileDialog.Filter = "Text Files|*.txt|All Files|*.*";
                openFileDialog.ShowDialog();
                if (openFileDialog.FileName.Length > 0)
                {
                    FileInfo fi = new FileInfo(openFileDialog.FileName);
                    this.textBoxQuadrantenFile.Text = fi.FullName;
                    DiversityWorkbench.Import.Import.FileName = fi.FullName;
                    this.SetFile(true);
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Reads the file as ASCII into the grid, expecting TK in the first column and the quadrant
        /// in the second. The status column is added next and addressed as index 2, which holds
        /// only when the file supplies exactly two columns.
        /// </summary>
        private void SetFile(bool setLineRange)
        {
            try
            {
                FileInfo fi = new FileInfo(this.textBoxQuadrantenFile.Text);
                DiversityWorkbench.Import.Import.FileName = fi.FullName;
                DiversityWorkbench.Import.Import.readFileInDataGridView(fi, this.dataGridViewQuadranten, Encoding.ASCII, null);
                this.dataGridViewQuadranten.Columns[0].HeaderText = "TK";
                this.dataGridViewQuadranten.Columns[0].ReadOnly = true;
                this.dataGridViewQuadranten.Columns[1].HeaderText = "Quadrant";
                this.dataGridViewQuadranten.Columns[1].ReadOnly = true;
                this.dataGridViewQuadranten.Columns.Add("columnStatus", "Status");
                this.dataGridViewQuadranten.Columns[2].ReadOnly = true;
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// For each grid row, finds specimens with a LocalisationSystemID 3 localisation whose
        /// Location1 equals TK and whose Location2 starts with Q. A Q of "2" matches "2", "21" and
        /// so on. Specimens already in the target project are excluded. _QuadTables is reset first,
        /// so an exception part-way, e.g. an empty cell, leaves tables for the earlier rows only.
        /// </summary>
        private void buttonQuadrantenSuchen_Click(object sender, EventArgs e)
        {
            this._QuadTables = new List<DataTable>();
            try
            {
                foreach (DataGridViewRow r in this.dataGridViewQuadranten.Rows)
                {
                    string TK = r.Cells[0].Value.ToString();
                    string Q = r.Cells[1].Value.ToString();
                    // Read per row at search time; the insert step reads the combo again, so
                    // changing it in between changes the target of the insert.
                    string ZielProjekt = this.comboBoxQuadrantenProjekt.SelectedValue.ToString();
                    string SQL =
                        "SELECT S.CollectionSpecimenID " +
                        "FROM CollectionEventLocalisation AS L INNER JOIN CollectionSpecimen AS S ON L.CollectionEventID = S.CollectionEventID " +
                        "WHERE (L.LocalisationSystemID = 3) AND (L.Location1 = N'" + TK.Trim().Replace("'", "''") + "') AND (L.Location2 LIKE N'" + Q.Trim().Replace("'", "''") + "%') " +
                        "AND NOT EXISTS (SELECT * FROM CollectionProject AS P WHERE P.ProjectID = " + ZielProjekt + " AND S.CollectionSpecimenID = P.CollectionSpecimenID) " +
                        this.QuadrantenEinschraenkung();
                    System.Data.DataTable dt = new DataTable();
                    Connection.FillTable(SQL, dt, false);
                    this._QuadTables.Add(dt);
                    r.Cells[2].Value = dt.Rows.Count.ToString() + " specimen missing";
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Adds each found specimen to the currently selected project, row table by row table. The
        /// NOT EXISTS guard skips specimens already in it, and the restriction is re-applied so
        /// exclusions added since the search take effect. DoEvents lets the running count repaint.
        /// If no search has run, the null _QuadTables throws and is only logged.
        /// </summary>
        private void buttonQuadrantenZuordnungEintragen_Click(object sender, EventArgs e)
        {
            try
            {
                string ProjektID = this.comboBoxQuadrantenProjekt.SelectedValue.ToString();
                int QuadrantenIndex = 0;
                foreach (System.Data.DataTable dt in this._QuadTables)
                {
                    int Index = 0;
                    foreach (DataRow r in dt.Rows)
                    {
                        Connection.ExecuteSQL("INSERT INTO CollectionProject (CollectionSpecimenID, ProjectID) " +
                            "SELECT S.CollectionSpecimenID, " + ProjektID + " AS ProjectID FROM CollectionSpecimen S WHERE S.CollectionSpecimenID = " + r[0].ToString() +
                            " AND (NOT EXISTS (SELECT * FROM CollectionProject AS p WHERE (CollectionSpecimenID = " + r[0].ToString() + " ) " +
                            "AND (ProjectID = " + ProjektID + ")))" +
                            this.QuadrantenEinschraenkung());
                        Index++;
                        this.dataGridViewQuadranten.Rows[QuadrantenIndex].Cells[2].Value = Index.ToString() + " specimen inserted";
                        Application.DoEvents();
                    }
                    // The final text reports the table's row count, not the number of rows the
                    // inserts actually added.
                    this.dataGridViewQuadranten.Rows[QuadrantenIndex].Cells[2].Value = dt.Rows.Count.ToString() + " specimen inserted";
                    QuadrantenIndex++;
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Builds extra WHERE conditions that refer to the alias S, so both callers must alias
        /// CollectionSpecimen as S. For example, excluded IDs "12, 40" and source ID 7 give an AND
        /// NOT EXISTS over IN ( 12, 40) followed by an AND EXISTS for project 7.
        /// </summary>
        private string QuadrantenEinschraenkung()
        {
            string Einschraenkung = "";
            string ProjekteAusgeschlossen = this.QuadrantenProjekteAusgeschlossen();
            if (ProjekteAusgeschlossen.Length > 0)
            {
                Einschraenkung += " AND NOT EXISTS (SELECT * FROM CollectionProject AS A WHERE A.ProjectID IN ( " + this.QuadrantenProjekteAusgeschlossen() + ") AND A.CollectionSpecimenID = S.CollectionSpecimenID) ";
            }
            if (this.comboBoxQuadrantenProjektQuelle.SelectedItem != null &&
                this.comboBoxQuadrantenProjektQuelle.SelectedIndex > 0)
            {
                DataRowView r = (DataRowView)this.comboBoxQuadrantenProjektQuelle.SelectedItem;
                Einschraenkung += " AND EXISTS (SELECT * FROM CollectionProject AS Q WHERE Q.ProjectID = " + r["ProjectID"].ToString() + " AND Q.CollectionSpecimenID = S.CollectionSpecimenID) ";
            }
            return Einschraenkung;
        }

        /// <summary>
        /// Lets the user pick a project and stores its ID in settings unless it is already present.
        /// It then saves and reloads the list box, so later searches exclude it.
        /// </summary>
        private void toolStripButtonQuadrantenProjektAusschlussAdd_Click(object sender, EventArgs e)
        {
            try
            {
                DiversityWorkbench.FormGetStringFromList f = new DiversityWorkbench.FormGetStringFromList(Connection.dtProjectList(), "Project", "ProjectID", "Please select a project", "Project that should be excluded", "", false, true, true, null);
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    if (WartungSettings.Default.ProjekteAusgeschlossen == null)
                    {
                        WartungSettings.Default.ProjekteAusgeschlossen = new System.Collections.Specialized.StringCollection();
                    }
                    if (!WartungSettings.Default.ProjekteAusgeschlossen.Contains(f.SelectedValue))
                    {
                        WartungSettings.Default.ProjekteAusgeschlossen.Add(f.SelectedValue);
                        WartungSettings.Default.Save();
                        this.initQuadrantenProjekteAusgeschlossen();
                    }
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        /// <summary>
        /// Removes the selected project's ID from settings by string match, then saves and reloads
        /// the list; nothing happens when nothing is selected.
        /// </summary>
        private void toolStripButtonQuadrantenProjektAusschlussDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.listBoxQuadrantenProjektAusschluss.SelectedItem != null)
                {
                    DataRowView r = (DataRowView)this.listBoxQuadrantenProjektAusschluss.SelectedItem;
                    if (WartungSettings.Default.ProjekteAusgeschlossen.Contains(r["ProjectID"].ToString()))
                    {
                        WartungSettings.Default.ProjekteAusgeschlossen.Remove(r["ProjectID"].ToString());
                        WartungSettings.Default.Save();
                        this.initQuadrantenProjekteAusgeschlossen();
                    }
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        #endregion
    }
}
