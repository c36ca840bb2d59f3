using System;
using System.Drawing;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The export button of each scene script: the save dialog is answered as a person would, and the
/// screen is written as a PNG at the name given.
/// </summary>
public class ExportTests : IDisposable
{
	private readonly string mDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

	public void Dispose()
	{
		Directory.Delete(mDirectory, true);
	}

	/// <summary>
	/// The export button on the last OnGUI pass, or null while the toolbar is hidden. NewBehaviourScript
	/// gives it no tooltip, so it is found there by its style.
	/// </summary>
	private static GUI.Drawn ExportButton(View view)
	{
		if (view.Script.GetType().Name == "NewBehaviourScript")
		{
			GUIStyle lStyle = ((GUISkin)view.Field("mGUISkin")).customStyles[34];
			return GUI.drawn.Find(d => d.style == lStyle);
		}
		return GUI.drawn.Find(d => d.tooltip == "Click to export 3D-view as image");
	}

	/// <summary>
	/// Clicks the export button with the dialog's answer ready and runs the frame in which LateUpdate
	/// opens the dialog.
	/// </summary>
	private static void Export(View view, string answer)
	{
		using (System.Windows.Forms.Timer lAnswer = DialogAnswer.Start(answer))
		{
			View.PointAt(ExportButton(view).rect);
			view.Frame();
			Input.SetMouseButton(true);
			view.Frame();
			Input.SetMouseButton(false);
			view.Frame(2);
			Assert.False(lAnswer.Enabled, "the dialog was not shown");
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void ExportWritesTheScreenAsPngAtTheChosenNameTwice(string script)
	{
		using (View lView = new View(script))
		{
			lView.Send("appdir|" + mDirectory);
			// The dialog adds ".png" where the name leaves it out. The first image goes to a folder the
			// dialog does not list: for a PNG it lists, Mono's dialog draws a thumbnail on a thread that
			// holds a lock while it waits for the UI thread, and the Save click can then deadlock on it.
			string lFirst = Path.Combine(Directory.CreateDirectory(Path.Combine(mDirectory, "first")).FullName, "shot");
			Export(lView, lFirst);
			Assert.Null(ExportButton(lView));
			lView.Frame(2);
			Assert.NotNull(ExportButton(lView));
			Export(lView, "again.png");
			lView.Frame(2);
			foreach (string lPath in new[] { lFirst + ".png", Path.Combine(mDirectory, "again.png") })
			{
				using (Bitmap lImage = new Bitmap(lPath))
				{
					Assert.Equal(Screen.width, lImage.Width);
					Assert.Equal(Screen.height, lImage.Height);
					// The camera's render cleared the view to its background and the effect passed it on; the
					// pixels are read before the frame is shown, as the next frame starts blank.
					Assert.Equal(unchecked((int)0xFF314D79), lImage.GetPixel(0, 0).ToArgb());
				}
			}
		}
	}

	[Fact]
	public void CancelledExportWritesNothingAndBringsTheToolbarBack()
	{
		using (View lView = new View("SoccerScript"))
		{
			lView.Send("appdir|" + mDirectory);
			Export(lView, null);
			Assert.NotNull(ExportButton(lView));
			Assert.Empty(Directory.GetFiles(mDirectory));
		}
	}
}
