using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Image Effects/NormalFilterAA")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class NormalFilterAA : PostEffectsBase {
	public Shader edgeDetectHqShader;

	private Material _edgeDetectHqMaterial;
	
	public bool debug = true;
	public float sensitivityDepth = 100f;

	public override void CreateMaterials() {
		if (!_edgeDetectHqMaterial) {
			if (!CheckShader(edgeDetectHqShader)) {
				enabled = false;
				return;
			}
			_edgeDetectHqMaterial = new Material(edgeDetectHqShader);
			// Keeps the material out of the hierarchy and the saved scene.
			_edgeDetectHqMaterial.hideFlags = HideFlags.HideAndDontSave;
		}

		if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
			this.enabled = false;
	}

	public override void Start() {
		CreateMaterials();
	}

	public override void OnEnable() {
		// Adds depth to the camera's existing texture modes rather than replacing them; the shader
		// reads scene depth and gets none without this.
		camera.depthTextureMode |= DepthTextureMode.Depth;
	}

	// Called by camera to apply image effect
	public override void OnRenderImage(RenderTexture source, RenderTexture destination) {
		// Runs every frame so a missing or destroyed material is recreated before use. Without one
		// (no supported shader) the image is passed on unfiltered.
		CreateMaterials();
		if (!_edgeDetectHqMaterial) {
			Graphics.Blit(source, destination);
			return;
		}

		if (debug) _edgeDetectHqMaterial.SetFloat("_debug",1f);
		else _edgeDetectHqMaterial.SetFloat("_debug",0);
		_edgeDetectHqMaterial.SetFloat("_texWidth", Screen.width);
		_edgeDetectHqMaterial.SetFloat("_texHeight", Screen.height);
		_edgeDetectHqMaterial.SetFloat("sensitivity",sensitivityDepth);
		Graphics.Blit(source, destination, _edgeDetectHqMaterial);
	}
}
