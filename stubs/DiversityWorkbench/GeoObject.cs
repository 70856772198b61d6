// Replacement of the maker's WpfSamplingPlotPage library for IxreZa: an object shown on a map,
// with its WGS84 geography as WKT ("longitude latitude" pairs), text, symbol and colour.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DiversityWorkbench.Spreadsheet;

namespace WpfSamplingPlotPage
{
    public class GeoObject
    {
        private static readonly Regex Pair = new Regex(@"(-?\d+(?:\.\d+)?)\s+(-?\d+(?:\.\d+)?)");

        public int ID { get; set; }
        /// <summary>WKT, e.g. "POINT(10.0833 48.95)" or "POLYGON((10 49, 10.1 49, ...))".</summary>
        public string Geography { get; set; } = "";
        public string Text { get; set; } = "";
        public MapSymbol Symbol { get; set; } = MapSymbol.Circle;
        public Color Color { get; set; } = Color.Gray;
        /// <summary>The object of the sheet's current row.</summary>
        public bool IsCurrent { get; set; }

        /// <summary>The (longitude, latitude) points of the geography; none if it is not valid WKT.</summary>
        public List<PointF> Points()
        {
            List<PointF> points = new List<PointF>();
            string wkt = Geography ?? "";
            int open = wkt.IndexOf('(');
            if (open < 0)
                return points;
            foreach (Match m in Pair.Matches(wkt.Substring(open)))
            {
                float lon = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
                float lat = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                if (lon >= -180 && lon <= 180 && lat >= -90 && lat <= 90)
                    points.Add(new PointF(lon, lat));
            }
            return points;
        }

        /// <summary>Where the symbol goes: the mean of the points (a closing point counted once).</summary>
        internal PointF? Centre()
        {
            List<PointF> points = Points();
            if (points.Count > 2 && points[0] == points[points.Count - 1])
                points.RemoveAt(points.Count - 1);
            if (points.Count == 0)
                return null;
            return new PointF(points.Average(p => p.X), points.Average(p => p.Y));
        }
    }
}
