/*
 * These tests check how Karte draws finds on the map and builds its legend. Finds builds a table
 * with the columns the map code reads, with one row for each (year, quadrant, status) triple. Each
 * test hands that table to a sheet through SetDT. The first test reads back the geo objects drawn
 * from it. The second shows that a Karte created later picks up the symbol and colour keys from
 * the data set on an earlier one.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DiversityWorkbench.Spreadsheet;
using IxreZa.SpatialIntersection;
using WpfSamplingPlotPage;
using Xunit;

namespace IxreZa.Tests
{
    public class KarteTests
    {
        /// <summary>A table with the columns of FormIxreZa.DtMap and one find per (year, quadrant, status).</summary>
        private static DataTable Finds(params string[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "AverageYear", "CollectionYear", "CollectionEndYear", "LocalityDescription", "TK25_Quad", "SpecimenID", "Projekt", "Kartierer", "Bemerkung", "letzte_Bestimmung", "NameURI", "letzter_Status" })
            {
                dt.Columns.Add(c, typeof(string));
            }
            int id = 1;
            foreach (string[] r in rows)
            {
                // Both AverageYear and CollectionYear take the given year. CollectionEndYear and
                // Bemerkung stay null. SpecimenID counts up from 1, so each row stays distinct
                // even when the year and quadrant repeat.
                dt.Rows.Add(r[0], r[0], null, "Fundort", r[1], (id++).ToString(), "Projekt", "Kartierer", null, "Taxon", "uri", r[2]);
            }
            return dt;
        }

        [Fact]
        public void FindsLieInTheirQuadrantWithSymbolByStatusAndColourByYear()
        {
            Karte k = new Karte();
            k.Sheet().SetDT(Finds(new[] { "1985", "6926/1", "2" }, new[] { "2005", "6926/3", "3" }, new[] { "2019", "7026/4", null }, new[] { "2019", null, "D" }));
            List<GeoObject> objects = k.Map().GeoObjectsFiltered(-1, 4, 11, 0, k.Sheet(), true, Map.MapType.Multiple, new Dictionary<string, string>());

            // The find without quadrant is not drawn; the others lie in their quadrant.
            Assert.Equal(3, objects.Count);
            string[] quadrants = { "6926/1", "6926/3", "7026/4" };
            // This assumes the objects come back in row order, with the last row (it has no
            // quadrant) dropped. Object i then matches quadrants[i].
            for (int i = 0; i < 3; i++)
            {
                Assert.True(TK25.TryParse(quadrants[i], out int sheet, out int quadrant));
                GeoArea area = TK25.Area(sheet, quadrant);
                foreach (PointF p in objects[i].Points())
                {
                    // The 1e-5 margin lets points that lie exactly on a quadrant border pass
                    // despite floating-point rounding.
                    Assert.InRange(p.X, area.West - 1e-5, area.East + 1e-5);
                    Assert.InRange(p.Y, area.South - 1e-5, area.North + 1e-5);
                }
            }
            // Only neighbouring objects are compared, so objects 0 and 2 could still share a
            // symbol or a colour.
            Assert.NotEqual(objects[0].Symbol, objects[1].Symbol);
            Assert.NotEqual(objects[1].Symbol, objects[2].Symbol);
            Assert.NotEqual(objects[0].Color, objects[1].Color);
            Assert.NotEqual(objects[1].Color, objects[2].Color);
            // The questions for missing colours and symbols do not come up.
            Assert.Equal("A1_E", k.Sheet().GeographyColorTableAlias);
            Assert.Equal("E2_UA", k.Sheet().GeographySymbolTableAlias);
        }

        [Fact]
        public void LegendOfANewKarteShowsTheStatusesAndYearsOfTheLastMap()
        {
            // This Karte is thrown away at once. The legend below still reflects its data, so the
            // state is held outside the instance.
            new Karte().Sheet().SetDT(Finds(new[] { "2005", "6927/2", "D" }, new[] { "1985", "6926/1", null }, new[] { "1990", "6926/2", "3" }));

            Karte legend = new Karte();
            legend.SortMapSymbols();
            // The statuses D, null and 3 become the sorted keys "3", "D" and "MISSING". The years
            // 1985, 1990 and 2005 yield only the two colour keys "1999" and "2009".
            Assert.Equal(new[] { "3", "D", "MISSING" }, new List<string>(legend.Sheet().MapSymbols().Keys));
            Assert.Equal(new[] { "1999", "2009" }, new List<string>(legend.Sheet().MapColors().Keys));
        }
    }
}
