using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The players' name labels: where and in which style they are drawn, and what the name and
/// number toggles, commands and the N and M keys let show.
/// </summary>
public class LabelTests
{
	/// <summary>
	/// The label texts the last OnGUI pass drew (boxes in the label styles 37 to 42), in order.
	/// </summary>
	private static string[] Labels()
	{
		return Boxes().Select(d => d.text).ToArray();
	}

	private static GUI.Drawn[] Boxes()
	{
		return GUI.drawn.Where(d => d.kind == "Box" && d.style != null && new[] { 37, 38, 39, 40, 41, 42 }.Any(i => d.style.name == "customStyles" + i)).ToArray();
	}

	/// <summary>
	/// Moves player id to a point on the ground straight ahead of the camera at this distance.
	/// </summary>
	private static Vector3 MoveAhead(View view, int id, GameObject player, float distance)
	{
		Transform lCamera = Camera.mainCamera.transform;
		Vector3 lAhead = new Vector3(lCamera.forward.x, 0, lCamera.forward.z);
		lAhead = lAhead / lAhead.magnitude;
		float lRise = lCamera.position.y - player.transform.position.y;
		Vector3 lSpot = lCamera.position + lAhead * (float)Math.Sqrt(distance * distance - lRise * lRise);
		view.Send(FormattableString.Invariant($"move|{id}|{lSpot.x}|0|{lSpot.z}"));
		return player.transform.position;
	}

	/// <summary>
	/// Sets a team's name and number flags: by command where the script takes them, else by its
	/// toolbar toggles (styles 28 and 29, home first).
	/// </summary>
	private static void Show(View view, string script, int team, bool name, bool number)
	{
		if (script != "NewBehaviourScript")
		{
			view.Send("name|" + team + "|" + name);
			view.Send("number|" + team + "|" + number);
			return;
		}
		string lSide = team == 0 ? "Home" : "Away";
		if ((bool)view.Field("mShow" + lSide + "TeamName") != name)
		{
			ItemTests.ClickStyled(view, "customStyles28", team);
		}
		if ((bool)view.Field("mShow" + lSide + "TeamNumbers") != number)
		{
			ItemTests.ClickStyled(view, "customStyles29", team);
		}
	}

	[Theory]
	[InlineData("BaskScript", 7.5f, 8.5f, 9.5f)]
	[InlineData("HandScript", 7.5f, 8.5f, 9.5f)]
	[InlineData("SoccerScript", 160f, 235f, 250f)]
	[InlineData("NewBehaviourScript", 90f, 150f, 250f)]
	public void LabelSitsAboveItsPlayerInTheStyleOfItsDistance(string script, float near, float middle, float far)
	{
		using (View lView = new View(script))
		{
			Show(lView, script, 0, false, true);
			lView.Send("add|1|1|0|0|0|0|0|10-Ann");
			GameObject lPlayer = View.Tagged("Jogador|Home")[0];
			float[] lDistances = { near, middle, far };
			int lOffset = (int)lView.Script.GetType().GetField("PLAYER_NAME_Y_OFFSET").GetValue(null);
			GUISkin lSkin = (GUISkin)lView.Field("mGUISkin");
			for (int i = 0; i < 3; i++)
			{
				Vector3 lAnchor = Camera.mainCamera.WorldToScreenPoint(MoveAhead(lView, 1, lPlayer, lDistances[i]));
				GUI.Drawn lLabel = Boxes().Single();
				Assert.Equal("10", lLabel.text);
				Assert.Equal(lAnchor.x, lLabel.rect.x + lLabel.rect.width / 2, 3);
				Assert.Equal(Screen.height - lAnchor.y - lOffset, lLabel.rect.y + lLabel.rect.height, 3);
				// NewBehaviourScript keeps its number style and steps the font by distance.
				if (script == "NewBehaviourScript")
				{
					Assert.Same(lView.Field(new[] { "mNearFont", "mMediumFont", "mFarFont" }[i]), lLabel.style.font);
				}
				else
				{
					Assert.Same(lSkin.customStyles[37 + i], lLabel.style);
				}
			}
			lView.Send("remove|1");
			Assert.Empty(Labels());
			Show(lView, script, 0, false, script != "NewBehaviourScript");
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void KeysTogglesAndCommandsChooseWhatShows(string script)
	{
		using (View lView = new View(script))
		{
			Show(lView, script, 0, false, true);
			Show(lView, script, 1, false, true);
			lView.Send("add|1|1|0|0|0|0|0|10-Ann");
			lView.Send("add|2|1|0|0|0|0|1|7-Bob");
			GameObject[] lPlayers = { View.Tagged("Jogador|Home")[0], View.Tagged("Jogador|Away")[0] };
			// Both stand where the camera sees them.
			float lDistance = script == "BaskScript" || script == "HandScript" ? 8.5f : 150f;
			MoveAhead(lView, 1, lPlayers[0], lDistance);
			MoveAhead(lView, 2, lPlayers[1], lDistance + 1);
			Assert.Equal(new[] { "10", "7" }, Labels());
			Input.PressKey(KeyCode.N);
			lView.Frame();
			Assert.Equal(new[] { "10-Ann", "7" }, Labels());
			Input.PressKey(KeyCode.M);
			lView.Frame();
			Assert.Equal(new[] { "10-Ann", "7-Bob" }, Labels());
			// The home team's number toggle on the toolbar.
			if (script == "NewBehaviourScript")
			{
				ItemTests.ClickStyled(lView, "customStyles29", 0);
			}
			else
			{
				lView.Click(ItemTests.Tooltip(lView, 21));
				lView.Frame();
			}
			Assert.Equal(new[] { "Ann", "7-Bob" }, Labels());
			if (script != "NewBehaviourScript")
			{
				lView.Send("name|0|false");
				lView.Send("number|1|false");
				Assert.Equal(new[] { "Bob" }, Labels());
			}
			Show(lView, script, 0, false, script != "NewBehaviourScript");
			Show(lView, script, 1, false, script != "NewBehaviourScript");
		}
	}
}
