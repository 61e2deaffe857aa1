using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
	// J6: pick a prop in the mall, buy two and confirm: the count goes up, the price is taken, the save written.
	[Fact]
	public void MallBuysPropsForGold()
	{
		var s = ShopScene.Open(gd => gd.Money = 1000);
		Assert.True(UnityHost.Click(s.OpenMall));
		Assert.True(UnityHost.Click(ShopScene.Tile<Toggle>("购买按钮_健康_小")));
		UnityHost.Frame();
		Assert.True(UnityHost.Click(s.More));
		Assert.Equal("200", s.Mall.Mall_Money.text);
		Assert.True(UnityHost.Click(s.Mall.Mall_Buy));
		ShopScene.Confirm();

		Assert.Equal(2, s.Save.gameData.PropsNum[s.Prop("健康_小")]);
		Assert.Equal(800, s.Save.gameData.Money);
		Assert.Equal("800", s.Mall.Money_Text.text);
		Assert.Equal("持有个数: 2/99", s.Mall.ReadyBuyData.UI_Text[2].text);
		NoScriptErrors();
	}
}
