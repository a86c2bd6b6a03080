/*
 * Checks how the AHUTagGrid.xml layout file shapes the grid: choosing a builder fills the product
 * and group combos, and choosing a group builds its columns. It also checks the reports when the
 * file breaks its schema, is missing or lacks the builder, and how each row maps its columns
 * through the model its part number matches. The failure test edits or deletes the layout file and
 * rewrites the saved text in a finally block, so later tests see the original layout.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using Telvovel.XBF.Settings;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    public class LayoutTests
    {
        private static readonly string LayoutFile = Path.Combine(GridInfo.BinPath, "AHUTagGrid.xml");

        [Fact]
        public void Choosing_a_builder_fills_products_and_groups_by_order_and_a_group_builds_its_columns()
        {
            // With no group index the host stops after the builder, so products and groups are
            // listed but no columns exist yet.
            using (HostedGrid host = new HostedGrid(1, "AHU"))
            {
                // The first product is selected, and both combos keep the order the layout gives.
                Assert.Equal("Air Handlers", host.Find<ComboBox>("cboProduct").Text);
                Assert.Equal(new[] { "Air Handlers", "Rooftop" }, host.Find<ComboBox>("cboProduct").Items.Cast<TGI_Product>().Select(p => p.DisplayName));
                Assert.Equal(new[] { "Standard", "Large" }, host.Find<ComboBox>("cboGridGroups").Items.Cast<TGI_GridGroup>().Select(g => g.DisplayName));
                Assert.Empty(host.Rows.Columns.Cast<DataGridViewColumn>());

                host.Find<ComboBox>("cboGridGroups").SelectedIndex = 0;
                DataGridViewColumnCollection columns = host.Rows.Columns;
                // Columns follow the group's layout: status first as a TagStatusDGVColumn, then a
                // frozen name column, with selection read-only and weight hidden.
                Assert.Equal(new[] { "status", "name", "airflow", "fans", "esp", "eat", "coil", "filter", "notes", "voltage", "heater", "selection", "weight" },
                    columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.IsType<TagStatusDGVColumn>(columns["status"]);
                Assert.Equal("Airflow (CFM)", columns["airflow"].HeaderText);
                Assert.Equal("Entering Air Temp (°F)", columns["eat"].HeaderText);
                Assert.True(columns["name"].Frozen);
                Assert.True(columns["selection"].ReadOnly);
                Assert.False(columns["weight"].Visible);
            }
        }

        [Fact]
        public void A_layout_file_that_breaks_the_schema_or_is_missing_or_a_builder_it_lacks_is_reported_and_the_combos_stay_empty()
        {
            string layout = File.ReadAllText(LayoutFile);
            try
            {
                // Swapping one controlType value for an unknown one breaks the schema; loading
                // reports it in a single box giving a line number, and both combos stay empty.
                File.WriteAllText(LayoutFile, layout.Replace("controlType=\"checkBox\"", "controlType=\"bogus\""));
                // host is assigned inside the lambda so the box shown during construction is
                // answered before the constructor returns.
                HostedGrid host = null;
                string message = HostedGrid.Answering(DialogResult.OK, () => host = new HostedGrid(1, "AHU")).Single();
                Assert.Empty(host.Find<ComboBox>("cboProduct").Items);
                Assert.Empty(host.Find<ComboBox>("cboGridGroups").Items);
                host.Dispose();
                Assert.StartsWith("Tag Grid XML Schema Violation: ", message);
                Assert.Contains("Line = ", message);

                // With the file deleted, the single message says it can not be found.
                File.Delete(LayoutFile);
                message = HostedGrid.Answering(DialogResult.OK, () => host = new HostedGrid(1, "AHU")).Single();
                host.Dispose();
                Assert.Contains("can not be found", message);

                // A builder that the grid info lacks, given by the host or cleared by it, is reported the same way.
                File.WriteAllText(LayoutFile, layout);
                // XYZ is a builder the layout lacks; the message says it is not present and
                // products stay empty.
                message = HostedGrid.Answering(DialogResult.OK, () => host = new HostedGrid(1, "XYZ")).Single();
                Assert.Empty(host.Find<ComboBox>("cboProduct").Items);
                Assert.Contains("not present", message);
                host.Dispose();
                host = new HostedGrid(1, "AHU", 0);
                // Clearing PDSG through the interface empties the groups and the rows; any box it
                // shows is answered but not checked.
                HostedGrid.Answering(DialogResult.OK, () => host.Control.PDSG = "");
                Assert.Empty(host.Find<ComboBox>("cboGridGroups").Items);
                Assert.Empty(host.Rows.Rows);
                host.Dispose();
            }
            finally
            {
                File.WriteAllText(LayoutFile, layout);
            }
        }

        [Fact]
        public void Each_row_maps_its_columns_through_the_model_its_part_number_matches()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // AHU-1 is an AHU-STD, AHU-2 an AHU-STD-2: its model maps coil to nothing and notes to an undefined parameter.
                Assert.Equal("Chilled Water", host.Rows["coil", 0].FormattedValue);
                // AHU-1's notes cell stays editable, while row 1's unmapped coil and notes cells
                // are locked and given a back colour.
                Assert.False(host.Rows["notes", 0].ReadOnly);
                foreach (string column in new[] { "coil", "notes" })
                {
                    Assert.True(host.Rows[column, 1].ReadOnly);
                    Assert.NotEqual(Color.Empty, host.Rows[column, 1].Style.BackColor);
                }
            }
        }
    }
}
