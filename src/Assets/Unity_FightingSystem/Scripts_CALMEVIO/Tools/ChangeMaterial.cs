/*
 * Swaps this object's shared material for a new material built from the shader named by
 * ShaderName, keeping the original's name with a "_Temp" suffix and its texture.
 */
using UnityEngine;
[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Tools/ChangeMaterial")]
public class ChangeMaterial : MonoBehaviour {
	
	
	
	public Texture2D Tex;
	public Material OriginalMat;
	private Material InstanceMat;
	
	public string ShaderName = "Unlit/Transparent Cutout";
	
	
	 
	public void Start () {
		
		if(transform.renderer)
		{
			if(!OriginalMat) OriginalMat = transform.renderer.sharedMaterial;
			// The `as` cast leaves Tex null for a texture that is not a Texture2D, and then the
			// new material gets no texture.
			if(!Tex) Tex = OriginalMat.mainTexture as Texture2D;
		}
		
		if(OriginalMat)
		{
			var shader = Shader.Find(ShaderName);
		   InstanceMat = new Material (shader);
		   InstanceMat.name = OriginalMat.name + "_Temp";
		   transform.renderer.sharedMaterial = InstanceMat;
		   
		   if(Tex) InstanceMat.mainTexture = Tex;
		}
	}
	
	
  
}
