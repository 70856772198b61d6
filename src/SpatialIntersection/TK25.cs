using System;

namespace IxreZa.SpatialIntersection
{
    /// <summary>
    /// Area of the TK25 grid (Topographische Karte 1:25 000) in degrees WGS84.
    /// </summary>
    public struct GeoArea
    {
        public double West;
        public double South;
        public double East;
        public double North;

        public double CenterLongitude { get { return (this.West + this.East) / 2; } }
        public double CenterLatitude { get { return (this.South + this.North) / 2; } }
    }

    /// <summary>
    /// Geometry of the TK25 grid. A sheet is 10' of longitude by 6' of latitude; number RRCC has
    /// row RR counted from the north and column CC from the west. Its north edge lies at
    /// 55°54' − (RR−1)·6', its west edge at 5°50' + (CC−1)·10', so sheet 6926 has its south-west
    /// corner at 49°N, 10°E. Quadrants 1 to 4 are the sheet's NW, NE, SW and SE quarters.
    /// </summary>
    public static class TK25
    {
        public const double SheetWidth = 10.0 / 60.0;
        public const double SheetHeight = 6.0 / 60.0;

        /// <summary>
        /// The area of a sheet, or of one of its quadrants 1 to 4; quadrant 0 is the whole sheet.
        /// </summary>
        public static GeoArea Area(int Sheet, int Quadrant = 0)
        {
            if (Sheet < 101 || Sheet % 100 == 0 || Quadrant < 0 || Quadrant > 4)
            {
                throw new ArgumentOutOfRangeException("Sheet", "No TK25 sheet/quadrant: " + Sheet.ToString() + "/" + Quadrant.ToString());
            }
            int row = Sheet / 100;
            int column = Sheet % 100;
            GeoArea area = new GeoArea();
            area.North = 55.9 - (row - 1) * SheetHeight;
            area.West = 5.0 + 50.0 / 60.0 + (column - 1) * SheetWidth;
            area.South = area.North - SheetHeight;
            area.East = area.West + SheetWidth;
            if (Quadrant > 0)
            {
                if (Quadrant <= 2)
                {
                    area.South += SheetHeight / 2;
                }
                else
                {
                    area.North -= SheetHeight / 2;
                }
                if (Quadrant % 2 == 1)
                {
                    area.East -= SheetWidth / 2;
                }
                else
                {
                    area.West += SheetWidth / 2;
                }
            }
            return area;
        }

        /// <summary>
        /// Reads "Sheet/Quadrant" such as "6926/3", or a sheet number alone (quadrant 0).
        /// </summary>
        public static bool TryParse(string TK25_Quad, out int Sheet, out int Quadrant)
        {
            Sheet = 0;
            Quadrant = 0;
            string[] parts = (TK25_Quad ?? "").Split('/');
            return parts.Length <= 2 && int.TryParse(parts[0].Trim(), out Sheet) && Sheet > 100 && Sheet % 100 > 0 &&
                (parts.Length == 1 || (int.TryParse(parts[1].Trim(), out Quadrant) && Quadrant >= 1 && Quadrant <= 4));
        }
    }
}
