/*
 * Bundles a name ID, its accepted name ID and its sub-name IDs.
 */
using DiversityWorkbench;
using System.Collections.Generic;

namespace IxreZa
{
    #region Sippen

    public struct Sippe
    {
        public int NameID;
        public int AcceptedNameID;
        /// <summary>
        /// Struct copies share this list, and it stays null until assigned.
        /// </summary>
        public List<int> SubNameIDs;
    }

    #endregion

}
