/*
 * The game-over screen: Start points LoadScene at MainMenu and shows the Developers text, and the
 * back button goes through LoadScene when one exists.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameOverControl : MonoBehaviour {
	[Header("自动读取loadScene")]
	public LoadScene loadScene;
	public Text info;
	public virtual void Start ()
	{
		loadScene=(LoadScene)GameObject.FindObjectOfType(typeof(LoadScene));
		if (loadScene) {
			loadScene.LevelName="MainMenu";
		}
		var developers=Resources.Load("Developers",typeof(TextAsset))as TextAsset;
		info.text=developers.text;
	}
	
	public virtual void UI_BackMenu ()
	{
		if (loadScene) {
			loadScene.SceneDataSave();
		} else {
			Application.LoadLevel ("MainMenu");
		}
	}
	
}
