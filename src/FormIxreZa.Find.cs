/*
 * Loads, shows and edits the data for one selected identification unit, and builds the filtered
 * record set behind the map view. Selecting an entry in listBoxTaxa stores its unit ID in
 * Connection. FillFund then fills the dataSetFund tables with queries keyed on
 * Connection.IdentificationUnitID() and Connection.CollectionEventID(). The new-identification and
 * new-status handlers insert rows for the current unit or for every selected list entry, then call
 * Suchen(true) once to refresh. Several combo boxes load their lists when first dropped down.
 * DtMap turns _TaxaURIs and the TK and status filter texts into one query for the spreadsheet map.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Windows.Forms;

namespace IxreZa
{
    public partial class FormIxreZa : Form
    {
        /// <summary>
        /// Reloads every dataSetFund table for the unit and event that Connection currently holds,
        /// so Connection.setUnitID must run first. Most queries take TOP 1, so each table holds at
        /// most one row. The collector query loads every collector. The wait cursor is restored
        /// only after the last step.
        /// </summary>
        private void FillFund()
        {
            this.Cursor = Cursors.WaitCursor;

            // VON and BIS join year, month and day with '/' and put '-' for each missing part, so
            // year 2019 with no month or day gives "2019/-/-".
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalityDescription, HabitatDescription, " +
                "CASE WHEN CollectionYear IS NULL THEN '-' ELSE CAST(CollectionYear AS varchar) END + '/' + CASE WHEN CollectionMonth IS NULL THEN '-' ELSE CAST(CollectionMonth AS varchar) END + '/' + CASE WHEN CollectionDay IS NULL THEN '-' ELSE CAST(CollectionDay AS varchar) END AS VON, " +
                "CASE WHEN CollectionEndYear IS NULL THEN '-' ELSE CAST(CollectionEndYear AS varchar) END + '/' + CASE WHEN CollectionEndMonth IS NULL THEN '-' ELSE CAST(CollectionEndMonth AS varchar) END + '/' + CASE WHEN CollectionEndDay IS NULL THEN '-' ELSE CAST(CollectionEndDay AS varchar) END AS BIS, CollectorsEventNumber " +
                "FROM CollectionEvent WHERE CollectionEventID = " + Connection.CollectionEventID(),
              dataSetFund.CollectionEvent, false);
            // Reads the localisation row with system ID 3 into CollectionEventLocalisation. The
            // next query reads the row with system ID 19 into the separate toponym table.
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalisationSystemID, Location1, Location2, LocationAccuracy " +
                "FROM CollectionEventLocalisation WHERE LocalisationSystemID = 3 AND CollectionEventID = " + Connection.CollectionEventID(),
              dataSetFund.CollectionEventLocalisation, false);
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalisationSystemID, Location1 FROM CollectionEventLocalisation WHERE LocalisationSystemID = 19 AND CollectionEventID = " + Connection.CollectionEventID(),
              dataSetFund.CollectionEventLocalisationToponym, false);
            // Finds the collection name through the specimen part that holds this unit.
            Connection.FillTable("SELECT TOP 1 C.CollectionName, U.CollectionSpecimenID, U.IdentificationUnitID, U.SpecimenPartID " +
                "FROM CollectionSpecimenPart AS P INNER JOIN IdentificationUnitInPart AS U ON P.CollectionSpecimenID = U.CollectionSpecimenID AND P.SpecimenPartID = U.SpecimenPartID INNER JOIN Collection AS C ON P.CollectionID = C.CollectionID WHERE U.IdentificationUnitID = " + Connection.IdentificationUnitID(),
              dataSetFund.Collection, false);
            // Descending AnalysisNumber puts the highest status number (analysis 2) in
            // IdentificationUnitAnalysis. The ascending query below puts the lowest in
            // IdentificationUnitAnalysis1, without Notes.
            Connection.FillTable(" SELECT TOP 1  CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, Notes, ResponsibleName " +
                " FROM IdentificationUnitAnalysis " +
                " WHERE(AnalysisID = 2) AND IdentificationUnitID = " + Connection.IdentificationUnitID() + " ORDER BY AnalysisNumber DESC",
              dataSetFund.IdentificationUnitAnalysis, false);
            Connection.FillTable("SELECT TOP 1  CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, ResponsibleName " +
                " FROM IdentificationUnitAnalysis " +
                " WHERE(AnalysisID = 2) AND IdentificationUnitID = " + Connection.IdentificationUnitID() + " ORDER BY AnalysisNumber",
              dataSetFund.IdentificationUnitAnalysis1, false);
            // Ascending IdentificationSequence loads the first identification of the unit.
            Connection.FillTable("SELECT TOP 1 CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, TaxonomicName, ResponsibleName " +
                " FROM Identification AS I " +
                " WHERE IdentificationUnitID = " + Connection.IdentificationUnitID() + " ORDER BY IdentificationSequence",
              dataSetFund.Identification, false);

            // Loads the highest-sequence identification whose TaxonomicName equals the unit's
            // LastIdentificationCache. If no identification matches that cache, the table stays
            // empty. LinkToBIB is NameURI with one URI prefix replaced; the list handler reads the
            // number after its last '='.
            Connection.FillTable("SELECT TOP 1 I.TaxonomicName AS Taxon, I.CollectionSpecimenID, I.IdentificationUnitID, I.IdentificationSequence, U.Notes, I.Notes AS IdentificationNotes, ResponsibleName " +
                 " ,replace(I.[NameURI], 'http://tnt.diversityworkbench.de/TaxonNames_Plants/', 'http://daten.florenportal.example/de/info_pflanzen.php?taxnr=') AS LinkToBIB, I.IdentificationQualifier " +
                 " FROM Identification AS I INNER JOIN " +
                 " IdentificationUnit AS U ON I.CollectionSpecimenID = U.CollectionSpecimenID AND I.IdentificationUnitID = U.IdentificationUnitID AND I.TaxonomicName = U.LastIdentificationCache " +
                 " WHERE I.IdentificationUnitID = " + Connection.IdentificationUnitID() + " ORDER BY IdentificationSequence DESC",
              dataSetFund.LastIdentification, false);
            // The LEFT JOIN keeps the specimen row when it has no external datasource;
            // ExternalDatasourceName is then null. Row 0 of this table is read below, so the query
            // must return a row.
            Connection.FillTable("SELECT TOP 1 S.ReferenceTitle, E.ExternalDatasourceName, S.CollectionSpecimenID, S.CollectionEventID, S.DataWithholdingReason " +
                " FROM CollectionSpecimen AS S INNER JOIN " +
                " IdentificationUnit AS U ON S.CollectionSpecimenID = U.CollectionSpecimenID LEFT OUTER JOIN " +
                " CollectionExternalDatasource AS E ON S.ExternalDatasourceID = E.ExternalDatasourceID " +
                " WHERE U.IdentificationUnitID = " + Connection.IdentificationUnitID(), dataSetFund.CollectionSpecimen, false);
            // No row limit here, so every collector of the specimen is loaded, ordered by
            // CollectorsSequence.
            Connection.FillTable("SELECT /*TOP 1*/ CollectionAgent.CollectionSpecimenID, CollectionAgent.CollectorsName, CollectionAgent.CollectorsSequence " +
                " FROM CollectionAgent INNER JOIN " +
                " IdentificationUnit AS U ON CollectionAgent.CollectionSpecimenID = U.CollectionSpecimenID " +
                " WHERE U.IdentificationUnitID =  " + Connection.IdentificationUnitID() + " ORDER BY CollectionAgent.CollectorsSequence", dataSetFund.CollectionAgent, false);

            // Loads only the reference with the lowest ReferenceID.
            Connection.FillTable("SELECT TOP 1 CollectionSpecimenReference.CollectionSpecimenID, CollectionSpecimenReference.ReferenceID, CollectionSpecimenReference.ReferenceTitle, CollectionSpecimenReference.ReferenceURI " +
                " FROM CollectionSpecimenReference INNER JOIN " +
                " IdentificationUnit AS U ON CollectionSpecimenReference.CollectionSpecimenID = U.CollectionSpecimenID " +
                " WHERE U.IdentificationUnitID =  " + Connection.IdentificationUnitID() + " ORDER BY CollectionSpecimenReference.ReferenceID", dataSetFund.CollectionSpecimenReference, false);


            // Merges the withholding reason of the specimen with that of the unit.
            string Reason = dataSetFund.CollectionSpecimen.Rows[0]["DataWithholdingReason"].ToString();
            string ReasonUnit = Connection.ExecuteScalar("SELECT DataWithholdingReason " +
                " FROM IdentificationUnit " +
                " WHERE IdentificationUnitID = " + Connection.IdentificationUnitID());
            // The separator goes in only when both reasons exist. Specimen "A" with unit "B" gives
            // "A / B"; only unit "B" gives "B"; two empty strings hide the notice.
            if (ReasonUnit.Length > 0 && Reason.Length > 0)
            {
                Reason += " / ";
            }
            Reason += ReasonUnit;
            if (Reason.Length > 0)
            {
                this.buttonDataWithhold.Visible = true;
                this.labelDataWithhold.Visible = true;
                this.labelDataWithhold.Text = "Daten gesperrt: " + Reason;
            }
            else
            {
                this.buttonDataWithhold.Visible = false;
                this.labelDataWithhold.Visible = false;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reloads only when the selected unit differs from the current one, or when nothing has
        /// been loaded yet. Reselecting the same unit leaves the loaded data in place.
        /// </summary>
        private void listBoxTaxa_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxTaxa.SelectedItem != null)
            {
                DataRowView d = (DataRowView)this.listBoxTaxa.SelectedItem;
                int UnitID = -1;
                if (int.TryParse(d["IdentificationUnitID"].ToString(), out UnitID))
                {
                    // Compares as strings because Connection.IdentificationUnitID() returns the ID
                    // as text.
                    if (UnitID.ToString() != Connection.IdentificationUnitID() || this.dataSetFund.CollectionSpecimen.Rows.Count == 0)
                    {
                        // Must run before FillFund, since every query in FillFund reads the unit
                        // ID from Connection.
                        IxreZa.Connection.setUnitID(UnitID);
                        this.FillFund();
                        // The list's DisplayText separates fields with '|'; the group title shows
                        // two spaces between fields instead.
                        this.groupBoxDetails.Text = d["DisplayText"].ToString().Replace("|", "  ");
                        if (this.lastIdentificationBindingSource.Current != null)
                        {
                            DataRowView dl = (DataRowView)this.lastIdentificationBindingSource.Current;
                            if (!dl["LinkToBIB"].Equals(DBNull.Value) && dl["LinkToBIB"].ToString().Length > 0)
                            {
                                string link = dl["LinkToBIB"].ToString();
                                // Keeps only the text after the last '=', so a link ending in
                                // "=1234" adds "  (taxnr: 1234)". Without '=', LastIndexOf gives
                                // -1 and the whole link is kept.
                                link = link.Substring(link.LastIndexOf("=") + 1);
                                this.groupBoxDetails.Text += "  (taxnr: " + link + ")";
                            }
                        }
                    }
                }
                // Runs for every non-null selection, including one that caused no reload.
                this.setReadOnlyForControls();
            }
        }

        /// <summary>
        /// Rebuilds the list on each drop-down from the text typed so far. The taxon name is shown
        /// and NameURI is the value.
        /// </summary>
        private void comboBoxNewIdent_DropDown(object sender, EventArgs e)
        {
            this.comboBoxNewIdent.DataSource = Connection.Taxa(this.comboBoxNewIdent.Text);
            this.comboBoxNewIdent.DisplayMember = "TaxonName";
            this.comboBoxNewIdent.ValueMember = "NameURI";
        }

        /// <summary>
        /// Adds an identification for the current unit only, then refreshes the search results.
        /// </summary>
        private void buttonNewIdent_Click(object sender, EventArgs e)
        {
            if (this.comboBoxNewIdent.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            this.NeueBestimmung(Connection.IdentificationUnitID());
            this.Suchen(true);
        }

        /// <summary>
        /// Adds the same identification to each selected list entry, one insert per unit. It
        /// refreshes once after the loop.
        /// </summary>
        private void buttonNewIdentForAll_Click(object sender, EventArgs e)
        {
            if (this.comboBoxNewIdent.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            // Checks that the list has rows at all; the loop itself uses only the selected items.
            if (this.listBoxTaxa.DataSource == null || ((DataTable)this.listBoxTaxa.DataSource).Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Keine Funde ausgewählt");
                return;
            }
            foreach (DataRowView v in this.listBoxTaxa.SelectedItems)
            {
                this.NeueBestimmung(v["IdentificationUnitID"].ToString());
            }
            this.Suchen(true);
        }

        /// <summary>
        /// Inserts a new identification row for the given unit with the taxon chosen in
        /// comboBoxNewIdent. Callers must check first that a taxon is selected, because
        /// SelectedItem is cast without a null check.
        /// </summary>
        private void NeueBestimmung(string UnitID)
        {
            DataRowView d = (DataRowView)this.comboBoxNewIdent.SelectedItem;
            // Doubles single quotes so the values can sit inside SQL string literals.
            string Name = d["TaxonName"].ToString().Replace("'", "''");
            string URI = d["NameURI"].ToString().Replace("'", "''");

            // Notes begin with BestimmungsNotes; typed text follows after "; ". With
            // BestimmungsNotes "X" and text "Y" this gives "X; Y", and with an empty
            // BestimmungsNotes it gives "; Y".
            string Notes = this.BestimmungsNotes.Replace("'", "''");
            if (this.textBoxNewIdentNotes.Text.Length > 0)
            {
                Notes += "; " + this.textBoxNewIdentNotes.Text.Replace("'", "''");
            }
            string BestimmerIn = textBoxNewIdentifier.Text;
            // The batch finds the specimen ID of the unit and takes the highest
            // IdentificationSequence plus one. It sets the date both as a GETDATE value and as
            // separate day, month and year parts, with the fixed category 'expert assignment'.
            Connection.ExecuteSQL("DECLARE @UnitID int; set @UnitID =" + UnitID + "; DECLARE @ID int; set @ID = (select TOP 1 CollectionSpecimenID from IdentificationUnit U where IdentificationUnitID = @UnitID); DECLARE @Sequence smallint; set @Sequence = (select TOP 1 IdentificationSequence + 1 from Identification U where IdentificationUnitID = @UnitID order by IdentificationSequence desc); INSERT INTO Identification (CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, IdentificationDate, IdentificationDay, IdentificationMonth, IdentificationYear, TaxonomicName, NameURI, IdentificationCategory, Notes, ResponsibleName) VALUES(@ID, @UnitID, @Sequence, GETDATE(), DAY(GETDATE()), MONTH(GETDATE()), YEAR(GETDATE()), '" + Name + "', '" + URI + "', 'expert assignment', '" + Notes + "', '" + BestimmerIn.Replace("'", "''") + "') ");


        }

        /// <summary>
        /// Loads the status list once; later drop-downs reuse it. The list is limited to the listed
        /// results of analysis 2, including 'A'.
        /// </summary>
        private void comboBoxStatusNeu_DropDown(object sender, EventArgs e)
        {
            if (this.comboBoxStatusNeu.DataSource == null)
            {
                DataTable dtStatus = new DataTable();
                // A description, when present, is appended to the display text: DisplayText "x"
                // with Description "y" shows "x   = y".
                System.Data.SqlClient.SqlDataAdapter a = new System.Data.SqlClient.SqlDataAdapter("SELECT  AnalysisResult, DisplayText + case when [Description] <> '' then '   = ' + [Description] else '' end AS DisplayText FROM AnalysisResult WHERE(AnalysisID = 2) AND AnalysisResult IN('-', '+', '2', '3', '4', '5', '6', '7', '8', '9', '99', 'A', 'D', 'E', 'I', 'K', 'U', 'Z') ORDER BY AnalysisResult",
                    Connection.ConnectionString(false, 0));
                a.Fill(dtStatus);
                this.comboBoxStatusNeu.DataSource = dtStatus;
                this.comboBoxStatusNeu.DisplayMember = "DisplayText";
                this.comboBoxStatusNeu.ValueMember = "AnalysisResult";
            }
        }

        /// <summary>
        /// Adds a status to the current unit only; NeuerStatus reads the selection checked here.
        /// </summary>
        private void buttonStatusNeu_Click(object sender, EventArgs e)
        {
            if (this.comboBoxStatusNeu.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte einen Status aus der Liste auswählen");
                return;
            }
            this.NeuerStatus(Connection.IdentificationUnitID());
            this.Suchen(true);

        }

        /// <summary>
        /// Applies the chosen status to each selected list entry, then refreshes once.
        /// </summary>
        private void buttonStatusNeuAlle_Click(object sender, EventArgs e)
        {
            if (this.comboBoxStatusNeu.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte einen Status aus der Liste auswählen");
                return;
            }
            if (this.listBoxTaxa.DataSource == null || ((DataTable)this.listBoxTaxa.DataSource).Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Keine Funde ausgewählt");
                return;
            }
            foreach (DataRowView v in this.listBoxTaxa.SelectedItems)
            {
                this.NeuerStatus(v["IdentificationUnitID"].ToString());
            }
            this.Suchen(true);
        }

        /// <summary>
        /// Inserts a new analysis-2 status row for the given unit. The null check repeats the
        /// callers' check because the method is also called inside their loops.
        /// </summary>
        private void NeuerStatus(string UnitID)
        {
            if (this.comboBoxStatusNeu.SelectedItem == null)
            {
                return;
            }
            string Status = ((DataRowView)this.comboBoxStatusNeu.SelectedItem)["AnalysisResult"].ToString().Replace("'", "''");
            // StatusNotes comes first and typed notes follow after "; ". Quotes in Notes are
            // doubled only when the SQL is built, not here.
            string Notes = this.StatusNotes;
            if (this.textBoxStatusNeuNotes.Text.Length > 0)
            {
                Notes += "; " + this.textBoxStatusNeuNotes.Text;
            }

            // The responsible person defaults to the logged-in user name and has an empty agent
            // URI.
            string BestimmerIn = Connection.UserName().Replace("'", "''");
            string BestimmerInLink = "";
            // A person chosen in comboBoxStatusNeuResponsible replaces the default. Column 0 is
            // the name and column 1 the URI. The blank first entry of that list keeps the default.
            if (comboBoxStatusNeuResponsible.DataSource != null && comboBoxStatusNeuResponsible.SelectedItem != null)
            {
                DataRowView r = (DataRowView)comboBoxStatusNeuResponsible.SelectedItem;
                if (r[0].ToString().Length > 0)
                {
                    BestimmerIn = r[0].ToString().Replace("'", "''");
                    BestimmerInLink = r[1].ToString().Replace("'", "''");
                }
            }

            // @Nr is the first character of the highest existing number; NULL becomes '0' and
            // blank '1'. Then '9' jumps to 'A' and anything else moves up one ASCII code. With no
            // status yet, the result is '1'. After '4' comes '5', after '9' comes 'A', and after 'A'
            // comes 'B'. Jumping from '9' to a letter keeps the newest entry at the top of the
            // text-ordered "desc" queries, because digits sort before letters.
            Connection.ExecuteSQL("DECLARE @UnitID int; set @UnitID = " + UnitID + "; DECLARE @ID int; set @ID = (select TOP 1 CollectionSpecimenID from IdentificationUnit U where IdentificationUnitID = @UnitID); DECLARE @Nr varchar(10); set @Nr = (select TOP 1 SUBSTRING(AnalysisNumber, 1, 1) from IdentificationUnitAnalysis where IdentificationUnitID = @UnitID and AnalysisID = 2 order by AnalysisNumber desc);  if (@Nr is null) begin set @Nr = '0'; end;  if (ltrim(rtrim(@Nr)) = '') begin set @Nr = '1'; end; if (@Nr = '9') begin set @Nr = 'A'; end else begin set @Nr = char(ascii(@Nr) + 1); end ; INSERT INTO IdentificationUnitAnalysis (CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, ResponsibleName, ResponsibleAgentURI, AnalysisDate, Notes) VALUES(@ID, @UnitID, 2, @Nr, N'" + Status + "', '" + BestimmerIn + "', '" + BestimmerInLink + "', convert(nvarchar(10), GETDATE(), 23), N'" + Notes.Replace("'", "''") + "') ");

        }

        /// <summary>
        /// Loads the responsible list once, on the first drop-down. The UNION adds a row with empty
        /// name and URI, which sorts first, so the user can go back to the default person.
        /// </summary>
        private void comboBoxStatusNeuResponsible_DropDown(object sender, EventArgs e)
        {
            if (comboBoxStatusNeuResponsible.DataSource == null)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    string SqlView = "SELECT '' AS ResponsibleName, '' AS ResponsibleAgentURI UNION SELECT DISTINCT ResponsibleName, a.ResponsibleAgentURI FROM IdentificationUnitAnalysis AS a WHERE (AnalysisID = 2) AND (ResponsibleAgentURI LIKE 'http://bfl.diversityworkbench.de/Agents_IxreZa/%') AND ResponsibleName <> '' ORDER BY ResponsibleName";

                    DataTable dt = new DataTable();
                    // Errors while loading are written to the log file and the combo box stays
                    // without a data source. The next drop-down therefore tries again.
                    DiversityWorkbench.FormFunctions.SqlFillTable(SqlView, ref dt, "");
                    this.comboBoxStatusNeuResponsible.DataSource = dt;
                    this.comboBoxStatusNeuResponsible.DisplayMember = "ResponsibleName";
                    this.comboBoxStatusNeuResponsible.ValueMember = "ResponsibleAgentURI";
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }

                // Sits outside try/catch, so the cursor is reset whether or not loading failed.
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Shows or hides the responsible combo box and its label together.
        /// </summary>
        private void setStatusResponsibleVisibility(bool IsVisible)
        {
            this.comboBoxStatusNeuResponsible.Visible = IsVisible;
            this.labelStatusNeuResponsible.Visible = IsVisible;
        }

        /// <summary>
        /// Opens the label's text as a process, which lets the shell open a link. Any exception is
        /// swallowed, so a bad link does nothing.
        /// </summary>
        private void linkLabelLinkToBiB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(this.linkLabelLinkToBiB.Text);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the about dialog modally; the main form waits until it closes.
        /// </summary>
        private void buttonInfo_Click(object sender, EventArgs e)
        {
            FormAbout f = new FormAbout();
            f.ShowDialog();
        }

        /// <summary>
        /// Shows the export dialog modally; the main form waits until it closes.
        /// </summary>
        private void buttonSippen_Click(object sender, EventArgs e)
        {
            IxreZa.Export.FormExport f = new Export.FormExport();
            f.ShowDialog();
        }

        private void buttonExportTaxa_Click(object sender, EventArgs e)
        {
            IxreZa.Export.FormExportAnalogListe f = new IxreZa.Export.FormExportAnalogListe();
            f.ShowDialog();
        }

        private void buttonWartung_Click(object sender, EventArgs e)
        {
            IxreZa.Wartung.FormWartung f = new IxreZa.Wartung.FormWartung();
            f.ShowDialog();
        }

        /// <summary>
        /// Builds a new _DtMap on each call from the current filters. The query needs a non-empty
        /// _TaxaURIs, because it is the IN list.
        /// </summary>
        private DataTable DtMap()
        {
            _DtMap = new DataTable();

            string Taxa = "";
            // Quotes each URI and doubles inner quotes, so the inputs a'b and c give 'a''b', 'c'.
            foreach (string s in _TaxaURIs)
            {
                if (Taxa.Length > 0)
                {
                    Taxa += ", ";
                }
                Taxa += "'" + s.Replace("'", "''") + "'";
            }
            // AverageYear takes the start year when the end is null, the end year when the start
            // is null, and otherwise their average. With integer years, 2010 and 2013 give 4023/2
            // = 2011. TK25_Quad joins Location1, '/' and the first character of Location2, and is
            // NULL when Location2 is empty: "1234" with "3x" gives "1234/3". The subqueries keep
            // the collector row matching both the lowest CollectorsSequence and the lowest name,
            // the identification with the highest sequence, and the analysis-2 row with the
            // highest AnalysisNumber. Rows are limited to the Connection project.
            string SqlView = "SELECT  DISTINCT cast(cast(case when [A1_E].[CollectionEndYear] is null then [A1_E].[CollectionYear] else case when [A1_E].[CollectionYear] is null then [A1_E].[CollectionEndYear] else ([A1_E].[CollectionYear] + [A1_E].[CollectionEndYear] )/2 end end as int) as varchar(4)) AS [AverageYear], cast([A1_E].[CollectionYear] as varchar(4)) AS [CollectionYear], cast([A1_E].[CollectionEndYear] as varchar(4)) AS [CollectionEndYear], [A1_E].[LocalityDescription], " +
                " case when len([A2_EL].[Location2]) = 0 then NULL else [A2_EL].Location1 + '/' + substring([A2_EL].[Location2], 1, 1)  end AS [TK25_Quad], C0_S.CollectionSpecimenID AS [SpecimenID], C2_E.ExternalDatasourceName AS [Projekt],  " +
                " D1_A.CollectorsName AS [Kartierer], E0_U.Notes AS [Bemerkung], E1_IL.TaxonomicName AS [letzte_Bestimmung], E1_IL.NameURI, " +
                " E2_UA.AnalysisResult AS [letzter_Status] " +
                " FROM[CollectionEvent] AS A1_E INNER JOIN[CollectionEventLocalisation] AS A2_EL ON A2_EL.CollectionEventID = A1_E.CollectionEventID AND A2_EL.LocalisationSystemID = '3' " +
                " INNER JOIN[CollectionSpecimen] AS C0_S ON C0_S.CollectionEventID = A1_E.CollectionEventID INNER JOIN[CollectionProject] AS C1_P ON C1_P.CollectionSpecimenID = C0_S.CollectionSpecimenID LEFT OUTER JOIN[CollectionExternalDatasource] AS C2_E ON C2_E.ExternalDatasourceID = C0_S.ExternalDatasourceID " +
                " LEFT OUTER JOIN[CollectionAgent] AS D1_A ON D1_A.CollectionSpecimenID = C0_S.CollectionSpecimenID AND  exists (select* from [CollectionAgent] F " +
                " where D1_A.CollectionSpecimenID = F.CollectionSpecimenID group by F.CollectionSpecimenID " +
                " having D1_A.CollectorsSequence = min(f.CollectorsSequence) " +
                " and D1_A.CollectorsName = min(f.CollectorsName)) " +
                " INNER JOIN[IdentificationUnit] AS E0_U ON E0_U.CollectionSpecimenID = C0_S.CollectionSpecimenID " +
                " LEFT OUTER JOIN [Identification] AS E1_IL ON E1_IL.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E1_IL.IdentificationUnitID = E0_U.IdentificationUnitID AND exists (select* from [dbo].[Identification] L  " +
                " where E1_IL.CollectionSpecimenID = L.CollectionSpecimenID and E1_IL.IdentificationUnitID = L.IdentificationUnitID group by L.CollectionSpecimenID, L.IdentificationUnitID " +
                " having E1_IL.IdentificationSequence = max(L.IdentificationSequence)) " +
                " LEFT OUTER JOIN[IdentificationUnitAnalysis] AS E2_UA ON E2_UA.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E2_UA.IdentificationUnitID = E0_U.IdentificationUnitID AND  " +
                " exists(select* from [dbo].[IdentificationUnitAnalysis] L  where E2_UA.CollectionSpecimenID = L.CollectionSpecimenID and E2_UA.IdentificationUnitID = L.IdentificationUnitID and E2_UA.AnalysisID = L.AnalysisID  " +
                " group by L.CollectionSpecimenID, L.IdentificationUnitID, L.AnalysisID having E2_UA.AnalysisNumber = max(L.AnalysisNumber)) " +
                " AND E2_UA.AnalysisID = '2' " +
                " WHERE C1_P.ProjectID = " + Connection.ProjectID().ToString() +
                " AND E1_IL.[NameURI] IN (" + Taxa + ") ";


            // An empty TK text adds no location filter.
            if (this.comboBoxTK.Text != null && this.comboBoxTK.Text.Length > 0)
            {
                SqlView += " AND A2_EL.Location1 = '" + this.comboBoxTK.Text.Replace("'", "''") + "' ";
            }
            if (this.comboBoxStatus.Text != null && this.comboBoxStatus.Text.Length > 0)
            {
                // "MISSING" keeps units with no analysis-2 row, where the left join leaves
                // AnalysisResult null. Any other text must match the status exactly.
                if (this.comboBoxStatus.Text == "MISSING")
                {
                    SqlView += " AND E2_UA.AnalysisResult IS NULL ";
                }
                else
                {
                    SqlView += " AND E2_UA.AnalysisResult = '" + this.comboBoxStatus.Text.Replace("'", "''") + "' ";
                }
            }
            // Sorting by specimen ID comes last, after every optional filter.
            SqlView += "ORDER BY [SpecimenID]";
            IxreZa.Connection.FillTableWithDefaultConnection(SqlView, 0, _DtMap);
            return _DtMap;

        }

        /// <summary>
        /// Loads the DtMap rows into the Karte sheet, turns them into map objects and opens a
        /// separate map window. Any exception is only logged.
        /// </summary>
        private void buttonSpreadsheetMap_Click(object sender, EventArgs e)
        {
            try
            {
                Karte m = new Karte();

                int resultRow = -1;
                int resultStart = 4;
                int resultEnd = 11;
                int idxResult = 0;

                m.Sheet().SetDT(DtMap());

                // Maps query column names to the labels that the map objects show.
                Dictionary<string, string> ColumnAliases = new Dictionary<string, string>();
                ColumnAliases.Add("letzte_Bestimmung", "Letzte Bestimmung des Taxon       ");
                ColumnAliases.Add("letzter_Status", "Status");
                ColumnAliases.Add("CollectionYear", "von ");
                ColumnAliases.Add("CollectionEndYear", "bis ");
                ColumnAliases.Add("LocalityDescription", "Fundort                      ");
                ColumnAliases.Add("Kartierer", "Kartierer            ");
                ColumnAliases.Add("Projekt", "Projekt                           ");
                ColumnAliases.Add("Bemerkung", "Bemerkung                             ");

                List<WpfSamplingPlotPage.GeoObject> OL = m.Map().GeoObjectsFiltered(resultRow, resultStart, resultEnd, idxResult, m.Sheet(), true, DiversityWorkbench.Spreadsheet.Map.MapType.Multiple, ColumnAliases);
                // Stops with a message when the filters leave no mappable rows.
                if (OL.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("No objects for display in a map are defined so far");
                    return;
                }
                // Answering Yes here ends the handler without showing the map; No goes on without
                // colors. The symbol check below works the same way.
                if (m.Sheet().GeographyColorColumn.Length == 0 || m.Sheet().GeographyColorTableAlias.Length == 0)
                {
                    if (System.Windows.Forms.MessageBox.Show("No colors have been defined so far. Do you want to define colors for the symbols?", "Missing colors", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return;
                    }
                }
                if (m.Sheet().GeographySymbolColumn.Length == 0 || m.Sheet().GeographySymbolTableAlias.Length == 0)
                {
                    if (System.Windows.Forms.MessageBox.Show("No symbols have been defined so far. Do you want to define symbols shown in the map?", "Missing symbols", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return;
                    }
                }
                // The map window gets the objects, the sheet's map and the taxon text as its title
                // input. It is shown without blocking and appears in the taskbar.
                DiversityWorkbench.FormGeography FormMapFrame = new DiversityWorkbench.FormGeography(OL, m.Sheet().GeographyMap, this.comboBoxTaxon.Text, DiversityWorkbench.FormGeography.ViewMode.Standard);
                FormMapFrame.ShowFrame(false);
                FormMapFrame.ShowInTaskbar = true;
                FormMapFrame.Show();
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

        private void buttonMapColor_Click(object sender, EventArgs e)
        {
            MessageBox.Show("available in upcoming version");
        }

        /// <summary>
        /// Builds a new Karte, sorts its symbols and shows the legend, with symbols labelled
        /// "Status" and colors labelled "Jahr".
        /// </summary>
        private void buttonMapLegende_Click(object sender, EventArgs e)
        {
            Karte m = new Karte();
            m.SortMapSymbols();

            DiversityWorkbench.Spreadsheet.FormMapLegend MapLegende = new DiversityWorkbench.Spreadsheet.FormMapLegend("Status", m.Sheet().MapSymbols(), "Jahr", m.Sheet().MapColors());
            MapLegende.Show();
        }

        /// <summary>
        /// Like the new-identification list, it reloads from the typed text on every drop-down.
        /// </summary>
        private void comboBoxFalscheBestimmungKorrigierenBestimmung_DropDown(object sender, EventArgs e)
        {
            this.comboBoxFalscheBestimmungKorrigierenBestimmung.DataSource = Connection.Taxa(this.comboBoxFalscheBestimmungKorrigierenBestimmung.Text);
            this.comboBoxFalscheBestimmungKorrigierenBestimmung.DisplayMember = "TaxonName";
            this.comboBoxFalscheBestimmungKorrigierenBestimmung.ValueMember = "NameURI";
        }

        /// <summary>
        /// Loads once. Unlike comboBoxStatusNeu, this list leaves out 'A' and shows only
        /// DisplayText, without the description.
        /// </summary>
        private void comboBoxFalscheBestimmungKorrigierenStatus_DropDown(object sender, EventArgs e)
        {
            if (this.comboBoxFalscheBestimmungKorrigierenStatus.DataSource == null)
            {
                DataTable dtStatus = new DataTable();
                System.Data.SqlClient.SqlDataAdapter a = new System.Data.SqlClient.SqlDataAdapter("SELECT  AnalysisResult, DisplayText FROM AnalysisResult WHERE(AnalysisID = 2) AND AnalysisResult IN('-', '+', '2', '3', '4', '5', '6', '7', '8', '9', '99', 'D', 'E', 'I', 'K', 'U', 'Z') ORDER BY AnalysisResult",
                    Connection.ConnectionString(false, 0));
                a.Fill(dtStatus);
                this.comboBoxFalscheBestimmungKorrigierenStatus.DataSource = dtStatus;
                this.comboBoxFalscheBestimmungKorrigierenStatus.DisplayMember = "DisplayText";
                this.comboBoxFalscheBestimmungKorrigierenStatus.ValueMember = "AnalysisResult";
            }
        }
        /// <summary>
        /// Needs both a taxon and a status. It refreshes only when FalscheBestimmungKorrigieren
        /// returns true.
        /// </summary>
        private void buttonFalscheBestimmungKorrigierenEintragen_Click(object sender, EventArgs e)
        {
            if (this.comboBoxFalscheBestimmungKorrigierenBestimmung.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            if (this.comboBoxFalscheBestimmungKorrigierenStatus.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte einen Status aus der Liste auswählen");
                return;
            }
            bool OK = this.FalscheBestimmungKorrigieren(IxreZa.Connection.IdentificationUnitID());
            if (OK)
            {
                this.Suchen(true);
            }

        }

        /// <summary>
        /// Processes every selected unit even after one fails; a single false result skips the
        /// refresh.
        /// </summary>
        private void buttonFalscheBestimmungKorrigierenFuerAusgewaehlte_Click(object sender, EventArgs e)
        {
            if (this.comboBoxFalscheBestimmungKorrigierenBestimmung.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            if (this.comboBoxFalscheBestimmungKorrigierenStatus.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("Bitte einen Status aus der Liste auswählen");
                return;
            }
            if (this.listBoxTaxa.DataSource == null || ((DataTable)this.listBoxTaxa.DataSource).Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Keine Funde ausgewählt");
                return;
            }
            bool OK = true;
            foreach (DataRowView v in this.listBoxTaxa.SelectedItems)
            {
                if (!this.FalscheBestimmungKorrigieren(v["IdentificationUnitID"].ToString()))
                {
                    OK = false;
                }
            }
            if (OK)
            {
                this.Suchen(true);
            }
        }

        private bool FalscheBestimmungKorrigieren(string UnitID)
        {
            MessageBox.Show("available in upcoming version");
            return false;
        }

        /// <summary>
        /// Asks for confirmation and an optional note. The note is used only when the dialog
        /// returns OK with non-empty text.
        /// </summary>
        private void buttonDatensatzKopieren_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Wollen sie den aktuellen Datensatz kopieren?", "Kopie anlegen", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                string Anmerkung = "";
                DiversityWorkbench.FormGetString f = new DiversityWorkbench.FormGetString("Anmerkung zur Kopie", "Wollen sie eine Anmerkung zur Kopie machen?", "");
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK && f.String.Length > 0)
                {
                    Anmerkung = f.String;
                }
                int UnitID;
                // The current unit ID is text in Connection. If it does not parse as an int,
                // nothing is copied and "Nichts ausgewählt" is shown.
                if (int.TryParse(IxreZa.Connection.IdentificationUnitID(), out UnitID))
                {
                    FormKopieren fk = new FormKopieren(UnitID, Anmerkung);
                    fk.ShowDialog();
                    // Enables the search button once the copy dialog closes.
                    this.buttonSuche.Enabled = true;
                    return;
                }
                else
                {
                    MessageBox.Show("Nichts ausgewählt");
                }
            }
        }

        /// <summary>
        /// Shows the publication export dialog modally.
        /// </summary>
        private void buttonLiteratur_Click(object sender, EventArgs e)
        {
            IxreZa.Export.FormExportPublikation f = new Export.FormExportPublikation();
            f.ShowDialog();

        }

        /// <summary>
        /// Does nothing when no last identification is loaded. Otherwise it offers the two
        /// qualifier codes named in the query, with the current qualifier preselected.
        /// </summary>
        private void buttonQualifier_Click(object sender, EventArgs e)
        {
            if (this.dataSetFund.LastIdentification.Rows.Count > 0)
            {
                DataTable dtQ = new DataTable();
                string Sql = "SELECT Code FROM CollIdentificationQualifier_Enum WHERE Code IN ('cf. sp.',  'cf. gen.') ORDER BY Code";
                string Q = this.dataSetFund.LastIdentification.Rows[0]["IdentificationQualifier"].ToString();
                Connection.FillTable(Sql, dtQ, false);
                DiversityWorkbench.FormGetStringFromList f = new DiversityWorkbench.FormGetStringFromList(dtQ, "Code", "Code", "Qualifier", "Bitte Qualifier auswählen", Q, false, true, false);
                f.StartPosition = FormStartPosition.CenterParent;
                f.TopMost = true;
                f.ShowDialog();
                // Writes only when the choice differs from the current qualifier. The row is
                // matched by unit ID and the loaded IdentificationSequence.
                if (f.DialogResult == DialogResult.OK && f.SelectedValue != Q)
                {
                    Sql = "UPDATE I SET IdentificationQualifier = '" + f.SelectedValue.Replace("'", "''") + "' " + " FROM Identification I" + " WHERE I.IdentificationUnitID = " + this.dataSetFund.LastIdentification.Rows[0]["IdentificationUnitID"].ToString() + " AND I.IdentificationSequence = " + this.dataSetFund.LastIdentification.Rows[0]["IdentificationSequence"].ToString();
                    // Reloads through FillFund only after a successful update, so the shown
                    // qualifier matches the stored one.
                    if (Connection.ExecuteSQL(Sql))
                    {
                        this.FillFund();
                    }
                }
            }
        }
    }
}
