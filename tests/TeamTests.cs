using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Puts a scene script's static fields back as they were when it was made, since they outlive the
/// script's scene in the one test process. The receiver's thread and sockets are left alone: the
/// script sets them on its own thread, and quitting must close the current ones.
/// </summary>
internal sealed class ScriptStatics : IDisposable
{
	private readonly Dictionary<FieldInfo, object> mSaved = new Dictionary<FieldInfo, object>();

	public ScriptStatics(View view)
	{
		foreach (FieldInfo lField in view.Script.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!lField.IsLiteral && !lField.IsInitOnly && lField.FieldType != typeof(UdpClient) && lField.FieldType != typeof(Thread))
			{
				mSaved[lField] = lField.GetValue(null);
			}
		}
	}

	public void Dispose()
	{
		foreach (KeyValuePair<FieldInfo, object> lSaved in mSaved)
		{
			lSaved.Key.SetValue(null, lSaved.Value);
		}
	}
}

public class TeamTests
{
	public static IEnumerable<object[]> TeamScripts()
	{
		foreach (string lName in new[] { "BaskScript", "HandScript", "SoccerScript" })
		{
			yield return new object[] { lName };
		}
	}

	/// <summary>
	/// A PNG file width pixels wide and 2 high, so a texture made from it tells which file it came from.
	/// </summary>
	private static string Png(string directory, int width)
	{
		string lPath = Path.Combine(directory, width + ".png");
		using (Bitmap lBitmap = new Bitmap(width, 2))
		{
			lBitmap.Save(lPath, ImageFormat.Png);
		}
		return lPath;
	}

