// Replacement of the maker's DiversityWorkbench library for IxreZa: the library-wide settings
// (module name, database server, and the connection of the database the program has open).
using System.Data.SqlClient;

namespace DiversityWorkbench
{
    public static class Settings
    {
        private static string _databaseServer = "";

        /// <summary>Name of the program; it names the program's workbench folder.</summary>
        public static string ModuleName { get; set; } = "";

        /// <summary>
        /// Connection string of the database the program has open, "" while none is open. The
        /// program's Connection class sets it whenever it opens a database; FormFunctions and the
        /// forms that work on the database use it.
        /// </summary>
        public static string ConnectionString { get; set; } = "";

        /// <summary>
        /// Name of the database server without port. Unless set, it is the host part of the
        /// Data Source of ConnectionString ("" if there is none).
        /// </summary>
        public static string DatabaseServer
        {
            get
            {
                if (_databaseServer.Length > 0 || ConnectionString.Length == 0)
                    return _databaseServer;
                try
                {
                    return ServerConnection.Host(new SqlConnectionStringBuilder(ConnectionString).DataSource);
                }
                catch (System.ArgumentException)
                {
                    return "";
                }
            }
            set { _databaseServer = value ?? ""; }
        }
    }
}
