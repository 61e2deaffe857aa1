using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests : HostTest
{
	readonly ITestOutputHelper output;
	public CombatTests(ITestOutputHelper o) { output = o; }

	void Dump(string tag, CharacterControls p, CharacterControls e)
	{
		var pd = p.Character.GetComponent<CharacterData>(); var ed = e.Character.GetComponent<CharacterData>();
		output.WriteLine(tag + " P:" + p.characterLogic.CharacterState + "/" + p.characterLogic.CharacterIdleState + " " + p.characterLogic.allAnimationsList.PlayID + " h" + pd.Healthy + " pw" + pd.Power + " c" + pd.Combo
			+ " | E:" + e.characterLogic.CharacterState + "/" + e.characterLogic.CharacterIdleState + " " + e.characterLogic.allAnimationsList.PlayID + " h" + ed.Healthy + " pw" + ed.Power + " en" + e.characterLogic.enabled + " pos" + e.Character.position);
	}

	static void Enemy(CharacterControls e, System.Action<Controller, bool> press)
	{
		press(e.controller, true); UnityHost.Frame(); press(e.controller, false);
	}

	[Fact]
	public void Explore4()
	{
		var main = CombatScene.Round(() =>
		{
			var axe = (GameObject)Object.Instantiate(Resources.Load("Weapons/1_斧子", typeof(GameObject)));
			axe.transform.SetParent(GameObject.Find("WeaponEasyCollider").transform);
			axe.transform.position = new Vector3(0, 0, -2.5f);
		}, 3);
		var p = main.Player_01Data; var e = main.Enemy_01Data;
		var w = Object.FindObjectOfType(typeof(CALMEVIO_WeaponCollider)) as CALMEVIO_WeaponCollider;
		output.WriteLine(w.name + " " + w.transform.position + " " + p.Character.position);
		UnityHost.TapKey(KeyCode.P);
		for (int i = 0; i < 70; i++) { UnityHost.Frame(); if (i % 10 == 0) { Dump("W" + i, p, e); output.WriteLine(w.transform.parent.name + " " + p.weapon.HasWeapon + " " + w.Enabled); } }
		UnityHost.TapKey(KeyCode.RightArrow);
		for (int i = 0; i < 70; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("A" + i, p, e); }
		UnityHost.TapKey(KeyCode.P);
		for (int i = 0; i < 70; i++) { UnityHost.Frame(); if (i % 10 == 0) { Dump("T" + i, p, e); output.WriteLine(w.transform.parent.name + " " + p.weapon.HasWeapon + " " + w.Enabled + " " + w.transform.position); } }
		foreach (var x in UnityHost.Errors) output.WriteLine(x.ToString());
	}

	[Fact]
	public void Explore3()
	{
		var main = CombatScene.Round();
		var p = main.Player_01Data; var e = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.Q);
		for (int n = 0; n < 5; n++)
		{
			Enemy(e, (c, b) => c.Input_NormalAttack(b));
			for (int i = 0; i < 62; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump(n + ":" + i + " ts" + Time.timeScale, p, e); }
		}
		for (int i = 0; i < 100; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("C" + i + " ts" + Time.timeScale, p, e); }
		UnityHost.Seconds(2);
		UnityHost.TapKey(KeyCode.P);
		for (int i = 0; i < 100; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("G" + i, p, e); }
		foreach (var x in UnityHost.Errors) output.WriteLine(x.ToString());
	}

	[Fact]
	public void Explore2()
	{
		var main = CombatScene.Round();
		var p = main.Player_01Data; var e = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.Q);
		for (int n = 0; n < 7; n++)
		{
			Enemy(e, (c, b) => c.Input_NormalAttack(b));
			for (int i = 0; i < 36; i++) { UnityHost.Frame(); if (i % 6 == 0) Dump(n + ":" + i, p, e); }
		}
		UnityHost.Seconds(3);
		Dump("after", p, e);
		Enemy(e, (c, b) => c.Input_AddAttack(b));
		for (int i = 0; i < 100; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("K" + i, p, e); }
		UnityHost.TapKey(KeyCode.Q);
		for (int i = 0; i < 80; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("U" + i, p, e); }
		p.Character.GetComponent<CharacterData>().Power = 150;
		UnityHost.TapKey(KeyCode.I);
		for (int i = 0; i < 70; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("I" + i, p, e); }
		UnityHost.TapKey(KeyCode.O);
		for (int i = 0; i < 70; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("O" + i, p, e); }
		foreach (var x in UnityHost.Errors) output.WriteLine(x.ToString());
	}

	[Fact]
	public void Explore1()
	{
		var main = CombatScene.Round();
		var p = main.Player_01Data; var e = main.Enemy_01Data;
		UnityHost.TapKey(KeyCode.RightArrow);
		for (int i = 0; i < 40; i++) { UnityHost.Frame(); if (i % 4 == 0) Dump("" + i, p, e); }
		foreach (var ps in Object.FindObjectsOfType(typeof(ParticleControl)).Cast<ParticleControl>()) output.WriteLine(ps.name + " " + ps.Open + " " + ps.transform.position);
		foreach (var a in Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>()) output.WriteLine(a.transform.parent.name + "/" + a.name + " " + a.isPlaying);
		UnityHost.Seconds(2);
		UnityHost.TapKey(KeyCode.LeftArrow);
		for (int i = 0; i < 200; i++) { UnityHost.Frame(); if (i % 8 == 0) Dump("L" + i, p, e); }
		UnityHost.TapKey(KeyCode.LeftArrow);
		e.Character.GetComponent<CharacterData>().Healthy = 1;
		for (int i = 0; i < 300; i++) { UnityHost.Frame(); if (i % 10 == 0) Dump("D" + i, p, e); }
		foreach (var x in UnityHost.Errors) output.WriteLine(x.ToString());
	}
}
