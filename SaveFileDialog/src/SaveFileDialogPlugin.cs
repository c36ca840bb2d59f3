using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SaveFileDialog
{
    /// <summary>
    /// The plug-in's entry points for the view's native calls. Each argument sets the dialog
    /// property of the same name. The returned name stays allocated until FreeString.
    /// </summary>
    public static class SaveFileDialogPlugin
    {
        private static IntPtr mFileName = IntPtr.Zero;

        /// <summary>
        /// Shows the save dialog modally on the calling thread and returns the chosen file name as
        /// an ANSI string, or an empty string when the dialog is cancelled.
        /// </summary>
        public static IntPtr ShowMSSaveFileDialog(string lpInitialDirectory, string lpFileExtensionFilter, string lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory)
        {
            string lFileName = string.Empty;
            using (System.Windows.Forms.SaveFileDialog lDialog = new System.Windows.Forms.SaveFileDialog())
            {
                lDialog.InitialDirectory = lpInitialDirectory;
                lDialog.Filter = lpFileExtensionFilter;
                lDialog.Title = lpTitle;
                lDialog.FilterIndex = filterIndex;
                lDialog.AddExtension = addExtension;
                lDialog.OverwritePrompt = overwritePrompt;
                lDialog.RestoreDirectory = restoreDirectory;
                if (lDialog.ShowDialog() == DialogResult.OK)
                    lFileName = lDialog.FileName;
            }
            mFileName = Marshal.StringToHGlobalAnsi(lFileName);
            return mFileName;
        }

        /// <summary>
        /// Releases the name returned by the last ShowMSSaveFileDialog.
        /// </summary>
        public static void FreeString()
        {
            Marshal.FreeHGlobal(mFileName);
            mFileName = IntPtr.Zero;
        }
    }
}
