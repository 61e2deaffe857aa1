/*
 * Adds a glow post-process to the attached camera using passes of a material built from
 * glowEffect. OnEnable creates the material and, unless useSimpleGlow is set, a 256 by 256 target
 * bound to the shader's _Glow texture. OnRenderImage then renders pass 2 into that target before
 * pass 0 writes the screen, or uses pass 4 alone in simple mode. OnDisable releases both objects,
 * and the next OnEnable rebuilds them.
 */
using UnityEngine;

[AddComponentMenu ("UrbanReignSystem/ImageEffect/Glow")]
[RequireComponent(typeof(Camera))]
public class Glow : MonoBehaviour {
	
	private Material glowMaterial;
	
	public Shader glowEffect;
	public bool useSimpleGlow;
	public float blurSpread = 1f;
	public float glowMultiplier = 1.2f;
	public Color glowColorMultiplier = Color.white;
	
	private RenderTexture blur;
	
	public virtual void Reset () {
		// Unity calls Reset when the component is added or reset in the editor, and this fills in
		// the shader by name.
		glowEffect = Shader.Find("CALMEVIO/Glow/ReadOnly/GlowEffect");
	}
	
	public virtual void OnEnable ()
	{
		glowMaterial = new Material(glowEffect);
		if(useSimpleGlow == false)
		{
			blur = new RenderTexture(256,256,0,RenderTextureFormat.ARGB32);
			blur.wrapMode = TextureWrapMode.Clamp;
			blur.useMipMap = false;
			blur.filterMode = FilterMode.Bilinear;
			blur.Create();
			
			//set the value of glow texture to be the same as the render texture 
			glowMaterial.SetTexture("_Glow", blur);
			
		}
		
		// These values are pushed only here, so edits to them take effect after the component is
		// enabled again.
		glowMaterial.SetFloat("_BlurSpread", blurSpread);
		glowMaterial.SetFloat("_GlowMultiplier", glowMultiplier);
		glowMaterial.SetColor("_GlowColorMultiplier", glowColorMultiplier);
	}
	
	public virtual void OnDisable () {
		glowMaterial.mainTexture = null;
		camera.targetTexture = null;
		DestroyObject(blur);
		DestroyObject(glowMaterial);
	}
	
	public virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {
		calculateGlow (source, destination);
	}
	
	public virtual void calculateGlow(RenderTexture source, RenderTexture destination) {
		if(useSimpleGlow == false)
		{
			Graphics.Blit(source, blur, glowMaterial, 2);
			Graphics.Blit(source, destination, glowMaterial, 0);
		}
		else
			Graphics.Blit (source, destination, glowMaterial, 4);
	}
	
}
