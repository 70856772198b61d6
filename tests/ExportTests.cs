/*
 * Checks the export code against small in-memory tables. FormExport groups taxon names into
 * Sippen, maps each name to its Sippe and counts finds per quadrant and Sippe.
 * FormExportPublikation picks a status and a year span for each taxon and quadrant. Taxa and Funde
 * build the input tables, and Rows flattens a result into one pipe- and newline-separated string,
 * so one assertion compares a whole table, including its row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxreZa.Export;
using Xunit;

namespace IxreZa.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Prefix of every NameURI in Funde, with a NameID appended to it. FormExport.NameID reads
        /// that trailing number back and gives -1 for null or for the bare prefix.
        /// </summary>
        private const string Uri = "http://tnt.diversityworkbench.de/TaxonNames_Plants/";

        /// <summary>
        /// The GUC cache's TaxonSynonymy as the stand-in's sample fills it (NameID, TaxonName,
        /// TaxonomicRank, AcceptedNameID, NameParentID).
        /// </summary>
        private static DataTable Taxa()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("NameID", typeof(int));
            dt.Columns.Add("TaxonName", typeof(string));
            dt.Columns.Add("TaxonomicRank", typeof(string));
            dt.Columns.Add("AcceptedNameID", typeof(int));
            dt.Columns.Add("NameParentID", typeof(int));
            dt.Rows.Add(100, "Pulsatilla Mill.", "gen.", 100, null);
            dt.Rows.Add(101, "Pulsatilla vulgaris Mill.", "sp.", 101, 100);
            dt.Rows.Add(102, "Pulsatilla vulgaris subsp. vulgaris", "subsp.", 102, 101);
            dt.Rows.Add(103, "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis", "subsp.", 103, 101);
            // Synonym of 101 with no parent of its own: it reaches Sippe 101 only through its
            // AcceptedNameID.
            dt.Rows.Add(104, "Anemone pulsatilla L.", "sp.", 101, null);
            dt.Rows.Add(110, "Carex L.", "gen.", 110, null);
            dt.Rows.Add(111, "Carex flava L.", "sp.", 111, 110);
            dt.Rows.Add(112, "Carex flava var. alpina Kneuck.", "var.", 112, 111);
            dt.Rows.Add(114, "Carex viridula Michx.", "sp.", 114, 110);
            dt.Rows.Add(115, "Carex oederi Retz.", "sp.", 114, null);
            dt.Rows.Add(116, "Carex x fulva Gooden.", "sp.", 116, 110);
            dt.Rows.Add(120, "Orchis militaris L.", "sp.", 120, null);
            dt.Rows.Add(121, "Orchis galeata Poir.", "sp.", 120, null);
            dt.Rows.Add(130, "Adonis vernalis L.", "sp.", 130, 140);
            dt.Rows.Add(131, "Adonis aestivalis L.", "sp.", 131, 140);
            dt.Rows.Add(140, "Ranunculaceae", "fam.", 140, null);
            return dt;
        }

        /// <summary>
        /// The finds of the sample's project 1 as FormExportPublikation.SqlFunde returns them
        /// (Taxon, TK25, Quadrant, Jahr, Jahr_bis, Status, StatusDatum, IdentificationUnitID),
        /// with the NameURI of the last identification that FormExport.SqlFunde adds.
        /// </summary>
        private static DataTable Funde()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Taxon", typeof(string));
            dt.Columns.Add("TK25", typeof(string));
            dt.Columns.Add("Quadrant", typeof(string));
            dt.Columns.Add("Jahr", typeof(short));
            dt.Columns.Add("Jahr_bis", typeof(short));
            dt.Columns.Add("Status", typeof(string));
            dt.Columns.Add("StatusDatum", typeof(string));
            dt.Columns.Add("IdentificationUnitID", typeof(int));
            dt.Columns.Add("NameURI", typeof(string));
            // Finds 1 and 6 share TK25 6929, quadrant 1 and URI 101, so both outputs merge them.
            // SippenJeQuadrant gives Anzahl 2, and PublikationTable gives years 2019 to 2022 with
            // status 4, since find 6 has no status.
            dt.Rows.Add("Pulsatilla vulgaris Mill.", "6929", "1", 2019, null, "4", "2020-02-01", 1, Uri + "101");
            dt.Rows.Add("Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis", "6931", "2", 2020, null, "2", "2021-01-15", 2, Uri + "103");
            dt.Rows.Add("Anemone pulsatilla L.", "7032", "3", 2018, 2021, "7", "2018-12-01", 3, Uri + "104");
            dt.Rows.Add("Carex viridula Michx.", "6928", "4", 2021, null, "+", "2021-06-30", 4, Uri + "114");
            dt.Rows.Add("Orchis militaris L.", "7037", "1", 2016, 2016, "2", "2016-07-01", 5, Uri + "120");
            dt.Rows.Add("Pulsatilla vulgaris Mill.", "6929", "1", 2022, null, null, null, 6, Uri + "101");
            dt.Rows.Add("Carex flava L.", "6928", "4", 2021, null, null, null, 9, Uri + "111");
            return dt;
        }

        private static string Rows(DataTable dt)
        {
            // DBNull fields become empty strings here, so a missing status shows as two adjacent
            // pipes.
            return string.Join("\n", dt.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void SippeIsASpeciesWithTheNamesBelowItAndTheirSynonyms()
        {
            List<Sippe> sippen = FormExport.Sippen(Taxa());
            // Only accepted names of rank sp. head a Sippe. Synonyms 104, 115 and 121 are left out
            // although ranked sp., and 130 and 131 are kept although their parent is a family.
            Assert.Equal(new[] { 101, 111, 114, 116, 120, 130, 131 }, sippen.Select(s => s.NameID));
            Sippe pulsatilla = sippen.Single(s => s.NameID == 101);
            Assert.Equal(101, pulsatilla.AcceptedNameID);
            // SubNameIDs holds the subspecies 102 and 103 below 101 plus its synonym 104; the
            // order is not asserted, hence the sort.
            Assert.Equal(new[] { 102, 103, 104 }, pulsatilla.SubNameIDs.OrderBy(i => i));
            Assert.Equal(new[] { 115 }, sippen.Single(s => s.NameID == 114).SubNameIDs);

            // SippeJeName inverts the lists: each name in a Sippe, synonyms included, maps to the
            // Sippe's NameID.
            Dictionary<int, int> sippe = FormExport.SippeJeName(sippen);
            Assert.Equal(101, sippe[104]);
            Assert.Equal(101, sippe[103]);
            Assert.Equal(111, sippe[112]);
            Assert.Equal(114, sippe[115]);
            Assert.Equal(120, sippe[121]);
            // Genus and family head no Sippe and lie in none.
            Assert.False(sippe.ContainsKey(100));
            Assert.False(sippe.ContainsKey(140));
        }

        [Fact]
        public void NameBelowANestedSpeciesFallsIntoThatSpecies()
        {
            DataTable taxa = Taxa();
            // A species below a species (e.g. a small species in an aggregate) is its own Sippe,
            // with its subspecies and their synonyms.
            taxa.Rows.Add(150, "Pulsatilla minor", "sp.", 150, 101);
            taxa.Rows.Add(151, "Pulsatilla minor subsp. alba", "subsp.", 151, 150);
            // 152 is a synonym of subspecies 151, not of a species, so it must follow its accepted
            // name into Sippe 150.
            taxa.Rows.Add(152, "Pulsatilla alba auct.", "sp.", 151, null);
            Dictionary<int, int> sippe = FormExport.SippeJeName(FormExport.Sippen(taxa));
            // A Sippe's own NameID maps to itself, and the nested species takes its names away
            // from 101 while 102 stays with 101.
            Assert.Equal(150, sippe[150]);
            Assert.Equal(150, sippe[151]);
            Assert.Equal(150, sippe[152]);
            Assert.Equal(101, sippe[102]);
            Assert.Equal(-1, FormExport.NameID(null));
            Assert.Equal(-1, FormExport.NameID(Uri));
            Assert.Equal(151, FormExport.NameID(Uri + "151"));
        }

        [Fact]
        public void SippenJeQuadrantCountTheFindsOfTheSampleProject()
        {
            DataTable funde = Funde();
            funde.Rows.Add("Pulsatilla Mill.", "6929", "1", 2019, null, null, null, 10, Uri + "100");
            DataTable dt = FormExport.SippenJeQuadrant(funde, Taxa(), out int notAssigned);
            Assert.Equal(new[] { "TK25", "Quadrant", "Sippe", "NameID", "Anzahl" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Rows are grouped by TK25, Quadrant and Sippe, and each shows the Sippe's accepted
            // name, not the find's. Thus 6931/2 (subspecies 103) and 7032/3 (synonym 104) both
            // appear as Pulsatilla vulgaris with NameID 101, and 6929/1 counts finds 1 and 6.
            Assert.Equal(
                "6928|4|Carex flava L.|111|1\n" +
                "6928|4|Carex viridula Michx.|114|1\n" +
                "6929|1|Pulsatilla vulgaris Mill.|101|2\n" +
                "6931|2|Pulsatilla vulgaris Mill.|101|1\n" +
                "7032|3|Pulsatilla vulgaris Mill.|101|1\n" +
                "7037|1|Orchis militaris L.|120|1", Rows(dt));
            // The find named only by its genus lies in no Sippe.
            Assert.Equal(1, notAssigned);
            // TabSeparated writes the column names as the first line, separates fields by tabs and
            // ends each line with CRLF.
            Assert.StartsWith("TK25\tQuadrant\tSippe\tNameID\tAnzahl\r\n6928\t4\tCarex flava L.\t111\t1\r\n", FormExport.TabSeparated(dt));
            using (FormExport form = new FormExport())
            {
                Assert.Equal("Export - Sippen je Quadrant", form.Text);
            }
        }

        [Fact]
        public void NewestStatusIsTheOneSetLastAndYearsSpanAllFinds()
        {
            DataTable funde = Funde();
            // Clear drops the rows but keeps the columns; the rows below give eight values, so
            // NameURI stays empty.
            funde.Clear();
            funde.Rows.Add("T", "6929", "1", 2019, null, "4", "2020-02-01", 1);
            funde.Rows.Add("T", "6929", "1", 2022, null, null, null, 6);
            // Find 7 has no Jahr, only Jahr_bis 2010, and a date in dd.MM.yyyy form, which
            // StatusDate parses as well as the ISO dates.
            funde.Rows.Add("T", "6929", "1", null, 2010, "2", "01.03.2021", 7);
            funde.Rows.Add("T", "6929", "1", null, null, "7", null, 8);
            List<DataRow> rows = funde.Rows.Cast<DataRow>().ToList();
            // 1 March 2021 (German notation) is later than 1 February 2020; the find without a
            // status does not count.
            Assert.Equal("2", FormExportPublikation.NewestStatus(rows));
            Assert.Equal(new DateTime(2021, 3, 1), FormExportPublikation.StatusDate("01.03.2021"));
            Assert.Null(FormExportPublikation.StatusDate(DBNull.Value));
            // With the same date the find with the later year wins, then the later find.
            rows[2]["StatusDatum"] = "2020-02-01";
            Assert.Equal("4", FormExportPublikation.NewestStatus(rows));
            rows[0]["StatusDatum"] = null;
            rows[2]["StatusDatum"] = null;
            Assert.Equal("4", FormExportPublikation.NewestStatus(rows));
            // Find 6 alone has no status, which yields an empty string rather than null.
            Assert.Equal("", FormExportPublikation.NewestStatus(rows.Skip(1).Take(1)));

            // A find without a year counts with its end year, one without either not at all.
            FormExportPublikation.YearRange(rows, out int? first, out int? last);
            Assert.Equal(2010, first);
            Assert.Equal(2022, last);
            FormExportPublikation.YearRange(rows.Skip(3), out first, out last);
            Assert.Null(first);
            Assert.Null(last);
        }

        [Fact]
        public void PublikationHasOneRowPerTaxonAndQuadrantOfTheSampleProject()
        {
            // Unlike SippenJeQuadrant, this keeps each find's own Taxon text, so the subspecies
            // and Anemone pulsatilla stay apart from Pulsatilla vulgaris; rows are sorted by
            // Taxon.
            DataTable dt = FormExportPublikation.PublikationTable(Funde());
            Assert.Equal(new[] { "Taxon", "TK25", "Quadrant", "Status", "Erstes_Jahr", "Letztes_Jahr" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Carex flava has no status and no Jahr_bis, so Status is empty and both years are its
            // Jahr 2021.
            Assert.Equal(
                "Anemone pulsatilla L.|7032|3|7|2018|2021\n" +
                "Carex flava L.|6928|4||2021|2021\n" +
                "Carex viridula Michx.|6928|4|+|2021|2021\n" +
                "Orchis militaris L.|7037|1|2|2016|2016\n" +
                "Pulsatilla vulgaris Mill.|6929|1|4|2019|2022\n" +
                "Pulsatilla vulgaris subsp. grandis (Wender.) Zämelis|6931|2|2|2020|2020", Rows(dt));
            using (FormExportPublikation form = new FormExportPublikation())
            {
                Assert.Equal("Export für Publikation", form.Text);
            }
        }
    }
}
