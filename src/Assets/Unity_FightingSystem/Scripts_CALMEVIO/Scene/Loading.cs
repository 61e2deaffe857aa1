/*
 * Runs a loading screen. Start shows a random sprite from Resources/UI_Maps and a random tip from
 * the LoadingPS text asset, resets the scene's LoadScene progress and plays any UI_MotorCurve.
 * LateUpdate waits one second, then starts the LoadScene coroutine and mirrors its 0–100 progress
 * into a percentage label and a bar.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Scene/Loading")]
public class Loading : MonoBehaviour {

	public Image Map;
	
	private Sprite[] AllMaps;
	
	public Text PS;
	
	private string[] PSs;
	
	[Range (0,100)]
	public float times = 0;
	private float barWidth;
	public RectTransform loadTimes;
	public Text loadLabel;
	private float time;
	
	
	
	private LoadScene loadScene;
	
	private UI_MotorCurve motorCurve;
	
	
	
	public void Start () {
		 
		object[] ts = Resources.LoadAll("UI_Maps",typeof(Sprite));
		AllMaps =  new Sprite[ts.Length];
		for(var t = 0; t < ts.Length; t++) AllMaps[t] = ts[t] as Sprite;
		
		Map.sprite = AllMaps[Random.Range(0,ts.Length)];
		
		var tips = Resources.Load("LoadingPS",typeof(TextAsset)) as TextAsset;
		
		var textLength = Underworld.GetTextLength(tips.text,"@");
		
		PSs = new string[textLength];
		
		// Each tip is the text Underworld.GetTextInfos pulls out between the "@" and "#" markers
		// for index i, and the count comes from GetTextLength on "@".
		for(var i = 0 ; i < textLength; i++) PSs[i] = Underworld.GetTextInfos(tips.text,"@","#",i);
		
		
		PS.text = PSs[Random.Range(0,textLength)];
		
		
		loadScene = FindObjectOfType(typeof(LoadScene)) as LoadScene;
		
		if(loadScene)
		{
			// A one-second delay counted down in LateUpdate. Without a LoadScene it stays at zero,
			// so loading never starts.
			time = 1;
			loadScene.progress = 0;
			
		}
		else Debug.Log("缺少LoadScene");

		
		motorCurve = FindObjectOfType(typeof(UI_MotorCurve))as UI_MotorCurve;
		
		if(motorCurve) motorCurve.Play();
		
		times = 0;
		
		barWidth = loadTimes.rect.width;
	}
	
	  
	public void LateUpdate () {
	
		if(time > 0)
		{
			time -= Time.deltaTime;
			
			// Clamping to zero ends the countdown, so the coroutine is started only once.
			if(time < 0)
			{
				time = 0;
				StartCoroutine(loadScene.SceneDataLoadAdd());
			}
		}
		if(loadScene) times = loadScene.progress;
		
		loadLabel.text = Mathf.CeilToInt(times) + "%";
		// The bar's sizeDelta.x runs from -barWidth at 0% to 0 at 100%. With barWidth 400 and
		// times 25 it is 100 - 400 = -300.
		var t = barWidth * times / 100 - barWidth;
		var size = loadTimes.sizeDelta;
		size.x = t;
		loadTimes.sizeDelta = size;
	}
}
