using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class AiCameraTests : HostTest
{
	readonly ITestOutputHelper output;
	public AiCameraTests(ITestOutputHelper o) { output = o; }

	// A battle against the AI at the menu's difficulty, with the strike data on the fighters.
	static MainControl AiRound(string difficulty, System.Action scene = null)
	{
		FightScene.Register(scene);
		AiCameraScene.Punches();
		FightScene.Menu(0, 2, "", "").Difficulty = difficulty;
		FightScene.StartRound();
		return FightScene.Main;
	}

	// J30: the enemy's AI, set from the menu's difficulty, walks up to the idle player and beats them; CloseAI stops it.
	[Fact]
	public void EnemyAiBeatsTheIdlePlayerUntilClosed()
	{
		var main = AiRound("最难");
		var enemy = main.Enemy_01Data.ai;
		var health = main.Player_01Data.characterData;
		Assert.Equal(AIModes.Free, enemy.AIMode);
		Assert.Equal(AI_Levels.VeryHard, enemy.AI_Level);
		UnityHost.Seconds(15f);
		output.WriteLine("h " + health.Healthy + " d " + (main.Enemy_01Data.Character.position - main.Player_01Data.Character.position).magnitude);
		Assert.True(health.Healthy < 100);
		Assert.True((main.Enemy_01Data.Character.position - main.Player_01Data.Character.position).magnitude < 3f);

		main.GetComponent<AIControl>().CloseAI();
		UnityHost.Seconds(2f);
		int closed = health.Healthy;
		UnityHost.Seconds(5f);
		Assert.Equal(AIModes.OnlyIdle, enemy.AIMode);
		Assert.Equal(closed, health.Healthy);
		NoScriptErrors();
	}

	// With the scene's ifNav the enemy's move target follows a NavMeshAgent that walks to its slot by the player.
	[Fact]
	public void EnemyWalksBehindItsNavMeshAgent()
	{
		var main = AiRound("简单", () => Object.FindObjectOfType<AIControl>().ifNav = true);
		var agent = GameObject.Find("AI_MoveTarget_Nav").GetComponent<NavMeshAgent>();
		float closest = float.MaxValue;
		for (int i = 0; i < 40; i++)
		{
			UnityHost.Seconds(0.25f);
			closest = System.Math.Min(closest, (main.Enemy_01Data.Character.position - main.Player_01Data.Character.position).magnitude);
		}
		output.WriteLine("c " + closest + " dest " + agent.destination + " a " + agent.transform.position);
		Assert.True(closest < 4f);
		Assert.True((agent.destination - main.Player_01Data.Character.position).magnitude < 1.5f);
		NoScriptErrors();
	}
}
