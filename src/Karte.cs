using System;

namespace IxreZa
{
    /// <summary>
    /// The map of a search: the sheet with the finds and the map built from it.
    /// </summary>
    public class Karte
    {
        public DiversityWorkbench.Spreadsheet.Sheet Sheet()
        {
            throw new NotImplementedException("Map of a search and its legend");
        }

        public DiversityWorkbench.Spreadsheet.Map Map()
        {
            throw new NotImplementedException("Map of a search and its legend");
        }

        public void SortMapSymbols()
        {
            throw new NotImplementedException("Map of a search and its legend");
        }
    }
}
