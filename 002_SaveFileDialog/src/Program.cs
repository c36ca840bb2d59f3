using System;
using System.Windows.Forms;

namespace SaveFileDialog
{
    /// <summary>
    /// Starts the test form.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new teste());
        }
    }
}
