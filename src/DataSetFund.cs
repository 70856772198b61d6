/*
 * Builds the find's eleven tables in code. The constructor passes a table name and column specs to
 * Add, which creates each table inside this DataSet and returns it. The returned table is kept in
 * a read-only property, so forms can bind to the table either by property or by name in Tables.
 * The adapter classes below share one base and add nothing beyond its ClearBeforeFill flag.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace IxreZa
{
    /// <summary>
    /// Typed data set of one find ("Fund"): each table holds the columns that the detail queries of
    /// FormIxreZa and FormKopieren select and that the forms bind to. Connection.FillTable fills
    /// the tables; no table adapter queries the database itself.
    /// </summary>
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public class DataSetFund : DataSet
    {
        public DataSetFund()
        {
            this.DataSetName = "DataSetFund";
            // Only specs ending in ":int" become int columns, so VON and BIS here are string
            // columns, not date columns.
            this.CollectionEvent = this.Add("CollectionEvent", "CollectionEventID:int", "LocalityDescription", "HabitatDescription", "VON", "BIS", "CollectorsEventNumber");
            this.CollectionEventLocalisation = this.Add("CollectionEventLocalisation", "CollectionEventID:int", "LocalisationSystemID:int", "Location1", "Location2", "LocationAccuracy");
            this.CollectionEventLocalisationToponym = this.Add("CollectionEventLocalisationToponym", "CollectionEventID:int", "LocalisationSystemID:int", "Location1");
            this.Collection = this.Add("Collection", "CollectionName", "CollectionSpecimenID:int", "IdentificationUnitID:int", "SpecimenPartID:int");
            // AnalysisNumber is a string column in both analysis tables. The second analysis table
            // has no Notes column.
            this.IdentificationUnitAnalysis = this.Add("IdentificationUnitAnalysis", "CollectionSpecimenID:int", "IdentificationUnitID:int", "AnalysisID:int", "AnalysisNumber", "AnalysisResult", "Notes", "ResponsibleName");
            this.IdentificationUnitAnalysis1 = this.Add("IdentificationUnitAnalysis1", "CollectionSpecimenID:int", "IdentificationUnitID:int", "AnalysisID:int", "AnalysisNumber", "AnalysisResult", "ResponsibleName");
            this.Identification = this.Add("Identification", "CollectionSpecimenID:int", "IdentificationUnitID:int", "IdentificationSequence:int", "TaxonomicName", "ResponsibleName");
            // A data adapter's Fill matches result columns to these by name, so the order here
            // only sets the column order. A result column not listed here is added by Fill.
            this.LastIdentification = this.Add("LastIdentification", "Taxon", "CollectionSpecimenID:int", "IdentificationUnitID:int", "IdentificationSequence:int", "Notes", "IdentificationNotes", "ResponsibleName", "LinkToBIB", "IdentificationQualifier");
            this.CollectionSpecimen = this.Add("CollectionSpecimen", "ReferenceTitle", "ExternalDatasourceName", "CollectionSpecimenID:int", "CollectionEventID:int", "DataWithholdingReason");
            this.CollectionAgent = this.Add("CollectionAgent", "CollectionSpecimenID:int", "CollectorsName", "CollectorsSequence:int");
            this.CollectionSpecimenReference = this.Add("CollectionSpecimenReference", "CollectionSpecimenID:int", "ReferenceID:int", "ReferenceTitle", "ReferenceURI");
        }

        /// <summary>
        /// Getter-only properties can be set only in the constructor. Each one refers to the same
        /// table object that Tables holds under that name.
        /// </summary>
        public DataTable CollectionEvent { get; }
        public DataTable CollectionEventLocalisation { get; }
        public DataTable CollectionEventLocalisationToponym { get; }
        public DataTable Collection { get; }
        public DataTable IdentificationUnitAnalysis { get; }
        public DataTable IdentificationUnitAnalysis1 { get; }
        public DataTable Identification { get; }
        public DataTable LastIdentification { get; }
        public DataTable CollectionSpecimen { get; }
        public DataTable CollectionAgent { get; }
        public DataTable CollectionSpecimenReference { get; }

        /// <summary>
        /// Adds a table whose columns are given as "Name" (text) or "Name:int".
        /// </summary>
        private DataTable Add(string TableName, params string[] Columns)
        {
            // Tables.Add throws when a table of that name already exists, so every name passed to
            // Add must be unique.
            DataTable table = this.Tables.Add(TableName);
            foreach (string column in Columns)
            {
                // "CollectionEventID:int" splits into two parts and gives an int column;
                // "Location1" gives one part and a string column. Any text after the colon, not
                // only "int", makes the column an int.
                string[] parts = column.Split(':');
                table.Columns.Add(parts[0], parts.Length > 1 ? typeof(int) : typeof(string));
            }
            return table;
        }
    }
}

namespace IxreZa.DataSetFundTableAdapters
{
    /// <summary>
    /// The designer's table adapters of DataSetFund. The forms fill the tables through
    /// Connection.FillTable, so an adapter only carries its ClearBeforeFill setting.
    /// </summary>
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    public class TableAdapterBase : Component
    {
        /// <summary>
        /// Defaults to true and can be changed, for example from the designer.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;
    }

    /// <summary>
    /// None of these subclasses adds members, so they all behave like the base. Only their names
    /// tie each one to a table.
    /// </summary>
    public class CollectionEventTableAdapter : TableAdapterBase { }
    public class CollectionEventLocalisationTableAdapter : TableAdapterBase { }
    public class CollectionEventLocalisationToponymTableAdapter : TableAdapterBase { }
    public class CollectionTableAdapter : TableAdapterBase { }
    public class IdentificationUnitAnalysisTableAdapter : TableAdapterBase { }
    public class IdentificationUnitAnalysis1TableAdapter : TableAdapterBase { }
    public class IdentificationTableAdapter : TableAdapterBase { }
    public class LastIdentificationTableAdapter : TableAdapterBase { }
    public class CollectionSpecimenTableAdapter : TableAdapterBase { }
    public class CollectionAgentTableAdapter : TableAdapterBase { }
    public class CollectionSpecimenReferenceTableAdapter : TableAdapterBase { }
}
