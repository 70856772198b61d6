// Replacement of the maker's DiversityWorkbench library for IxreZa: the link to the
// DiversityTaxonNames module, i.e. the connection to its database.
namespace DiversityWorkbench
{
    public class TaxonName
    {
        public TaxonName(ServerConnection serverConnection)
        {
            ServerConnection = serverConnection;
        }

        public ServerConnection ServerConnection { get; private set; }

        public void setServerConnection(ServerConnection serverConnection)
        {
            ServerConnection = serverConnection;
        }
    }
}
