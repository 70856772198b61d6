using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace IxreZa.Export
{
    /// <summary>
    /// "Export für Publikation": for a chosen project one row per taxon (last identification)
    /// and TK25 quadrant with its newest status and the first and last year of its finds, shown
    /// and saved as a tab-separated file in the workbench's results folder, in the window of the
    /// Sippen export.
    /// </summary>
    public class FormExportPublikation : FormExport
    {
        public FormExportPublikation()
        {
            this.Name = "FormExportPublikation";
            this.Text = "Export für Publikation";
        }

        #region Rules

        /// <summary>
        /// The finds of the project on TK25 (localisation system 3): taxon of the last
        /// identification, sheet, quadrant (first character of Location2), years of the event,
        /// the newest status (AnalysisID 2, highest AnalysisNumber) with its date, and the unit.
        /// </summary>
        public static new string SqlFunde(int ProjectID)
        {
            return "SELECT E1_IL.TaxonomicName AS Taxon, A2_EL.Location1 AS TK25, SUBSTRING(A2_EL.Location2, 1, 1) AS Quadrant, " +
                "A1_E.CollectionYear AS Jahr, A1_E.CollectionEndYear AS Jahr_bis, E2_UA.AnalysisResult AS Status, E2_UA.AnalysisDate AS StatusDatum, E0_U.IdentificationUnitID " +
                SqlFundeFrom +
                "LEFT OUTER JOIN [IdentificationUnitAnalysis] AS E2_UA ON E2_UA.CollectionSpecimenID = E0_U.CollectionSpecimenID AND E2_UA.IdentificationUnitID = E0_U.IdentificationUnitID " +
                "AND exists (select * from [dbo].[IdentificationUnitAnalysis] L where E2_UA.CollectionSpecimenID = L.CollectionSpecimenID and E2_UA.IdentificationUnitID = L.IdentificationUnitID and E2_UA.AnalysisID = L.AnalysisID " +
                "group by L.CollectionSpecimenID, L.IdentificationUnitID, L.AnalysisID having E2_UA.AnalysisNumber = max(L.AnalysisNumber)) AND E2_UA.AnalysisID = '2' " +
                "WHERE C1_P.ProjectID = " + ProjectID.ToString() + " " +
                "ORDER BY E0_U.IdentificationUnitID";
        }

        /// <summary>
        /// The first year of a find: its year, or its end year when it has no year.
        /// </summary>
        public static int? FirstYear(DataRow Fund)
        {
            return Int(Fund["Jahr"]) ?? Int(Fund["Jahr_bis"]);
        }

        /// <summary>
        /// The last year of a find: its end year, or its year when it has no end year.
        /// </summary>
        public static int? LastYear(DataRow Fund)
        {
            return Int(Fund["Jahr_bis"]) ?? Int(Fund["Jahr"]);
        }

        /// <summary>
        /// The earliest first year and the latest last year of the finds; null when none has a
        /// year.
        /// </summary>
        public static void YearRange(IEnumerable<DataRow> Funde, out int? First, out int? Last)
        {
            First = null;
            Last = null;
            foreach (DataRow r in Funde)
            {
                int? first = FirstYear(r);
                int? last = LastYear(r);
                if (first != null && (First == null || first < First))
                {
                    First = first;
                }
                if (last != null && (Last == null || last > Last))
                {
                    Last = last;
                }
            }
        }

        /// <summary>
        /// The newest status among the finds, each with its own newest status (column Status,
        /// dated StatusDatum): the one set last; with the same or no date the one of the find
        /// with the later last year, then of the later find (IdentificationUnitID). "" when no
        /// find has a status.
        /// </summary>
        public static string NewestStatus(IEnumerable<DataRow> Funde)
        {
            DataRow newest = Funde
                .Where(r => r["Status"] != DBNull.Value && r["Status"].ToString().Trim().Length > 0)
                .OrderByDescending(r => StatusDate(r["StatusDatum"]) ?? DateTime.MinValue)
                .ThenByDescending(r => LastYear(r) ?? int.MinValue)
                .ThenByDescending(r => Int(r["IdentificationUnitID"]) ?? int.MinValue)
                .FirstOrDefault();
            return newest == null ? "" : newest["Status"].ToString().Trim();
        }

        /// <summary>
        /// The date of a status as the program writes it (yyyy-MM-dd) or in German or invariant
        /// notation; null for none.
        /// </summary>
        public static DateTime? StatusDate(object Value)
        {
            DateTime date;
            string s = Value == null || Value == DBNull.Value ? "" : Value.ToString().Trim();
            if (DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(s, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out date)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }

        /// <summary>
        /// One row per taxon and TK25 quadrant (columns Taxon, TK25, Quadrant, Status,
        /// Erstes_Jahr, Letztes_Jahr), ordered by taxon, TK25 and quadrant; Funde has the columns
        /// of SqlFunde.
        /// </summary>
        public static DataTable PublikationTable(DataTable Funde)
        {
            DataTable dt = new DataTable("Publikation");
            dt.Columns.Add("Taxon", typeof(string));
            dt.Columns.Add("TK25", typeof(string));
            dt.Columns.Add("Quadrant", typeof(string));
            dt.Columns.Add("Status", typeof(string));
            dt.Columns.Add("Erstes_Jahr", typeof(int));
            dt.Columns.Add("Letztes_Jahr", typeof(int));
            foreach (IGrouping<Tuple<string, string, string>, DataRow> g in Funde.Rows.Cast<DataRow>()
                .GroupBy(r => Tuple.Create(r["Taxon"].ToString().Trim(), r["TK25"].ToString().Trim(), r["Quadrant"].ToString().Trim()))
                .OrderBy(g => g.Key.Item1, StringComparer.Ordinal)
                .ThenBy(g => g.Key.Item2, StringComparer.Ordinal)
                .ThenBy(g => g.Key.Item3, StringComparer.Ordinal))
            {
                int? first;
                int? last;
                YearRange(g, out first, out last);
                dt.Rows.Add(g.Key.Item1, g.Key.Item2, g.Key.Item3, NewestStatus(g), (object)first ?? DBNull.Value, (object)last ?? DBNull.Value);
            }
            return dt;
        }

        private static int? Int(object Value)
        {
            int i;
            if (Value != null && Value != DBNull.Value && int.TryParse(Value.ToString(), out i))
            {
                return i;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Reads the finds of the project and builds the table.
        /// </summary>
        public DataTable Export(int ProjectID)
        {
            DataTable dtFunde = new DataTable();
            Connection.FillTable(SqlFunde(ProjectID), dtFunde, false);
            return PublikationTable(dtFunde);
        }

        protected override DataTable ExportTable(int ProjectID, out string FileName, out string Note)
        {
            FileName = "Publikation_";
            Note = "";
            return this.Export(ProjectID);
        }
    }
}
