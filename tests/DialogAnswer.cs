using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Answers the next modal file dialog as a person would. The timer must be started on the thread
/// that then opens the dialog: it waits until a form with accept and cancel buttons is open, then
/// types the file name into its focused box and presses the accept button, or presses the cancel
/// button when the name is null. Dispose the returned timer after the dialog has closed.
/// </summary>
internal static class DialogAnswer
{
    public static Timer Start(string fileNameOrNullToCancel)
    {
        Timer lTimer = new Timer();
        lTimer.Interval = 100;
        lTimer.Tick += delegate
        {
            Form lDialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.AcceptButton != null && f.CancelButton != null);
            if (lDialog == null)
                return;
            lTimer.Stop();
            if (fileNameOrNullToCancel == null)
                lDialog.CancelButton.PerformClick();
            else
            {
                lDialog.ActiveControl.Text = fileNameOrNullToCancel;
                lDialog.AcceptButton.PerformClick();
            }
        };
        lTimer.Start();
        return lTimer;
    }
}
