/*
 * Exercises the grid against the shipped Repository.xml data file: which projects and builders
 * Initialize lists, which tags show for a project, builder and grid group, and how the toolbar
 * buttons add, copy, delete, save, validate, calculate and open tags. Each test works through
 * HostedGrid, which writes the file's original bytes back on disposal, so a save in one test does
 * not reach the next. The missing-file test moves the file aside itself and restores it in a
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

using Telvovel.XBF.Data;
using Telvovel.XBF.Settings;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    public class DataTests
    {
        [Fact]
        public void Initialize_lists_the_data_files_projects_and_grid_enabled_builders()
        {
            using (HostedGrid host = new HostedGrid())
            {
                // Projects come in data file order, and cboPDSG lists only AHU.
                Assert.Equal(new[] { "Office Tower", "Hospital Wing" }, host.Find<ComboBox>("cboProjects").Items.Cast<IProject>().Select(p => p.Name));
                Assert.Equal(new[] { "AHU" }, host.Find<ComboBox>("cboPDSG").Items.Cast<BuilderInfo>().Select(b => b.PDSG));
            }
        }

        [Fact]
        public void Initialize_without_a_data_file_says_it_is_unable_to_create_the_repository()
        {
            // The data file is moved rather than deleted so the finally block can put it back even
            // when an assertion fails.
            string aside = HostedGrid.DataFile + ".aside";
            File.Move(HostedGrid.DataFile, aside);
            try
            {
                // A bare XBTagGrid is used because HostedGrid reads the data file in a field
                // initializer and calls Initialize in its constructor, either of which would fail
                // before Assert.Throws could catch the exception.
                using (XBTagGrid grid = new XBTagGrid())
                {
                    ApplicationException ex = Assert.Throws<ApplicationException>(() => ((_XBTagGrid10)grid).Initialize());
                    Assert.Equal("Unable to create the Repository.", ex.Message);
                }
            }
            finally
            {
                File.Move(aside, HostedGrid.DataFile);
            }
        }

        [Fact]
        public void The_grid_shows_the_projects_tags_of_the_builder_that_the_groups_filters_match()
        {
            // Project 1, builder AHU and the first grid group, Standard, start the grid with rows.
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                Assert.Equal(new[] { "AHU-1", "AHU-2", "AHU-3" }, host.Names());
                // Col1 is the airflow value, 2500 for AHU-1, held as an object and unboxed as
                // double.
                Assert.Equal(2500d, (double)host.Tag("AHU-1").Col1);
                // Choosing the Large group narrows the rows to AHU-L1; then choosing Hospital
                // Wing, index 1, keeps that group but shows that project's tag AHU-11.
                host.Find<ComboBox>("cboGridGroups").SelectedIndex = 1;
                Assert.Equal(new[] { "AHU-L1" }, host.Names());
                host.Find<ComboBox>("cboProjects").SelectedIndex = 1;
                Assert.Equal(new[] { "AHU-11" }, host.Names());
            }
        }

        [Fact]
        public void New_copy_and_delete_add_and_remove_rows()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // New Tag appends a fourth row named blarg with part number AHU-STD; its airflow
                // cell shows 2000 with a thousands separator, as 2,000.
                host.Click("tsbTagNew");
                Assert.Equal("AHU-STD", host.Tag("blarg").PartNumber);
                Assert.Equal("2,000", host.Rows["airflow", 3].FormattedValue);

                // Copying AHU-1 twice gives AHU-1 Copy and then AHU-1 Copy(2), since the first
                // name is taken. Copies are appended after the existing rows and keep the source
                // values, so AHU-2 Copy carries 25000.
                host.Select("AHU-1");
                host.Click("tsbTagCopy");
                host.Select("AHU-1", "AHU-2");
                host.Click("tsbTagCopy");
                Assert.Equal(new[] { "AHU-1", "AHU-2", "AHU-3", "blarg", "AHU-1 Copy", "AHU-1 Copy(2)", "AHU-2 Copy" }, host.Names());
                Assert.Equal(25000d, (double)host.Tag("AHU-2 Copy").Col1);

                host.Select("AHU-1 Copy", "AHU-2 Copy");
                // Delete asks once: Cancel keeps all seven rows, and OK removes exactly the two
                // selected copies.
                Assert.Single(HostedGrid.Answering(DialogResult.Cancel, () => host.Click("tsbTagDelete")));
                Assert.Equal(7, host.Names().Count);
                Assert.Single(HostedGrid.Answering(DialogResult.OK, () => host.Click("tsbTagDelete")));
                Assert.Equal(new[] { "AHU-1", "AHU-2", "AHU-3", "blarg", "AHU-1 Copy(2)" }, host.Names());

                // The Large group's models match no new tag's part number: the tag is made but not shown.
                host.Find<ComboBox>("cboGridGroups").SelectedIndex = 1;
                host.Click("tsbTagNew");
                Assert.Equal(new[] { "AHU-L1" }, host.Names());
            }

            // New Tag makes nothing before a project and builder are chosen; a tag made before a group is
            // chosen shows once one is; another project's new tag stays out.
            using (HostedGrid host = new HostedGrid())
            {
                // With no project or builder chosen the first click adds nothing; the second,
                // after ProjectID and PDSG are set but before a group is chosen, makes blarg,
                // which appears once group 0 is selected.
                host.Click("tsbTagNew");
                host.Control.ProjectID = 1;
                host.Control.PDSG = "AHU";
                host.Click("tsbTagNew");
                host.Find<ComboBox>("cboGridGroups").SelectedIndex = 0;
                // A tag added straight through the repository to project 2 must not show while
                // project 1 is displayed.
                Repository.Instance.TagNewToBuilder("AHU", 2, "AHU-12", "snid");
                Assert.Equal(new[] { "AHU-1", "AHU-2", "AHU-3", "blarg" }, host.Names());
            }
        }

        [Fact]
        public void Edits_saved_to_the_data_file_show_after_a_restart()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // Cells are edited by column name; Project Save writes them to the data file, and
                // the form is disposed so a fresh host has to load them from disk.
                host.Rows["name", 0].Value = "AHU-1 East";
                host.Rows["fans", 0].Value = 3m;
                host.Click("tsbProjectSave");
                host.Form.Dispose();

                // The first tag element in the saved file is AHU-1's, now renamed.
                XElement saved = XDocument.Load(HostedGrid.DataFile).Descendants("tag").First();
                Assert.Equal("AHU-1 East", (string)saved.Attribute("name"));
                // The restarted host reads the saved file; its fans value, 3, comes back in Col2
                // as a double.
                using (HostedGrid restarted = new HostedGrid(1, "AHU", 0))
                {
                    Assert.Equal(3d, (double)restarted.Tag("AHU-1 East").Col2);
                }
            }
        }

        [Fact]
        public void Validating_and_calculating_set_the_row_status_as_the_tag_stands()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // Validate All sets each row's status: AHU-1 valid, AHU-2 invalid with nothing to
                // fix, AHU-3 needing its detailed view.
                host.Click("tsbTagValidateAll");
                Assert.Equal(TagValidity.Valid, host.Tag("AHU-1").Status.Valid);
                Assert.Equal(FixItActions.None, host.Tag("AHU-2").Status.FixItAction);
                Assert.Equal(TagValidity.Invalid, host.Tag("AHU-2").Status.Valid);
                Assert.Equal(FixItActions.OpenDetailedView, host.Tag("AHU-3").Status.FixItAction);

                // After the Auto Calculate toggle is clicked, an edit leaves AHU-1 needing
                // calculations until Calculate runs on the selected row.
                host.Click("tsbAutoCalculate");
                host.Rows["fans", 0].Value = 4m;
                Assert.Equal(FixItActions.RunCalculations, host.Tag("AHU-1").Status.FixItAction);
                host.Select("AHU-1");
                host.Click("tsbTagCalculate");
                Assert.Equal(TagValidity.Valid, host.Tag("AHU-1").Status.Valid);

                // After the Auto Validate toggle is clicked, an edit leaves AHU-1 needing rules
                // validation; Validate and then Project Calculate bring it back to valid.
                host.Click("tsbAutoValidate");
                host.Rows["fans", 0].Value = 2m;
                Assert.Equal(FixItActions.ValidateInRules, host.Tag("AHU-1").Status.FixItAction);
                host.Click("tsbTagValidate");
                host.Click("tsbProjectCalculate");
                Assert.Equal(TagValidity.Valid, host.Tag("AHU-1").Status.Valid);
            }
        }

        [Fact]
        public void Open_tag_shows_the_detailed_view_of_the_selected_tag()
        {
            using (HostedGrid host = new HostedGrid(1, "AHU", 0))
            {
                // Open Tag shows a form captioned with the tag name whose first control lists the
                // part number and parameter values; the form is disposed before the asserts so a
                // failure leaves no window open.
                host.Select("AHU-2");
                host.Click("tsbTagOpen");
                Form view = Application.OpenForms.Cast<Form>().Single(f => f.Text == "AHU-2");
                string text = view.Controls[0].Text;
                view.Dispose();
                Assert.Contains("AHU-STD-2", text);
                Assert.Contains("Unit.Airflow = 25000", text);
            }
        }
    }
}
