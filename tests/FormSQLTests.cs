/*
 * Checks how FormSQL turns a list of Option entries into a query. A selected option becomes an
 * output column aliased with its name. An option with a value becomes a WHERE condition whose
 * value goes in as a numbered parameter, next to @ProjectID. The second test drives a FormSQL
 * instance and checks that its Sql text follows UpdateOption calls and edits in an option's text
 * box and check box.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using IxreZa.GenerateSQL;
using Xunit;

namespace IxreZa.Tests
{
    public class FormSQLTests
    {
        [Fact]
        public void SelectedOptionsAreColumnsAndValuesAreParameters()
        {
            List<Option> options = new List<Option>
            {
                new Option("TK25", "A2_EL.Location1") { Selected = true, Value = " 6929 " },
                new Option("Letzte Bestimmung", "E1_IL.TaxonomicName") { Selected = true, Value = "Pulsatilla%" },
                new Option("Jahr", "A1_E.CollectionYear") { Value = "2019" },
                new Option("Bestimmer", "E1_IL.ResponsibleName") { Value = "O'Brien" },
                new Option("Habitat", "A1_E.HabitatDescription")
            };
            // Value parameters are numbered @p0 to @p3 in the order of the options that carry a
            // value. A value containing % is compared with LIKE and the others with =. The value
            // is trimmed, so " 6929 " is sent as 6929.
            using (SqlCommand c = FormSQL.Command(options, 1))
            {
                Assert.StartsWith("SELECT A2_EL.Location1 AS [TK25],\r\nE1_IL.TaxonomicName AS [Letzte Bestimmung]\r\nFROM [CollectionEvent] AS A1_E", c.CommandText);
                Assert.Contains("WHERE C1_P.ProjectID = @ProjectID\r\nAND A2_EL.Location1 = @p0\r\nAND E1_IL.TaxonomicName LIKE @p1\r\nAND A1_E.CollectionYear = @p2\r\nAND E1_IL.ResponsibleName = @p3\r\nORDER BY E0_U.IdentificationUnitID", c.CommandText);
                // A filter does not make an output column; the typed values are not in the text.
                Assert.DoesNotContain("AS [Jahr]", c.CommandText);
                Assert.DoesNotContain("Habitat", c.CommandText);
                Assert.DoesNotContain("6929", c.CommandText);
                Assert.DoesNotContain("Brien", c.CommandText);
                // Four value parameters plus @ProjectID.
                Assert.Equal(5, c.Parameters.Count);
                Assert.Equal("6929", c.Parameters["@p0"].Value);
                Assert.Equal("Pulsatilla%", c.Parameters["@p1"].Value);
                Assert.Equal("2019", c.Parameters["@p2"].Value);
                Assert.Equal("O'Brien", c.Parameters["@p3"].Value);
                Assert.Equal(1, c.Parameters["@ProjectID"].Value);
            }
            options.ForEach(o => o.Selected = false);
            // With no option selected there is no column to select, so the text is empty even
            // though values are still set.
            using (SqlCommand c = FormSQL.Command(options, 1))
            {
                Assert.Equal("", c.CommandText);
            }
        }

        [Fact]
        public void SqlTextFollowsEveryChangedOption()
        {
            using (FormSQL form = new FormSQL())
            {
                Assert.Equal("Generate SQL", form.Text);
                Assert.Contains("E2_UA.AnalysisResult AS [Aktueller Status]", form.Sql);
                Assert.DoesNotContain("@p0", form.Sql);

                // UpdateOption replaces the option of the same name and rebuilds Sql at once;
                // before this call no option has a value, so no parameter appears.
                form.UpdateOption(new Option("TK25", "A2_EL.Location1") { Selected = true, Value = "6929" });
                Assert.Contains("AND A2_EL.Location1 = @p0", form.Sql);
                form.UpdateOption(new Option("Aktueller Status", "E2_UA.AnalysisResult") { Selected = false });
                Assert.DoesNotContain("[Aktueller Status]", form.Sql);
                Assert.False(form.CurrentOptions().Find(o => o.Name == "Aktueller Status").Selected);

                // Typing into an option's box goes the same way.
                int habitat = form.CurrentOptions().FindIndex(o => o.Name == "Habitat");
                // The boxes are named by the option's index in CurrentOptions; setting Text or
                // Checked goes through their change handlers into the option and the SQL.
                TextBox box = (TextBox)form.Controls.Find("textBoxOption" + habitat, true)[0];
                box.Text = "%rasen";
                Assert.Contains("AND A1_E.HabitatDescription LIKE @p1", form.Sql);
                Assert.Equal("%rasen", form.CurrentOptions()[habitat].Value);
                CheckBox check = (CheckBox)form.Controls.Find("checkBoxOption" + habitat, true)[0];
                check.Checked = true;
                Assert.Contains("A1_E.HabitatDescription AS [Habitat]", form.Sql);
            }
        }
    }
}
