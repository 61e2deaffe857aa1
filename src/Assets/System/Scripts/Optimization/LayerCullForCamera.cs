/*
 * At Awake, fills a 32-entry per-layer cull distance table from LayerMaskDate and gives it to each
 * camera in Cameras; layers not listed stay 0, meaning the camera's far clip plane.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/LayerCullForCamera")]
[System.Serializable]
public class LayerCullForCamera : MonoBehaviour
{
	public layerDates[] LayerMaskDate;
	public Camera[] Cameras;
	public int AAAValue_L;
	public int AAAValue_l;
	public UnityScript.Lang.Array AAA_Array;
	public int s;
	public int camValue_L;
	public int camValue_l;
	public UnityScript.Lang.Array cam_Array;

	void Awake() {
        float[] distances = new float[32];
		for(int i=0;i<LayerMaskDate.Length;i++)
		{
			// LayerID must lie in 0..31 or this throws; an empty LayerMaskDate leaves every camera
			// untouched.
			distances[LayerMaskDate[i].LayerID]=LayerMaskDate[i].LayerDis;
			for(int j=0;j<Cameras.Length;j++)
			{
				Cameras[j].layerCullDistances=distances;
			}
		}

	}
}

[System.Serializable]
public class layerDates {
	public int LayerID;
	public float LayerDis=50;
}
