/*
 * Hosts an XBTagGrid on a shown form the way a COM container would, and gives the tests name-based
 * access to its child controls, rows and toolbar buttons. The data file's bytes are captured when
 * a host is built and written back on Dispose, so each test starts from the shipped data.
 * Answering runs an action while a timer records and closes every modal box it raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Telvovel.XBF.Settings;
using Telvovel.XBF.UI.TagGrid;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    /// <summary>
    /// The control as a COM host holds it: on a form, initialized through _XBTagGrid10. Disposing it
    /// disposes the control (and with it the repository) and puts the shipped data file back.
    /// </summary>
    internal sealed class HostedGrid : IDisposable
    {
        /// <summary>
        /// Every host reads and restores this one Repository.xml path under GridInfo.BinPath.
        /// </summary>
        public static readonly string DataFile = Path.Combine(GridInfo.BinPath, "Repository.xml");
        /// <summary>
        /// Field initializers run before the constructor body, so a missing data file throws before
        /// the form is built.
        /// </summary>
        private readonly byte[] _data = File.ReadAllBytes(DataFile);

        public readonly Form Form = new Form();
        public readonly XBTagGrid Grid = new XBTagGrid();

        public HostedGrid(int projectID = 0, string pdsg = null, int group = -1)
        {
            Grid.Dock = DockStyle.Fill;
            Form.Controls.Add(Grid);
            // The form is shown before Initialize, and settings follow in order: project, then
            // builder, then group, since choosing the builder fills the group combo.
            Form.Show();
            Control.Initialize();
            if (projectID != 0)
                Control.ProjectID = projectID;
            if (pdsg != null)
                Control.PDSG = pdsg;
            if (group >= 0)
                Find<ComboBox>("cboGridGroups").SelectedIndex = group;
            // DoEvents lets the messages queued by these changes run before a test asserts.
            Application.DoEvents();
        }

        public _XBTagGrid10 Control
        {
            // XBTagGrid implements _XBTagGrid10, so the grid itself is returned as the interface
            // the tests call.
            get { return Grid; }
        }

        public DataGridView Rows
        {
            get { return Find<DataGridView>("dgvTags"); }
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches all descendants; Single throws if the name is absent or found more than
            // once.
            return (T)Grid.Controls.Find(name, true).Single();
        }

        public void Click(string button)
        {
            // The two Auto toggles live on tsOptions; every other button is looked up on tsMain.
            Find<ToolStrip>(button == "tsbAutoValidate" || button == "tsbAutoCalculate" ? "tsOptions" : "tsMain").Items[button].PerformClick();
            Application.DoEvents();
        }

        public List<string> Names()
        {
            // Each row's DataBoundItem is an IGridTag, so names come back in display order.
            return Rows.Rows.Cast<DataGridViewRow>().Select(r => ((IGridTag)r.DataBoundItem).Name).ToList();
        }

        public IGridTag Tag(string name)
        {
            return Rows.Rows.Cast<DataGridViewRow>().Select(r => (IGridTag)r.DataBoundItem).Single(t => t.Name == name);
        }

        public void Select(params string[] names)
        {
            // Only rows whose tag name is listed get their name cell selected; listed names that
            // match no row are ignored.
            Rows.ClearSelection();
            foreach (DataGridViewRow r in Rows.Rows)
                if (names.Contains(((IGridTag)r.DataBoundItem).Name))
                    r.Cells["name"].Selected = true;
        }

        public void Dispose()
        {
            Form.Dispose();
            // Writing the captured bytes back undoes any save the test made.
            File.WriteAllBytes(DataFile, _data);
        }

        /// <summary>
        /// Runs the action, answering every message box it shows with the given result; returns
        /// each box's caption and text.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            List<string> shown = new List<string>();
            // A WinForms timer ticks through the message loop that a modal box runs while the
            // action blocks, so every 50 ms each open modal form is recorded and closed by setting
            // its DialogResult.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The box text comes from a non-public msgbox_text field when the box type has
                    // one; otherwise only the caption and ': ' are recorded.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    shown.Add(box.Text + ": " + text?.GetValue(box));
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer so it cannot answer dialogs shown after the action
                // returns.
                timer.Dispose();
            }
            return shown;
        }
    }
}
