/*
 * Copies one identification unit, with the records it depends on, into new database rows, then
 * shows the copy so the user can add a new identification or a new status, or change its
 * TK25/quadrant localisation. The copying constructor finds the source specimen and event ids,
 * then runs CopyData, a chain of Copy methods that insert rows with INSERT … SELECT. Each step
 * uses a new id set by an earlier step: CopyEvent sets _CollectionEventID, CopySpecimen sets
 * _CollectionSpecimenID and CopyUnit sets _IdentificationUnitID. FillFund then loads the display
 * tables of dataSetFund for those new ids, and initForm writes them into the text boxes. The
 * action buttons change rows of the unit in _IdentificationUnitID, then call FillIdentification or
 * FillAnalysis and SetTitle to refresh the view.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace IxreZa
{
    public partial class FormKopieren : Form
    {
        /// <summary>
        /// _CollectionEventID, _CollectionSpecimenID and _IdentificationUnitID hold the ids of the
        /// shown find. After a copy these are the new rows, each set by the Copy step that inserts
        /// it and read by every later step, Fill method and button handler.
        /// </summary>
        private int _CollectionEventID;
        private int _CollectionSpecimenID;
        private int _IdentificationUnitID;
        private int _SpecimenPartID;
        /// <summary>
        /// _OriCollectionEventID, _OriCollectionSpecimenID and _OriIdentificationUnitID hold the
        /// source record's ids. The copying constructor sets them before CopyData runs, and the
        /// Copy methods select from the rows they name.
        /// </summary>
        private int _OriCollectionEventID;
        private int _OriCollectionSpecimenID;
        private int _OriIdentificationUnitID;
        private int _OriSpecimenPartID;
        /// <summary>
        /// Caller text for the copied unit's Notes, already quote-doubled and ending in "; " when
        /// not empty, because CopyUnit splices it straight into a SQL string literal.
        /// </summary>
        private string _UnitNotes;
        /// <summary>
        /// Fixed text that NeueBestimmung puts at the start of the Notes of every identification
        /// added through this form, before any notes the user types.
        /// </summary>
        private readonly string BestimmungsNotes = "Bestimmung bearbeitet durch Expertenteam der Kartierungsgruppe zur Vorbereitung der gedruckten Version der Ixreza, 2020";
        /// <summary>
        /// Fixed text that NeuerStatus puts at the start of the Notes of every status row added
        /// through this form.
        /// </summary>
        private readonly string StatusNotes = "Status bearbeitet durch Expertenteam der Kartierungsgruppe zur Vorbereitung der gedruckten Version der Ixreza, 2020";

        /// <summary>
        /// Shows an already filled data set without copying anything; the unit and event ids are
        /// taken from its identification and event rows, so the actions work on the shown find.
        /// </summary>
        public FormKopieren(DataSetFund DsFund)
        {
            InitializeComponent();
            dataSetFund = DsFund;
            // An empty table leaves the id at its default 0, and an unparsable value also gives 0,
            // so later queries match no unit. _CollectionSpecimenID is not set here, and FillFund
            // is not called, so initForm shows only what the passed set already holds.
            if (dataSetFund.CollectionEvent.Rows.Count > 0)
                Int32.TryParse(dataSetFund.CollectionEvent.Rows[0]["CollectionEventID"].ToString(), out _CollectionEventID);
            if (dataSetFund.Identification.Rows.Count > 0)
                Int32.TryParse(dataSetFund.Identification.Rows[0]["IdentificationUnitID"].ToString(), out _IdentificationUnitID);
            initForm();
        }

        /// <summary>
        /// Copies the unit with id ID and shows the copy. UnitNotes, if given, goes into the copy's
        /// unit notes ahead of the "Kopie von Datensatz" marker.
        /// </summary>
        public FormKopieren(int ID, string UnitNotes = "")
        {
            InitializeComponent();
            _OriIdentificationUnitID = ID;
            // Single quotes are doubled so the text stays one SQL literal inside CopyUnit, e.g.
            // "Rand's" becomes "Rand''s".
            _UnitNotes = UnitNotes.Replace("'", "''");
            // The separator keeps the caller text apart from the marker that CopyUnit appends
            // after it.
            if (_UnitNotes.Length > 0) _UnitNotes += "; ";
            // The source unit's specimen and that specimen's event are looked up first, because
            // every Copy step selects by them. If either lookup does not parse, nothing is copied.
            // FillFund runs only when every step of CopyData reports success.
            if (Int32.TryParse(Connection.ExecuteScalar("SELECT CollectionSpecimenID FROM IdentificationUnit WHERE IdentificationUnitID = " + _OriIdentificationUnitID.ToString()).ToString(), out _OriCollectionSpecimenID))
                if (Int32.TryParse(Connection.ExecuteScalar("SELECT CollectionEventID FROM CollectionSpecimen WHERE CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString()).ToString(), out _OriCollectionEventID))
                    if (CopyData())
                        FillFund();
            // initForm runs in every case, so the form still opens, with empty fields, when the
            // copy was skipped or stopped partway.
            initForm();
        }

        /// <summary>
        /// Runs the copy steps in dependency order and stops at the first step that returns false.
        /// The result is true only when CopyAnalysis, the last step, also succeeds.
        /// </summary>
        private bool CopyData()
        {
            bool OK = false;
            // The order is required: the event must exist before its localisations, properties and
            // specimen. The specimen must exist before its projects, collectors and unit. The unit
            // id must be known before identifications, references and analyses can point to it.
            if (CopyEvent())
                if (CopyLocality())
                    if (CopyProperty())
                        if (CopySpecimen())
                            if (CopyProject())
                                if (CopyAgent())
                                    if (CopyUnit())
                                        if (CopyIdentification())
                                            if (CopyReference())
                                                OK = CopyAnalysis();
            return OK;
        }

        /// <summary>
        /// The insert and SCOPE_IDENTITY run in one batch, so the identity returned is the new
        /// event's own id. If no source row matches, nothing is inserted and SCOPE_IDENTITY is
        /// NULL.
        /// </summary>
        private bool CopyEvent()
        {
            return Int32.TryParse(Connection.ExecuteScalar("INSERT INTO CollectionEvent (CollectorsEventNumber, CollectionDate, CollectionDay, CollectionMonth, CollectionYear, CollectionDateSupplement, CollectionEndDay, CollectionEndMonth, CollectionEndYear, CollectionDateCategory, CollectionTime, CollectionTimeSpan, LocalityDescription, HabitatDescription, ReferenceTitle, ReferenceURI, CollectingMethod, Notes, CountryCache, DataWithholdingReason, DataWithholdingReasonDate) SELECT CollectorsEventNumber, CollectionDate, CollectionDay, CollectionMonth, CollectionYear, CollectionDateSupplement, CollectionEndDay, CollectionEndMonth, CollectionEndYear, CollectionDateCategory, CollectionTime, CollectionTimeSpan, LocalityDescription, HabitatDescription, ReferenceTitle, ReferenceURI, CollectingMethod, Notes, CountryCache, DataWithholdingReason, DataWithholdingReasonDate FROM CollectionEvent WHERE CollectionEventID = "
+ _OriCollectionEventID.ToString()
+ "; SELECT SCOPE_IDENTITY() AS[SCOPE_IDENTITY];").ToString(), out _CollectionEventID);
        }

        /// <summary>
        /// Only localisation systems 3 and 19 are copied. These are the system-3 row that
        /// FillLocalisation, initForm and buttonEditMTB read as TK/quadrant, and the system-19 row
        /// that FillFund loads as the toponym. They are attached to the new event id.
        /// </summary>
        private bool CopyLocality()
        {
            return Connection.ExecuteSQL("INSERT INTO CollectionEventLocalisation (CollectionEventID, LocalisationSystemID, Location1, Location2, LocationAccuracy, LocationNotes, DeterminationDate, DistanceToLocation, DirectionToLocation, ResponsibleName, ResponsibleAgentURI, AverageAltitudeCache, AverageLatitudeCache, AverageLongitudeCache, [Geography]) SELECT " 
                + _CollectionEventID.ToString() 
                + ", LocalisationSystemID, Location1, Location2, LocationAccuracy, LocationNotes, DeterminationDate, DistanceToLocation, DirectionToLocation, ResponsibleName, ResponsibleAgentURI, AverageAltitudeCache, AverageLatitudeCache, AverageLongitudeCache, [Geography] FROM CollectionEventLocalisation WHERE (CollectionEventID = " 
                + _OriCollectionEventID.ToString()
                + ") AND LocalisationSystemID IN (3, 19)");
        }

        /// <summary>
        /// Copies every property row of the source event, unchanged except for the new event id.
        /// </summary>
        private bool CopyProperty()
        {
            return Connection.ExecuteSQL("INSERT INTO CollectionEventProperty (CollectionEventID, PropertyID, DisplayText, PropertyURI, PropertyHierarchyCache, PropertyValue, ResponsibleName, ResponsibleAgentURI, Notes, AverageValueCache) SELECT " 
                + _CollectionEventID.ToString()
                + ", PropertyID, DisplayText, PropertyURI, PropertyHierarchyCache, PropertyValue, ResponsibleName, ResponsibleAgentURI, Notes, AverageValueCache FROM CollectionEventProperty WHERE (CollectionEventID = "
                + _OriCollectionEventID.ToString() 
                + ")");
        }

        /// <summary>
        /// Inserts a copy of the source specimen that points to the new event, and parses the new
        /// specimen id into _CollectionSpecimenID through SCOPE_IDENTITY.
        /// </summary>
        private bool CopySpecimen()
        {
            return Int32.TryParse(Connection.ExecuteScalar("INSERT INTO CollectionSpecimen (CollectionEventID, CollectionID, AccessionDate, AccessionDay, AccessionMonth, AccessionYear, AccessionDateSupplement, AccessionDateCategory, DepositorsName, DepositorsAgentURI, DepositorsAccessionNumber, LabelTitle, LabelType, LabelTranscriptionState, LabelTranscriptionNotes, ExsiccataURI, ExsiccataAbbreviation, OriginalNotes, AdditionalNotes, InternalNotes, Problems, DataWithholdingReason, ExternalDatasourceID, ExternalIdentifier) SELECT "
                + _CollectionEventID.ToString()
                + ", CollectionID, AccessionDate, AccessionDay, AccessionMonth, AccessionYear, "
                + "AccessionDateSupplement, AccessionDateCategory, DepositorsName, DepositorsAgentURI, DepositorsAccessionNumber, LabelTitle, LabelType, LabelTranscriptionState, LabelTranscriptionNotes, ExsiccataURI, ExsiccataAbbreviation, "
                + "OriginalNotes, AdditionalNotes, InternalNotes, Problems, DataWithholdingReason, ExternalDatasourceID, ExternalIdentifier "
                + "FROM CollectionSpecimen WHERE CollectionSpecimenID = " 
                + _OriCollectionSpecimenID.ToString()
                + "; SELECT SCOPE_IDENTITY() AS[SCOPE_IDENTITY]; ").ToString(), out _CollectionSpecimenID);
        }

        /// <summary>
        /// Copies the source specimen's project memberships to the new specimen, keeping each
        /// ProjectID.
        /// </summary>
        private bool CopyProject()
        {
            return Connection.ExecuteSQL("INSERT INTO CollectionProject (CollectionSpecimenID, ProjectID) SELECT " 
                + _CollectionSpecimenID.ToString() 
                + ", ProjectID FROM CollectionProject WHERE CollectionSpecimenID = "
                + _OriCollectionSpecimenID.ToString());
        }

        /// <summary>
        /// Copies the collectors with their CollectorsSequence, so the finder list that FillFund
        /// sorts by that sequence shows them in the same order.
        /// </summary>
        private bool CopyAgent()
        {
            return Connection.ExecuteSQL("INSERT INTO CollectionAgent ( CollectionSpecimenID, CollectorsName, CollectorsAgentURI, CollectorsSequence, CollectorsNumber, Notes, DataWithholdingReason) SELECT "
                + _CollectionSpecimenID.ToString()
                + ", CollectorsName, CollectorsAgentURI, CollectorsSequence, CollectorsNumber, Notes, DataWithholdingReason FROM CollectionAgent WHERE "
                + "CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString());
        }

        /// <summary>
        /// Inserts a copy of the one source unit under the new specimen and records the new unit id
        /// in _IdentificationUnitID.
        /// </summary>
        private bool CopyUnit()
        {
            bool OK = false;
            int LastIdentity;
            // Read before the insert, as the reference value for the identity check below.
            Int32.TryParse(Connection.ExecuteScalar("SELECT MAX(IdentificationUnitID) FROM IdentificationUnit"), out LastIdentity);
            // The new Notes are the old notes plus "; " if present, then the caller text, then the
            // marker. For example, old notes "alt", UnitNotes "neu" and source unit 42 give "alt;
            // neu; Kopie von Datensatz 42 (Unit ID)". If the old notes are NULL, only "neu; Kopie
            // von Datensatz 42 (Unit ID)" remains.
            OK = Int32.TryParse(Connection.ExecuteScalar("INSERT INTO IdentificationUnit (CollectionSpecimenID, LastIdentificationCache, FamilyCache, OrderCache, HierarchyCache, TaxonomicGroup, OnlyObserved, RelationType, ColonisedSubstratePart, LifeStage, Gender, NumberOfUnits, ExsiccataNumber, ExsiccataIdentification, UnitIdentifier, Circumstances, DisplayOrder, Notes, DataWithholdingReason, RetrievalType, NumberOfUnitsModifier) SELECT "
                + _CollectionSpecimenID.ToString() + ", LastIdentificationCache, FamilyCache, OrderCache, HierarchyCache, TaxonomicGroup,"
                + "OnlyObserved, RelationType, ColonisedSubstratePart, LifeStage, Gender, NumberOfUnits, ExsiccataNumber, ExsiccataIdentification, UnitIdentifier, Circumstances, DisplayOrder, CASE WHEN Notes IS NULL THEN '' ELSE Notes + '; ' END + '" + _UnitNotes + "' + "
                + "'Kopie von Datensatz " + _OriIdentificationUnitID.ToString() + " (Unit ID)', DataWithholdingReason, RetrievalType, NumberOfUnitsModifier "
                + "FROM IdentificationUnit WHERE CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString()
                + " AND IdentificationUnitID = " + _OriIdentificationUnitID.ToString()
                + "; SELECT SCOPE_IDENTITY() AS [SCOPE_IDENTITY];"), out _IdentificationUnitID);

            // The pre-insert MAX is the fallback when the insert gave an identity below it; then
            // the current MAX is taken as the new unit id, which assumes no other insert happened
            // in between. Without an identity nothing was inserted and the copy stops.
            if (OK && _IdentificationUnitID < LastIdentity)
            {
                // Replaces the too-low identity with the current maximum unit id.
                OK = Int32.TryParse(Connection.ExecuteScalar("SELECT MAX(IdentificationUnitID) FROM IdentificationUnit"), out _IdentificationUnitID);
            }
            return OK;
        }

        /// <summary>
        /// Copies the specimen-wide references (unit id NULL) and the references of the source
        /// unit. Unit references are redirected to the new unit id, and SpecimenPartID is always
        /// set to NULL. CopyData calls this after CopyIdentification, because the new unit id is
        /// needed here.
        /// </summary>
        private bool CopyReference()
        {
            return Connection.ExecuteSQL("INSERT INTO CollectionSpecimenReference (CollectionSpecimenID, ReferenceTitle, ReferenceURI, IdentificationUnitID, SpecimenPartID, ReferenceDetails, Notes, ResponsibleName, ResponsibleAgentURI, IdentificationSequence) "
                + "SELECT " + _CollectionSpecimenID.ToString() + ", R.ReferenceTitle, R.ReferenceURI, "
                + " CASE WHEN R.IdentificationUnitID IS NULL THEN NULL ELSE " + _IdentificationUnitID.ToString() + " END, NULL, R.ReferenceDetails, R.Notes, R.ResponsibleName, R.ResponsibleAgentURI, R.IdentificationSequence "
                + " FROM CollectionSpecimenReference AS R "
                + " WHERE R.CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString()
                + " AND (R.IdentificationUnitID IS NULL OR R.IdentificationUnitID = " + _OriIdentificationUnitID.ToString() + ")");
        }

        /// <summary>
        /// Copies every identification of the source unit to the new unit with its original
        /// IdentificationSequence. This keeps the first and last identification in the same order
        /// for FillIdentification and keeps NeueBestimmung's next sequence number correct.
        /// </summary>
        private bool CopyIdentification()
        {
            return Connection.ExecuteSQL("INSERT INTO Identification "
                + " (CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, IdentificationDate, IdentificationDay, IdentificationMonth, IdentificationYear, "
                + "IdentificationDateSupplement, IdentificationDateCategory, VernacularTerm, TermURI, TaxonomicName, NameURI, IdentificationCategory, IdentificationQualifier, TypeStatus, TypeNotes, Notes, ResponsibleName, ResponsibleAgentURI) "
                + "SELECT " + _CollectionSpecimenID.ToString() + ", " + _IdentificationUnitID.ToString()
                + ", IdentificationSequence, IdentificationDate, IdentificationDay, IdentificationMonth, IdentificationYear, IdentificationDateSupplement, IdentificationDateCategory, VernacularTerm, "
                + "TermUri, TaxonomicName, NameURI, IdentificationCategory, IdentificationQualifier, TypeStatus, TypeNotes, Notes, ResponsibleName, ResponsibleAgentURI "
                + "FROM Identification WHERE Identification.CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString()
                + " AND Identification.IdentificationUnitID = " + _OriIdentificationUnitID.ToString());
        }

        /// <summary>
        /// Copies all analyses of the source unit, including the status rows (AnalysisID 2), with
        /// their AnalysisNumber. FillAnalysis and NeuerStatus then order and continue the copied
        /// numbering just as for the original.
        /// </summary>
        private bool CopyAnalysis()
        {
            return Connection.ExecuteSQL("\tINSERT INTO [dbo].[IdentificationUnitAnalysis] ([CollectionSpecimenID],[IdentificationUnitID] ,[AnalysisID],[AnalysisNumber],[AnalysisResult]"
           + ",[ExternalAnalysisURI],[ResponsibleName],[ResponsibleAgentURI],[AnalysisDate] ,[SpecimenPartID],[Notes])"
           + " SELECT " + _CollectionSpecimenID.ToString() + ", " + _IdentificationUnitID.ToString() 
           + " , I.AnalysisID, I.AnalysisNumber, I.AnalysisResult, I.ExternalAnalysisURI, I.ResponsibleName, I.ResponsibleAgentURI, I.AnalysisDate "
           + ", I.SpecimenPartID, I.Notes FROM IdentificationUnitAnalysis I WHERE I.IdentificationUnitID = "
           + _OriIdentificationUnitID.ToString() + "AND I.CollectionSpecimenID = " + _OriCollectionSpecimenID.ToString());
        }

        private void FillFund()
        {
            // The wait cursor covers the series of queries below and is reset at the end. The
            // event query builds VON and BIS as year/month/day text, with "-" for each missing
            // part; for example, an event with only a year set shows as that year followed by
            // "/-/-".
            this.Cursor = Cursors.WaitCursor;
            // CollectionEvent
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalityDescription, HabitatDescription, "
                + "CASE WHEN CollectionYear IS NULL THEN '-' ELSE CAST(CollectionYear AS varchar) END + '/' + CASE WHEN CollectionMonth IS NULL THEN '-' ELSE CAST(CollectionMonth AS varchar) END + '/' + CASE WHEN CollectionDay IS NULL THEN '-' ELSE CAST(CollectionDay AS varchar) END AS VON, "
                + "CASE WHEN CollectionEndYear IS NULL THEN '-' ELSE CAST(CollectionEndYear AS varchar) END + '/' + CASE WHEN CollectionEndMonth IS NULL THEN '-' ELSE CAST(CollectionEndMonth AS varchar) END + '/' + CASE WHEN CollectionEndDay IS NULL THEN '-' ELSE CAST(CollectionEndDay AS varchar) END AS BIS, "
                + "CollectorsEventNumber "
                + "FROM CollectionEvent WHERE CollectionEventID = " + _CollectionEventID.ToString(), dataSetFund.CollectionEvent, false);

            // Localisation
            FillLocalisation();

            // Toponym
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalisationSystemID, Location1 FROM CollectionEventLocalisation WHERE LocalisationSystemID = 19 AND CollectionEventID = "
                + _CollectionEventID.ToString(), dataSetFund.CollectionEventLocalisationToponym, false);


            // The inner joins return the collection name only when the unit is placed in a
            // specimen part that has a collection; otherwise the Collection table stays empty.
            // Below, the collectors are loaded sorted by CollectorsSequence and bound to
            // listBoxFinder. Only the reference with the lowest ReferenceID is loaded. The
            // specimen's data source name comes through a left join, so it may be NULL.
            Connection.FillTable("SELECT TOP 1 C.CollectionName, U.CollectionSpecimenID, U.IdentificationUnitID, U.SpecimenPartID "
                + "FROM CollectionSpecimenPart AS P INNER JOIN "
                + "IdentificationUnitInPart AS U ON P.CollectionSpecimenID = U.CollectionSpecimenID AND P.SpecimenPartID = U.SpecimenPartID INNER JOIN"
                + " Collection AS C ON P.CollectionID = C.CollectionID WHERE U.IdentificationUnitID = " + _IdentificationUnitID.ToString(), dataSetFund.Collection, false);
            // IdentificationUnitAnalysis
            FillAnalysis();
            // Identification
            FillIdentification();
            // CollectionAgent
            Connection.FillTable("SELECT CollectionAgent.CollectionSpecimenID, CollectionAgent.CollectorsName, CollectionAgent.CollectorsSequence "
                + " FROM CollectionAgent INNER JOIN " 
                + " IdentificationUnit AS U ON CollectionAgent.CollectionSpecimenID = U.CollectionSpecimenID " 
                + " WHERE U.IdentificationUnitID =  " 
                + _IdentificationUnitID.ToString() 
                + " ORDER BY CollectionAgent.CollectorsSequence", dataSetFund.CollectionAgent, false);
            // CollectionSpecimenReference
            Connection.FillTable("SELECT TOP 1 CollectionSpecimenReference.CollectionSpecimenID, CollectionSpecimenReference.ReferenceID, CollectionSpecimenReference.ReferenceTitle, CollectionSpecimenReference.ReferenceURI "
                + " FROM CollectionSpecimenReference INNER JOIN " 
                + " IdentificationUnit AS U ON CollectionSpecimenReference.CollectionSpecimenID = U.CollectionSpecimenID " 
                + " WHERE U.IdentificationUnitID =  " 
                + _IdentificationUnitID.ToString() 
                + " ORDER BY CollectionSpecimenReference.ReferenceID", dataSetFund.CollectionSpecimenReference, false);
            // CollectionSpecimen
            Connection.FillTable("SELECT TOP 1 S.ReferenceTitle, E.ExternalDatasourceName, S.CollectionSpecimenID, S.CollectionEventID " +
            "FROM CollectionSpecimen AS S INNER JOIN " +
            "IdentificationUnit AS U ON S.CollectionSpecimenID = U.CollectionSpecimenID LEFT OUTER JOIN " +
            "CollectionExternalDatasource AS E ON S.ExternalDatasourceID = E.ExternalDatasourceID " +
            "WHERE U.IdentificationUnitID = " + _IdentificationUnitID.ToString(), dataSetFund.CollectionSpecimen, false);

            // SetTitle runs after FillIdentification because it reads LinkToBIB from the current
            // LastIdentification row.
            SetTitle();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clears both status tables first, so a unit without status rows shows empty fields rather
        /// than old values. Then it loads the current status, the highest AnalysisNumber with its
        /// notes, and the first status, the lowest number.
        /// </summary>
        private void FillAnalysis()
        {
            dataSetFund.IdentificationUnitAnalysis.Clear();
            dataSetFund.IdentificationUnitAnalysis1.Clear();
            Connection.FillTable(
                "SELECT TOP 1 "
                + " CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, Notes "
                + " FROM IdentificationUnitAnalysis "
                + " WHERE(AnalysisID = 2) AND IdentificationUnitID = " + _IdentificationUnitID.ToString()
                + " ORDER BY AnalysisNumber DESC", dataSetFund.IdentificationUnitAnalysis, false);
            // AnalysisNumber is text, so the order is by characters: numbers "1", "2" and "A" give
            // "A" as current and "1" as first, matching the numbering that NeuerStatus produces.
            Connection.FillTable(
                "SELECT TOP 1 "
                + " CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult "
                + " FROM IdentificationUnitAnalysis "
                + " WHERE(AnalysisID = 2) AND IdentificationUnitID = " + _IdentificationUnitID.ToString()
                + " ORDER BY AnalysisNumber", dataSetFund.IdentificationUnitAnalysis1, false);
        }

        /// <summary>
        /// Reloads both identification tables after clearing them. The table behind textBoxIdent1
        /// gets the identification with the lowest sequence.
        /// </summary>
        private void FillIdentification()
        {
            dataSetFund.Identification.Clear();
            dataSetFund.LastIdentification.Clear();
            Connection.FillTable(
                "SELECT TOP 1 "
                + "CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, TaxonomicName, ResponsibleName " 
                + " FROM Identification AS I "
                + " WHERE IdentificationUnitID = " + _IdentificationUnitID.ToString() 
                + " ORDER BY IdentificationSequence", dataSetFund.Identification, false);
            // The last identification is the one with the highest sequence whose taxon equals the
            // unit's LastIdentificationCache, so an identification whose name differs from that
            // cache is never shown here. LinkToBIB rewrites the NameURI prefix, and SetTitle takes
            // the taxon number from the result.
            Connection.FillTable(
                "SELECT TOP 1 I.TaxonomicName AS Taxon, "
                + "I.CollectionSpecimenID, I.IdentificationUnitID, I.IdentificationSequence, U.Notes, I.Notes AS IdentificationNotes, ResponsibleName "
                + ",replace(I.[NameURI], 'http://tnt.diversityworkbench.de/TaxonNames_Plants/', 'http://flora-data.example/de/info_pflanzen.php?taxnr=') AS LinkToBIB "
                + " FROM Identification AS I INNER JOIN "
                + " IdentificationUnit AS U ON I.CollectionSpecimenID = U.CollectionSpecimenID "
                + " AND I.IdentificationUnitID = U.IdentificationUnitID "
                + " AND I.TaxonomicName = U.LastIdentificationCache "
                + " WHERE I.IdentificationUnitID = " + _IdentificationUnitID.ToString()
                + " ORDER BY IdentificationSequence DESC", dataSetFund.LastIdentification, false);
        }

        /// <summary>
        /// Loads only the system-3 localisation, which holds the TK number in Location1 and the
        /// quadrant in Location2. buttonEditMTB_Click calls it again after an update.
        /// </summary>
        private void FillLocalisation()
        {
            dataSetFund.CollectionEventLocalisation.Clear();
            Connection.FillTable("SELECT TOP 1 CollectionEventID, LocalisationSystemID, Location1, Location2, LocationAccuracy FROM CollectionEventLocalisation WHERE LocalisationSystemID = 3 AND CollectionEventID = "
                + _CollectionEventID.ToString(), dataSetFund.CollectionEventLocalisation, false);
        }

        /// <summary>
        /// Writes the loaded values into the text boxes directly, and only for tables that have
        /// rows, so fields of empty tables keep their previous text.
        /// </summary>
        private void initForm()
        {
            if (dataSetFund.CollectionEvent.Rows.Count > 0)
            {
                textBoxEventNumber.Text = dataSetFund.CollectionEvent.Rows[0]["CollectorsEventNumber"].ToString();
                // The table columns are named VON and BIS. DataTable column lookup by name falls
                // back to a case-insensitive match, so "Von" and "Bis" find them.
                textBoxDatumVon.Text = dataSetFund.CollectionEvent.Rows[0]["Von"].ToString();
                textBoxDatumBis.Text = dataSetFund.CollectionEvent.Rows[0]["Bis"].ToString();
                textBoxHabitat.Text = dataSetFund.CollectionEvent.Rows[0]["HabitatDescription"].ToString();
                textBoxLocality.Text = dataSetFund.CollectionEvent.Rows[0]["LocalityDescription"].ToString();
            }

            if (dataSetFund.CollectionEventLocalisation.Rows.Count > 0)
            {
                textBoxLocationAccuracy.Text = dataSetFund.CollectionEventLocalisation.Rows[0]["LocationAccuracy"].ToString();

            }

            if (dataSetFund.CollectionEventLocalisationToponym.Rows.Count > 0)
            {
                // When a toponym row exists, its Location1 replaces the locality description in
                // the same text box.
                textBoxLocality.Text = dataSetFund.CollectionEventLocalisationToponym.Rows[0]["Location1"].ToString();
            }

            DataRow[] LokSysRows = dataSetFund.CollectionEventLocalisation.Select("LocalisationSystemID = 3");

            if (LokSysRows.Length > 0)
            {
                // Shown as "TK / quadrant"; for example, Location1 "7934" and Location2 "2"
                // display as "7934 / 2".
                textBoxMTB.Text = LokSysRows[0]["Location1"].ToString() + " / " + LokSysRows[0]["Location2"].ToString();
            }

            if (dataSetFund.CollectionSpecimen.Rows.Count > 0)
            {
                textBoxQuelle.Text = dataSetFund.CollectionSpecimen.Rows[0]["ExternalDatasourceName"].ToString();
            }
            if (dataSetFund.CollectionSpecimenReference.Rows.Count > 0)
            {
                textBoxReference.Text = dataSetFund.CollectionSpecimenReference.Rows[0]["ReferenceTitle"].ToString();
            }
            if (dataSetFund.LastIdentification.Rows.Count > 0)
            {

                textBoxNotes.Text = dataSetFund.LastIdentification.Rows[0]["Notes"].ToString();
                textBoxIdentificationNotes.Text = dataSetFund.LastIdentification.Rows[0]["IdentificationNotes"].ToString();
            }

            if (dataSetFund.IdentificationUnitAnalysis.Rows.Count > 0)
            {
                textBoxAnmerkAktStatus.Text = dataSetFund.IdentificationUnitAnalysis.Rows[0]["Notes"].ToString();
            }
            // Runs last so that it applies the font size setting to all controls, including the
            // text boxes just filled.
            initFontSize();
        }

        private void FormKopieren_Load(object sender, EventArgs e)
        {
        }


        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Closes the form only; every change made here has already been written to the
            // database by the action buttons.
            Close();
        }

        /// <summary>
        /// Walks the control tree recursively. With no argument it starts at the form's top-level
        /// controls, and each control gets a new font in its own family and style at the configured
        /// size.
        /// </summary>
        private void initFontSize(Control C = null)
        {
            if (C != null)
            {
                try
                {
                    Font f = C.Font;
                    float s = Properties.Settings.Default.FontSize;
                    // A setting of 8 is mapped to 8.25, the size the designer uses for these
                    // fonts.
                    if (s == 8)
                        s = 8.25F;
                    Font nf = new Font(f.FontFamily, s, f.Style);
                    C.Font = nf;
                }
                catch (Exception) { }
                // Child controls are processed even if setting this control's font threw an
                // exception.
                foreach (Control c in C.Controls)
                {
                    initFontSize(c);
                }
            }
            else
            {
                foreach (Control c in this.Controls)
                {
                    initFontSize(c);
                }
            }
        }

        /// <summary>
        /// Title is "TK/Quadrant | status | taxon" with "|" shown as two spaces. A one-character
        /// status is padded with a space and a missing status becomes two spaces so the taxon
        /// column lines up. If no row matches, ExecuteScalar gives "" and the title is empty.
        /// </summary>
        private void SetTitle()
        {
            // The EXISTS subquery keeps only the status row whose AnalysisNumber is the unit's
            // maximum, so the title shows the current status, the same one FillAnalysis loads.
            string MTB = Connection.ExecuteScalar("SELECT TOP 1 L.Location1 + '/' + L.Location2 + ' | ' +  CASE WHEN A.AnalysisResult is null then '  ' else A.AnalysisResult end + case when len(A.AnalysisResult) = 1 then ' ' else '' end + ' | ' " 
                + " +  U.LastIdentificationCache AS DisplayText "
                + " FROM IdentificationUnit AS U INNER JOIN "
                + " Identification AS I ON U.CollectionSpecimenID = I.CollectionSpecimenID AND U.IdentificationUnitID = I.IdentificationUnitID AND U.LastIdentificationCache = I.TaxonomicName INNER JOIN "
                + " CollectionSpecimen AS S ON U.CollectionSpecimenID = S.CollectionSpecimenID "
                + " INNER JOIN CollectionEventLocalisation AS L ON S.CollectionEventID = L.CollectionEventID "
                + " LEFT OUTER JOIN "
                + " IdentificationUnitAnalysis AS A ON U.CollectionSpecimenID = A.CollectionSpecimenID AND U.IdentificationUnitID = A.IdentificationUnitID " 
                + " AND A.AnalysisID = 2 "
                + " AND EXISTS (select * from IdentificationUnitAnalysis LA "
                + " WHERE A.CollectionSpecimenID = LA.CollectionSpecimenID and A.IdentificationUnitID = LA.IdentificationUnitID and A.AnalysisID = LA.AnalysisID "
                + " GROUP BY LA.CollectionSpecimenID, LA.IdentificationUnitID, LA.AnalysisID having A.AnalysisNumber = MAX(LA.AnalysisNumber)) "
                + " WHERE U.IdentificationUnitID = " + _IdentificationUnitID.ToString() + " and L.LocalisationSystemID = 3");
            // Turns each "|" in the query result into two spaces before showing it as the group
            // box caption.
            groupBoxDetails.Text = MTB.Replace("|", "  ");
            // Current is null when LastIdentification has no rows; the title then carries no taxon
            // number.
            if (lastIdentificationBindingSource.Current != null)
            {
                System.Data.DataRowView aktDR = (System.Data.DataRowView)lastIdentificationBindingSource.Current;
                if ((!aktDR["LinkToBIB"].Equals(System.DBNull.Value)) && aktDR["LinkToBIB"].ToString().Length > 0)
                {
                    string Link = aktDR["LinkToBIB"].ToString();
                    // The taxon number is the text after the last "="; for example, a link ending
                    // in "=1234" adds "  (taxnr: 1234)" to the caption.
                    Link = Link.Substring(Link.LastIndexOf("=") + 1);
                    groupBoxDetails.Text = groupBoxDetails.Text + "  (taxnr: " + Link + ")";
                }
            }
        }

        /// <summary>
        /// A taxon must be picked from the list, because NeueBestimmung reads the name and URI from
        /// the selected row. Typed text without a selection is rejected.
        /// </summary>
        private void buttonNewIdent_Click(object sender, EventArgs e)
        {
            if (comboBoxNewIdent.SelectedItem == null)
            {
                MessageBox.Show("Bitte ein Taxon aus der Liste wählen");
                return;
            }
            // After the insert, the identifications and the title are reloaded so the view
            // reflects the database.
            NeueBestimmung(_IdentificationUnitID.ToString());
            FillIdentification();
            SetTitle();
        }

        private void comboBoxNewIdent_DropDown(object sender, EventArgs e)
        {
            // Each time the list opens, it is rebuilt by passing the current text to
            // Connection.Taxa, so the typed text acts as a filter and any earlier selection is
            // replaced.
            comboBoxNewIdent.DataSource = Connection.Taxa(comboBoxNewIdent.Text);
            comboBoxNewIdent.DisplayMember = "TaxonName";
            comboBoxNewIdent.ValueMember = "NameURI";
        }

        /// <summary>
        /// Adds an identification with today's date and sequence one above the current maximum,
        /// or 1 for the unit's first identification.
        /// Because the new identification is not written to LastIdentificationCache,
        /// FillIdentification will not show it as the last one unless the cache is updated
        /// elsewhere.
        /// </summary>
        private void NeueBestimmung(string UnitID)
        {
            // The selected item is a row of the table from Connection.Taxa, and its TaxonName and
            // NameURI columns are read.
            DataRowView selectedDR = (DataRowView)comboBoxNewIdent.SelectedItem;
            string TaxonName = selectedDR["TaxonName"].ToString().Replace("'", "''");
            string TaxonNameURI = selectedDR["NameURI"].ToString().Replace("'", "''");
            string Notes = BestimmungsNotes.Replace("'", "''");
            if (textBoxNewIdentNotes.Text.Length > 0)
                Notes += "; " + textBoxNewIdentNotes.Text.Replace("'", "''");
            string Identifier = textBoxNewIdentifier.Text;

            // In one batch, the unit's specimen id is read and the next sequence is computed; for
            // example, existing sequences 1 and 2 give 3. The identification is then inserted with
            // category "expert assignment" and the typed identifier as ResponsibleName.
            Connection.ExecuteSQL("DECLARE @UnitID int; set @UnitID ="
            + UnitID
            + "; DECLARE @ID int; set @ID = (select TOP 1 CollectionSpecimenID from IdentificationUnit U where IdentificationUnitID = @UnitID); "
            + "DECLARE @Sequence smallint; set @Sequence = (select TOP 1 IdentificationSequence + 1 from Identification U where IdentificationUnitID = @UnitID order by IdentificationSequence desc); "
            + "if (@Sequence is null) begin set @Sequence = 1; end; "
            + "INSERT INTO Identification (CollectionSpecimenID, IdentificationUnitID, IdentificationSequence, IdentificationDate, IdentificationDay, IdentificationMonth, IdentificationYear, TaxonomicName, NameURI, IdentificationCategory, Notes, ResponsibleName) VALUES(@ID, @UnitID, @Sequence, GETDATE(), DAY(GETDATE()), MONTH(GETDATE()), YEAR(GETDATE()), '"
            + TaxonName + "', '" + TaxonNameURI + "', 'expert assignment', '" + Notes + "', '" + Identifier.Replace("'", "''") + "') ");
        }

        /// <summary>
        /// A status must be chosen from the list; then the status row is inserted and the status
        /// fields and title are reloaded.
        /// </summary>
        private void buttonStatusNeu_Click(object sender, EventArgs e)
        {
            if (comboBoxStatusNeu.SelectedItem == null)
            {
                MessageBox.Show("Bitte einen Status aus der Liste auswählen");
                return;
            }
            NeuerStatus(_IdentificationUnitID.ToString());
            FillAnalysis();
            SetTitle();
        }
        /// <summary>
        /// Adds a status row (AnalysisID 2) to the unit, with today's date as yyyy-mm-dd text
        /// (style 23) and the current user name from Connection.UserName as ResponsibleName.
        /// </summary>
        private void NeuerStatus(string UnitID)
        {
            string Notes = this.StatusNotes;
            if (textBoxStatusNeuNotes.Text.Length > 0)
                Notes += "; " + textBoxStatusNeuNotes.Text;
            // The new AnalysisNumber is one character after the first character of the highest
            // existing one. With no status it starts at "0" and becomes "1"; "9" becomes "A";
            // otherwise the next ASCII character is used, so "1" becomes "2" and "A" becomes "B".
            Connection.ExecuteSQL("DECLARE @UnitID int; set @UnitID = " + UnitID + "; "
                + "DECLARE @ID int; set @ID = (select TOP 1 CollectionSpecimenID from IdentificationUnit U where IdentificationUnitID = @UnitID); "
                + "DECLARE @Nr varchar(10); "
                + "set @Nr = (select TOP 1 SUBSTRING(AnalysisNumber, 1, 1) from IdentificationUnitAnalysis where IdentificationUnitID = @UnitID and AnalysisID = 2 order by AnalysisNumber desc); "
                + " if (@Nr is null) begin set @Nr = '0'; end;"
                + " if (@Nr = '9') begin set @Nr = 'A'; end else begin set @Nr = char(ascii(@Nr) + 1); end ; "
                + "INSERT INTO IdentificationUnitAnalysis (CollectionSpecimenID, IdentificationUnitID, AnalysisID, AnalysisNumber, AnalysisResult, ResponsibleName, AnalysisDate, Notes) VALUES(@ID, @UnitID, 2, @Nr, N'" 
                + comboBoxStatusNeu.Text.Replace("'", "''") + "', '"
                + Connection.UserName().Replace("'", "''") 
                + "', convert(nvarchar(10), GETDATE(), 23), N'" + Notes.Replace("'", "''") + "') ");
        }

        /// <summary>
        /// The status list is loaded only on the first drop-down, while DataSource is still null;
        /// later openings reuse it.
        /// </summary>
        private void comboBoxStatusNeu_DropDown(object sender, EventArgs e)
        {
            if (comboBoxStatusNeu.DataSource == null)
            {
                DataTable Table = new DataTable();
                // Offers only the listed AnalysisResult codes of analysis 2, sorted by code. Each
                // is shown by DisplayText, with AnalysisResult as the value.
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT "
                    + " AnalysisResult, DisplayText FROM AnalysisResult WHERE(AnalysisID = 2) "
                    + " AND AnalysisResult IN('-', '+', '2', '3', '4', '5', '6', '7', '8', '9', '99', 'D', 'E', 'I', 'K', 'U', 'Z') ORDER BY AnalysisResult"
                    , Connection.ConnectionString());
                adapter.Fill(Table);
                comboBoxStatusNeu.DataSource = Table;
                comboBoxStatusNeu.DisplayMember = "DisplayText";
                comboBoxStatusNeu.ValueMember = "AnalysisResult";
            }
        }

        /// <summary>
        /// Allows editing only when a system-3 localisation is loaded and both Location1 and
        /// Location2 parse as integers; otherwise the button does nothing.
        /// </summary>
        private void buttonEditMTB_Click(object sender, EventArgs e)
        {
            DataRow[] LokSysRows = dataSetFund.CollectionEventLocalisation.Select("LocalisationSystemID = 3");
            int x;
            int y;
            if (LokSysRows.Length > 0)
            {
                if (Int32.TryParse(LokSysRows[0]["Location1"].ToString(), out x) && Int32.TryParse(LokSysRows[0]["Location2"].ToString(), out y))
                {
                    FormEditMTB FormMTB = new FormEditMTB(x, y);
                    FormMTB.ShowDialog();
                    if (FormMTB.DialogResult == DialogResult.OK)
                    {
                        // Writes the TK and quadrant chosen in the dialog to every system-3
                        // localisation of the shown event, which after a copy is the new event,
                        // not the source one.
                        Connection.ExecuteSQL("UPDATE L "
                            + " SET [Location1] = '" + FormMTB.TK().ToString() + "' "
                            + " , [Location2] = '" + FormMTB.Quadrant().ToString() + "' "
                            + " FROM[dbo].[CollectionEventLocalisation] L "
                            + " WHERE L.CollectionEventID = " + _CollectionEventID.ToString() + " AND L.LocalisationSystemID = 3" );

                        // Reloads the localisation from the database and shows the stored values,
                        // rather than the dialog's values, in textBoxMTB.
                        FillLocalisation();
                        DataRow[] LokSysRows1 = dataSetFund.CollectionEventLocalisation.Select("LocalisationSystemID = 3");
                        if (LokSysRows1.Length > 0)
                        {
                            textBoxMTB.Text = LokSysRows1[0]["Location1"].ToString() + " / " + LokSysRows1[0]["Location2"].ToString();
                        }
                    }
                }
            }
        }
    }
}
