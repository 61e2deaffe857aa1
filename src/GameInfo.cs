/*
 * Shows an in-game readme. A GUI button toggles a draggable window that displays the Info text in
 * a scroll view.
 */
using System;
using UnityEngine;

[Serializable]
public class GameInfo : MonoBehaviour {
	
	public TextAsset Text;
	
	public string Info;
	
	private bool show;
	
	private Rect windowRect;
	
	private Vector2 scrollPosition;

	public virtual void Awake() {
		// The window fills the screen with a 20-pixel margin, fixed at the size the screen had on
		// Awake.
		windowRect = new Rect(20, 30, Screen.width - 40, Screen.height - 40);
	}

	[ContextMenu("LoadInfo")]
	public virtual void LoadInfo() {
	if (Text)
	  Info = Text.text;
	}

	public virtual void OnGUI() {
	if (GUI.Button(new Rect((Screen.width * 0.5f) - 250, 0, 100, 20), !show ? "查看《读我》" : "关闭《读我》"))
	  show = !show;
	if (show)
	  windowRect = GUI.Window(2, windowRect, DataWindow, "开发日志");
	}

	public virtual void DataWindow(int windowID) {
	scrollPosition = GUILayout.BeginScrollView(scrollPosition);
	GUILayout.Label(Info);
	GUILayout.EndScrollView();
	}
}
