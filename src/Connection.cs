using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxreZa
{
    /// <summary>
    /// The program's connection to the IxreZa databases: login, database, project, the find
    /// shown, and the helpers that run SQL on them. The server is the setting DatabaseServer
    /// (port 5432 unless it names one); the login stored in the setting Login is the default, its
    /// password is asked.
    /// </summary>
    public static class Connection
    {
        public const string DatabaseProduction = "DiversityCollection_IxreZa";
        public const string DatabaseTest = "DiversityCollection_IxreZaTest";
        private const string DatabaseGUC = "DiversityCollectionCacheGUC";
        private const string TaxonNames = "[TNT.DIVERSITYWORKBENCH.DE,5432].DiversityTaxonNames_Plants.dbo.";

        private static string _Login = Properties.Settings.Default.Login;
        private static string _Password;
        private static bool _IsTrusted;
        private static bool _LoginAsked;
        private static string _Database = Properties.Settings.Default.UseTestDB ? DatabaseTest : DatabaseProduction;
        // The connection string that opened last, or "" when the current login cannot open the
        // database; null until it was tried.
        private static string _ConnectionString;
        // The default connection stays open, so #temp tables live from one call to the next.
        private static SqlConnection _DefaultConnection;
        private static List<string> _DatabaseRoles;
        private static DataTable _DtProjectList;
        private static int _ProjectID = -1;
        private static string _Project = "";
        private static bool _ReadOnly = true;
        private static string _UserName;
        private static int _UnitID = -1;
        private static int _EventID = -1;

        #region Login and database

        public static string Login()
        {
            return _Login ?? "";
        }

        public static void setLogin(string Login)
        {
            _Login = Login;
            _IsTrusted = false;
            Reset();
        }

        public static void setPassword(string Password)
        {
            _Password = Password;
            _LoginAsked = true;
            Reset();
        }

        /// <summary>
        /// Asks for the password once, when none was given yet.
        /// </summary>
        private static void AskLogin()
        {
            if (_LoginAsked || _Password != null)
            {
                return;
            }
            _LoginAsked = true;
            FormAnmeldung f = new FormAnmeldung(Login());
            if (f.ShowDialog() == DialogResult.OK)
            {
                _IsTrusted = f.IsTrusted();
                if (!_IsTrusted)
                {
                    _Login = f.Login();
                    _Password = f.PW();
                }
                Reset();
            }
        }

        public static string Database()
        {
            return _Database;
        }

        /// <summary>
        /// Lets the user pick the production or the test database; true when the chosen database
        /// can be opened.
        /// </summary>
        public static bool ChangeDatabase()
        {
            AskLogin();
            DataTable dt = new DataTable();
            dt.Columns.Add("Database");
            dt.Rows.Add(DatabaseProduction);
            dt.Rows.Add(DatabaseTest);
            DiversityWorkbench.FormGetStringFromList f = new DiversityWorkbench.FormGetStringFromList(dt, "Database", "Database", "Datenbank", "Bitte die Datenbank wählen", _Database, false, true, false);
            if (f.ShowDialog() != DialogResult.OK || f.SelectedValue == null || f.SelectedValue.Length == 0)
            {
                return false;
            }
            _Database = f.SelectedValue;
            Reset();
            return ConnectionString(false, 0).Length > 0;
        }

        /// <summary>
        /// The connection string of the current database, or with GUC of the GUC cache database;
        /// Timeout is the connect timeout in seconds, 0 keeps the default. Empty while the current
        /// login cannot open the database.
        /// </summary>
        public static string ConnectionString(bool GUC = false, int Timeout = 0)
        {
            if (_ConnectionString == null)
            {
                AskLogin();
                _ConnectionString = "";
                string cs = BuildConnectionString(_Database, 0);
                try
                {
                    SqlConnection con = new SqlConnection(cs);
                    con.Open();
                    _DefaultConnection = con;
                    _ConnectionString = cs;
                    DiversityWorkbench.Settings.ConnectionString = cs;
                    DiversityWorkbench.Settings.DatabaseServer = Properties.Settings.Default.DatabaseServer;
                }
                catch (Exception ex)
                {
                    DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                }
            }
            if (_ConnectionString.Length == 0 || (!GUC && Timeout == 0))
            {
                return _ConnectionString;
            }
            return BuildConnectionString(GUC ? DatabaseGUC : _Database, Timeout);
        }

        private static string BuildConnectionString(string Database, int Timeout)
        {
            // The catalog is always followed by a semicolon, so callers can swap it by text.
            StringBuilder sb = new StringBuilder();
            // The server setting may name its own port after a comma; 5432 otherwise.
            string server = Properties.Settings.Default.DatabaseServer;
            DbConnectionStringBuilder.AppendKeyValuePair(sb, "Data Source", server.Contains(",") ? server : server + ",5432");
            sb.Append(";");
            DbConnectionStringBuilder.AppendKeyValuePair(sb, "Initial Catalog", Database);
            sb.Append(";");
            if (_IsTrusted)
            {
                sb.Append("Integrated Security=True;");
            }
            else
            {
                DbConnectionStringBuilder.AppendKeyValuePair(sb, "User ID", Login());
                sb.Append(";");
                DbConnectionStringBuilder.AppendKeyValuePair(sb, "Password", _Password ?? "");
                sb.Append(";");
            }
            if (Timeout > 0)
            {
                sb.Append("Connect Timeout=" + Timeout.ToString() + ";");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Forgets everything that depends on login and database.
        /// </summary>
        private static void Reset()
        {
            if (_DefaultConnection != null)
            {
                _DefaultConnection.Dispose();
                _DefaultConnection = null;
            }
            _ConnectionString = null;
            _DtProjectList = null;
            _UserName = null;
            _ProjectID = -1;
            _Project = "";
            _ReadOnly = true;
            ResetDatabaseRoles();
        }

        public static List<string> DatabaseRoles()
        {
            if (_DatabaseRoles == null)
            {
                _DatabaseRoles = new List<string>();
                if (ConnectionString(false, 0).Length > 0)
                {
                    DataTable dt = new DataTable();
                    FillTable("SELECT r.name FROM sys.database_role_members rm " +
                        "INNER JOIN sys.database_principals r ON rm.role_principal_id = r.principal_id " +
                        "INNER JOIN sys.database_principals m ON rm.member_principal_id = m.principal_id " +
                        "WHERE m.name = USER_NAME()", dt, false);
                    foreach (DataRow r in dt.Rows)
                    {
                        _DatabaseRoles.Add(r[0].ToString());
                    }
                }
            }
            return _DatabaseRoles;
        }

        public static void ResetDatabaseRoles()
        {
            _DatabaseRoles = null;
        }

        /// <summary>
        /// The user's name as it is stored as responsible, or the login when the user has none.
        /// </summary>
        public static string UserName()
        {
            if (_UserName == null)
            {
                _UserName = ExecuteScalar("SELECT CombinedNameCache FROM UserProxy WHERE LoginName = USER_NAME()");
                if (_UserName.Length == 0)
                {
                    _UserName = Login();
                }
            }
            return _UserName;
        }

        /// <summary>
        /// Command timeout in seconds; 0 means no limit.
        /// </summary>
        public static int Timeout { get; private set; } = 30;

        public static void setTimeout(int Timeout)
        {
            Connection.Timeout = Timeout;
        }

        #endregion

        #region Project

        /// <summary>
        /// The projects the user may work in, columns ProjectID and Project; a copy for each
        /// caller, so that lists bound to it select on their own.
        /// </summary>
        public static DataTable dtProjectList()
        {
            if (_DtProjectList == null)
            {
                _DtProjectList = new DataTable();
                if (ConnectionString(false, 0).Length > 0)
                {
                    FillTable("SELECT P.ProjectID, P.Project FROM ProjectProxy P INNER JOIN ProjectUser U ON P.ProjectID = U.ProjectID " +
                        "WHERE U.LoginName = USER_NAME() ORDER BY P.Project", _DtProjectList, false);
                }
            }
            return _DtProjectList.Copy();
        }

        /// <summary>
        /// The user's projects after an empty first row.
        /// </summary>
        public static DataTable dtProjectListIncludingNull()
        {
            DataTable dt = dtProjectList().Clone();
            dt.Rows.Add(DBNull.Value, "");
            foreach (DataRow r in dtProjectList().Rows)
            {
                dt.ImportRow(r);
            }
            return dt;
        }

        public static string StartProjectID()
        {
            return ExecuteScalar("SELECT StartProjectID FROM UserProxy WHERE LoginName = USER_NAME()");
        }

        public static void setProjectID(int ProjectID)
        {
            _ProjectID = ProjectID;
            _Project = "";
            foreach (DataRow r in dtProjectList().Select("ProjectID = " + ProjectID.ToString()))
            {
                _Project = r["Project"].ToString();
            }
            _ReadOnly = ExecuteScalar("SELECT CAST(ReadOnly AS int) FROM ProjectUser WHERE LoginName = USER_NAME() AND ProjectID = " + ProjectID.ToString()) != "0";
        }

        public static string ProjectID()
        {
            return _ProjectID.ToString();
        }

        public static string Project()
        {
            return _Project;
        }

        /// <summary>
        /// True unless the user may edit the current project.
        /// </summary>
        public static bool IsReadOnly()
        {
            return _ReadOnly;
        }

        #endregion

        #region Find

        /// <summary>
        /// Sets the shown unit and its collection event.
        /// </summary>
        public static void setUnitID(int UnitID)
        {
            _UnitID = UnitID;
            int.TryParse(ExecuteScalar("SELECT S.CollectionEventID FROM IdentificationUnit U INNER JOIN CollectionSpecimen S ON U.CollectionSpecimenID = S.CollectionSpecimenID WHERE U.IdentificationUnitID = " + UnitID.ToString()), out _EventID);
        }

        public static string IdentificationUnitID()
        {
            return _UnitID.ToString();
        }

        public static string CollectionEventID()
        {
            return _EventID.ToString();
        }

        /// <summary>
        /// Taxon names starting with Text: columns TaxonName and NameURI.
        /// </summary>
        public static DataTable Taxa(string Text)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SqlDataAdapter a = new SqlDataAdapter("SELECT T.TaxonNameCache AS TaxonName, U.BaseURL + CAST(T.NameID AS varchar) AS NameURI " +
                    "FROM " + TaxonNames + "TaxonName T, " + TaxonNames + "ViewBaseURL U " +
                    "WHERE T.TaxonNameCache LIKE @Text + '%' AND (T.IgnoreButKeepForReference = 0 OR T.IgnoreButKeepForReference IS NULL) " +
                    "ORDER BY T.TaxonNameCache", ConnectionString(false, 0)))
                {
                    a.SelectCommand.Parameters.AddWithValue("@Text", Text);
                    a.SelectCommand.CommandTimeout = Timeout;
                    a.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
            }
            return dt;
        }

        /// <summary>
        /// The finds of the current project whose last identification has one of the URIs:
        /// columns IdentificationUnitID and DisplayText "TK/Quadrant | status | taxon". An empty TK
        /// or Status filters nothing; Status MISSING selects finds without status.
        /// </summary>
        public static DataTable Funde(List<string> URIs, string TK, string Status)
        {
            DataTable dt = new DataTable();
            using (SqlCommand c = new SqlCommand())
            {
                List<string> names = new List<string>();
                foreach (string URI in URIs)
                {
                    names.Add("@URI" + names.Count.ToString());
                    c.Parameters.AddWithValue(names[names.Count - 1], URI);
                }
                if (names.Count == 0)
                {
                    names.Add("NULL");
                }
                c.CommandText = "SELECT U.IdentificationUnitID, L.Location1 + '/' + L.Location2 + ' | ' + CASE WHEN A.AnalysisResult IS NULL THEN '  ' ELSE A.AnalysisResult END + " +
                    "CASE WHEN LEN(A.AnalysisResult) = 1 THEN ' ' ELSE '' END + ' | ' + U.LastIdentificationCache AS DisplayText " +
                    "FROM IdentificationUnit AS U INNER JOIN Identification AS I ON U.CollectionSpecimenID = I.CollectionSpecimenID AND U.IdentificationUnitID = I.IdentificationUnitID AND U.LastIdentificationCache = I.TaxonomicName " +
                    "INNER JOIN CollectionSpecimen AS S ON U.CollectionSpecimenID = S.CollectionSpecimenID " +
                    "INNER JOIN CollectionProject AS P ON P.CollectionSpecimenID = S.CollectionSpecimenID " +
                    "INNER JOIN CollectionEventLocalisation AS L ON S.CollectionEventID = L.CollectionEventID AND L.LocalisationSystemID = 3 " +
                    "LEFT OUTER JOIN IdentificationUnitAnalysis AS A ON U.CollectionSpecimenID = A.CollectionSpecimenID AND U.IdentificationUnitID = A.IdentificationUnitID AND A.AnalysisID = 2 " +
                    "AND EXISTS (SELECT * FROM IdentificationUnitAnalysis LA WHERE A.CollectionSpecimenID = LA.CollectionSpecimenID AND A.IdentificationUnitID = LA.IdentificationUnitID AND A.AnalysisID = LA.AnalysisID " +
                    "GROUP BY LA.CollectionSpecimenID, LA.IdentificationUnitID, LA.AnalysisID HAVING A.AnalysisNumber = MAX(LA.AnalysisNumber)) " +
                    "WHERE P.ProjectID = @ProjectID AND I.IdentificationSequence = (SELECT MAX(M.IdentificationSequence) FROM Identification M WHERE M.CollectionSpecimenID = I.CollectionSpecimenID AND M.IdentificationUnitID = I.IdentificationUnitID AND M.TaxonomicName = I.TaxonomicName) " +
                    "AND I.NameURI IN (" + string.Join(", ", names) + ") ";
                c.Parameters.AddWithValue("@ProjectID", _ProjectID);
                if (TK != null && TK.Length > 0)
                {
                    c.CommandText += "AND L.Location1 = @TK ";
                    c.Parameters.AddWithValue("@TK", TK);
                }
                if (Status == "MISSING")
                {
                    c.CommandText += "AND A.AnalysisResult IS NULL ";
                }
                else if (Status != null && Status.Length > 0)
                {
                    c.CommandText += "AND A.AnalysisResult = @Status ";
                    c.Parameters.AddWithValue("@Status", Status);
                }
                c.CommandText += "ORDER BY DisplayText, U.IdentificationUnitID";
                c.Connection = new SqlConnection(ConnectionString(false, 0));
                c.CommandTimeout = Timeout;
                using (c.Connection)
                using (SqlDataAdapter a = new SqlDataAdapter(c))
                {
                    a.Fill(dt);
                }
            }
            return dt;
        }

        /// <summary>
        /// The TK25 sheets of the finds in the current project, column TK, after an empty entry
        /// for no TK filter.
        /// </summary>
        public static DataTable dtTkList()
        {
            DataTable dt = new DataTable();
            FillTable("SELECT '' AS TK UNION SELECT DISTINCT L.Location1 AS TK FROM CollectionEventLocalisation L " +
                "INNER JOIN CollectionSpecimen S ON S.CollectionEventID = L.CollectionEventID " +
                "INNER JOIN CollectionProject P ON P.CollectionSpecimenID = S.CollectionSpecimenID " +
                "WHERE L.LocalisationSystemID = 3 AND P.ProjectID = " + _ProjectID.ToString() + " ORDER BY TK", dt, false);
            return dt;
        }

        /// <summary>
        /// The keys (sheet and quadrant, e.g. '69263') of the TK25 quadrants in Bavaria as a list
        /// for an SQL IN clause, read from BayernQuadranten.txt beside the program.
        /// </summary>
        public static string SqlBayernQuadranten()
        {
            List<string> keys = new List<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(Connection).Assembly.Location), "Wartung", "BayernQuadranten.txt")))
            {
                string key = line.Trim();
                if (key.Length == 5 && int.TryParse(key, out int _))
                {
                    keys.Add("'" + key + "'");
                }
            }
            return string.Join(", ", keys);
        }

        #endregion

        #region SQL

        /// <summary>
        /// Replaces the table's rows with the result of the SQL, run on the current database or
        /// with GUC on the GUC cache database.
        /// </summary>
        public static void FillTable(string SQL, DataTable dt, bool GUC)
        {
            dt.Clear();
            using (SqlDataAdapter a = new SqlDataAdapter(SQL, ConnectionString(GUC, 0)))
            {
                a.SelectCommand.CommandTimeout = Timeout;
                a.Fill(dt);
            }
        }

        /// <summary>
        /// Like FillTable on the default connection, whose #temp tables stay for later calls;
        /// Timeout is the command timeout, 0 means no limit.
        /// </summary>
        public static void FillTableWithDefaultConnection(string SQL, int Timeout, DataTable dt)
        {
            dt.Clear();
            using (SqlDataAdapter a = new SqlDataAdapter(Command(SQL)))
            {
                a.SelectCommand.CommandTimeout = Timeout;
                a.Fill(dt);
            }
        }

        /// <summary>
        /// Runs the SQL on the default connection; false when it failed.
        /// </summary>
        public static bool ExecuteSQL(string SQL)
        {
            try
            {
                using (SqlCommand c = Command(SQL))
                {
                    c.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The first value of the SQL's result on the default connection, "" for none.
        /// </summary>
        public static string ExecuteScalar(string SQL)
        {
            try
            {
                using (SqlCommand c = Command(SQL))
                {
                    object o = c.ExecuteScalar();
                    return o == null || o == DBNull.Value ? "" : o.ToString();
                }
            }
            catch (Exception ex)
            {
                DiversityWorkbench.ExceptionHandling.WriteToErrorLogFile(ex);
                return "";
            }
        }

        private static SqlCommand Command(string SQL)
        {
            if (ConnectionString(false, 0).Length == 0)
            {
                throw new InvalidOperationException("Keine Verbindung zur Datenbank " + _Database);
            }
            if (_DefaultConnection.State != ConnectionState.Open)
            {
                _DefaultConnection.Open();
            }
            return new SqlCommand(SQL, _DefaultConnection) { CommandTimeout = Timeout };
        }

        #endregion
    }
}
