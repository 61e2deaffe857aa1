using UnityEngine;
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

	// A Button whose clicks a script reads through UI_Button.Pressed.
	public static UI_Button Pressable(GameObject go)
	{
		GameScenes.Clickable(go);
		var ui = go.AddComponent<UI_Button>();
		UnityHost.CallEditorMethod(ui, "Reset");
		return ui;
	}
}
