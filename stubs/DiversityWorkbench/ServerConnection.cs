// Replacement of the maker's DiversityWorkbench library for IxreZa: the connection to one database
// of a DiversityWorkbench module (server, port, database, login, password).
using System.Data.SqlClient;

namespace DiversityWorkbench
{
    public class ServerConnection
    {
        private readonly SqlConnectionStringBuilder _builder;

        /// <summary>Takes the parts from a SQL Server connection string.</summary>
        public ServerConnection(string connectionString)
        {
            _builder = new SqlConnectionStringBuilder(connectionString ?? "");
            DatabaseServer = Host(_builder.DataSource);
            int comma = _builder.DataSource.LastIndexOf(',');
            int port;
            Port = comma >= 0 && int.TryParse(_builder.DataSource.Substring(comma + 1).Trim(), out port) ? port : 1433;
            DatabaseName = _builder.InitialCatalog;
            LoginName = _builder.UserID;
            Password = _builder.Password;
        }

        public string DatabaseServer { get; set; }
        public int Port { get; set; }
        public string DatabaseName { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }

        /// <summary>The connection string of the current parts (other keywords are kept).</summary>
        public string ConnectionString
        {
            get
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(_builder.ConnectionString)
                {
                    DataSource = DatabaseServer + "," + Port,
                    InitialCatalog = DatabaseName,
                    UserID = LoginName,
                    Password = Password
                };
                return builder.ConnectionString;
            }
        }

        /// <summary>The host of a Data Source such as "tcp:server,5432" ("server").</summary>
        internal static string Host(string dataSource)
        {
            string host = dataSource ?? "";
            if (host.StartsWith("tcp:", System.StringComparison.OrdinalIgnoreCase))
                host = host.Substring(4);
            int comma = host.IndexOf(',');
            return (comma >= 0 ? host.Substring(0, comma) : host).Trim();
        }
    }
}
