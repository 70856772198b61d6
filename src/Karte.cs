using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DiversityWorkbench.Spreadsheet;
using IxreZa.SpatialIntersection;

namespace IxreZa
{
    /// <summary>
    /// The map of a search: the sheet with the finds (the table of FormIxreZa.DtMap) and the map built from it.
    /// - Ort: each find is drawn on its TK25 quadrant (TK25_Quad, e.g. "6926/3"; a sheet number alone
    ///   gives the whole sheet): the sheet's column "Geography" holds the quadrant as WKT polygon,
    ///   the symbol sits at its centre. Finds without valid TK25_Quad are not drawn.
    /// - Symbol: one per status (letzter_Status, table alias E2_UA), in the order of the sorted
    ///   statuses (ordinal, "MISSING" last) through Circle, Ring, Square, Triangle, Diamond, Cross and
    ///   again from the start if there are more. A find without status counts as "MISSING", the
    ///   word the status filter of the search uses for it.
    /// - Farbe: by year (AverageYear, table alias A1_E) in fixed bands: up to 1949 purple,
    ///   1950-1979 blue, 1980-1999 green, 2000-2009 orange, from 2010 on red. Only the bands with
    ///   finds are set; the key of a band is its last year (the last band's: this year or the latest
    ///   year of the finds), so the legend reads "≤ 1999". A find without year stays gray.
    /// All Karte share one sheet (static): the legend, which opens a new Karte, shows the statuses
    /// and years of the last map; before any map it is empty.
    /// </summary>
    public class Karte
    {
        private static readonly KartenSheet _Sheet = new KartenSheet();
        private static readonly Map _Map = new Map();

        public Sheet Sheet()
        {
            return _Sheet;
        }

        public Map Map()
        {
            return _Map;
        }

        /// <summary>
        /// Orders the symbols by status (ordinal, "MISSING" last), e.g. for the legend.
        /// </summary>
        public void SortMapSymbols()
        {
            Dictionary<string, MapSymbol> symbols = _Sheet.MapSymbols();
            List<KeyValuePair<string, MapSymbol>> sorted = symbols.OrderBy(s => s.Key, KartenSheet.StatusOrder).ToList();
            symbols.Clear();
            foreach (KeyValuePair<string, MapSymbol> s in sorted)
            {
                symbols.Add(s.Key, s.Value);
            }
        }

        /// <summary>
        /// The sheet of the map: derives geography, symbols and colours from the table it is given.
        /// </summary>
        private class KartenSheet : Sheet
        {
            public const string NoStatus = "MISSING";
            private static readonly int[] YearBands = { 1949, 1979, 1999, 2009 };
            private static readonly Color[] BandColors = { Color.Purple, Color.Blue, Color.ForestGreen, Color.Orange, Color.Red };

            /// <summary>Statuses in ordinal order, the missing status last.</summary>
            public static readonly Comparer<string> StatusOrder = Comparer<string>.Create((a, b) =>
                (a == NoStatus).CompareTo(b == NoStatus) != 0 ? (a == NoStatus).CompareTo(b == NoStatus) : string.CompareOrdinal(a, b));

            public KartenSheet()
            {
                this.GeographyColumn = "Geography";
                this.GeographySymbolColumn = "letzter_Status";
                this.GeographySymbolTableAlias = "E2_UA";
                this.GeographyColorColumn = "AverageYear";
                this.GeographyColorTableAlias = "A1_E";
            }

            /// <summary>
            /// Takes a copy of dt (the caller's table stays as it is) with the geography column added.
            /// </summary>
            public override void SetDT(DataTable dt)
            {
                DataTable map = dt == null ? new DataTable() : dt.Copy();
                if (!map.Columns.Contains(this.GeographyColumn))
                {
                    map.Columns.Add(this.GeographyColumn, typeof(string));
                }
                bool withStatus = map.Columns.Contains(this.GeographySymbolColumn) && map.Columns[this.GeographySymbolColumn].DataType == typeof(string);
                foreach (DataRow r in map.Rows)
                {
                    r[this.GeographyColumn] = map.Columns.Contains("TK25_Quad") ? Wkt(r["TK25_Quad"].ToString()) : "";
                    if (withStatus && r[this.GeographySymbolColumn].ToString().Trim().Length == 0)
                    {
                        r[this.GeographySymbolColumn] = NoStatus;
                    }
                }
                base.SetDT(map);

                this.MapSymbols().Clear();
                List<string> statuses = withStatus
                    ? map.Rows.Cast<DataRow>().Select(r => r[this.GeographySymbolColumn].ToString()).Distinct().OrderBy(s => s, StatusOrder).ToList()
                    : new List<string>();
                MapSymbol[] symbols = (MapSymbol[])Enum.GetValues(typeof(MapSymbol));
                for (int i = 0; i < statuses.Count; i++)
                {
                    this.MapSymbols().Add(statuses[i], symbols[i % symbols.Length]);
                }

                this.MapColors().Clear();
                List<int> years = new List<int>();
                if (map.Columns.Contains(this.GeographyColorColumn))
                {
                    foreach (DataRow r in map.Rows)
                    {
                        int year;
                        if (int.TryParse(r[this.GeographyColorColumn].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out year))
                        {
                            years.Add(year);
                        }
                    }
                }
                int[] bounds = YearBands.Concat(new[] { Math.Max(DateTime.Today.Year, years.Count == 0 ? 0 : years.Max()) }).ToArray();
                for (int i = 0; i < bounds.Length; i++)
                {
                    int from = i == 0 ? int.MinValue : bounds[i - 1] + 1;
                    if (years.Any(y => y >= from && y <= bounds[i]))
                    {
                        this.MapColors().Add(bounds[i].ToString(CultureInfo.InvariantCulture), BandColors[i]);
                    }
                }
            }

            /// <summary>
            /// The TK25 quadrant (or sheet) as closed WKT polygon, "" if the key is no TK25 key.
            /// </summary>
            private static string Wkt(string TK25_Quad)
            {
                int sheet;
                int quadrant;
                if (!TK25.TryParse(TK25_Quad, out sheet, out quadrant))
                {
                    return "";
                }
                GeoArea a = TK25.Area(sheet, quadrant);
                Func<double, double, string> p = (lon, lat) => lon.ToString("0.######", CultureInfo.InvariantCulture) + " " + lat.ToString("0.######", CultureInfo.InvariantCulture);
                return "POLYGON((" + p(a.West, a.South) + ", " + p(a.East, a.South) + ", " + p(a.East, a.North) + ", " + p(a.West, a.North) + ", " + p(a.West, a.South) + "))";
            }
        }
    }
}
