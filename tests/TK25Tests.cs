/*
 * Checks the TK25 grid arithmetic: the area of a quadrant within a sheet, how neighbouring sheets
 * shift by one sheet height or width, and how "sheet/quadrant" keys are parsed.
 */
using IxreZa.SpatialIntersection;
using Xunit;

namespace IxreZa.Tests
{
    public class TK25Tests
    {
        [Fact]
        public void QuadrantsAreTheQuartersOfTheSheet()
        {
            // Sheet 6926 has its south-west corner at 49°N, 10°E; quadrant 3 is its SW quarter.
            GeoArea q3 = TK25.Area(6926, 3);
            Assert.Equal(49.0, q3.South, 9);
            Assert.Equal(10.0, q3.West, 9);
            Assert.Equal(49.05, q3.North, 9);
            Assert.Equal(10.0 + 5.0 / 60.0, q3.East, 9);
            // Quadrant 2 is the north-east quarter. The sheet is 0.1° high and 10 minutes wide, so
            // its north edge is at 49.1 and its east edge at 10 + 10/60.
            GeoArea q2 = TK25.Area(6926, 2);
            Assert.Equal(49.1, q2.North, 9);
            Assert.Equal(10.0 + 10.0 / 60.0, q2.East, 9);
            // Rows count from the north, columns from the west.
            Assert.Equal(q3.South - TK25.SheetHeight, TK25.Area(7026, 3).South, 9);
            Assert.Equal(q3.West + TK25.SheetWidth, TK25.Area(6927, 3).West, 9);
        }

        [Fact]
        public void KeysAreReadAsSheetAndQuadrant()
        {
            Assert.True(TK25.TryParse("6926/3", out int sheet, out int quadrant));
            Assert.Equal(6926, sheet);
            Assert.Equal(3, quadrant);
            // A key without "/quadrant" still parses and gives quadrant 0. Quadrant 5 fails, and
            // null or empty input returns false instead of throwing.
            Assert.True(TK25.TryParse("6926", out sheet, out quadrant));
            Assert.Equal(0, quadrant);
            Assert.False(TK25.TryParse("6926/5", out sheet, out quadrant));
            Assert.False(TK25.TryParse("", out sheet, out quadrant));
            Assert.False(TK25.TryParse(null, out sheet, out quadrant));
        }
    }
}
