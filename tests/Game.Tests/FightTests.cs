using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : HostTest
{
	// J24: battle mode 1Vs1 from the menu's GameMainControl: Mission1 builds both fighters at their start points, teamed, armed, AI and data on.
	[Fact]
	public void BattleModeBuildsTheFightersAndStartsTheRound()
	{
		FightScene.Register();
		FightScene.Menu(1, 2, "", "匕首");
		FightScene.StartRound();

		foreach (var e in UnityHost.Errors) System.Console.WriteLine(e);
		var main = FightScene.Main;
		var player = GameObject.Find("MainPlayer");
		var enemy = GameObject.Find("Enemy_01");
		Assert.Equal("赵虎", player.GetComponent<CharacterSummary>().Name);
		Assert.Equal("王凤", enemy.GetComponent<CharacterSummary>().Name);
		Assert.Equal(new Vector3(0, 0, 3), enemy.transform.position);
		Assert.Equal("Enemy", main.Enemy_01Data.attack.MessageSend.tag);
		Assert.Equal("Player", main.Enemy_01Data.beaten.OtherSideTag);
		Assert.True(main.Enemy_01Data.weapon.HasWeapon);
		Assert.Equal(AIModes.Free, main.Enemy_01Data.ai.AIMode);
		Assert.Equal(AIModes.Disabled, main.Player_01Data.ai.AIMode);
		Assert.Same(main.Player_01Data.controller, main.GetComponentInChildren<PCControl>().controller);
		Assert.Contains("设置了数据", UnityHost.Log);
		NoScriptErrors();
	}
}
