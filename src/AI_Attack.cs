/*
 * Feeds a fighter AI's attack buttons from per-school combo text. Start maps the character's
 * school to a resource name and loads from it the press interval and three combo lists: normal,
 * sprint and abnormal. Each NormalAttackStay call runs AttackStates for AttackState. AttackStates
 * presses the next button of the current combo, but only on calls where the shared timed roll
 * fires. When a combo runs out, a random next combo is picked and NormalAttackExit clears the AI's
 * behaviour and all step counters.
 */
using UnityEngine;
using System;

[Serializable]
public partial class AI_Attack : MonoBehaviour
{
	private _AI ai;
	public String CharacterSchool;
	
	public attackStates AttackState;
	
	public String[] attackNormalStatesInfo;
	public String[] attackSprintStatesInfo;
	public String[] attackAbnormalStatesInfo;
	
	/// <summary>
	/// One roll shared by all three attack kinds, so changing AttackState keeps the same countdown.
	/// </summary>
	private aiDatas AttackStateProbability = new aiDatas();
	
	/// <summary>
	/// Seconds between presses; it is used as the countdown length in Probability.
	/// </summary>
	public float attackTimes;
	/// <summary>
	/// Each *_ID counts steps into the current combo string; its public partner picks which combo
	/// of that list is played.
	/// </summary>
	int AttackNormalState_ID;public int attackNormalID;
	int AttackSprintState_ID;public int attackSprintID;
	int AttackAbnormalState_ID;public int attackAbnormalID;
	
	void Start () {
		CharacterSummary characterSummary = (CharacterSummary)transform.root.GetComponent(typeof(CharacterSummary));
		CharacterSchool = characterSummary.GetSchool();
		
		String schoolName = null;
		if(CharacterSchool=="散打")schoolName = "FreeCombat";
		if(CharacterSchool=="散打<自由>")schoolName = "FreeCombat_Free";
		if(CharacterSchool=="空手道")schoolName = "Karate";
		if(CharacterSchool=="空手道<自由>")schoolName = "Karate_Free";
		if(CharacterSchool=="泰拳")schoolName = "MuayThai";
		if(CharacterSchool=="泰拳<自由>")schoolName = "MuayThai_Free";
		if(CharacterSchool=="跆拳道")schoolName = "Taekwondo";
		if(CharacterSchool=="跆拳道<自由>")schoolName = "Taekwondo_Free";
		if(CharacterSchool=="街头格斗")schoolName = "StreetFight";
		if(CharacterSchool=="街头格斗<自由>")schoolName = "StreetFight_Free";
		if(CharacterSchool=="综合格斗术")schoolName = "MMA";
		if(CharacterSchool=="综合格斗术<自由>")schoolName = "MMA_Free";
		if(CharacterSchool=="中国功夫")schoolName = "KungFu";
		
		// The interval is the segment between # and 。; its ;-separated pieces are joined back
		// together before float.Parse.
		String[] attackTimesInfoTemp = GetAttackStatesInfoText(schoolName, "#", ";", "。");
		String attackTimesInfo = null;
		for(int i=0;i<attackTimesInfoTemp.Length;i++)attackTimesInfo += attackTimesInfoTemp[i];
		attackTimes = float.Parse(attackTimesInfo);
		// Each list holds one string per combo, taken between its marker and a period and split on
		// ; with empty pieces dropped.
		attackNormalStatesInfo = GetAttackStatesInfoText(schoolName, "-", ";", ".");
		attackSprintStatesInfo = GetAttackStatesInfoText(schoolName, "=", ";", ".");
		attackAbnormalStatesInfo = GetAttackStatesInfoText(schoolName, "%", ";", ".");
		
		ai = (_AI)gameObject.GetComponent(typeof(_AI));
	}

	//招式文本 Resources/AttackStatesInfo/流派："#出招间隔。-普通招式;...=冲刺招式;...%倒地招式;..." 返回open到end之间按close分开的各段
	public virtual String[] GetAttackStatesInfoText (String school, String open, String close, String end) {
		TextAsset info = Resources.Load("AttackStatesInfo/" + school, typeof(TextAsset)) as TextAsset;
		return Underworld.GetTextInfos(info.text, open, end, 0).Split(new String[] { close }, StringSplitOptions.RemoveEmptyEntries);
	}

	public virtual void NormalAttackStay () {
		AttackStates(AttackState);
	}

