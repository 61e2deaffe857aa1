/*
 * Closes UI through a UIGameObject when the Button is clicked, either at once or after Timer via
 * Underworld.SetEasyTimer. UICloseState chooses whether it closes the object itself or a target
 * named by CloseInfo as a name or a path.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/Adds/UIButtonClose")]
public class UIButtonClose : MonoBehaviour {
	
	public Button button;
	public UIGameObject uiGameObject;
	public UIOpenStates UICloseState;
	public string CloseInfo;
	public float Timer;
	
	 
	public void Reset () {
		button = GetComponent(typeof(Button)) as Button;
	}
	
	
	  
	public void Awake () {
		
		// The listener is added only if both references are set by Awake.
		if(button && uiGameObject)
			button.onClick.AddListener(()=> Close());
	}
	
	
	 
	 
	public void Close () {
		
		// A Timer of zero or below closes within the same click.
		if(Timer <= 0) CloseModes();
		else Underworld.SetEasyTimer("Close",Timer,()=> CloseModes());
	}
	
	 
	public void CloseModes () {
	
		if(uiGameObject)
		{
			if(this.UICloseState == UIOpenStates.self) uiGameObject.Close();
			else if(this.UICloseState == UIOpenStates.name) uiGameObject.CloseName(this.CloseInfo);
			else if(this.UICloseState == UIOpenStates.path) uiGameObject.ClosePath(this.CloseInfo);
		}
	}
	
	
}
