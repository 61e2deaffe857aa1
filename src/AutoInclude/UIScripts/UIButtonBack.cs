/*
 * Calls uiGameObject.Back when the Button is clicked, at once if Timer is zero or less and
 * otherwise through Underworld.SetEasyTimer with that delay.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/Adds/UIButtonBack")]
public class UIButtonBack : MonoBehaviour {
	
	public Button button;
	public UIGameObject uiGameObject;
	public float Timer;
	
	 
	public void Reset () {
		button = GetComponent(typeof(Button)) as Button;
	}
	
	
	  
	public void Awake () {
		
		// Clicks are wired only when both references are set by Awake.
		if(button && uiGameObject)
			button.onClick.AddListener(()=> Back());
	}
	
	
	 
	 
	public void Back () {
		
		if(Timer <= 0) BackModes();
		else Underworld.SetEasyTimer("Back",Timer,()=> BackModes());
	}
	
	 
	public void BackModes () {
		uiGameObject.Back();
	}
	
	
}
