using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/AndroidSet")]
public class AndroidSet : MonoBehaviour {
	
	private float times;
	
	private int screenWight;
	private int screenHeight;
	
	private int designWeight;
	private int designheight;
	
	private float ratio;
	
	private int graphicsMemorySize;
	
	public string info;

	 
	public void Reset () {
		Underworld.TransformReset(this.gameObject.transform);
		this.gameObject.transform.SetSiblingIndex(0);
	}
	

	  
	public void Awake () {
		DontDestroyOnLoad(this.gameObject);
		ResolutionSet();
	}
	
	
	
	public void OnGUI () {
		
		GUI.Label(new Rect(Screen.width - 200,0,200,25),"分辨率 : " + Screen.currentResolution.height + ", " +  Screen.currentResolution.width,"Box");
		
		GUI.Label(new Rect(Screen.width - 200,25,200,25),"配置 : " + info,"Box");
		

	}
	
	
	
	public void OnApplicationPause () {
		ResolutionSet();
	}
	
	
	
	public void ResolutionSet () {
		screenWight = Screen.width;
		screenHeight = Screen.height;
		graphicsMemorySize = SystemInfo.graphicsMemorySize;
			if(graphicsMemorySize < 128)
			{
				designWeight = 800;
				designheight = 480;
				ratio = screenHeight * designWeight;
				Screen.SetResolution(800,Mathf.FloorToInt(screenHeight * designWeight /screenWight),true);
				info = "低配置";
			}
			if(graphicsMemorySize >= 128 && graphicsMemorySize < 512)
			{
				designWeight = 1280;
				designheight = 720;
				ratio = screenHeight * designWeight;
				Screen.SetResolution(1280,Mathf.FloorToInt(screenHeight * designWeight /screenWight),true);
				info = "中档配置";
			}
			if(graphicsMemorySize >= 512)
			{
				designWeight = 1920;
				designheight = 1080;
				ratio = screenHeight * designWeight;
				Screen.SetResolution(1920,Mathf.FloorToInt(screenHeight * designWeight /screenWight),true);
				info = "高配置";
			}
		
	}
	
	
	
}
