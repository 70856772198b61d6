/*
 * Looks up plant taxon names in a remote DiversityTaxonNames database, starting from a name whose
 * ID is the last segment of a URL. Each public entry point first loads that start name into a
 * one-column DataTable of NameIDs. It then widens that set with recursive queries over the
 * hierarchy, the synonymy table and BasedOnNameID links. Finally it resolves the set either to a
 * URL-to-name dictionary or to one accepted name. Each step rebuilds a comma-separated ID list
 * from all rows of the shared table and appends new rows to it. Names flagged
 * IgnoreButKeepForReference are left out, and exceptions in the query methods are shown in a
 * message box instead of thrown, so callers get whatever was collected so far.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DiversityWorkbench;

namespace IxreZa
{
    public class Taxon
    {
        /// <summary>
        /// Returns the start name and every name below it in the hierarchy of project 1128, keyed
        /// by URL; an unknown or ignored start name yields an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> SubTaxa(string URL)
        {
            Dictionary<string, string> DD = new Dictionary<string, string>();
            DataTable DT = getStartTaxon(URL);
            getSubTaxa(ref DT);
            getTaxa(ref DD, DT);
            return DD;
        }

        /// <summary>
        /// Same result shape, but the set grows only through synonymy and BasedOnNameID links, not
        /// through the hierarchy.
        /// </summary>
        public static Dictionary<string, string> Synonyms(string URL)
        {
            Dictionary<string, string> DD = new Dictionary<string, string>();
            DataTable DT = getStartTaxon(URL);
            getSynonyms(ref DT);
            getTaxa(ref DD, DT);
            return DD;
        }

        /// <summary>
        /// Sub-taxa are collected first and synonyms of the whole set afterwards, so synonyms of
        /// descendants are included, but children of those synonyms are not searched.
        /// </summary>
        public static Dictionary<string, string> SubTaxaSynonyms(string URL)
        {
            Dictionary<string, string> DD = new Dictionary<string, string>();
            DataTable DT = getStartTaxon(URL);
            getSubTaxa(ref DT);
            getSynonyms(ref DT);
            getTaxa(ref DD, DT);
            return DD;
        }

        /// <summary>
        /// UrlAcceptedName is overwritten only when an accepted name is found; otherwise it keeps
        /// the caller's value and an empty string is returned.
        /// </summary>
        public static string AcceptedName(string URL, ref string UrlAcceptedName)
        {
            DataTable DT = getStartTaxon(URL);
            return getAcceptedName(ref DT, ref UrlAcceptedName);
        }

        private static DataTable getStartTaxon(string URL)
        {
            DataTable DT = new DataTable();
            try
            {
                // For example, a URL ending in "/12345" gives "12345"; a string without a slash is
                // used whole, because LastIndexOf returns -1 and the substring starts at 0.
                string Number = URL.Substring(URL.LastIndexOf('/') + 1);
                SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N" +
                    " WHERE NameID = @NameID AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL)", Connection.ConnectionString(false, 0));
                dataAdapter.SelectCommand.Parameters.AddWithValue("@NameID", Number);
                // The table stays empty when the ID does not exist or is ignored, which makes
                // every later step return early.
                dataAdapter.Fill(DT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return DT;
        }

        /// <summary>
        /// Adds a URL-to-name entry for each NameID in DT; existing keys are skipped, so duplicate
        /// IDs in DT or repeated calls on the same dictionary are harmless.
        /// </summary>
        public static void getTaxa(ref Dictionary<string, string> DD, DataTable DT)
        {
            string ID = "";
            try
            {
                foreach (DataRow R in DT.Rows)
                {
                    if (ID.Length > 0) ID += ", ";
                    ID += R[0].ToString();
                }
                // An empty list would produce "IN ()", which is invalid SQL, so nothing is
                // queried.
                if (ID.Length == 0) return;
                // The URL is built in SQL by appending the NameID to BaseURL from ViewBaseURL,
                // which is joined without any condition.
                ID = "SELECT U.BaseURL + cast(T.NameID as varchar) AS URL, T.TaxonNameCache AS Taxon" +
                    " FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName T, " +
                    " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.ViewBaseURL U" +
                    " WHERE T.NameID IN (" + ID + ")";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(ID, Connection.ConnectionString(false, 0));
                DataTable DTResult = new DataTable();
                dataAdapter.Fill(DTResult);
                foreach (DataRow R in DTResult.Rows)
                {
                    if (!DD.ContainsKey(R[0].ToString()))
                        DD.Add(R[0].ToString(), R[1].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each call queries the direct children of every name collected so far, appends them to DT
        /// and recurses, level by level, until a pass finds no new names.
        /// </summary>
        private static void getSubTaxa(ref DataTable DT)
        {
            string ID = "";

            try
            {
                foreach (DataRow R in DT.Rows)
                {
                    if (ID.Length > 0) ID += ", ";
                    ID += R[0].ToString();
                }
                if (ID.Length == 0) return;
                // The NOT IN clause drops names already in DT, so each recursion must add at least
                // one new ID; since the set is finite, the recursion ends.
                SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT H.NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonHierarchy H,"
                    + " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N"
                    + " WHERE H.NameID = N.NameID "
                    + " AND H.NameParentID IN ( " + ID + ") "
                    + " AND H.ProjectID = 1128 AND H.IgnoreButKeepForReference = 0"
                    + " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) "
                    + " AND H.NameID NOT IN (" + ID + ")", Connection.ConnectionString(false, 0));
                DataTable DTResult = new DataTable();
                dataAdapter.Fill(DTResult);
                if (DTResult.Rows.Count > 0)
                {
                    // The same query is run again to append its rows to DT; DTResult only serves
                    // as the emptiness test.
                    dataAdapter.Fill(DT);
                    getSubTaxa(ref DT);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Widens DT in four directions in turn: names listing a set member as SynNameID,
        /// SynNameIDs of set members, names based on a set member, and the BasedOnNameID of set
        /// members. Any direction that finds new names appends them and recurses on the whole set
        /// before the next one runs.
        /// </summary>
        private static void getSynonyms(ref DataTable DT, bool RestrictProjects = false)
        {
            try
            {
                // Built once on entry and reused by all four queries, even after recursive calls
                // have grown DT.
                string ID = "";
                foreach (DataRow R in DT.Rows)
                {
                    if (ID.Length > 0) ID += ", ";
                    ID += R[0].ToString();
                }
                if (ID.Length == 0) return;
                SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT S.NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonSynonymy S,"
                    + " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N"
                    + " WHERE S.NameID = N.NameID "
                    + " AND S.SynNameID IN( " + ID + ") "
                    + " AND S.ProjectID = 1128 AND S.IgnoreButKeepForReference = 0"
                    + " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) "
                    + " AND S.NameID NOT IN (" + ID + ")", Connection.ConnectionString(false, 0));
                DataTable DTResult = new DataTable();
                dataAdapter.Fill(DTResult);
                if (DTResult.Rows.Count > 0)
                {
                    dataAdapter.Fill(DT);
                    getSynonyms(ref DT);
                }
                // Fill appends, so without clearing, rows from the previous query would make the
                // next count test succeed.
                DTResult.Clear();

                // Aliased to NameID so that Fill appends the results into DT's existing column
                // instead of adding a new one.
                dataAdapter.SelectCommand.CommandText = "SELECT S.SynNameID AS NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonSynonymy S,"
                    + " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N"
                    + " WHERE S.NameID = N.NameID "
                    + " AND S.NameID IN ( " + ID + ") "
                    + " AND S.ProjectID = 1128 AND S.IgnoreButKeepForReference = 0"
                    + " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) "
                    + " AND S.SynNameID NOT IN (" + ID + ")";
                dataAdapter.Fill(DTResult);
                if (DTResult.Rows.Count > 0)
                {
                    dataAdapter.Fill(DT);
                    getSynonyms(ref DT, RestrictProjects);
                }
                DTResult.Clear();

                dataAdapter.SelectCommand.CommandText = "SELECT N.NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N " +
                    " WHERE N.BasedOnNameID IN ( " + ID + ")" +
                    " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) " +
                    " AND N.NameID NOT IN (" + ID + ")";
                dataAdapter.Fill(DTResult);
                if (DTResult.Rows.Count > 0)
                {
                    dataAdapter.Fill(DT);
                    getSynonyms(ref DT, RestrictProjects);
                }
                DTResult.Clear();

                // Names whose BasedOnNameID is NULL drop out here, because NULL NOT IN (...) is
                // never true.
                dataAdapter.SelectCommand.CommandText = "SELECT N.BasedOnNameID AS NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N " +
                    " WHERE N.NameID IN ( " + ID + ")" +
                    " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) " +
                    " AND N.BasedOnNameID NOT IN (" + ID + ")";
                dataAdapter.Fill(DTResult);
                if (DTResult.Rows.Count > 0)
                {
                    dataAdapter.Fill(DT);
                    getSynonyms(ref DT, RestrictProjects);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Expands DT with all synonyms, then looks for an accepted name of project 1128 among
        /// them. With several matches the first row returned wins, since the query has no ORDER BY.
        /// </summary>
        private static string getAcceptedName(ref DataTable DT, ref string UrlAcceptedName)
        {
            string AcceptedName = "";
            try
            {
                getSynonyms(ref DT, true);
                string ID = "";
                foreach (DataRow R in DT.Rows)
                {
                    if (ID.Length > 0) ID += ", ";
                    ID += R[0].ToString();
                }
                if (ID.Length == 0) return AcceptedName;
                DataTable DTResult = new DataTable();
                string SQL = "SELECT DISTINCT A.ProjectID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonAcceptedName A," +
                    " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N " +
                    " WHERE A.NameID = N.NameID " +
                    " AND A.IgnoreButKeepForReference = 0 AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) " +
                    " AND A.NameID IN (" + ID + ")";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(SQL, Connection.ConnectionString(false, 0));
                dataAdapter.Fill(DTResult);
                SQL = "SELECT N.TaxonNameCache AS Taxon, A.NameID FROM [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonAcceptedName A, " +
                    " [TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.TaxonName N" +
                    " WHERE A.NameID = N.NameID" +
                    " AND A.ProjectID = 1128 AND A.IgnoreButKeepForReference = 0" +
                    " AND (N.IgnoreButKeepForReference = 0 OR N.IgnoreButKeepForReference IS NULL) " +
                    " AND A.NameID IN (" + ID + ")";
                dataAdapter.SelectCommand.CommandText = SQL;
                DataTable DTName = new DataTable();
                dataAdapter.Fill(DTName);
                if (DTName.Rows.Count > 0)
                {
                    AcceptedName = DTName.Rows[0][0].ToString();
                    // The URL is built from a fixed base plus the NameID rather than from
                    // ViewBaseURL, as getTaxa does.
                    UrlAcceptedName = "http://tnt.diversityworkbench.de/TaxonNames_Plants/" + DTName.Rows[0][1].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return AcceptedName;
        }
    }
}
