// Replacement of the maker's DiversityWorkbench library for IxreZa: the link to the
// DiversityReferences module. A reference URI ends in the RefID of table ReferenceTitle
// (e.g. http://bfl.diversityworkbench.de/References_IxreZa/123).
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DiversityWorkbench
{
    public class Reference
    {
        internal const string RecordSql = "SELECT RefID, RefType, Title, DateYear, SourceTitle FROM ReferenceTitle WHERE RefID = @RefID";

        public Reference(ServerConnection serverConnection)
        {
            ServerConnection = serverConnection;
        }

        public ServerConnection ServerConnection { get; private set; }

        /// <summary>The RefID at the end of the URI, or null.</summary>
        internal static int? RefID(string uri)
        {
            string last = (uri ?? "").TrimEnd('/', ' ').Split('/', '=').Last().Trim();
            int id;
            return int.TryParse(last, out id) ? id : (int?)null;
        }

        /// <summary>The ReferenceTitle row with the RefID (no row if there is none).</summary>
        internal DataTable Record(int refID)
        {
            DataTable table = new DataTable("ReferenceTitle");
            using (SqlConnection connection = FormFunctions.Open(ServerConnection.ConnectionString))
            using (SqlCommand command = new SqlCommand(RecordSql, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                command.Parameters.AddWithValue("@RefID", refID);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