	public virtual void NormalAttackExit () {
		Debug.Log("一套招式已经打完");
		ai.NowBehaviour = string.Empty;
		NormalAttackReset();
	}

	public virtual void NormalAttackReset () {
		AttackNormalState_ID = 0;
		AttackSprintState_ID = 0;
		AttackAbnormalState_ID = 0;
	}
	
	public virtual void AttackStatesInfoConvert (String info) {
		if(info=="A")ai.Button.Attack_Normal = true;
		if(info=="B")ai.Button.Attack_AddNormal = true;
		if(info=="C")ai.Button.Attack_AddUp = true;
		if(info=="D")ai.Button.Attack_AddDown = true;
		if(info=="E")ai.Button.Attack_Sprint = true;
		
		if(info=="I")ai.Button.Sprint = true;
		if(info=="K")ai.Button.Interact = true;
	}
	
	public virtual void AttackStates (attackStates AttackState) {
		// Probability is true only on the call that starts a roll. For a fresh aiDatas (state 0,
		// timer 0), the first call just sets state to -1. The second call rolls, returns true and
		// loads attackTimes. Later calls count down until state drops to -1 again, so a press
		// comes about once per attackTimes seconds.
		AttackStateProbability = Probability(AttackStateProbability, attackTimes);
		switch (AttackState) {
			case attackStates.normal:
				if(AttackStateProbability.@bool)
				{
					// The step is incremented before reading, so index 0 is never pressed: "xAB"
					// presses A, then B, and on the third firing picks a new combo and exits.
					if(AttackNormalState_ID < attackNormalStatesInfo[attackNormalID].Length - 1)
					{
						AttackNormalState_ID ++;
						AttackStatesInfoConvert(attackNormalStatesInfo[attackNormalID][AttackNormalState_ID].ToString());
					}
					else
					{
						attackNormalID = UnityEngine.Random.Range(0, attackNormalStatesInfo.Length);
						NormalAttackExit();
					}
				}
				break;
				
			case attackStates.sprint:
				if(AttackStateProbability.@bool)
				{
					if(AttackSprintState_ID < attackSprintStatesInfo[attackSprintID].Length - 1)
					{
						AttackSprintState_ID ++;
						AttackStatesInfoConvert(attackSprintStatesInfo[attackSprintID][AttackSprintState_ID].ToString());
					}
					else
					{
						attackSprintID = UnityEngine.Random.Range(0, attackSprintStatesInfo.Length);
						NormalAttackExit();
					}
				}
				break;
				
			case attackStates.abnormal:
				if(AttackStateProbability.@bool)
				{
					if(AttackAbnormalState_ID < attackAbnormalStatesInfo[attackAbnormalID].Length - 1)
					{
						AttackAbnormalState_ID ++;
						AttackStatesInfoConvert(attackAbnormalStatesInfo[attackAbnormalID][AttackAbnormalState_ID].ToString());
					}
					else
					{
						attackAbnormalID = UnityEngine.Random.Range(0, attackAbnormalStatesInfo.Length);
						NormalAttackExit();
					}
				}
				break;
		}
	}

	/// <summary>
	/// When state is below 0 it draws 0–9, loads the timer and flags a fresh roll; otherwise it
	/// counts the timer down by frame time and sets state to -1 at zero.
	/// </summary>
	public virtual aiDatas Probability (aiDatas aiData, float timer) {
		aiData.@bool = false;
		if (aiData.state < 0) 
		{
			aiData.state = UnityEngine.Random.Range(0, 10);
			aiData.timer = timer;
			aiData.@bool = true;
		}
		if (aiData.timer > 0) 
		{
			aiData.timer -= Time.deltaTime;
		} 
		else 
		{
			aiData.timer = 0;
			aiData.state = -1;
		}
		return aiData;
	}
	
	/// <summary>
	/// State -1 makes the very next roll fire at once.
	/// </summary>
	public virtual aiDatas ProbabilityReset (aiDatas aiData) {
		aiData.timer = 0;
		aiData.state = -1;
		aiData.@bool = false;
		return aiData;
	}
	
	/// <summary>
	/// Half-open range: true when min &lt;= value &lt; max.
	/// </summary>
	public virtual bool LimitBool (int i, int min, int max) {
		bool b = false;
		if(i >= min && i < max) {
			b = true;
		}
		return b;
	}
	
	public virtual bool LimitBool (float f, float min, float max) {
		bool b = false;
		if(f >= min && f < max) {
			b = true;
		}
		return b;
	}
}
