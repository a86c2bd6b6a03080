/*
 * Shows modal OK-only message boxes for tag grid errors and uses "TagGrid Error" as the caption
 * whenever the caption passed in is empty. The exception overload puts the caller's message on its
 * own line above the exception's message.
 */
using System;
using System.Windows.Forms;

namespace Telvovel.XBF.UI.Controls.CustomControls
{
    internal static class Error
    {
        public static void ShowMessage(String message = "", String caption = "")
        {
            String s;
            // Only an empty caption gets the default; a null caption throws here.
            if (caption.Length == 0)
                s = "TagGrid Error"; 
            else s = caption;
            MessageBox.Show(message,s,MessageBoxButtons.OK);    
        }

        public static void ShowMessage(Exception ex, String message = "", String caption = "")
        {
            // Notify the user
            //-------------------------------------------------
            String s = message + "\n" + ex.Message;
            String s2;
            if (caption.Length == 0)
                s2 = "TagGrid Error";
            else s2 = caption;
            MessageBox.Show(s, s2, MessageBoxButtons.OK);    
        }
    }
}
