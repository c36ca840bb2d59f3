using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// The settings file as LoadSettings reads it: the camera index, six lines (x, y, z, yaw, pitch,
	/// field of view) for each of cameras 0 to 8, four home lines (name, numbers, shown, flipped),
	/// the scale index and four away lines.
	/// </summary>
	private static List<string> Settings(string height, string camera, string[] home, string scale, string[] away)
	{
		List<string> lLines = new List<string> { camera };
		for (int i = 0; i < 9; i++)
		{
			lLines.AddRange(new[] { i.ToString(), height, "-2.5", (20 + i).ToString(), "-30", (40 + i).ToString() });
		}
		lLines.AddRange(home);
		lLines.Add(scale);
		lLines.AddRange(away);
		return lLines;
	}

	[Theory]
	[MemberData(nameof(TeamTests.TeamScripts), MemberType = typeof(TeamTests))]
	public void LoadAppliesTheFileAndEscapeWritesTheCurrentStateBack(string script)
	{
		string lFile = Path.GetTempFileName();
		using (View lView = new View(script))
		using (new ScriptStatics(lView))
		{
			// Inside each script's camera box (BaskScript and HandScript keep it 2 to 9 high).
			string lHeight = script == "SoccerScript" ? "12.5" : "5.5";
			lView.Send("add|1|1|0|0|0|90|0|10-Ann");
			GameObject lHome = View.Tagged("Jogador|Home")[0];
			Vector3 lScale = lHome.transform.localScale;
			float lFacing = lHome.transform.forward.x;
			File.WriteAllLines(lFile, Settings(lHeight, "2", new[] { "True", "False", "False", "True" }, "2", new[] { "True", "True", "True", "False" }));
			lView.Send("load|" + lFile);

			Camera lCamera = Camera.mainCamera;
			Assert.Equal("Camera2", lCamera.gameObject.name);
			Assert.Equal(new Vector3(2, float.Parse(lHeight, CultureInfo.InvariantCulture), -2.5f), lCamera.transform.position);
			Assert.Equal(42f, lCamera.fov);
			Assert.False(lHome.GetComponentInChildren<Renderer>().enabled);
			Assert.Equal(-lFacing, lHome.transform.forward.x, 3);
			Assert.True(lHome.transform.localScale.x > lScale.x);

			lView.Send("camera|0");
			lView.Send("show_team|0|true");
			lView.Send("flip|0|1");
			lView.Send("scale|0");
			lView.Send("number|1|false");
			Input.PressKey(KeyCode.Escape);
			lView.Frame();
			Assert.True(PlayerLoop.hasQuit);
			Assert.Equal(Settings(lHeight, "0", new[] { "True", "False", "True", "False" }, "0", new[] { "True", "False", "True", "False" }), File.ReadAllLines(lFile));
			Assert.True(EndingTests.ReceiverEnded(lView));
		}
		File.Delete(lFile);
	}
}