	private static Vector3 Facing(string tag)
	{
		return View.Tagged(tag)[0].transform.forward;
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void TexturesLogosAndTextColoursDressTeamsAndPlates(string script)
	{
		string lImages = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		using (View lView = new View(script))
		using (new ScriptStatics(lView))
		{
			// Types 1 and 2 are the field player and the goalkeeper; BaskScript has no goalkeeper.
			lView.Send("add|1|1|0|0|0|90|0|10-Ann");
			lView.Send("add|2|1|1|0|0|90|1|7-Bo");
			lView.Send("add|3|2|2|0|0|90|0|1-Cy");
			lView.Send("add|4|2|3|0|0|90|1|12-Di");
			for (int lSlot = 0; lSlot < 6; lSlot++)
			{
				lView.Send("texture|" + Png(lImages, lSlot + 1) + "|" + lSlot);
			}
			lView.Send("texture|" + Path.Combine(lImages, "no-such-kit.png") + "|0");
			lView.Send("logo|" + Png(lImages, 7) + "|0");
			lView.Send("logo|" + Png(lImages, 8) + "|1");
			lView.Send("tcolor|0|255|102|0");
			lView.Send("tcolor|1|0|51|255");

			string[] lTags = { "Jogador|Home", "Jogador|Away", "Goleiro|Home", "Goleiro|Away" };
			int lDressed = 0;
			for (int i = 0; i < lTags.Length; i++)
			{
				foreach (GameObject lPlayer in View.Tagged(lTags[i]))
				{
					Assert.Equal(i + 1, lPlayer.GetComponentInChildren<Renderer>().material.mainTexture.width);
					lDressed++;
				}
			}
			Assert.Equal(script == "BaskScript" ? 2 : 4, lDressed);
			// NewBehaviourScript keeps the away plates in style 39, the others in 40.
			int lAwayPlate = script == "NewBehaviourScript" ? 39 : 40;
			GUIStyle[] lStyles = ((GUISkin)lView.Field("mGUISkin")).customStyles;
			Assert.Equal(5, lStyles[37].normal.background.width);
			Assert.Equal(6, lStyles[lAwayPlate].normal.background.width);
			Assert.Equal(7, lStyles[35].normal.background.width);
			Assert.Equal(8, lStyles[36].normal.background.width);
			Assert.Equal(new[] { 1f, 0.4f, 0f }, new[] { lStyles[38].normal.textColor.r, lStyles[38].normal.textColor.g, lStyles[38].normal.textColor.b });
			Assert.Equal(new[] { 0f, 0.2f, 1f }, new[] { lStyles[lAwayPlate].normal.textColor.r, lStyles[lAwayPlate].normal.textColor.g, lStyles[lAwayPlate].normal.textColor.b });
		}
		Directory.Delete(lImages, true);
	}

	[Theory]
	[MemberData(nameof(TeamScripts))]
	public void NameNumberShowTeamAndFlipCommandsReachTheTeams(string script)
	{
		using (View lView = new View(script))
		using (new ScriptStatics(lView))
		{
			lView.Send("add|1|1|0|0|0|90|0|10-Ann");
			lView.Send("add|2|1|1|0|0|90|1|7-Bo");
			lView.Send("name|0|true");
			lView.Send("number|0|false");
			lView.Send("name|1|true");
			lView.Send("number|1|true");
			List<string> lPlates = GUI.drawn.ConvertAll(d => d.text);
			Assert.Contains("Ann", lPlates);
			Assert.Contains("7-Bo", lPlates);

			Renderer lHome = View.Tagged("Jogador|Home")[0].GetComponentInChildren<Renderer>();
			lView.Send("show_team|0|false");
			Assert.False(lHome.enabled);
			Assert.DoesNotContain("Ann", GUI.drawn.ConvertAll(d => d.text));
			Assert.True(View.Tagged("Jogador|Away")[0].GetComponentInChildren<Renderer>().enabled);
			lView.Send("show_team|0|true");
			Assert.True(lHome.enabled);

			// Home side 0 is flipped and 1 unflipped; the away team has them the other way round.
			float lHomeX = Facing("Jogador|Home").x;
			float lAwayX = Facing("Jogador|Away").x;
			lView.Send("flip|0|0");
			lView.Send("flip|0|0");
			Assert.Equal(-lHomeX, Facing("Jogador|Home").x, 3);
			Assert.Equal(lAwayX, Facing("Jogador|Away").x, 3);
			lView.Send("flip|0|1");
			Assert.Equal(lHomeX, Facing("Jogador|Home").x, 3);
			lView.Send("flip|1|1");
			Assert.Equal(-lAwayX, Facing("Jogador|Away").x, 3);
			lView.Send("flip|1|0");
			Assert.Equal(lAwayX, Facing("Jogador|Away").x, 3);
		}
	}

	/// <summary>
	/// The home flip arrows start with the right one lit; each click on the unlit one mirrors the
	/// home team once.
	/// </summary>
	[Fact]
	public void NewBehaviourScriptHomeArrowsFlipOnlyOnAClick()
	{
		using (View lView = new View("NewBehaviourScript"))
		using (new ScriptStatics(lView))
		{
			// A fresh player's start values; the static fields may hold an earlier view's state.
			foreach (string lFlag in new[] { "mFlipHomeTeamLeft", "mFlipHomeTeamRight", "mFlipHomeTeam" })
			{
				lView.Script.GetType().GetField(lFlag, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, lFlag == "mFlipHomeTeamRight");
			}
			GUIStyle[] lStyles = ((GUISkin)lView.Field("mGUISkin")).customStyles;
			Func<int, GUI.Drawn> lArrow = s => GUI.drawn.Find(d => d.style == lStyles[s]);
			lView.Frame(2);
			Assert.Equal(new[] { 0f, 1f }, new[] { lArrow(30).value, lArrow(32).value });
			lView.Send("add|1|1|0|0|0|90|0|10-Ann");
			Assert.Equal(1f, Facing("Jogador|Home").x, 3);

			foreach (int lStyle in new[] { 30, 32 })
			{
				View.PointAt(lArrow(lStyle).rect);
				lView.Frame();
				Input.SetMouseButton(true);
				lView.Frame();
				Input.SetMouseButton(false);
				lView.Frame(2);
				Assert.Equal(lStyle == 30 ? -1f : 1f, Facing("Jogador|Home").x, 3);
				Assert.Equal(lStyle == 30 ? 1f : 0f, lArrow(30).value);
				Assert.Equal(lStyle == 30 ? 0f : 1f, lArrow(32).value);
			}
		}
	}

	[Fact]
	public void DemoPutsTheDemoTextureOnThePitchBoards()
	{
		using (View lView = new View("SoccerScript"))
		{
			lView.Send("demo");
			object lDemo = lView.Field("mDemoTexture");
			foreach (string lMesh in new[] { "002", "003", "011", "014", "016", "026" })
			{
				Renderer lBoard = GameObject.Find("soccerfield_field." + lMesh).renderer;
				Assert.Same(lDemo, lBoard.material.mainTexture);
			}
			Assert.All(GameObject.Find("soccerfield_field.014").renderer.materials, m => Assert.Same(lDemo, m.mainTexture));
		}
	}
}
