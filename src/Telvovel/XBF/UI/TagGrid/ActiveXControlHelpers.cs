using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.TagGrid
{
    /// <summary>
    /// Helpers for hosting a UserControl as an ActiveX control.
    /// </summary>
    internal static class ActiveXControlHelpers
    {
        public static int GetOleColorFromColor(Color color)
        {
            return ColorTranslator.ToOle(color);
        }

        public static Color GetColorFromOleColor(int oleColor)
        {
            return ColorTranslator.FromOle(oleColor);
        }

        /// <summary>
        /// When focus has left the control and all its children, the child that had it is validated.
        /// </summary>
        public static void HandleFocus(UserControl control)
        {
            if (!control.ContainsFocus)
            {
                control.Validate();
            }
        }

        /// <summary>
        /// Hooks the handler to the LostFocus of the control and of all its children, present and added later.
        /// </summary>
        public static void WireUpHandlers(Control control, EventHandler handler)
        {
            control.LostFocus += handler;
            control.ControlAdded += (sender, e) => WireUpHandlers(e.Control, handler);
            foreach (Control child in control.Controls)
            {
                WireUpHandlers(child, handler);
            }
        }
    }
}
