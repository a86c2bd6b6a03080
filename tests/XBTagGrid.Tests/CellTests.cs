/*
 * Tests the tag grid's cells and toolbar through a HostedGrid, as a user would: entering and
 * editing cells, clicking buttons, and calling protected grid handlers through reflection. They
 * then check what reached each tag's parameters, and the text, colours and read-only state the
 * cells show. Each test builds its own host in a using block, so the grid is disposed even when an
 * assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using Telvovel.XBF.Rules;
using Telvovel.XBF.UI.Controls;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    public class CellTests
    {
        [Fact]
        public void Each_cell_kind_takes_an_edit_that_reaches_the_parameter_and_shows_the_parameters_state()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // Edit works on row 0 only, so every value typed here lands on one tag.
                Edit(host, "fans", "3");
                Edit(host, "airflow", "2600");
                Edit(host, "notes", "Basement");
                Edit(host, "name", "AHU-1 East");
                host.Rows["filter", 0].Value = false;
                host.Rows["coil", 0].Value = "Hot Water";

                // The tag is found by the name typed into the name column just above, not by its
                // earlier name.
                IGridTag tag = host.Tag("AHU-1 East");
                // The numeric columns come back as doubles, the check box as a bool and the combo
                // box as its chosen text.
                Assert.Equal(new object[] { 3d, 2600d, "Basement", false, "Hot Water" },
                    new[] { "fans", "airflow", "notes", "filter", "coil" }.Select(c => (object)tag.GetParamFromColumnKey(c).Value));
                // The combo box's items are the parameter's Choices, added in their own order when
                // the cell was bound.
                Assert.Equal(new[] { "Chilled Water", "Direct Expansion", "Hot Water" }, ((DataGridViewComboBoxCell)host.Rows["coil", 0]).Items.Cast<string>());
                Assert.Equal(Telvovel.XBF.Data.TagValidity.Valid, tag.Status.Valid);

                host.Rows.CurrentCell = host.Rows["fans", 0];
                // A key press of the current culture's decimal separator, sent to the fans editor
                // through its protected OnKeyPress; Handled set to true means the character is
                // dropped, so no decimal point can be typed there.
                KeyPressEventArgs point = new KeyPressEventArgs(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.Rows.EditingControl, new object[] { point });
                Assert.True(point.Handled);
                // Ends the edit so that the next steps start with no editor open.
                host.Rows.EndEdit();

                // After validation, the cell colours follow the order in PopulateCell: red for an
                // invalid parameter, gray text and read-only for a disabled one, and blue for a
                // hidden one.
                host.Click("tsbTagValidateAll");
                Assert.Equal(Color.Red, host.Rows["airflow", 1].Style.BackColor);
                Assert.Equal(Color.Empty, host.Rows["airflow", 0].Style.BackColor);
                Assert.Equal(Color.Gray, host.Rows["voltage", 0].Style.ForeColor);
                Assert.True(host.Rows["voltage", 0].ReadOnly);
                Assert.Equal(Color.Blue, host.Rows["heater", 0].Style.BackColor);
            }
        }

        [Fact]
        public void Unit_columns_show_values_and_limits_in_metric_and_store_what_is_typed_in_english_units()
        {
            // The shared data file is switched to metric for this test only and restored in
            // finally, so the other tests still load English units.
            string data = File.ReadAllText(HostedGrid.DataFile);
            try
            {
                File.WriteAllText(HostedGrid.DataFile, data.Replace("unitOfMeasure=\"nENGLISH\"", "unitOfMeasure=\"nMETRIC\""));
                using (HostedGrid host = new HostedGrid(1, "AHU", 0))
                {
                    Assert.Equal("Airflow (L/s)", host.Rows.Columns["airflow"].HeaderText);
                    Assert.Equal("1,180", host.Rows["airflow", 0].FormattedValue);
                    Assert.Equal("Min = 236 , Max = 9,439", ((IToolTipProvider)host.Rows["airflow", 0]).GetToolTipText());
                    Edit(host, "eat", "20");
                    // 20 typed in °C is stored as (20 − (−32·5/9)) / (5/9) = 68 °F by
                    // ConvertValueToEnglish for F_TO_C; the comparison is to six places because
                    // the floating-point division need not give exactly 68.
                    Assert.Equal(68d, (double)host.Tag("AHU-1").GetParamFromColumnKey("eat").Value, 6);
                }
            }
            finally
            {
                File.WriteAllText(HostedGrid.DataFile, data);
            }
        }

        [Fact]
        public void The_status_cell_shows_the_status_gives_its_description_and_a_click_carries_out_its_fix()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                DataGridViewCell status = host.Rows["status", 0];
                // A freshly loaded tag needs validation, so its status cell shows Validate on
                // yellow.
                Assert.Equal("Validate", status.FormattedValue);
                Assert.Equal("The tag must be validated.  Click to validate.", ((IToolTipProvider)status).GetToolTipText());
                host.Click("tsbAutoCalculate");
                // The first click runs Validate and leaves the tag needing calculation; the second
                // click runs Calculate.
                ClickCell(host, status);
                Assert.Equal("Calculate", status.FormattedValue);
                ClickCell(host, status);
                Assert.Equal("Valid", status.FormattedValue);

                ClickCell(host, host.Rows["status", 2]);
                Assert.Equal(FixItActions.OpenDetailedView, host.Tag("AHU-3").Status.FixItAction);
                // AHU-3's status cell asks for the detailed view, so this click opens a non-modal
                // window titled with the tag's name; the test disposes that window so it does not
                // outlive the test.
                ClickCell(host, host.Rows["status", 2]);
                Form view = Application.OpenForms.Cast<Form>().Single(f => f.Text == "AHU-3");
                view.Dispose();
            }
        }

        [Fact]
        public void Paste_value_fills_the_selected_cells_that_are_not_read_only_with_text_that_converts()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                host.Rows.CurrentCell = host.Rows["fans", 1];
                host.Click("tsbValueCopy");
                host.Rows.EndEdit();
                host.Rows.ClearSelection();
                foreach (DataGridViewCell cell in new[] { host.Rows["fans", 0], host.Rows["fans", 2], host.Rows["voltage", 0] })
                    cell.Selected = true;
                host.Click("tsbValuePaste");
                // The value 3 copied from row 1 fills both fans cells, while the read-only voltage
                // cell keeps its 460.
                Assert.Equal(new object[] { 3d, 3d, 460d }, new[] { host.Tag("AHU-1").Col2, host.Tag("AHU-3").Col2, host.Tag("AHU-1").Col8 });

                host.Rows.CurrentCell = host.Rows["notes", 0];
                host.Click("tsbValueCopy");
                host.Rows.EndEdit();
                host.Rows.ClearSelection();
                host.Rows["fans", 0].Selected = true;
                host.Click("tsbValuePaste");
                // The copied notes text does not convert to a number, so the fans cell keeps the 3
                // pasted before.
                Assert.Equal(3d, host.Tag("AHU-1").Col2);
            }
        }

        [Fact]
        public void Clicking_a_column_header_selects_the_whole_column()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                host.Rows["name", 0].Selected = true;
                int fans = host.Rows.Columns["fans"].Index;
                // Row index −1 marks the column header. The protected handler is called through
                // reflection.
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(host.Rows, new object[] { new DataGridViewCellMouseEventArgs(fans, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                // Only the fans cells of the three rows stay selected; the name cell selected
                // before is dropped.
                Assert.Equal(new[] { fans, fans, fans }, host.Rows.SelectedCells.Cast<DataGridViewCell>().Select(c => c.ColumnIndex));
            }
        }

        /// <summary>
        /// As the user does: enter the cell (which starts editing), type, leave.
        /// </summary>
        private static void Edit(HostedGrid host, string column, string text)
        {
            // Entering the cell starts editing, so EditingControl is set when the text is typed;
            // EndEdit then commits that text to the parameter.
            host.Rows.CurrentCell = host.Rows[column, 0];
            host.Rows.EditingControl.Text = text;
            host.Rows.EndEdit();
        }

        private static void ClickCell(HostedGrid host, DataGridViewCell cell)
        {
            // Calls the grid's protected OnCellClick, which reaches the cell's OnClick; for a
            // status cell, that carries out its fix.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(host.Rows, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex) });
        }
    }
}
