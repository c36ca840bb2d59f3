using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class DisplayTests
{
	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void ResolutionIsAckedAfterTheChangeAndTheLayoutFollowsTheWidth(string script)
	{
		using (View lView = new View(script))
		{
			lView.Post("resolution|1000|700");
			// While no frame runs the size cannot change, so no ack may come yet.
			Thread.Sleep(300);
			Assert.Equal(0, lView.AcksWaiting);
			lView.AwaitAck("resolution|1000|700");
			Assert.Equal(1000, Screen.width);
			Assert.Equal(700, Screen.height);

			// At exactly 1000 pixels the toolbar is the one of the 1000 band, whichever width came
			// before.
			lView.Frame();
			List<Rect> lToolbar = GUI.drawn.Select(d => d.rect).ToList();
			lView.Send("resolution|900|700");
			Assert.NotEqual(lToolbar, GUI.drawn.Select(d => d.rect).ToList());
			lView.Send("resolution|1000|700");
			Assert.Equal(lToolbar, GUI.drawn.Select(d => d.rect).ToList());
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void QualityAndLanguageAreSwitched(string script)
	{
		using (View lView = new View(script))
		{
			try
			{
				lView.Send("quality|5");
				Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);

				// The tooltip under the mouse is in the language asked for; an unknown language
				// keeps it.
				string lSideCamera = ((string[])lView.Field("mLabels_ptBr"))[1];
				lView.Send("lang|1");
				View.PointAt(View.Control(lSideCamera).rect);
				lView.Send("lang|7");
				Assert.Contains(GUI.drawn, d => d.kind == "Box" && d.text == lSideCamera);
			}
			finally
			{
				lView.Send("quality|3");
			}
		}
	}

	[Theory]
	[InlineData("BaskScript")]
	[InlineData("HandScript")]
	[InlineData("SoccerScript")]
	public void UiFalseHidesTheToolbarButNotTheLabels(string script)
	{
		using (View lView = new View(script))
		{
			try
			{
				lView.Send("add|1|1|0|0|5|0|0|10-Ann");
				Assert.Contains(GUI.drawn, d => d.kind == "Toggle");
				// By default a label shows the number.
				int lLabels = GUI.drawn.Count(d => d.text == "10");
				Assert.True(lLabels > 0);
				lView.Send("ui|false");
				Assert.DoesNotContain(GUI.drawn, d => d.kind == "Toggle" || d.kind == "RepeatButton" || d.kind == "Button");
				Assert.Equal(lLabels, GUI.drawn.Count(d => d.text == "10"));
			}
			finally
			{
				lView.Send("ui|true");
			}
		}
	}

	/// <summary>
	/// The home panel starts one gap after the rotate buttons, as the scripts' table gives it.
	/// </summary>
	[Theory]
	[InlineData("BaskScript")]
	[InlineData("HandScript")]
	[InlineData("SoccerScript")]
	public void HomePanelFollowsTheRotateButtons(string script)
	{
		using (View lView = new View(script))
		{
			lView.Frame();
			Rect lRotateRight = View.Control(((string[])lView.Field("mLabels_enUs"))[(int)lView.Field("TXT_ROTATE_CAMERA_RIGHT")]).rect;
			Rect lHomePanel = GUI.drawn.Find(d => d.style.name == "customStyles27").rect;
			float lGap = ((float[])lView.Field("mCurrentGuiPositions"))[(int)lView.Field("GUI_TEAM_LEFT_FRAME_LEFT")] * Screen.width / 1280f;
			Assert.Equal(lRotateRight.x + lRotateRight.width + Math.Max(2, lGap), lHomePanel.x, 3);
		}
	}
}
