/*
 * Runs a Windows Forms message loop until the teste form closes.
 */
using System;
using System.Windows.Forms;

namespace SaveFileDialog
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded COM apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new teste());
        }
    }
}
