using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TorleTroShared
{
    /// <summary>
    /// Reports errors to the trace and, while enabled, in a message box.
    /// </summary>
    public static class ErrorManager
    {
        /// <summary>Show errors in a message box too.</summary>
        public static bool ShowMessageBox { get; set; } = true;

        public static void ErrorBox(string message)
        {
            // Traced first, so listeners get the message even when no box is shown.
            Trace.TraceError(message);
            if (ShowMessageBox)
            {
                MessageBox.Show(message);
            }
        }

        public static void ErrorBox(Exception ex)
        {
            // Only the message is passed on; the stack trace and inner exceptions are dropped.
            ErrorBox(ex.Message);
        }
    }
}
