/*
 * Checks, for each scene script, that an add command with team token 0 yields exactly one
 * home-tagged player at the sent x and z.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void AddCommandIsAnsweredAndPlacesThePlayer(string script)
	{
		using (View lView = new View(script))
		{
			// Type 1 is the field player in each script's ItemType.
			lView.Send("add|1|1|1.5|0|-2|90|0|10-Ann");
			GameObject[] lPlayers = View.Tagged("Jogador|Home");
			Assert.Single(lPlayers);
			Assert.Equal(1.5f, lPlayers[0].transform.position.x, 3);
			Assert.Equal(-2f, lPlayers[0].transform.position.z, 3);
		}
	}
}
