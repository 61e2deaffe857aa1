/*
 * Runs an upgrade panel for four skills, each with three tiers (mainLv) and a level (lv) within
 * the current tier. Start clones one toggle entry per skill from a template and builds the tier
 * records from Resources sprites and a text asset. It then restores each skill's saved tier, level
 * and spent skill points from SaveAndLoad. Update polls the toggles and redraws both panels when
 * the selection changes. Strengthen raises the level and costs gameData.RMB plus skill points
 * earned from story mission scores. Advanced raises the tier and costs RMB plus a prop count held
 * by MainPropControl; both actions offer an RMB-only route through a confirm dialog, then
 * ValueDataSet pushes scaled stats into the player values and the game is saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_SkillSet")]
public class UI_SkillSet : MonoBehaviour
{
	/// <summary>
	/// Tier and level per skill; Start swaps this default for the instance in gameData, so later
	/// writes land in the saved data before Save runs.
	/// </summary>
	public SaveData_Strengthen_Advanced SaveData_Skill = new SaveData_Strengthen_Advanced();

	/// <summary>
	/// Template entry cloned once per skill in Equipment_Start and then hidden.
	/// </summary>
	public GameObject SkillData_GameObject_Temp;

	/// <summary>
	/// One entry per skill in SkillName order; entries 0 to 3 feed the four player stats in
	/// ValueDataSet.
	/// </summary>
	public EquipmentData[] SkillDatas;

	/// <summary>
	/// Flat table of 12 tier records built in EquipmentLv_Start, indexed skill + 4 * tier.
	/// </summary>
	public EquipmentLvData[] SkillLvDatas;

	public GameObject Strengthen_Obj;

	public GameObject Advanced_Obj;

	/// <summary>
	/// 0 shows the strengthen panel and 1 the advance panel; it is only changed through
	/// UI_EquipmentMode.
	/// </summary>
	private int equipmentMode;

	public UIGameObject RechargeUIGameObject;

	/// <summary>
	/// Rewritten every frame by Equipment_Update from whichever toggle is on.
	/// </summary>
	public int SelectSkillID;

	/// <summary>
	/// Index last drawn; Equipment_Update redraws only when SelectSkillID differs from it.
	/// </summary>
	private int _SelectSkillID;

	[Header("强化")]
	public UI_Data SelectSkill;

	/// <summary>
	/// Points spent so far, mirrored into gameData.UsedSkillPoint.
	/// </summary>
	public int UsedSkillPoint;

	/// <summary>
	/// Rebuilt by SkillPointSet as the sum of skill points over every story mission score.
	/// </summary>
	public int AllSkillPoint;

	[Header("进阶")]
	public UI_Data SelectEquipmentState;

	public UI_Data NextEquipmentState;

	public UI_Data Makings;

	public UI_Data FinalEquipmentState;

	/// <summary>
	/// The count of these names sets the length of SkillDatas, and their order maps to the stats in
	/// ValueDataSet.
	/// </summary>
	private object[] SkillName = new object[]{"防反","投技","脱围","必杀"};

	/// <summary>
	/// Resource names for the skill icons; each is also stored as the state key of that skill's
	/// tier records and matched back to the skill name in EquipmentLv_Start.
	/// </summary>
	private object[] SkillFileName = new object[]{"技能升级_防反","技能升级_投技","技能升级_脱围","技能升级_必杀"};

	/// <summary>
	/// Base percentage for tiers 1 to 3, indexed by lvState - 1.
	/// </summary>
	public object[] SkillOriginValue = new object[]{100,115,150};

	/// <summary>
	/// Percentage added per level above 1, indexed by lvState - 1.
	/// </summary>
	public object[] SkillAddValue = new object[]{0.2f,0.3f,0.4f};

	/// <summary>
	/// Current percentages for skills 0 to 3, filled by ValueDataSet.
	/// </summary>
	public float DefenseAttack;

	public float Interact;

	public float Special;

	public float SpecialAdd;

	private GameMainControl gameMainControl;

	private MainPropControl mainPropControl;

	private UnderworldData underworldData;

	private UI_CharacterSet ui_CharacterSet;

	private SaveAndLoad saveAndLoad;

	public UI_Data MoneyData;

	/// <summary>
	/// At the final tier in strengthen mode, the final-state view is hidden, because
	/// SelectEquipmentStateSet shows it only in advance mode.
	/// </summary>
	public virtual void EquipmentModeSet()
	{
		Strengthen_Obj.SetActive(equipmentMode == 0);
		Advanced_Obj.SetActive(equipmentMode == 1);
		if (equipmentMode == 0 && SkillDatas[SelectSkillID].mainLv >= SkillDatas[SelectSkillID].EquipmentLvDatas.Length - 1)
		{
			FinalEquipmentState.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Switches the mode, then redraws both panels so the newly visible one is current.
	/// </summary>
	public virtual void UI_EquipmentMode(int mode)
	{
		equipmentMode = mode;
		EquipmentModeSet();
		SelectEquipmentSet();
		SelectEquipmentStateSet();
	}

	/// <summary>
	/// Checks RMB before points. When points fall short, it offers to buy the gap at 10 RMB per
	/// point on top of the normal price. Example: cost 5 points and 20 RMB with 3 points left gives
	/// (5 - 3) * 10 + 20 = 40.
	/// </summary>
	public virtual void UI_Strengthen()
	{
		if(saveAndLoad.gameData.RMB < SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney)
		{
			Underworld.DebugText("钻石数不够",2);
			RechargeUIGameObject.Open();
		}
        else if(AllSkillPoint-UsedSkillPoint < SkillDatas[SelectSkillID].equipmentLvData.SkillPoint)
        {
			Underworld.DebugText("技能点数不够",2);
			Underworld.DebugIfSure("技能点数不够\n是否用 <color=yellow>"+((SkillDatas[SelectSkillID].equipmentLvData.SkillPoint-AllSkillPoint+UsedSkillPoint)*10+SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney)+"</color> 个钻石来强化?",RMBToStrengthen);
		}
        else
        {
			// Pays, records the points both locally and in the save, refreshes the remaining
			// count, then Strengthen raises the level and saves.
			saveAndLoad.gameData.RMB = saveAndLoad.gameData.RMB - SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney;
			UsedSkillPoint = UsedSkillPoint + SkillDatas[SelectSkillID].equipmentLvData.SkillPoint;
			saveAndLoad.gameData.UsedSkillPoint = UsedSkillPoint;
			SkillPointSet();
			Strengthen();
        }
	}

	/// <summary>
	/// Shared by the points route and the RMB-only route. It raises the level of the current tier
	/// record, redraws, recomputes stats and persists the new level.
	/// </summary>
	public virtual void Strengthen()
	{
		SkillDatas[SelectSkillID].equipmentLvData.lv = SkillDatas[SelectSkillID].equipmentLvData.lv + 1;
		SelectEquipmentSet();
		ValueDataSet();
		Underworld.DebugText("强化成功",1);
		SaveData_Skill.Lv[SelectSkillID] = SkillDatas[SelectSkillID].equipmentLvData.lv;
		saveAndLoad.Save();
	}

	public virtual void UI_Advanced()
	{
		// The dialog appears whenever either resource is short. Its price is
		// MoneyToRMB(AdvancedMoney * 10).
		if(saveAndLoad.gameData.RMB < SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney || SkillDatas[SelectSkillID].equipmentLvData.hasNum < SkillDatas[SelectSkillID].equipmentLvData.num)
			Underworld.DebugIfSure("材料不够\n是否用 <color=yellow>"+MoneyToRMB(SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney*10)+"</color> 个钻石来强化?",RMBToAdvanced);
		// A message then names the shortfall; payment happens only when both RMB and the prop
		// count suffice.
		if(saveAndLoad.gameData.RMB < SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney)
			Underworld.DebugText("钻石数不够",2);
		else if(SkillDatas[SelectSkillID].equipmentLvData.hasNum < SkillDatas[SelectSkillID].equipmentLvData.num)
			Underworld.DebugText("技能书不够",2);
        else
        {
			saveAndLoad.gameData.RMB = saveAndLoad.gameData.RMB - SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney;
			// The chained assignment deducts the required count from the live prop count and
			// copies the result into the save's PropsNum at the same prop index.
			saveAndLoad.gameData.PropsNum[SkillDatas[SelectSkillID].equipmentLvData.upPropID] = mainPropControl.PropsSet[SkillDatas[SelectSkillID].equipmentLvData.upPropID].Num = mainPropControl.PropsSet[SkillDatas[SelectSkillID].equipmentLvData.upPropID].Num - SkillDatas[SelectSkillID].equipmentLvData.num;
			Advanced();
        }
	}

	/// <summary>
	/// After the tier rises, Equipment_Refresh points equipmentLvData at the new tier's record. The
	/// level then saved is that record's own lv.
	/// </summary>
	public virtual void Advanced()
	{
		SkillDatas[SelectSkillID].mainLv = SkillDatas[SelectSkillID].mainLv + 1;
		Equipment_Refresh();
		SelectEquipmentStateSet();
		ValueDataSet();
		Underworld.DebugText("进阶成功",1);
		SaveData_Skill.LvState[SelectSkillID] = SkillDatas[SelectSkillID].mainLv;
		SaveData_Skill.Lv[SelectSkillID] = SkillDatas[SelectSkillID].equipmentLvData.lv;
		saveAndLoad.Save();
	}

	public virtual void RMBToStrengthen()
	{
		// Recomputed at confirm time with the current point totals, so it matches the dialog only
		// if nothing changed in between. This route spends RMB alone and leaves UsedSkillPoint as
		// it is.
		int RMBPay = (SkillDatas[SelectSkillID].equipmentLvData.SkillPoint-AllSkillPoint+UsedSkillPoint)*10+SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney;
		if(RMBPay <= saveAndLoad.gameData.RMB)
        {
			saveAndLoad.gameData.RMB = saveAndLoad.gameData.RMB - RMBPay;
			Strengthen();
        }
		else
		{
			Underworld.DebugText("钻石数不够",2);
			RechargeUIGameObject.Open();
		}
	}

	/// <summary>
	/// Divides by 100 and rounds up: 250 gives 3, 200 gives 2, 0 gives 0.
	/// </summary>
	public virtual int MoneyToRMB(int _M)
	{
		int _RMB = ((int)(Mathf.Ceil(_M/100f)));
		return _RMB;
	}

	public virtual void RMBToAdvanced()
	{
        // Equal to AdvancedMoney / 10 rounded up: 255 becomes 2550, and then 26. Props are not
        // consumed on this route.
        int RMBPay = MoneyToRMB(SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney*10);
        if(RMBPay <= saveAndLoad.gameData.RMB)
        {
        	saveAndLoad.gameData.RMB = saveAndLoad.gameData.RMB - RMBPay;
            Advanced();
        }
		else
		{
			Underworld.DebugText("钻石数不够",2);
			RechargeUIGameObject.Open();
		}
	}

	/// <summary>
	/// Start uses this to restore a saved level. It writes skill id but redraws the selected skill,
	/// and it does not save.
	/// </summary>
	public virtual void SetLv(int id,int Lv)
	{
		SkillDatas[id].equipmentLvData.lv = Lv;
		SelectEquipmentSet();
		ValueDataSet();
		SaveData_Skill.Lv[id] = Lv;
	}

	/// <summary>
	/// Replaces every skill's current record through Equipment_Refresh, so Start calls it before
	/// SetLv for the same id; the other order would lose the restored level.
	/// </summary>
	public virtual void SetLvState(int id,int LvState)
	{
		SkillDatas[id].mainLv = LvState;
		Equipment_Refresh();
		SelectEquipmentStateSet();
		ValueDataSet();
		SaveData_Skill.LvState[id] = LvState;
	}

	/// <summary>
	/// Texts 1 and 2 show the current and next level, and texts 3 and 4 show their percentages from
	/// Mathf_SkillUpdate; the remaining point count is refreshed too.
	/// </summary>
	public virtual void SelectEquipmentSet()
	{
		SelectSkill.UI_Image[0].sprite = SkillDatas[SelectSkillID].equipmentLvData.icon;
		SelectSkill.UI_Text[0].text = SkillDatas[SelectSkillID].equipmentLvData.equipmentName;
		SelectSkill.UI_Text[1].text = SkillDatas[SelectSkillID].equipmentLvData.lvState+"阶"+SkillDatas[SelectSkillID].equipmentLvData.lv+"级";
		SelectSkill.UI_Text[2].text = SkillDatas[SelectSkillID].equipmentLvData.lvState+"阶"+(SkillDatas[SelectSkillID].equipmentLvData.lv+1)+"级";
		SelectSkill.UI_Text[3].text = Mathf_SkillUpdate(SkillDatas[SelectSkillID].equipmentLvData.lvState,SkillDatas[SelectSkillID].equipmentLvData.lv)+"%";
		SelectSkill.UI_Text[4].text = Mathf_SkillUpdate(SkillDatas[SelectSkillID].equipmentLvData.lvState,SkillDatas[SelectSkillID].equipmentLvData.lv+1)+"%";
		SelectSkill.UI_Text[5].text = "随便写的一个内容，具体的还没想好";
		SelectSkill.UI_Text[6].text = "LV80";
		SelectSkill.UI_Text[7].text = SkillDatas[SelectSkillID].equipmentLvData.SkillPoint.ToString();
		SelectSkill.UI_Text[8].text = SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney.ToString();
		MoneyData.UI_Text[2].text = SkillDatas[SelectSkillID].equipmentLvData.UpdateMoney.ToString();
		SkillPointSet();
	}

	/// <summary>
	/// Rescans every story chapter and mission on each call rather than keeping a running total.
	/// </summary>
	public virtual void SkillPointSet()
	{
		AllSkillPoint = 0;
		for (int i = 0; i < gameMainControl.SaveData_storyMode.Length; i++)
        {
			for (int j = 0; j < gameMainControl.SaveData_storyMode[i].SaveData_StoryModeDatas.Length; j++)
			{
				AllSkillPoint = AllSkillPoint + gameMainControl.SaveData_storyMode[i].SaveData_StoryModeDatas[j].MissionScore.skillPoint;
			}
		}
		SelectSkill.UI_Text[9].text = (AllSkillPoint-UsedSkillPoint).ToString();
	}

	public virtual void SelectEquipmentStateSet()
	{
		if (SkillDatas[SelectSkillID].mainLv >= SkillDatas[SelectSkillID].EquipmentLvDatas.Length - 1)
		{
			if (equipmentMode == 1)
			FinalEquipmentState.gameObject.SetActive(true);
			Advanced_Obj.gameObject.SetActive(false);
			FinalEquipmentState.UI_Image[0].sprite = SkillDatas[SelectSkillID].equipmentLvData.icon;
			FinalEquipmentState.UI_Text[0].text = SkillDatas[SelectSkillID].equipmentLvData.equipmentName;
			FinalEquipmentState.UI_Text[1].text = SkillDatas[SelectSkillID].equipmentLvData.lvState+"阶"+SkillDatas[SelectSkillID].equipmentLvData.lv+"级";
			FinalEquipmentState.UI_Text[2].text = Mathf_SkillUpdate(SkillDatas[SelectSkillID].equipmentLvData.lvState,SkillDatas[SelectSkillID].equipmentLvData.lv)+"%";
		}
		else
			FinalEquipmentState.gameObject.SetActive(false);
		SelectEquipmentState.UI_Image[0].sprite = SkillDatas[SelectSkillID].equipmentLvData.icon;
		SelectEquipmentState.UI_Text[0].text = SkillDatas[SelectSkillID].equipmentLvData.equipmentName;
		SelectEquipmentState.UI_Text[1].text = SkillDatas[SelectSkillID].equipmentLvData.lvState+"阶"+SkillDatas[SelectSkillID].equipmentLvData.lv+"级";
		SelectEquipmentState.UI_Text[2].text = Mathf_SkillUpdate(SkillDatas[SelectSkillID].equipmentLvData.lvState,SkillDatas[SelectSkillID].equipmentLvData.lv)+"%";
		// Equipment_Refresh never reassigns nextEquipmentLvData at the last tier, so here it still
		// holds the record from the previous tier.
		NextEquipmentState.UI_Image[0].sprite = SkillDatas[SelectSkillID].nextEquipmentLvData.icon;
		NextEquipmentState.UI_Text[0].text = SkillDatas[SelectSkillID].nextEquipmentLvData.equipmentName;
		// Shows the next tier's name with the current level number.
		NextEquipmentState.UI_Text[1].text = SkillDatas[SelectSkillID].nextEquipmentLvData.lvState+"阶"+SkillDatas[SelectSkillID].equipmentLvData.lv+"级";
		NextEquipmentState.UI_Text[2].text = Mathf_SkillUpdate(SkillDatas[SelectSkillID].nextEquipmentLvData.lvState,SkillDatas[SelectSkillID].equipmentLvData.lv)+"%";
		Makings.UI_Image[0].sprite = SkillDatas[SelectSkillID].equipmentLvData.upProp;
		Makings.UI_Text[0].text = SkillDatas[SelectSkillID].equipmentLvData.upPropName;
		// Syncs the owned count from the live prop table before it is displayed and before
		// UI_Advanced compares it.
		SkillDatas[SelectSkillID].equipmentLvData.hasNum = mainPropControl.PropsSet[SkillDatas[SelectSkillID].equipmentLvData.upPropID].Num;
		Makings.UI_Text[1].text = SkillDatas[SelectSkillID].equipmentLvData.hasNum+"/"+SkillDatas[SelectSkillID].equipmentLvData.num;
		MoneyData.UI_Text[3].text = SkillDatas[SelectSkillID].equipmentLvData.AdvancedMoney.ToString();
		SelectSkill.UI_Text[7].text = SkillDatas[SelectSkillID].equipmentLvData.SkillPoint.ToString();
	}

	/// <summary>
	/// The order matters. The services must be found first, and mainPropControl must exist before
	/// EquipmentLv_Start looks up props. Each skill's tier is restored before its level, and the
	/// loop assumes LvState is at least as long as Lv.
	/// </summary>
	public virtual void Start()
	{
		gameMainControl = (GameMainControl)FindObjectOfType(typeof(GameMainControl));
		mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
		underworldData = (UnderworldData)FindObjectOfType(typeof(UnderworldData));
		ui_CharacterSet = (UI_CharacterSet)GetComponent(typeof(UI_CharacterSet));
		saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		Equipment_Start();
		EquipmentLv_Start();
		Equipment_Refresh();
		SelectEquipmentSet();
		SelectEquipmentStateSet();
		UI_EquipmentMode(0);
		ValueDataSet();
		SaveData_Skill = saveAndLoad.gameData.SaveData_Skill;
		for(int i = 0;i < SaveData_Skill.Lv.Length;i++)
		{
			SetLvState(i,SaveData_Skill.LvState[i]);
			SetLv(i,SaveData_Skill.Lv[i]);
        }
		UsedSkillPoint = saveAndLoad.gameData.UsedSkillPoint;
		SkillPointSet();
	}

	/// <summary>
	/// Selection is tracked by polling the toggles each frame, not through toggle events.
	/// </summary>
	public virtual void Update()
	{
		Equipment_Update();
	}

	/// <summary>
	/// The template must carry Toggle and UI_Data components. Clones keep the template's parent and
	/// are named after the skill.
	/// </summary>
	public virtual void Equipment_Start()
	{
		int i;
		SkillDatas = new EquipmentData[SkillName.Length];
		for(i = 0; i < SkillDatas.Length; i++)
		{
			SkillDatas[i] = new EquipmentData();
			SkillDatas[i].name = SkillName[i].ToString();
			SkillDatas[i].obj = (GameObject)Instantiate(SkillData_GameObject_Temp);
			SkillDatas[i].obj.transform.SetParent(SkillData_GameObject_Temp.transform.parent);
			SkillDatas[i].obj.name = SkillDatas[i].name;
			Underworld.RectTransformReset(SkillDatas[i].obj.transform);
			SkillDatas[i].toggle = (Toggle)SkillDatas[i].obj.GetComponent(typeof(Toggle));
			SkillDatas[i].data = (UI_Data)SkillDatas[i].obj.GetComponent(typeof(UI_Data));
			SkillDatas[i].data.UI_Text[0].text = SkillDatas[i].name;
		}
		SkillData_GameObject_Temp.SetActive(false);
		// Turns on the toggle for the starting SelectSkillID so the first Update selects it.
		SkillDatas[SelectSkillID].toggle.isOn = true;
	}

	[ContextMenu("Equipment_Refresh")]
	public virtual void Equipment_Refresh()
	{
		int i;
		for(i = 0; i < SkillDatas.Length; i++)
		{
			// mainLv must lie in 0..2 for the lookup to succeed.
			SkillDatas[i].equipmentLvData = SkillDatas[i].EquipmentLvDatas[SkillDatas[i].mainLv];
			if (SkillDatas[i].mainLv < SkillDatas[i].EquipmentLvDatas.Length - 1)
			{
				SkillDatas[i].nextEquipmentLvData = SkillDatas[i].EquipmentLvDatas[SkillDatas[i].mainLv + 1];
			}
			SkillDatas[i].data.UI_Image[0].sprite = SkillDatas[i].equipmentLvData.icon;
		}
	}

	/// <summary>
	/// If several toggles are on, the highest index wins; if none is on, the previous selection
	/// stays.
	/// </summary>
	public virtual void Equipment_Update()
	{
		int i;
		for(i = 0; i < SkillDatas.Length; i++)
		{
			if (SkillDatas[i].toggle.isOn)
			{
				SelectSkillID = i;
			}
		}
		if (_SelectSkillID != SelectSkillID)
		{
			_SelectSkillID = SelectSkillID;
			EquipmentModeSet();
			SelectEquipmentSet();
			SelectEquipmentStateSet();
		}
	}

	/// <summary>
	/// Builds the 12 records: for tier i in 0..2 and skill j, record j + 4 * i gets its name, state
	/// key, lvState i + 1, skill icon, tier material sprite and material prop. The costs are then
	/// read from the SkillOriginData text asset.
	/// </summary>
	public virtual void EquipmentLv_Start()
	{
		int cnt = 4;
		int i;
		int j;
		int skill;
		int k;
		Sprite[] Sprites = new Sprite[cnt];
		Sprites[0] = (Sprite)Resources.Load((string)SkillFileName[0], typeof(Sprite));
		Sprites[1] = (Sprite)Resources.Load((string)SkillFileName[1], typeof(Sprite));
		Sprites[2] = (Sprite)Resources.Load((string)SkillFileName[2], typeof(Sprite));
		Sprites[3] = (Sprite)Resources.Load((string)SkillFileName[3], typeof(Sprite));
		int Lv_Cnt = 3;
		Sprite[] Sprites_LV = new Sprite[Lv_Cnt];
		Sprites_LV[0] = (Sprite)Resources.Load("技能进阶_LV_1", typeof(Sprite));
		Sprites_LV[1] = (Sprite)Resources.Load("技能进阶_LV_2", typeof(Sprite));
		Sprites_LV[2] = (Sprite)Resources.Load("技能进阶_LV_3", typeof(Sprite));
		TextAsset tA = (TextAsset)Resources.Load("SkillOriginData", typeof(TextAsset));
		SkillLvDatas = new EquipmentLvData[cnt * 3];
		for(k = 0; k < SkillLvDatas.Length; k++)
		{
			SkillLvDatas[k] = new EquipmentLvData();
		}
		for(i = 0; i < Lv_Cnt; i++)
		{
			for(j = 0; j < cnt; j++)
			{
				SkillLvDatas[j + cnt * i].name = SkillName[j] + "_Lv" + (i + 1);
				SkillLvDatas[j + cnt * i].state = SkillFileName[j].ToString();
				SkillLvDatas[j + cnt * i].lvState = i + 1;
			}
			for(skill = 0; skill < cnt; skill++)
			{
				// The three tier branches differ only in the material prop name.
				if (i == 0)
				{
					for(j = 0; j < cnt; j++)
					{
						if (SkillLvDatas[skill + cnt * i].state == (string)SkillFileName[j])
						{
							SkillLvDatas[skill + cnt * i].icon = Sprites[j];
							SkillLvDatas[skill + cnt * i].upPropName = "技能进阶_等级_1";
							// If several props share the name, the last one wins. The required
							// count is MaxNum / 4 in integer division, so a MaxNum of 10 gives 2.
							for(k = 0; k < mainPropControl.PropsSet.Length; k++)
							{
								if (mainPropControl.PropsSet[k].Name == SkillLvDatas[skill + cnt * i].upPropName)
								{
						            SkillLvDatas[skill + cnt * i].upPropID = k;
						            SkillLvDatas[skill + cnt * i].num = mainPropControl.PropsSet[k].MaxNum/4;
						            SkillLvDatas[skill + cnt * i].hasNum = mainPropControl.PropsSet[k].Num;
								}
							}
						}
					}
				}
				if (i == 1)
				{
					for(j = 0; j < cnt; j++)
					{
						if (SkillLvDatas[skill + cnt * i].state == (string)SkillFileName[j])
						{
							SkillLvDatas[skill + cnt * i].icon = Sprites[j];
							SkillLvDatas[skill + cnt * i].upPropName = "技能进阶_等级_2";
							for(k = 0; k < mainPropControl.PropsSet.Length; k++)
							{
								if (mainPropControl.PropsSet[k].Name == SkillLvDatas[skill + cnt * i].upPropName)
								{
						            SkillLvDatas[skill + cnt * i].upPropID = k;
						            SkillLvDatas[skill + cnt * i].num = mainPropControl.PropsSet[k].MaxNum/4;
						            SkillLvDatas[skill + cnt * i].hasNum = mainPropControl.PropsSet[k].Num;
								}
							}
						}
					}
				}
				if (i == 2)
				{
					for(j = 0; j < cnt; j++)
					{
						if (SkillLvDatas[skill + cnt * i].state == (string)SkillFileName[j])
						{
							SkillLvDatas[skill + cnt * i].icon = Sprites[j];
							SkillLvDatas[skill + cnt * i].upPropName = "技能进阶_等级_3";
							for(k = 0; k < mainPropControl.PropsSet.Length; k++)
							{
								if (mainPropControl.PropsSet[k].Name == SkillLvDatas[skill + cnt * i].upPropName)
								{
						            SkillLvDatas[skill + cnt * i].upPropID = k;
						            SkillLvDatas[skill + cnt * i].num = mainPropControl.PropsSet[k].MaxNum/4;
						            SkillLvDatas[skill + cnt * i].hasNum = mainPropControl.PropsSet[k].Num;
								}
							}
						}
					}
				}
				SkillLvDatas[skill + cnt * i].upProp = Sprites_LV[i];
				// Through Underworld.GetTextInfos, reads tier i's section between one pair of
				// delimiters, then the skill's field between @ and #; int.Parse throws if a field
				// is not an integer.
				string names = Underworld.GetTextInfos(tA.text,"{","}",i);
                SkillLvDatas[skill + cnt * i].equipmentName = Underworld.GetTextInfos(names,"@","#",skill);
				string updateCosts = Underworld.GetTextInfos(tA.text,"[","]",i);
                SkillLvDatas[skill + cnt * i].UpdateMoney = int.Parse(Underworld.GetTextInfos(updateCosts,"@","#",skill));
				// Advance costs exist only for tiers 1 and 2; the last tier keeps the default
				// AdvancedMoney.
				if (i < 2)
				{
					string advanceCosts = Underworld.GetTextInfos(tA.text,"《","》",i);
	                SkillLvDatas[skill + cnt * i].AdvancedMoney = int.Parse(Underworld.GetTextInfos(advanceCosts,"@","#",skill));
				}
				// The skill-point cost comes from the same bracket section as the update cost,
				// read with a different opening delimiter.
				SkillLvDatas[skill + cnt * i].SkillPoint = int.Parse(Underworld.GetTextInfos(updateCosts,">","#",skill));
			}
		}
		// nextLvState makes each skill's three slots fill strictly in order of lvState 1, 2, 3. A
		// slot with no matching record stays an empty placeholder.
		for(i = 0; i < SkillDatas.Length; i++)
		{
			SkillDatas[i].EquipmentLvDatas = new EquipmentLvData[3];
			for(k = 0; k < SkillDatas[i].EquipmentLvDatas.Length; k++)
			{
				SkillDatas[i].EquipmentLvDatas[k] = new EquipmentLvData();
			}
			int nextLvState = 1;
			for(k = 0; k < SkillLvDatas.Length; k++)
			{
				if (SkillDatas[i].name == Underworld.GetTextInfos(SkillLvDatas[k].state,"_",string.Empty,0) && SkillLvDatas[k].lvState == nextLvState)
				{
					SkillDatas[i].EquipmentLvDatas[nextLvState-1] = SkillLvDatas[k];
					nextLvState = nextLvState + 1;
				}
			}
		}
	}

	/// <summary>
	/// state is the 1-based tier. Example: tier 2, level 5 gives 115 + 0.3 * 4 = 116.2. The boxed
	/// object values are parsed back through ToString.
	/// </summary>
	public virtual float Mathf_SkillUpdate(int state,int lv)
	{
		return float.Parse(SkillOriginValue[state-1].ToString()) + float.Parse(SkillAddValue[state-1].ToString()) * (lv-1);
	}

	/// <summary>
	/// Scales the bases 150, 210, 200 and 300 by each percentage and truncates to int. For example,
	/// 100.4% of 150 gives 150.6, which becomes 150. The character panel on the same GameObject is
	/// then refreshed.
	/// </summary>
	public virtual void ValueDataSet()
	{
		DefenseAttack = Mathf_SkillUpdate(SkillDatas[0].equipmentLvData.lvState,SkillDatas[0].equipmentLvData.lv);
		Interact = Mathf_SkillUpdate(SkillDatas[1].equipmentLvData.lvState,SkillDatas[1].equipmentLvData.lv);
		Special = Mathf_SkillUpdate(SkillDatas[2].equipmentLvData.lvState,SkillDatas[2].equipmentLvData.lv);
		SpecialAdd = Mathf_SkillUpdate(SkillDatas[3].equipmentLvData.lvState,SkillDatas[3].equipmentLvData.lv);
		underworldData.PlayerValue.DefenseAttack = (int)(150 * DefenseAttack/100);
		underworldData.PlayerValue.Interact = (int)(210 * Interact/100);
		underworldData.PlayerValue.Special = (int)(200 * Special/100);
		underworldData.PlayerValue.SpecialAdd = (int)(300 * SpecialAdd/100);
		ui_CharacterSet.PlayerDatasRefresh();
	}

	/// <summary>
	/// Writes RMB into text 0 and Money into text 1 of the money display.
	/// </summary>
	public virtual void MoneyDataRefresh(int RMB,int Money)
	{
		MoneyData.UI_Text[0].text = RMB.ToString();
		MoneyData.UI_Text[1].text = Money.ToString();
	}
}
