// Replacement of the maker's DiversityWorkbench library for IxreZa: a spreadsheet sheet as far as
// the map uses it: the sheet's table and its map settings.
//
// Map settings:
// - GeographyColumn: the column of the table that holds each row's WGS84 geography as WKT with
//   "longitude latitude" pairs, e.g. "POINT(10.0833 48.95)" or
//   "POLYGON((10 49, 10.0833 49, 10.0833 49.05, 10 49.05, 10 49))".
// - GeographySymbolColumn/-TableAlias and GeographyColorColumn/-TableAlias: the column (and the
//   alias of the table of the sheet's query it comes from) whose value chooses a row's symbol and
//   colour; a setting counts only when both column and alias are set.
// - MapSymbols(): symbol for each value of the symbol column (exact match; default Circle).
// - MapColors(): colour for each value of the colour column: an exact match, or, if the value and
//   the keys are numbers, the colour of the smallest key not below the value (so keys 1950, 1990,
//   2100 colour the years up to 1950, 1951-1990, 1991-2100); default Gray.
// - GeographyMap: the map's area as WKT (e.g. a POLYGON), drawn as outline; "" for the objects' extent.
// SetDT is virtual, so a sheet can derive the geography column from the table it is given.
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DiversityWorkbench.Spreadsheet
{
    public class Sheet
    {
        private readonly Dictionary<string, MapSymbol> _mapSymbols = new Dictionary<string, MapSymbol>();
        private readonly Dictionary<string, Color> _mapColors = new Dictionary<string, Color>();

        /// <summary>The sheet's table.</summary>
        public DataTable DT { get; private set; } = new DataTable();

        public string GeographyColumn { get; set; } = "";
        public string GeographyColorColumn { get; set; } = "";
        public string GeographyColorTableAlias { get; set; } = "";
        public string GeographySymbolColumn { get; set; } = "";
        public string GeographySymbolTableAlias { get; set; } = "";
        public string GeographyMap { get; set; } = "";

        public virtual void SetDT(DataTable dt)
        {
            DT = dt ?? new DataTable();
        }

        /// <summary>The symbols by value of the symbol column (the sheet's own dictionary, to fill).</summary>
        public Dictionary<string, MapSymbol> MapSymbols() => _mapSymbols;

        /// <summary>The colours by value of the colour column (the sheet's own dictionary, to fill).</summary>
        public Dictionary<string, Color> MapColors() => _mapColors;

        internal MapSymbol SymbolFor(string value)
        {
            MapSymbol symbol;
            return value != null && _mapSymbols.TryGetValue(value, out symbol) ? symbol : MapSymbol.Circle;
        }

        internal Color ColorFor(string value)
        {
            Color color;
            if (value == null)
                return Color.Gray;
            if (_mapColors.TryGetValue(value, out color))
                return color;
            double number;
            if (!AllNumbers(_mapColors.Keys) || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return Color.Gray;
            KeyValuePair<string, Color> upper = _mapColors
                .Where(kv => Number(kv.Key) >= number)
                .OrderBy(kv => Number(kv.Key))
                .FirstOrDefault();
            return upper.Key == null ? Color.Gray : upper.Value;
        }

        internal static bool AllNumbers(IEnumerable<string> values)
        {
            double d;
            return values.Any() && values.All(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d));
        }

        private static double Number(string value) => double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
