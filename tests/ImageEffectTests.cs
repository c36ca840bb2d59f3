using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ImageEffectTests
{
	// The stand-in's render clears to the engine's default camera background, opaque.
	private const int CLEAR_ARGB = unchecked((int)0xFF314D79);

	[Fact]
	public void FrameRendersTheEnabledCameraThroughItsEffect()
	{
		using (View lView = new View("SoccerScript"))
		{
			NormalFilterAA lEffect = GameObject.Find("Camera0").GetComponent<NormalFilterAA>();
			Assert.True(lEffect.enabled);
			Assert.Equal(DepthTextureMode.Depth, lEffect.camera.depthTextureMode);
			Material lMaterial = (Material)typeof(NormalFilterAA).GetField("_edgeDetectHqMaterial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lEffect);
			Assert.Equal(Screen.width, lMaterial.GetFloat("_texWidth"));
			// The effect's destination, which its Blit filled from the cleared source, is what the screen shows.
			Assert.True(PlayerLoop.ScreenPixels.All(p => p == CLEAR_ARGB));
		}
	}

	[Fact]
	public void EffectWithoutShaderTurnsItselfOffAndTheCameraStillRenders()
	{
		using (View lView = new View("SoccerScript"))
		{
			GameObject lCamera = GameObject.Find("Camera0");
			Object.Destroy(lCamera.GetComponent<NormalFilterAA>());
			NormalFilterAA lEffect = lCamera.AddComponent<NormalFilterAA>();
			PlayerLoop.ScreenPixels[0] = 0;
			lView.Frame();
			Assert.False(lEffect.enabled);
			Assert.True(PlayerLoop.ScreenPixels.All(p => p == CLEAR_ARGB));
		}
	}
}
