/*
 * A persistent object that picks a fullscreen width of 800, 1280 or 1920 from the GPU memory
 * reported by SystemInfo. It scales the height to keep the screen's aspect ratio, stores a tier
 * label in info and draws the resolution and that label in the top-right corner.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Setting/AndroidSet")]
public class AndroidSet : MonoBehaviour {
	
	private float times;
	
	private int screenWidth;
	private int screenHeight;
	
	private int designWidth;
	private int designHeight;
	
	private float ratio;
	
	private int graphicsMemorySize;
	
	public string info;

	 
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor. It zeroes the
	/// transform through Underworld and moves the object to the top of its siblings.
	/// </summary>
	public void Reset () {
		Underworld.TransformReset(this.gameObject.transform);
		this.gameObject.transform.SetSiblingIndex(0);
	}
	

	  
	/// <summary>
	/// DontDestroyOnLoad keeps this object across scene loads.
	/// </summary>
	public void Awake () {
		DontDestroyOnLoad(this.gameObject);
		ResolutionSet();
	}
	
	
	
	public void OnGUI () {
		
		GUI.Label(new Rect(Screen.width - 200,0,200,25),"分辨率 : " + Screen.currentResolution.height + ", " +  Screen.currentResolution.width,"Box");
		
		GUI.Label(new Rect(Screen.width - 200,25,200,25),"配置 : " + info,"Box");
		

	}
	
	
	
	/// <summary>
	/// Unity calls this on pause and resume, and it reapplies the resolution from the current
	/// screen size.
	/// </summary>
	public void OnApplicationPause () {
		ResolutionSet();
	}
	
	
	
	public void ResolutionSet () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		graphicsMemorySize = SystemInfo.graphicsMemorySize;
			// The tiers are under 128 MB, 128–511 MB, and 512 MB or more, so exactly one branch
			// runs.
			if(graphicsMemorySize < 128)
			{
				designWidth = 800;
				designHeight = 480;
				ratio = screenHeight * designWidth;
				// Integer arithmetic: a 2400x1080 screen gives 1080 * 800 / 2400 = 360, so
				// 800x360.
				Screen.SetResolution(800,Mathf.FloorToInt(screenHeight * designWidth /screenWidth),true);
				info = "低配置";
			}
			if(graphicsMemorySize >= 128 && graphicsMemorySize < 512)
			{
				designWidth = 1280;
				designHeight = 720;
				ratio = screenHeight * designWidth;
				Screen.SetResolution(1280,Mathf.FloorToInt(screenHeight * designWidth /screenWidth),true);
				info = "中档配置";
			}
			if(graphicsMemorySize >= 512)
			{
				designWidth = 1920;
				designHeight = 1080;
				ratio = screenHeight * designWidth;
				Screen.SetResolution(1920,Mathf.FloorToInt(screenHeight * designWidth /screenWidth),true);
				info = "高配置";
			}
		
	}
	
	
	
}
