/*
 * Moves a UIGameObject on when the Button is clicked, either at once or after Timer via
 * Underworld.SetEasyTimer. UINextState picks one of four calls: Next1, Next with NextID, Next1Add,
 * or NextAdd with NextID.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/Adds/UIButtonNext")]
public class UIButtonNext : MonoBehaviour {
	
	public Button button;
	public UIGameObject uiGameObject;
	public UINextStates UINextState;
	public int NextID;
	public float Timer;
	
	 
	public void Reset () {
		button = GetComponent(typeof(Button)) as Button;
	}
	
	
	  
	public void Awake () {
		
		if(button && uiGameObject)
			button.onClick.AddListener(()=> Next());
	}
	
	
	 
	 
	public void Next () {
		
		// With Timer 0, NextModes runs during the click. With Timer 0.5, the call is handed to
		// SetEasyTimer under the key "Next".
		if(Timer <= 0) NextModes();
		else Underworld.SetEasyTimer("Next",Timer,()=> NextModes());
	}
	
	 
	public void NextModes () {
		
		if(uiGameObject)
		{
			if(this.UINextState == UINextStates.one) uiGameObject.Next1();
			else if(this.UINextState == UINextStates.other) uiGameObject.Next(this.NextID);
			else if(this.UINextState == UINextStates.addOne) uiGameObject.Next1Add();
			else if(this.UINextState == UINextStates.addOther) uiGameObject.NextAdd(this.NextID);
		}
	}
	
	
}
