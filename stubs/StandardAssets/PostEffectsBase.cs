// Stand-in for PostEffectsBase, the base class of the game engine's standard image-effect assets:
// only the members that NormalFilterAA calls or overrides.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void OnEnable()
	{
	}

	public virtual void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
	}

	public virtual void CreateMaterials()
	{
	}

	/// <summary>
	/// True for a shader that is there and supported on this device.
	/// </summary>
	public bool CheckShader(Shader shader)
	{
		return shader && shader.isSupported;
	}
}
