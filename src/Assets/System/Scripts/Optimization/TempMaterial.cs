/*
 * Gives the renderer its own copy of its material. Reset captures the current shared material and
 * its main texture, then GetMaterial clones the material, adds "_Temp" to its name and assigns the
 * copy back.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/TempMaterial")]
[System.Serializable]
public class TempMaterial : MonoBehaviour
{
	public Texture2D Tex;
	public Material OriginalMat;
	public Material InstanceMat;
	
	void  Reset (){
		if (transform.renderer) {
			OriginalMat = transform.renderer.sharedMaterial;
			Tex=(Texture2D)OriginalMat.mainTexture;
			GetMaterial();
		}
	}
	
		[ContextMenu("GetMaterial")]
	public void GetMaterial (){
		if (OriginalMat) {
			InstanceMat = Instantiate(OriginalMat) as Material;
			InstanceMat.name = OriginalMat.name + "_Temp";
			transform.renderer.sharedMaterial = InstanceMat;
			if(Tex)InstanceMat.mainTexture=Tex;
		}
	}
}
