/*
 * Checks the XBTagGrid control as a COM container would see it. Two tests build a HostedGrid and
 * find child controls by name; the third calls the private static registration methods directly.
 * The first test reads the toolbars, combos, grid and status strip after Initialize. The second
 * drives the _XBTagGrid10 interface through colours, a background image, click events, enabled and
 * visible state and disposal. The third runs Register and Unregister by reflection and inspects
 * the control's class key under HKEY_CLASSES_ROOT.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

using Telvovel.XBF.Data;
using Telvovel.XBF.UI.TagGrid;

namespace Telvovel.XBF.UI.TagGrid.Tests
{
    public class ControlTests
    {
        [Fact]
        public void Opens_with_the_toolbar_images_the_toggles_the_combos_the_grid_and_the_status_strip()
        {
            using (HostedGrid host = new HostedGrid())
            {
                // Buttons from both strips are pooled because toggles such as Auto Validate sit on
                // tsOptions rather than tsMain; items that are not a ToolStripButton drop out of
                // the count.
                ToolStripItem[] buttons = host.Find<ToolStrip>("tsMain").Items.OfType<ToolStripButton>()
                    .Concat(host.Find<ToolStrip>("tsOptions").Items.OfType<ToolStripButton>()).ToArray();
                // Exactly 13 of the pooled buttons must carry an image 32 pixels wide.
                Assert.Equal(13, buttons.Count(b => b.Image != null && b.Image.Width == 32));
                // Auto Validate starts checked; DataTests clicks it to change how an edit leaves a
                // row's status.
                Assert.Contains(buttons, b => b.Text == "Auto Validate" && ((ToolStripButton)b).Checked);
                foreach (string combo in new[] { "cboProjects", "cboPDSG", "cboProduct", "cboGridGroups" })
                    Assert.True(host.Find<ComboBox>(combo).Visible);
                Assert.True(host.Rows.Visible);
                Assert.True(host.Find<StatusStrip>("ssStatus").Visible);
                // HostedGrid's constructor has already called Initialize, so the interface must
                // report the control as initialized.
                Assert.True(host.Control.IsInitialized);
            }
        }

        [Fact]
        public void Com_surface_takes_ole_colours_discards_background_images_and_raises_the_host_events()
        {
            using (HostedGrid host = new HostedGrid())
            {
                _XBTagGrid10 control = host.Control;
                // Colours cross the interface as OLE values with red in the low byte, so 0x0000FF
                // arrives as Red and 0xFF0000 as Blue, and the getter hands back the same OLE
                // number it was given.
                control.ForegroundColor = 0x0000FF;
                Assert.Equal(Color.Red.ToArgb(), host.Grid.ForeColor.ToArgb());
                control.BackgroundColor = 0xFF0000;
                Assert.Equal(Color.Blue.ToArgb(), host.Grid.BackColor.ToArgb());
                Assert.Equal(0xFF0000, control.BackgroundColor);

                // Setting a background image shows exactly one message box, answered OK, and the
                // image is then absent on both the interface and the grid.
                Assert.Single(HostedGrid.Answering(DialogResult.OK, () => control.BackgroundImage = new Bitmap(4, 4)));
                Assert.Null(control.BackgroundImage);
                Assert.Null(host.Grid.BackgroundImage);

                int clicks = 0, doubleClicks = 0;
                host.Grid.Click += () => clicks++;
                host.Grid.DblClick += () => doubleClicks++;
                // OnClick and OnDoubleClick are protected on Control, so reflection raises them;
                // the grid's own argument-less Click and DblClick events must each fire exactly
                // once.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.Grid, new object[] { EventArgs.Empty });
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(host.Grid, new object[] { EventArgs.Empty });
                Assert.Equal(1, clicks);
                Assert.Equal(1, doubleClicks);

                control.Enabled = false;
                Assert.False(host.Grid.Enabled);
                control.Visible = false;
                Assert.False(host.Grid.Visible);
                control.Refresh();

                // Disposing through the interface must dispose the grid and leave Repository with
                // no instance; the using block still disposes the form and restores the data file
                // afterwards.
                control.Dispose();
                Assert.True(host.Grid.IsDisposed);
                Assert.False(Repository.IsInstance);
            }
        }

        [Fact]
        public void Registering_writes_the_control_entries_and_unregistering_removes_them()
        {
            // The class key is the control's ClassId in braces under CLSID; the test writes to the
            // live registry, so it needs rights to that hive.
            string clsid = @"CLSID\{" + XBTagGrid.ClassId + "}";
            Invoke("Register");
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
            {
                Assert.NotNull(key.OpenSubKey("Control"));
                // The MiscStatus\1 default value is compared as the exact string shown.
                Assert.Equal("131457", key.OpenSubKey(@"MiscStatus\1").GetValue(""));
                Assert.StartsWith("{", (string)key.OpenSubKey("TypeLib").GetValue(""));
                Assert.NotNull(key.OpenSubKey("Version").GetValue(""));
            }
            // The CLSID key is reopened and dereferenced, so Unregister must leave that key in
            // place while removing its Control and MiscStatus subkeys.
            Invoke("Unregister");
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
            {
                Assert.Null(key.OpenSubKey("Control"));
                Assert.Null(key.OpenSubKey("MiscStatus"));
            }
        }

        /// <summary>
        /// Register and Unregister are non-public static methods on XBTagGrid that take the Type
        /// being registered; both are called with typeof(XBTagGrid).
        /// </summary>
        private static void Invoke(string registrationMethod)
        {
            typeof(XBTagGrid).GetMethod(registrationMethod, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { typeof(XBTagGrid) });
        }
    }
}
