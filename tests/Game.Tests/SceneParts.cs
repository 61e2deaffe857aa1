using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builders the tests' scenes share; the ones the start's scenes use too are in play/GameScenes.cs.
public static class SceneParts
{
	// A UIGameObject named `name`UI over a new panel `name`, both under `parent`.
	public static UIGameObject Panel(string name, Transform parent, out GameObject panel, bool active = true)
	{
		var ui = GameScenes.Go(name + "UI", parent).AddComponent<UIGameObject>();
		ui.UIObj = panel = GameScenes.Go(name, parent);
		if (!active) panel.SetActive(false);
		return ui;
	}

	// A Button; `onClick` is the call the designer set in its On Click list.
	public static Button Clickable(GameObject go, UnityAction onClick = null)
	{
		var button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	// A Button whose clicks a script reads through UI_Button.Pressed.
	public static UI_Button Pressable(GameObject go)
	{
		Clickable(go);
		var ui = go.AddComponent<UI_Button>();
		UnityHost.CallEditorMethod(ui, "Reset");
		return ui;
	}
}
