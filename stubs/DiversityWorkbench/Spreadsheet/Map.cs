// Replacement of the maker's DiversityWorkbench library for IxreZa: the map of a spreadsheet
// sheet, i.e. the geo objects made from the rows of the sheet's table (see Sheet for the settings).
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WpfSamplingPlotPage;

namespace DiversityWorkbench.Spreadsheet
{
    public class Map
    {
        public enum MapType
        {
            /// <summary>One geo object for each row of the sheet.</summary>
            Multiple
        }

        /// <summary>
        /// One geo object per row of sheet.DT, in row order, numbered (GeoObject.ID) from idxResult
        /// on. Geography from sheet.GeographyColumn, symbol and colour as the sheet's settings say.
        /// The object's Text has one line "alias: value" for each column named in columnAliases
        /// (in the dictionary's order, alias trimmed), then "name: value" for each other column whose
        /// index lies in resultStart..resultEnd (the result columns), except the geography column;
        /// empty values are left out. The object of row resultRow (-1: none) is the current one
        /// (GeoObject.IsCurrent). onlyWithGeography leaves out rows without valid geography.
        /// </summary>
        public List<GeoObject> GeoObjectsFiltered(int resultRow, int resultStart, int resultEnd, int idxResult, Sheet sheet,
            bool onlyWithGeography, MapType mapType, Dictionary<string, string> columnAliases)
        {
            List<GeoObject> objects = new List<GeoObject>();
            DataTable dt = sheet.DT;
            DataColumn geography = Column(dt, sheet.GeographyColumn);
            DataColumn symbol = string.IsNullOrEmpty(sheet.GeographySymbolTableAlias) ? null : Column(dt, sheet.GeographySymbolColumn);
            DataColumn color = string.IsNullOrEmpty(sheet.GeographyColorTableAlias) ? null : Column(dt, sheet.GeographyColorColumn);
            Dictionary<string, string> aliases = columnAliases ?? new Dictionary<string, string>();
            List<KeyValuePair<DataColumn, string>> textColumns = aliases
                .Where(a => dt.Columns.Contains(a.Key))
                .Select(a => new KeyValuePair<DataColumn, string>(dt.Columns[a.Key], a.Value.Trim()))
                .Concat(dt.Columns.Cast<DataColumn>()
                    .Where(c => c.Ordinal >= resultStart && c.Ordinal <= resultEnd && c != geography && !aliases.ContainsKey(c.ColumnName))
                    .Select(c => new KeyValuePair<DataColumn, string>(c, c.ColumnName)))
                .ToList();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                GeoObject geoObject = new GeoObject
                {
                    ID = idxResult + i,
                    Geography = geography == null ? "" : row[geography].ToString(),
                    Symbol = symbol == null ? MapSymbol.Circle : sheet.SymbolFor(row[symbol].ToString()),
                    Color = color == null ? System.Drawing.Color.Gray : sheet.ColorFor(row[color].ToString()),
                    IsCurrent = i == resultRow,
                    Text = string.Join("\r\n", textColumns
                        .Where(c => row[c.Key].ToString().Trim().Length > 0)
                        .Select(c => c.Value + ": " + row[c.Key].ToString().Trim()))
                };
                if (onlyWithGeography && geoObject.Points().Count == 0)
                    continue;
                objects.Add(geoObject);
            }
            return objects;
        }

        /// <summary>The named column, or null if the name is empty or the table has no such column.</summary>
        private static DataColumn Column(DataTable dt, string column)
        {
            return string.IsNullOrEmpty(column) || !dt.Columns.Contains(column) ? null : dt.Columns[column];
        }
    }
}
