using System;
using System.Drawing;
using System.Windows.Forms;

using Telvovel.XBF.UI.TagGrid;

namespace XBTagGridHost
{
    /// <summary>
    /// Does what a COM host does with the control: holds one XBTagGrid, initializes it through
    /// _XBTagGrid10 and may set the project ID and the builder PDSG.
    /// Arguments: [projectID [PDSG]].
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Form form = new Form();
            form.Text = "XBTagGrid Host";
            form.Size = new Size(1200, 600);

            XBTagGrid grid = new XBTagGrid();
            grid.Dock = DockStyle.Fill;
            form.Controls.Add(grid);

            _XBTagGrid10 control = grid;
            control.Initialize();
            if (args.Length > 0)
                control.ProjectID = int.Parse(args[0]);
            if (args.Length > 1)
                control.PDSG = args[1];

            Application.Run(form);
        }
    }
}
