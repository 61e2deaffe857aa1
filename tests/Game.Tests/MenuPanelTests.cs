/*
 * A test builds a canvas holding a UIGameObject, the panel it controls, and an open button and a
 * close button that both point at it. It then checks that clicking each button switches the
 * panel's active state and the menu's Select flag together, and that no script errors were logged.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuPanelTests : HostTest
{
	// A UIButtonOpen click opens its panel through UIGameObject, a UIButtonClose click closes it.
	[Fact]
	public void OpenAndCloseButtonsShowAndHideTheirPanel()
	{
		UIGameObject menu = null;
		GameObject panel = null;
		Button open = null, close = null;
		UnityHost.Build(() =>
		{
			var canvas = Make("Canvas");
			menu = Make<UIGameObject>("Menu", canvas.transform);
			panel = Make("Shop", canvas.transform);
			menu.UIObj = panel;
			open = Make<Button>("OpenShop", canvas.transform);
			var opener = open.gameObject.AddComponent<UIButtonOpen>();
			// The editor Reset runs before uiGameObject is assigned, so the assignment below is
			// the value the button keeps.
			UnityHost.CallEditorMethod(opener, "Reset");
			opener.uiGameObject = menu;
			close = Make<Button>("CloseShop", panel.transform);
			var closer = close.gameObject.AddComponent<UIButtonClose>();
			UnityHost.CallEditorMethod(closer, "Reset");
			closer.uiGameObject = menu;
			// The panel starts hidden, so the open click is what makes it active.
			panel.SetActive(false);
		});
		// Refresh runs only after Build has finished, so the menu sees the complete hierarchy with
		// the panel already hidden.
		UnityHost.CallEditorMethod(menu, "Refresh");
		UnityHost.Frame();

		Assert.True(UnityHost.Click(open));
		UnityHost.Frame();
		Assert.True(panel.activeSelf);
		Assert.True(menu.Select);

		Assert.True(UnityHost.Click(close));
		UnityHost.Frame();
		Assert.False(panel.activeSelf);
		Assert.False(menu.Select);
		NoScriptErrors();
	}
}
