using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Items (add, move, remove) and the object scale, through each script's "add" types.
/// </summary>
public class ItemTests
{
	/// <summary>
	/// One "add" type of a script: its type code, the tag its object carries and the stem of its
	/// size and height tables (a ladder's size is X_Y, X_Y, Z).
	/// </summary>
	public class Item
	{
		public int type;
		public string tag;
		public string table;

		public bool person { get { return tag.Contains("|"); } }
	}

	public static List<Item> Items(string script)
	{
		string lOwn = script == "BaskScript" ? "BASK" : (script == "HandScript" ? "HAND" : "SOCCER");
		List<Item> lItems = new List<Item>();
		lItems.Add(new Item { type = 1, tag = "Jogador|Away", table = lOwn + "_PLAYER" });
		// BaskScript's type 2 is BASK_VOID, which places nothing.
		if (script != "BaskScript")
		{
			lItems.Add(new Item { type = 2, tag = "Goleiro|Away", table = lOwn + "_PLAYER" });
		}
		lItems.Add(new Item { type = 3, tag = "Bola", table = lOwn + "_BALL" });
		lItems.Add(new Item { type = 4, tag = "Cone", table = lOwn + "_CONE" });
		if (script == "NewBehaviourScript")
		{
			return lItems;
		}
		string[] lTags = { "DiscCone", "Stick", "FlagStick", "LadderH", "LadderV", "Ring" };
		string[] lTables = { "DISCCONE", "STICK", "FLAGSTICK", "LADDER", "LADDER", "RING" };
		for (int i = 0; i < lTags.Length; i++)
		{
			lItems.Add(new Item { type = 5 + i, tag = lTags[i], table = "SOCCER_" + lTables[i] });
		}
		for (int lType = 11; lType <= 13; lType++)
		{
			lItems.Add(new Item { type = lType, tag = "Coach|Away", table = lOwn + "_PLAYER" });
		}
		return lItems;
	}

	private static float Table(View view, string name, int scale)
	{
		FieldInfo lField = view.Script.GetType().GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
		return ((float[])lField.GetValue(null))[scale];
	}

	/// <summary>
	/// The object an item of this type was added as: it sits at x = type + 0.5.
	/// </summary>
	private static GameObject Placed(Item item)
	{
		return View.Tagged(item.tag).Single(o => Math.Abs(o.transform.position.x - (item.type + 0.5f)) < 1e-4);
	}

	private static void AssertYaw(float expected, GameObject obj)
	{
		Assert.True(Math.Abs(Math.IEEERemainder(obj.transform.eulerAngles.y - expected, 360)) < 0.01, obj.tag + " yaw " + obj.transform.eulerAngles.y);
	}

	private static void AssertScale(View view, List<Item> items, int scale)
	{
		foreach (Item lItem in items)
		{
			GameObject lObject = Placed(lItem);
			float lSize = Table(view, lItem.table + (lItem.table.EndsWith("LADDER") ? "_SCALE_X_Y" : "_SCALE"), scale);
			float lDepth = lItem.table.EndsWith("LADDER") ? Table(view, "SOCCER_LADDER_SCALE_Z", scale) : lSize;
			Assert.True(lObject.transform.localScale == new Vector3(lSize, lSize, lDepth), lItem.tag + " size " + lObject.transform.localScale);
			Assert.True(lObject.transform.position == new Vector3(lItem.type + 0.5f, Table(view, lItem.table + "_HEIGHT", scale), -lItem.type), lItem.tag + " at " + lObject.transform.position);
		}
	}

	/// <summary>
	/// A click on a toolbar control found by its skin style; NewBehaviourScript's toolbar reuses
	/// the camera tooltips, so its controls are told apart by style and order.
	/// </summary>
	internal static void ClickStyled(View view, string style, int nth)
	{
		View.PointAt(GUI.drawn.Where(d => d.kind == "Toggle" && d.style.name == style).ElementAt(nth).rect);
		view.Frame();
		Input.SetMouseButton(true);
		view.Frame();
		Input.SetMouseButton(false);
		view.Frame(2);
	}

	public static string Tooltip(View view, int index)
	{
		return ((string[])view.Field("mCurrentLabels"))[index];
	}

