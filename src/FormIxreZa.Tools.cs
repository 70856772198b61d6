/*
 * Handles the form's tool buttons: exporting the units listed in the taxa list box, showing the
 * export SQL, changing the connection timeout, starting DiversityCollection for the first found
 * unit, logging in, and opening the SQL, GUC and login administration dialogs. The export path
 * runs from the list box's bound table through UnitIDs into SqlExportQuery, then
 * Connection.FillTable fills a DataTable, which FormTableContent shows. UnitIDs rereads the list
 * box on every call, so the query and the guard in ExportSuche both see the list as it stands at
 * that moment. Most failures are written to the error log file rather than passed to the caller.
 */
namespace IxreZa
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Linq;
    using DiversityWorkbench.Forms;
    using System.IO;
    using IxreZa.Properties;

    public partial class FormIxreZa : Form
    {
        /// <summary>
        /// Builds the export table and shows it in a modal table dialog titled with the selected
        /// project. Zero rows, whether from an empty list box, a logged query failure or no
        /// matching data, gives the same "Export failed" message.
        /// </summary>
        private void buttonExportSuche_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = this.ExportSuche();
                if (dt.Rows.Count > 0)
                {
                    FormTableContent form = new FormTableContent(
                        "Export " + this.comboBoxProject.Text,
                        "Export von Daten aus " + this.comboBoxProject.Text,
                        dt, true);
                    form.setIcon(Resources.IxreZa);
                    form.ShowDialog();
                }
                else
                    MessageBox.Show("Export failed");
            }
            catch (Exception ex)
{
                // Errors from building or showing the dialog are logged only; the user gets no
                // message in that case.
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        private DataTable ExportSuche()
        {
            // The table name comes from the project text with spaces turned into underscores, so
            // "My Project" gives "Suche_My_Project".
            DataTable dt = new DataTable("Suche_" + this.comboBoxProject.Text.Replace(" ", "_"));
            // The query is only run when at least one unit ID exists, because SqlExportQuery
            // builds an IN list from these IDs; with none, an empty table is returned.
            if (this.UnitIDs().Any())
{
                try
                {
                    // A query failure is logged and the table comes back with whatever FillTable
                    // put in it, usually no rows.
                    IxreZa.Connection.FillTable(this.SqlExportQuery(), dt, false);
                }
                catch (Exception ex)
{
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
            }
            return dt;
        }

        /// <summary>
        /// Collects the distinct IdentificationUnitID values from the table bound to listBoxTaxa,
        /// keeping the order in which each first appears.
        /// </summary>
        private List<int> UnitIDs()
        {
            List<int> list = new List<int>();
            // An unbound list box yields an empty list.
            if (this.listBoxTaxa.DataSource != null)
            {
                try
                {
                    // The DataSource must be a DataTable; any other type throws on the cast, the
                    // error is logged, and the IDs gathered so far are returned.
                    foreach (DataRow r in ((DataTable)this.listBoxTaxa.DataSource).Rows)
                    {
                        int unitID;
                        // The value is parsed from its text form, so DBNull (empty text) or
                        // non-numeric values are skipped; Contains drops repeats, so IDs 5, 7, 5
                        // give [5, 7].
                        if (int.TryParse(r["IdentificationUnitID"].ToString(), out unitID) &&
                            (!list.Contains(unitID)))
                        {
                            list.Add(unitID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a single SQL batch that gathers up to three collector names per specimen and
        /// then selects one export row per unit with event, localisation, identification, analysis
        /// and collection data. On an exception the empty string is returned.
        /// </summary>
        private string SqlExportQuery()
        {

            string sql = "";
            try
            {
                // Joins the IDs into a comma-separated list, e.g. [5, 7, 9] gives "5, 7, 9". Only
                // ints are written into the SQL text.
                string units = "";
                foreach (int id in this.UnitIDs())
                {
                    if (units.Length > 0)
                        units += ", ";
                    units += id.ToString();
                }
                // Tables @UnitIDs and @SpecimenIDs keep only IDs that exist in IdentificationUnit.
                // @Agents numbers every collector by specimen, then CollectorsSequence. The loop
                // takes the lowest specimen, writes at most its first three collectors into
                // Finder1..Finder3 in RowNumber order, deleting each row it uses, then deletes
                // that specimen's leftover rows and recounts. Example: specimen 10 with collectors
                // A, B, C, D gives Finder1 A, Finder2 B, Finder3 C, and D is dropped; with only A,
                // Finder2 and Finder3 stay NULL.
                sql =
                    "declare @UnitIDs TABLE(IdentificationUnitID int primary key); " +
                    "insert into @UnitIDs(IdentificationUnitID) select distinct IdentificationUnitID from IdentificationUnit U where u.IdentificationUnitID in (" + units + "); " +
                    "declare @SpecimenIDs TABLE(CollectionSpecimenID int primary key); " +
                    "insert into @SpecimenIDs(CollectionSpecimenID) select distinct CollectionSpecimenID from IdentificationUnit U inner join @UnitIDs I on U.IdentificationUnitID = I.IdentificationUnitID; " +
                    "declare @Agents TABLE(RowNumber int primary key, CollectionSpecimenID int, CollectorsName nvarchar(255)) " +
                    "insert into @Agents(RowNumber, CollectionSpecimenID, CollectorsName) " +
                    "select ROW_NUMBER() OVER(Order by A.CollectionSpecimenID, A.CollectorsSequence) AS RowNumber, A.CollectionSpecimenID, a.CollectorsName from CollectionAgent A inner join @SpecimenIDs S on A.CollectionSpecimenID = S.CollectionSpecimenID order by A.CollectionSpecimenID, A.CollectorsSequence; " +
                      "declare @Finder TABLE(CollectionSpecimenID int primary key, Finder1 nvarchar(255) NULL, Finder2 nvarchar(255) NULL, Finder3 nvarchar(255) NULL); " +
                      "insert into @Finder(CollectionSpecimenID) select distinct CollectionSpecimenID from @Agents; " +
                    "declare @CollectionSpecimenID int; " +
                    "declare @RowNumber int; " +
                    "declare @Count int; " +
                    "declare @c int; " +
                    "declare @i int; set @i = (select COUNT(*) from @Agents); while @i > 0 begin set @CollectionSpecimenID = (select min(CollectionSpecimenID) from @Agents) set @Count = (select count(*) from @Agents A where A.CollectionSpecimenID = @CollectionSpecimenID) if (@Count > 3) begin set @Count = 3 end set @c = 0; while @c < @Count begin set @RowNumber = (select min(RowNumber) from @Agents A where A.CollectionSpecimenID = @CollectionSpecimenID) set @c = @c + 1 if @c = 1 begin Update F set Finder1 = A.CollectorsName from @Finder F, @Agents A where F.CollectionSpecimenID = @CollectionSpecimenID and A.RowNumber = @RowNumber end if @c = 2 begin Update F set Finder2 = A.CollectorsName from @Finder F, @Agents A where F.CollectionSpecimenID = @CollectionSpecimenID and A.RowNumber = @RowNumber end if @c = 3 begin Update F set Finder3 = A.CollectorsName from @Finder F, @Agents A where F.CollectionSpecimenID = @CollectionSpecimenID and A.RowNumber = @RowNumber end delete A from @Agents A where A.CollectionSpecimenID = @CollectionSpecimenID and A.RowNumber = @RowNumber end delete A from @Agents A where A.CollectionSpecimenID = @CollectionSpecimenID set @i = (select COUNT(*) from @Agents) end; SELECT " +
                    "A1_E.CollectorsEventNumber AS[Fundortnummer], " +
                    "A1_E.LocalityDescription AS[Fundort], " +
                    "A1_E.HabitatDescription AS[Habitat], " +
                    "A1_E.CollectionYear AS [Jahr], " +
                    "A1_E.CollectionMonth AS [Monat], " +
                    "A1_E.CollectionDay AS [Tag], " +
                    "A1_E.CollectionEndYear AS [Jahr_bis], " +
                    "A1_E.CollectionEndMonth AS [Monat_bis], " +
                    "A1_E.CollectionEndDay AS [Tag_bis], " +
                    "A2_EL.Location1 AS[TK25], " +
                    "A2_EL.Location2 AS[Quadrant], " +
                    "A2_EL.LocationAccuracy AS [Unschärfe], " +
                    "Round(A2_EWGS.AverageLatitudeCache, 4) AS [Lat], " +
                    "Round(A2_EWGS.AverageLongitudeCache, 4) AS [Long], " +
                    "A2_EWGS.LocationAccuracy AS [Unschärfe2], " +
                    "S.Finder1, S.Finder2, S.Finder3, " +
                    "E0_U.IdentificationUnitID AS [IdentificationUnitID], " +
                    "E0_U.Notes AS[Allgemeine Anmerkung], " +
                    "E1_IF.TaxonomicName AS [Erste Bestimmung], " +
                    "E1_IL.TaxonomicName AS [Letzte Bestimmung], " +
                    "E1_I.IdentificationCategory AS [Bestimmungskategorie], " +
                    "E1_IL.ResponsibleName AS [Bestimmer], " +
                    "E2_UA.AnalysisResult AS [Aktueller Status], " +
                    "E2_UA.ResponsibleName AS[Verantwortlicher], " +
                    "E1_IL.IdentificationQualifier AS[Bestimmungssicherheit(cf.)], " +
                    "C2_E.ExternalDatasourceName AS[Quelle], " +
                    "C3_R.ReferenceTitle AS[Literatur], " +
                    "G2_C.CollectionName AS[Herbar] " +
                    "FROM[CollectionEvent] AS A1_E " +
                    "INNER JOIN[CollectionEventLocalisation] AS A2_EL ON A2_EL.CollectionEventID = A1_E.CollectionEventID AND A2_EL.LocalisationSystemID = '3' " +
                    "LEFT OUTER JOIN[CollectionEventLocalisation] AS A2_EWGS ON A2_EWGS.CollectionEventID = A1_E.CollectionEventID AND A2_EWGS.LocalisationSystemID = '8' " +
                    "INNER JOIN[CollectionSpecimen] AS C0_S ON C0_S.CollectionEventID = A1_E.CollectionEventID " +
                    "left outer join @Finder AS S on S.CollectionSpecimenID = C0_S.CollectionSpecimenID " +
                    "LEFT OUTER JOIN[CollectionExternalDatasource] AS C2_E ON C2_E.ExternalDatasourceID = C0_S.ExternalDatasourceID " +
                    "LEFT OUTER JOIN[CollectionSpecimenReference] AS C3_R ON C3_R.CollectionSpecimenID = C0_S.CollectionSpecimenID AND C3_R.IdentificationUnitID IS NULL " +
                    "INNER JOIN[IdentificationUnit] AS E0_U ON E0_U.CollectionSpecimenID = C0_S.CollectionSpecimenID " +
                    "inner join @UnitIDs AS U on U.IdentificationUnitID = E0_U.IdentificationUnitID " +
                    "LEFT OUTER JOIN[Identification] AS E1_I ON E1_I.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E1_I.IdentificationUnitID = E0_U.IdentificationUnitID AND exists(select* from [dbo].[Identification] L where E1_I.CollectionSpecimenID = L.CollectionSpecimenID and E1_I.IdentificationUnitID = L.IdentificationUnitID group by L.CollectionSpecimenID, L.IdentificationUnitID having E1_I.IdentificationSequence = max(L.IdentificationSequence)) " +
                    "LEFT OUTER JOIN[Identification] AS E1_IF ON E1_IF.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E1_IF.IdentificationUnitID = E0_U.IdentificationUnitID AND exists(select* from [dbo].[Identification] L where E1_IF.CollectionSpecimenID = L.CollectionSpecimenID and E1_IF.IdentificationUnitID = L.IdentificationUnitID group by L.CollectionSpecimenID, L.IdentificationUnitID having E1_IF.IdentificationSequence = min(L.IdentificationSequence)) " +
                    "LEFT OUTER JOIN[Identification] AS E1_IL ON E1_IL.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E1_IL.IdentificationUnitID = E0_U.IdentificationUnitID AND exists(select* from [dbo].[Identification] L where E1_IL.CollectionSpecimenID = L.CollectionSpecimenID and E1_IL.IdentificationUnitID = L.IdentificationUnitID group by L.CollectionSpecimenID, L.IdentificationUnitID having E1_IL.IdentificationSequence = max(L.IdentificationSequence)) " +
                    "LEFT OUTER JOIN[IdentificationUnitAnalysis] AS E2_UA ON E2_UA.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E2_UA.IdentificationUnitID = E0_U.IdentificationUnitID AND exists(select* from [dbo].[IdentificationUnitAnalysis] L where E2_UA.CollectionSpecimenID = L.CollectionSpecimenID and E2_UA.IdentificationUnitID = L.IdentificationUnitID and E2_UA.AnalysisID = L.AnalysisID group by L.CollectionSpecimenID, L.IdentificationUnitID, L.AnalysisID having E2_UA.AnalysisNumber = max(L.AnalysisNumber))   AND E2_UA.AnalysisID = '2' " +
                    "LEFT OUTER JOIN[IdentificationUnitAnalysis] AS E2_UA_N_Status ON E2_UA_N_Status.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E2_UA_N_Status.IdentificationUnitID = E0_U.IdentificationUnitID AND E2_UA_N_Status.AnalysisNumber IS NULL AND E2_UA_N_Status.AnalysisID = '2' " +
                    "LEFT OUTER JOIN[IdentificationUnitInPart] AS G0_UP ON G0_UP.CollectionSpecimenID = E0_U.CollectionSpecimenID AND G0_UP.IdentificationUnitID = E0_U.IdentificationUnitID " +
                    "LEFT OUTER JOIN[CollectionSpecimenPart] AS G1_P ON G1_P.CollectionSpecimenID = G0_UP.CollectionSpecimenID AND G1_P.SpecimenPartID = G0_UP.SpecimenPartID " +
                    "LEFT OUTER JOIN[Collection] AS G2_C ON G2_C.CollectionID = G1_P.CollectionID " +
                    "ORDER BY[IdentificationUnitID]";
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
            // In the final SELECT, the inner join to localisation system '3' drops events without
            // such a row, while system '8' is optional. E1_IF picks the lowest
            // IdentificationSequence and E1_IL the highest. E2_UA picks the highest AnalysisNumber
            // for analysis '2'. Parts and specimen references are not reduced to one row, so a
            // unit can appear once for each matching row.
            return sql;
        }

        /// <summary>
        /// Shows the export SQL in a text dialog, built from the current list box contents.
        /// </summary>
        private void buttonExportSql_Click(object sender, EventArgs e)
        {
            DiversityWorkbench.FormEditText form = new DiversityWorkbench.FormEditText(
                "SQL for export", this.SqlExportQuery(), true);
            form.ShowDialog();
        }

        /// <summary>
        /// Opens an integer dialog preset with the current timeout and applies the entered value.
        /// </summary>
        private void buttonTimeout_Click(object sender, EventArgs e)
        {
            DiversityWorkbench.FormGetInteger fi = new DiversityWorkbench.FormGetInteger(
                Connection.Timeout, "Timeout", "Do you want to change the timeout?\r\n0 means forever!", "");
            fi.setIcon(Resources.Time);
            fi.ShowDialog();
            // The timeout is only changed when the dialog returns OK, a value was entered and it
            // differs from the current one.
            if (fi.DialogResult == DialogResult.OK)
            {
                if (fi.Integer != null)
                {
                    if (Connection.Timeout != (int)fi.Integer)
                        Connection.setTimeout((int)fi.Integer);
                }
            }
        }

        /// <summary>
        /// Starts DiversityCollection for the first row of the found identifications, passing its
        /// specimen and unit IDs.
        /// </summary>
        private void buttonStartDC_Click(object sender, EventArgs e)
        {
            // Without a found record there are no IDs to pass, so the user is asked to search
            // first.
            if (this.dataSetFund.Identification.Rows.Count == 0)
            {
                MessageBox.Show("Bitte erst einen Fund suchen");
                return;
            }

            string exe = "";
            DirectoryInfo di = new DirectoryInfo(Application.StartupPath);
            // First looks for a DiversityCollection folder beside the parent of the start folder.
            // For example, ...\Apps\IxreZa\bin gives ...\Apps\DiversityCollection.
            string diCheck = di.Parent.FullName + "\\DiversityCollection";
            if (new DirectoryInfo(diCheck).Exists)
            {
                exe = diCheck + "\\DiversityCollection.exe";
            }
            else
            {
                // Fallback: String.Replace is case-sensitive, so if the start path does not
                // contain exactly "Ixreza", diCheck stays the start folder and the executable is
                // looked for there.
                diCheck = di.FullName.Replace("Ixreza", "DiversityCollection");
                if (new DirectoryInfo(diCheck).Exists)
                    exe = diCheck + "\\DiversityCollection.exe";
            }

            // exe stays empty when neither folder exists, which leads to the install message
            // below.
            FileInfo fi = exe.Length > 0 ? new FileInfo(exe) : null;
            if (fi != null && fi.Exists)
            {
                // The argument string is space-separated: "singleUnit", the server, 5432, the
                // database, the specimen ID and the unit ID.
                String Parameter = "singleUnit " + DiversityWorkbench.Settings.DatabaseServer + " 5432 " +
                    Connection.Database() + " " + this.dataSetFund.Identification.Rows[0]["CollectionSpecimenID"].ToString() + " " +
                    this.dataSetFund.Identification.Rows[0]["IdentificationUnitID"].ToString();
                Process.Start(fi.FullName, Parameter);
            }
            else
            {
                MessageBox.Show("Sie müssen DiversityCollection installieren um diese Funktion zu nutzen");
            }
        }

        /// <summary>
        /// Opens the SQL dialog modally, centred on this form and 10 pixels smaller in each
        /// dimension.
        /// </summary>
        private void buttonSQL_Click(object sender, EventArgs e)
        {
            FormSQL form = new FormSQL()
            {
                StartPosition = FormStartPosition.CenterParent,
                Width = this.Width - 10,
                Height = this.Height - 10
            };
            form.ShowDialog();
        }

        /// <summary>
        /// Shows the login dialog preset with the current login and reinitialises the form when a
        /// connection string is available afterwards.
        /// </summary>
        private void buttonLogin_Click(object sender, EventArgs e)
        {
            FormAnmeldung Anmeldung = new FormAnmeldung(Connection.Login());
            Anmeldung.ShowDialog();
            if (Anmeldung.DialogResult == DialogResult.OK)
            {
                // New credentials are stored only if both login and password are non-empty, and
                // roles are reset afterwards. With trusted login, only the roles are reset.
                if (Anmeldung.Login().Length > 0 && Anmeldung.PW().Length > 0)
                {
                    Connection.setLogin(Anmeldung.Login());
                    Connection.setPassword(Anmeldung.PW());
                    Connection.ResetDatabaseRoles();
                }
                else if (Anmeldung.IsTrusted())
                {
                    Connection.ResetDatabaseRoles();
                }
                // An empty connection string is treated as a failed login. A cancelled dialog
                // changes nothing and shows no message.
                if (Connection.ConnectionString(false, 0).Length > 0)
                {
                    this.initForm(true, true);
                }
                else
                {
                    MessageBox.Show("Login fehlgeschlagen. Bitte nochmal versuchen", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Opens the GUC dialog modally, sized and centred like the SQL dialog.
        /// </summary>
        private void buttonGUC_Click(object sender, EventArgs e)
        {
            IxreZa.GUC.FormGUC form = new GUC.FormGUC()
            {
                Width = this.Width - 10,
                Height = this.Height - 10,
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent
            };
            form.ShowDialog();
        }

        /// <summary>
        /// Opens the login administration dialog modally.
        /// </summary>
        private void buttonLogins_Click(object sender, EventArgs e)
        {
            DiversityWorkbench.Forms.FormLoginAdministration form =
                new DiversityWorkbench.Forms.FormLoginAdministration();
            form.ShowDialog();
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not during
        /// finalisation. The base class always runs afterwards to release the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
