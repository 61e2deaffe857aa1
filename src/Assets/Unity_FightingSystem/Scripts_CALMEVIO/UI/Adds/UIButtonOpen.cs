/*
 * Opens UI through a UIGameObject when the Button is clicked, either at once or after Timer via
 * Underworld.SetEasyTimer. UIOpenState chooses whether it opens the object itself or a target
 * named by OpenInfo as a name or a path.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/Adds/UIButtonOpen")]
public class UIButtonOpen : MonoBehaviour {
	
	public Button button;
	public UIGameObject uiGameObject;
	public UIOpenStates UIOpenState;
	public string OpenInfo;
	public float Timer;
	
	 
	/// <summary>
	/// Unity calls Reset in the editor when the component is added, so button defaults to this
	/// GameObject's Button.
	/// </summary>
	public void Reset () {
		button = GetComponent(typeof(Button)) as Button;
	}
	
	
	  
	public void Awake () {
		
		if(button && uiGameObject)
			button.onClick.AddListener(()=> Open());
	}
	
	
	 
	 
	public void Open () {
		
		if(Timer <= 0) OpenModes();
		else Underworld.SetEasyTimer("Open",Timer,()=> OpenModes());
	}
	
	 
	public void OpenModes () {
		
		if(uiGameObject)
		{
			if(this.UIOpenState == UIOpenStates.self) uiGameObject.Open();
			else if(this.UIOpenState == UIOpenStates.name) uiGameObject.OpenName(this.OpenInfo);
			else if(this.UIOpenState == UIOpenStates.path) uiGameObject.OpenPath(this.OpenInfo);
		}
	}
}
