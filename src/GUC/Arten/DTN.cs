/*
 * Reads table names, table contents and row counts from the DiversityCollectionCacheGUC database,
 * and starts two stored procedures there, all through static calls. The two name lists are fetched
 * once and kept in static fields for the rest of the process, so tables created later do not show
 * up. Every method catches its own exceptions and writes them to the error log. It then returns
 * what it has so far: an empty or partial list, an empty table, zero, or nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxreZa.GUC.Arten
{
    public class DTN
    {
        /// <summary>
        /// Caches for TaxonTables and ArtcodeTables; each stays null until its first call and is
        /// never reset here.
        /// </summary>
        private static List<string> _TaxonTables;
        private static List<string> _ArtcodeTables;
        public static List<string> TaxonTables()
        {
            if (IxreZa.GUC.Arten.DTN._TaxonTables == null)
            {
                // The list is created before the query runs, so a failed query leaves an empty or
                // partly filled list cached, and later calls return it without querying again.
                IxreZa.GUC.Arten.DTN._TaxonTables = new List<string>();
                try
                {
                    // LIKE 'Taxon%' matches names that start with Taxon, e.g. TaxonList but not
                    // MyTaxon; only the first column, TABLE_NAME, is read below.
                    string SQL = "use [DiversityCollectionCacheGUC]; SELECT T.TABLE_NAME from information_schema.Tables T WHERE T.TABLE_NAME LIKE 'Taxon%'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    DiversityWorkbench.FormFunctions.SqlFillTable(SQL, ref dt, "");
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        IxreZa.GUC.Arten.DTN._TaxonTables.Add(dr[0].ToString());
                    }
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
            }
            return IxreZa.GUC.Arten.DTN._TaxonTables;
        }

        public static List<string> ArtcodeTables()
        {
            if (IxreZa.GUC.Arten.DTN._ArtcodeTables == null)
            {
                IxreZa.GUC.Arten.DTN._ArtcodeTables = new List<string>();
                try
                {
                    // Unlike the taxon query, '%Artcode%' matches the text anywhere in the name,
                    // e.g. both Artcode and TempArtcodeList.
                    string SQL = "use [DiversityCollectionCacheGUC]; SELECT T.TABLE_NAME from information_schema.Tables T WHERE T.TABLE_NAME LIKE '%Artcode%'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    DiversityWorkbench.FormFunctions.SqlFillTable(SQL, ref dt, "");
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        IxreZa.GUC.Arten.DTN._ArtcodeTables.Add(dr[0].ToString());
                    }
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
            }
            return IxreZa.GUC.Arten.DTN._ArtcodeTables;
        }

        public static System.Data.DataTable TableContent(string Table, int Top)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                // Closing brackets in the name are doubled so the name stays inside the bracket
                // quoting: Top 100 and table A]B give SELECT TOP 100 * FROM
                // [DiversityCollectionCacheGUC].dbo.[A]]B].
                string SQL = "SELECT TOP " + Top.ToString() + " * FROM [DiversityCollectionCacheGUC].dbo.[" + Table.Replace("]", "]]") + "]";
                DiversityWorkbench.FormFunctions.SqlFillTable(SQL, ref dt, "");
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
            return dt;
        }

        public static int TableCount(string Table)
        {
            int i = 0;
            try
            {
                string SQL = "SELECT COUNT(*) FROM [DiversityCollectionCacheGUC].dbo.[" + Table.Replace("]", "]]") + "]";
                string ii = DiversityWorkbench.FormFunctions.SqlExecuteScalar(SQL, false);
                // If the scalar text is not an integer, TryParse sets i to 0, so a result of 0 can
                // mean an empty table or a failed count.
                int.TryParse(ii, out i);
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
            return i;
        }

        public static void TransferFromTNT()
        {
            try
            {
                string SQL = "EXEC [DiversityCollectionCacheGUC].dbo.GUC_TransferTaxa";
                DiversityWorkbench.FormFunctions.SqlExecuteNonQuery(SQL, false);
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }
        
        public static void TransferToArtcodeTemp()
        {
            try
            {
                string SQL = "EXEC [DiversityCollectionCacheGUC].dbo.GUC_TransferInArtcode";
                DiversityWorkbench.FormFunctions.SqlExecuteNonQuery(SQL, false);
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
        }

    }
}
