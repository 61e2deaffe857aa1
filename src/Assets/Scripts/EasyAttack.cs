/*
 * Picks attack buttons automatically for the player's character. EasyAttackSet finds the PC, touch
 * and handle input components and takes a controller from them. It then gathers the character's
 * logic, data, target and attack components from the controller's root, registers itself with all
 * three inputs, and loads combo strings for the fighter's school through AIStart. AutoAttack walks
 * those combo strings one button per new attack and returns each button number, while Open_Toggle
 * decides whether the object and the inputs' AutoAttack flags are on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public partial class EasyAttack : MonoBehaviour
{
	public Toggle Open_Toggle;
	private PCControl pcControl;
	private TouchControl touchControl;
	private HandleControl handleControl;
	
	public Controller controller;
	private CharacterLogic characterLogic;
	private CharacterData characterData;
	private _Target target;
	private _Attack attack;
	
	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; here it names the
	/// object and moves it to the origin.
	/// </summary>
	public virtual void Reset (){
		transform.name = "EasyAttack";
		transform.position = Vector3.zero;
	}
	
	public virtual void UI_OpenOrClose ()
	{
		gameObject.SetActive (Open_Toggle.isOn);

		if (pcControl)
			pcControl.AutoAttack = Open_Toggle.isOn;
		if (touchControl)
			touchControl.AutoAttack = Open_Toggle.isOn;
		if (handleControl)
			handleControl.AutoAttack = Open_Toggle.isOn;
	}

	public virtual void EasyAttackSet ()
	{
		pcControl = (PCControl)FindObjectOfType (typeof(PCControl));
		pcControl.AutoAttack = true;
		touchControl = (TouchControl)FindObjectOfType (typeof(TouchControl));
		touchControl.AutoAttack = true;
		handleControl = (HandleControl)FindObjectOfType (typeof(HandleControl));
		handleControl.AutoAttack = true;

		// Later checks overwrite earlier ones, so when several inputs hold a controller, the
		// handle's wins over the touch's, and the touch's over the PC's.
		if (pcControl.controller)
			controller = pcControl.controller;

		if (touchControl.controller)
			controller = touchControl.controller;

		if (handleControl.controller)
			controller = handleControl.controller;

		if (controller) {
			characterLogic = (CharacterLogic)controller.transform.root.GetComponentInChildren (typeof(CharacterLogic));
			characterData = (CharacterData)controller.transform.root.GetComponentInChildren (typeof(CharacterData));
			target = (_Target)controller.transform.root.GetComponentInChildren (typeof(_Target));
			attack = (_Attack)controller.transform.root.GetComponentInChildren (typeof(_Attack));
			pcControl.easyAttack = this;
			touchControl.easyAttack = this;
			handleControl.easyAttack = this;
			AIStart (controller.transform);
		}

		// The AutoAttack flags were forced on above; these lines leave them, and the object's
		// active state, matching the toggle.
		gameObject.SetActive (Open_Toggle.isOn);

		if (pcControl)
			pcControl.AutoAttack = Open_Toggle.isOn;
		if (touchControl)
			touchControl.AutoAttack = Open_Toggle.isOn;
		if (handleControl)
			handleControl.AutoAttack = Open_Toggle.isOn;
	}
	
	/// <summary>
	/// MainState selects the combo string in attackInfo and id the button within it. _PlayID
	/// remembers the last attack.PlayID seen, so id advances only once per new attack.
	/// </summary>
	public int MainState;
	public int id;
	public int _PlayID;
	public String[] attackInfo;
	public String[] attackNormalStatesInfo;
	public String[] attackSprintStatesInfo;
	public String[] attackAbnormalStatesInfo;
	
	/// <summary>
	/// Trace with attackInfo {"120","34"} and MainState 0: returns 1, then 2 after attack.PlayID
	/// changes, then 0 after the next change. On that last button, id goes back to 0 and MainState
	/// is drawn at random as 0 or 1.
	/// </summary>
	public virtual int AutoAttack ()
	{
		if (characterLogic.CharacterState != CharacterStates.Attack) {
			MainState = 0;
			id = 0;
		}
		
		attackInfo = attackNormalStatesInfo;
		
		if (target.Target.ai && target.Target.ai.characterLogic.CharacterMainState == CharacterMainStates.Abnormal) {
			attackInfo = attackAbnormalStatesInfo;
			
			if (MainState >= attackAbnormalStatesInfo.Length) {
				MainState = 0;
				id = 0;
			}
		}
		if (MainState >= attackInfo.Length) {
			MainState = 0;
			id = 0;
		}
		
		// SpecialAdd is requested only when the target is in its normal state, the combo is past
		// its sixth button and Power is above 150.
		if (target.Target.ai && target.Target.ai.characterLogic.CharacterMainState == CharacterMainStates.Normal)
			if (id > 5 && characterData.Power > 150)
				controller.Button.SpecialAdd = true;
		
		
		if (_PlayID != attack.PlayID)
			if (id < attackInfo [MainState].Length - 1) {
				id++;
				_PlayID = attack.PlayID;
			}
		
		if (id >= attackInfo [MainState].Length)
			id = 0;
		
		string button = attackInfo [MainState] [id].ToString ();
		
		if (id >= attackInfo [MainState].Length - 1) {
			id = 0;
			MainState = UnityEngine.Random.Range (0, attackInfo.Length);
		}
		// Each character is a single digit from 0 to 4, so it parses directly as the button
		// number.
		return int.Parse (button);
	}

	public virtual void AIStart (Transform character)
	{
		// A school name that matches none of the cases leaves School null.
		string School = null;

		CharacterSummary characterSummary = (CharacterSummary)character.root.GetComponent (typeof(CharacterSummary));

		if (characterSummary.GetSchool () == "散打")
			School = "FreeCombat";
		if (characterSummary.GetSchool () == "散打<自由>")
			School = "FreeCombat_Free";

		if (characterSummary.GetSchool () == "中国功夫")
			School = "KungFu";

		if (characterSummary.GetSchool () == "空手道")
			School = "Karate";
		if (characterSummary.GetSchool () == "空手道<自由>")
			School = "Karate_Free";

		if (characterSummary.GetSchool () == "跆拳道")
			School = "Taekwondo";
		if (characterSummary.GetSchool () == "跆拳道<自由>")
			School = "Taekwondo_Free";

		if (characterSummary.GetSchool () == "泰拳")
			School = "MuayThai";
		if (characterSummary.GetSchool () == "泰拳<自由>")
			School = "MuayThai_Free";

		if (characterSummary.GetSchool () == "街头格斗")
			School = "StreetFight";
		if (characterSummary.GetSchool () == "街头格斗<自由>")
			School = "StreetFight_Free";

		if (characterSummary.GetSchool () == "综合格斗术")
			School = "MMA";
		if (characterSummary.GetSchool () == "综合格斗术<自由>")
			School = "MMA_Free";

		// The "-" section of the school's file becomes the normal-state combos, and the "%"
		// section the combos used when the target is in the abnormal state.
		attackNormalStatesInfo = GetAttackStatesInfoText (School, "-");
		attackAbnormalStatesInfo = GetAttackStatesInfoText (School, "%");
	}

	//与AI_Attack同一招式文本，招式字母转为攻击按钮序号(Controller.Input_AutoAttack)：A=>1 B=>2 C=>3 D=>4 其他=>0，首字是占位(AI_Attack先加一再读)不转
	public virtual String[] GetAttackStatesInfoText (string School, string open)
	{
		// Loads AttackStatesInfo/<School> from Resources as text. Each entry between ";"
		// separators becomes one combo string, and empty entries are dropped.
		TextAsset info = Resources.Load ("AttackStatesInfo/" + School, typeof(TextAsset)) as TextAsset;
		String[] infos = Underworld.GetTextInfos (info.text, open, ".", 0).Split (new String[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < infos.Length; i++) {
			String ids = string.Empty;
			for (int j = 1; j < infos [i].Length; j++)
				ids += "ABCD".IndexOf (infos [i] [j]) + 1;
			infos [i] = ids;
		}
		return infos;
	}
}