	/// <summary>
	/// "scale|n" where the script takes it; NewBehaviourScript only has its toolbar toggles.
	/// </summary>
	private static void SetScale(View view, string script, int scale)
	{
		if (script == "NewBehaviourScript")
		{
			ClickStyled(view, "customStyles" + (24 + scale), 0);
			return;
		}
		view.Send("scale|" + scale);
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void AddPlacesEachItemTypeAtTheCurrentScaleAndScaleResizesThem(string script)
	{
		string lKit = Path.Combine(Path.GetTempPath(), "itemtests-kit.png");
		using (Bitmap lBitmap = new Bitmap(2, 3))
		{
			lBitmap.Save(lKit, ImageFormat.Png);
		}
		List<Item> lItems = Items(script);
		using (View lView = new View(script))
		{
			lView.Send("texture|" + lKit + "|1");
			lView.Send("texture|" + lKit + "|3");
			SetScale(lView, script, 1);
			foreach (Item lItem in lItems)
			{
				// Token 8 is a label for players and an "R G B" colour for disc cones and rings.
				lView.Send("add|" + lItem.type + "|" + lItem.type + "|" + (lItem.type + 0.5f) + "|9|" + (-lItem.type) + "|30|1|" + (lItem.type == 5 || lItem.type == 10 ? "255 0 51" : "7-Ann"));
			}
			// An id in use is ignored: no second ball appears.
			lView.Send("add|1|3|50|0|50|0");
			Assert.Single(View.Tagged("Bola"));
			AssertScale(lView, lItems, 1);
			foreach (Item lItem in lItems.Where(i => i.person))
			{
				AssertYaw(30, Placed(lItem));
			}
			Assert.Same(lView.Field("mAwayTeamTexture"), Placed(lItems[0]).GetComponentInChildren<UnityEngine.Renderer>().material.mainTexture);
			Assert.NotNull(lView.Field("mAwayTeamTexture"));
			if (script != "BaskScript")
			{
				Assert.Same(lView.Field("mGKAwayTeamTexture"), Placed(lItems[1]).GetComponentInChildren<UnityEngine.Renderer>().material.mainTexture);
			}
			foreach (Item lItem in lItems.Where(i => i.type == 5 || i.type == 10))
			{
				UnityEngine.Color lColor = Placed(lItem).GetComponentInChildren<UnityEngine.Renderer>().material.color;
				Assert.Equal(new[] { 1f, 0f, 0.2f }, new[] { lColor.r, lColor.g, lColor.b });
			}

			// The toolbar's large toggle, then back to small as the editor asks.
			if (script == "NewBehaviourScript")
			{
				ClickStyled(lView, "customStyles26", 0);
			}
			else
			{
				lView.Click(Tooltip(lView, 27));
				lView.Frame();
			}
			AssertScale(lView, lItems, 2);
			SetScale(lView, script, 0);
			AssertScale(lView, lItems, 0);
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void AddNegatesTheYawWhileTheTeamIsFlipped(string script)
	{
		List<Item> lPeople = Items(script).Where(i => i.person).ToList();
		using (View lView = new View(script))
		{
			// Away side 1 is flipped; NewBehaviourScript flips with the away team's right arrow.
			if (script == "NewBehaviourScript")
			{
				ClickStyled(lView, "customStyles32", 1);
			}
			else
			{
				lView.Send("flip|1|1");
			}
			foreach (Item lItem in lPeople)
			{
				lView.Send("add|" + lItem.type + "|" + lItem.type + "|" + (lItem.type + 0.5f) + "|0|0|30|1|7-Ann");
				AssertYaw(-30, Placed(lItem));
			}
			if (script == "NewBehaviourScript")
			{
				ClickStyled(lView, "customStyles30", 1);
			}
			else
			{
				lView.Send("flip|1|0");
			}
			Assert.False((bool)lView.Field("mFlipAwayTeam"));
		}
	}

	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void MoveKeepsTheHeightAndRemoveDeletesTheObject(string script)
	{
		using (View lView = new View(script))
		{
			lView.Send("add|1|1|1|0|2|0|1|7-Ann");
			// A player with a team and no label.
			lView.Send("add|2|1|3|0|4|0|1");
			float lHeight = View.Tagged("Jogador|Away")[0].transform.position.y;
			lView.Send("move|1|5|100|6");
			lView.Send("move|2|7|100|8");
			Assert.Equal(new[] { new Vector3(5, lHeight, 6), new Vector3(7, lHeight, 8) }, View.Tagged("Jogador|Away").Select(o => o.transform.position).OrderBy(p => p.x));
			lView.Send("remove|1");
			lView.Send("remove|2");
			Assert.Empty(View.Tagged("Jogador|Away"));
		}
	}
}
