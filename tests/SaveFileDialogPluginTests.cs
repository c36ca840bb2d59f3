/*
 * Drives the native save dialog end to end. ShowDialog calls the exported function with a PNG
 * filter and a per-test temp folder as start directory, copies the returned ANSI text, then calls
 * FreeString. DialogAnswer.Start stays open around each call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

/// <summary>
/// Calls the save-dialog plug-in through its native library, declared as the view's scripts
/// declare it, and answers the dialog as a person would.
/// </summary>
public class SaveFileDialogPluginTests : IDisposable
{
    [DllImport("SaveFileDialog", EntryPoint = "ShowMSSaveFileDialog", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
    private static extern IntPtr ShowMSSaveFileDialog(string lpInitialDirectory, string lpFileExtensionFilter, string lpTitle, int filterIndex, bool addExtension, bool overwritePrompt, bool restoreDirectory);

    [DllImport("SaveFileDialog")]
    private static extern void FreeString();

    private readonly string mDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose()
    {
        Directory.Delete(mDirectory, true);
    }

    private string ShowDialog()
    {
        string lFileName = Marshal.PtrToStringAnsi(ShowMSSaveFileDialog(mDirectory, "png files (*.png)|*.png", "Save 3D Image as", 1, true, true, true));
        // The text was already copied into a managed string, so freeing the native buffer here
        // leaves the result intact.
        FreeString();
        return lFileName;
    }

    [Fact]
    public void SaveReturnsTheTypedNameWithTheFilterExtension()
    {
        using (DialogAnswer.Start("shot"))
            Assert.Equal(Path.Combine(mDirectory, "shot.png"), ShowDialog());
    }

    [Fact]
    public void CancelReturnsAnEmptyStringNotANullPointer()
    {
        // A null pointer would make PtrToStringAnsi return null and fail this equality.
        using (DialogAnswer.Start(null))
            Assert.Equal(string.Empty, ShowDialog());
    }
}
