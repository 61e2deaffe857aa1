/*
 * Drives the equipment strengthen and advance screen for a fixed set of equipment slots. Start
 * builds one list entry per slot from a template object, loads three tier records per slot from
 * sprite folders and a text asset, points each slot at the record for its current tier, then
 * restores saved tiers and levels. Strengthening raises a slot's level within its tier, up to 40.
 * Advancing moves the slot to its next tier. Each is paid in gold or, through a confirm dialog, in
 * diamonds, and both recompute the player's attack and defense totals and save. Update polls the
 * slot toggles and redraws the panels when the selection changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_EquipmentSet")]
public class UI_EquipmentSet : MonoBehaviour
{
	/// <summary>
	/// Found by type in Start; its PropsSet supplies each upgrade card's name, owned count and
	/// required count.
	/// </summary>
	private MainPropControl mainPropControl;
	private UnderworldData underworldData;
	private UI_CharacterSet ui_CharacterSet;
	private SaveAndLoad saveAndLoad;
	/// <summary>
	/// Per-slot saved tier (LvState) and level (Lv), indexed by slot; Start replaces this default
	/// with the record held in the loaded game data.
	/// </summary>
	public SaveData_Strengthen_Advanced SaveData_Equipment = new SaveData_Strengthen_Advanced();
	/// <summary>
	/// Slot names in slot order. The count sets how many slots exist, each name is matched against
	/// sprite names in the Resources folders, and the index also selects the slot's entry in
	/// EquipmentAttack and EquipmentDefense.
	/// </summary>
	public Array EquipmentName = new Array(new object[] { "衣服", "手套", "腰带", "裤子", "鞋子", "饰品" });
	/// <summary>
	/// Template list item, cloned once per slot and then hidden; each clone needs a Toggle and a
	/// UI_Data with at least one text and one image.
	/// </summary>
	public GameObject EquipmentData_GameObject_Temp;
	public EquipmentData[] EquipmentDatas;
	/// <summary>
	/// Every tier record, stored in blocks of one record per slot: tier 1 first, then tier 2, then
	/// tier 3.
	/// </summary>
	public EquipmentLvData[] EquipmentLvDatas;
	public GameObject Strengthen_Obj;
	public GameObject Advanced_Obj;
	/// <summary>
	/// 0 shows the strengthen panel, 1 the advanced panel.
	/// </summary>
	private int equipmentMode;
	public UIGameObject RechargeUIGameObject;
	public int SelectEquipmentID;
	/// <summary>
	/// Last selection the panels were drawn for; Equipment_Update compares it with
	/// SelectEquipmentID so it redraws only on change.
	/// </summary>
	private int _SelectEquipmentID;
	/// <summary>
	/// Panels for the current level and the level after it; each uses image 0 for the icon and
	/// texts 0 to 3 for name, level, attack and defense.
	/// </summary>
	[Header("强化")]
	public UI_Data SelectEquipment;
	public UI_Data NextEquipment;
	/// <summary>
	/// Panels for the current tier, the next tier, the required upgrade cards, and the final tier,
	/// which is shown once no further tier exists.
	/// </summary>
	[Header("进阶")]
	public UI_Data SelectEquipmentState;
	public UI_Data NextEquipmentState;
	public UI_Data Makings;
	public UI_Data FinalEquipmentState;
	/// <summary>
	/// Per-slot attack weight, indexed by slot; the two arrays after it are per tier, indexed by
	/// tier minus one.
	/// </summary>
	public Array EquipmentAttack = new Array(new object[] { 7, 4, 3, 6, 5, 2 });
	public Array AttackOriginValue = new Array(new object[] { 15, 300, 1000 });
	public Array AttackAddValue = new Array(new object[] { 5, 10, 17 });
	/// <summary>
	/// Defense counterparts of the three attack tables above, indexed the same way.
	/// </summary>
	public Array EquipmentDefense = new Array(new object[] { 3, 2, 1, 4, 3, 1 });
	public Array DefenseOriginValue = new Array(new object[] { 10, 200, 500 });
	public Array DefenseAddValue = new Array(new object[] { 3, 5, 7 });
	/// <summary>
	/// Totals over all slots, recomputed by ValueSet.
	/// </summary>
	public int Attack;
	public int Defense;
	/// <summary>
	/// Text 0 shows diamonds, text 1 gold, text 2 the strengthen cost and text 3 the advance cost.
	/// </summary>
	public UI_Data MoneyData;

	/// <summary>
	/// Shows the panel for the current mode. In strengthen mode, a slot at its last tier also hides
	/// the final-tier panel, which SelectEquipmentStateSet shows again only in advanced mode.
	/// </summary>
	public virtual void EquipmentModeSet()
	{
		this.Strengthen_Obj.SetActive(equipmentMode == 0);
		this.Advanced_Obj.SetActive(equipmentMode == 1);
		if(this.equipmentMode == 0
		   && this.EquipmentDatas[this.SelectEquipmentID].mainLv >= this.EquipmentDatas[this.SelectEquipmentID].EquipmentLvDatas.Length - 1){
			this.FinalEquipmentState.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Order matters here. The state redraw runs last because, at the last tier, it hides the
	/// advanced controls and shows the final-tier panel, overriding what EquipmentModeSet just
	/// turned on.
	/// </summary>
	public virtual void UI_EquipmentMode(int mode)
	{
		this.equipmentMode = mode;
		this.EquipmentModeSet();
		this.SelectEquipmentSet();
		this.SelectEquipmentStateSet();
	}

	/// <summary>
	/// Level 40 is the cap within a tier. When gold is short, nothing is deducted here: the confirm
	/// dialog offers the diamond price, and RMBToStrengthen runs only if the player accepts. For
	/// example, a cost of 250 gold is offered for 3 diamonds.
	/// </summary>
	public virtual void UI_Strengthen()
	{
		if(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv >= 40){
			Underworld.DebugText("级数已满,需要进阶",2);
			return;
		}
		if(this.saveAndLoad.gameData.Money < this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.UpdateMoney){
			Underworld.DebugText("金币数不够",2);
			Underworld.DebugIfSure("金币数不够\n是否用 <color=yellow>" +
			                       MoneyToRMB(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.UpdateMoney) +
			                       "</color> 个钻石来强化?",RMBToStrengthen);
		}else{this.saveAndLoad.gameData.Money -= this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.UpdateMoney;
			this.Strengthen();}
	}

	/// <summary>
	/// Applies a level-up that has already been paid for. It redraws the strengthen panels,
	/// recomputes totals, records the new level in the save record and writes the save out. Callers
	/// must charge the cost first.
	/// </summary>
	public virtual void Strengthen()
	{
		this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv++;
		SelectEquipmentSet();
		this.ValueSet();
		Underworld.DebugText("强化成功",1);
		this.SaveData_Equipment.Lv[this.SelectEquipmentID] = this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv;
		this.saveAndLoad.Save();
	}

	/// <summary>
	/// The confirm dialog and the status message are separate checks. When gold or cards are short,
	/// the dialog is raised and one message names the first shortage, gold before cards. Only when
	/// both suffice are gold and cards spent directly.
	/// </summary>
	public virtual void UI_Advanced()
	{
		if(this.saveAndLoad.gameData.Money < this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney
		   || this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.hasNum < this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.num){
			Underworld.DebugIfSure("材料不够\n是否用 <color=yellow>" +
			                       this.MoneyToRMB(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney * 10) +
			                       "</color> 个钻石来强化?",this.RMBToAdvanced);
		}
		if(this.saveAndLoad.gameData.Money < this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney){
			Underworld.DebugText("金币数不够",2);
		}else if(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.hasNum
		         < this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.num){
			Underworld.DebugText("升级卡牌不够",2);
		}else{
			this.saveAndLoad.gameData.Money -= this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney;
			// Subtracts the required cards from the prop list and stores the resulting count back
			// into the saved prop counts, so both hold the same number.
			this.saveAndLoad.gameData.PropsNum[this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.upPropID] =
			this.mainPropControl.PropsSet[this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.upPropID].Num -=
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.num;
			this.Advanced();
		}
	}

	/// <summary>
	/// Moving to the next tier makes Equipment_Refresh swap in that tier's record. The level saved
	/// afterwards is therefore the one held by the new record, not the level reached in the old
	/// tier.
	/// </summary>
	public virtual void Advanced()
	{
		this.EquipmentDatas[this.SelectEquipmentID].mainLv++;
		this.Equipment_Refresh();
		SelectEquipmentStateSet();
		this.ValueSet();
		Underworld.DebugText("进阶成功",1);
		this.SaveData_Equipment.LvState[this.SelectEquipmentID] = this.EquipmentDatas[this.SelectEquipmentID].mainLv;
		this.SaveData_Equipment.Lv[this.SelectEquipmentID] = this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv;
		this.saveAndLoad.Save();
	}

	/// <summary>
	/// Applies a level without writing to disk. The redraw covers the selected slot whichever id is
	/// passed, while ValueSet recomputes totals for all slots.
	/// </summary>
	public virtual void SetLv(int id, int Lv)
	{
		this.EquipmentDatas[id].equipmentLvData.lv = Lv;
		SelectEquipmentSet();
		ValueSet();
		SaveData_Equipment.Lv[id] = Lv;
	}

	/// <summary>
	/// Sets a slot's tier and re-points every slot at its tier record; LvState must index one of
	/// the slot's three records. For the same slot, this must run before SetLv so the level lands
	/// on the record for the restored tier.
	/// </summary>
	public virtual void SetLvState(int id, int LvState)
	{
		this.EquipmentDatas[id].mainLv = LvState;
		Equipment_Refresh();
		SelectEquipmentStateSet();
		ValueSet();
		SaveData_Equipment.LvState[id] = LvState;
	}

	/// <summary>
	/// Converts gold to diamonds at 100 to 1, rounding up: 250 gives 2.5 and so 3, 100 gives 1, and
	/// 0 gives 0.
	/// </summary>
	public virtual int MoneyToRMB(int _M)
	{
		return ((int)Mathf.Ceil((float)_M / 100));
	}

	/// <summary>
	/// Runs from the confirm dialog. It charges only diamonds and leaves gold untouched; if
	/// diamonds are short, it opens the recharge window instead and nothing else changes.
	/// </summary>
	public virtual void RMBToStrengthen()
	{
		var _R = this.MoneyToRMB(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.UpdateMoney);
		if(_R <= this.saveAndLoad.gameData.RMB){
			this.saveAndLoad.gameData.RMB -= _R;
			this.Strengthen();
		}else{
			Underworld.DebugText("钻石数不够",2);
			this.RechargeUIGameObject.Open();
		}
	}

	/// <summary>
	/// Prices the advance at ten times its gold cost converted to diamonds, so 500 gold becomes
	/// 5000 and then 50 diamonds. Cards are neither checked nor spent on this path.
	/// </summary>
	public virtual void RMBToAdvanced()
	{
		var _R = this.MoneyToRMB(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney * 10);
		if(_R <= this.saveAndLoad.gameData.RMB){
			this.saveAndLoad.gameData.RMB -= _R;
			this.Advanced();
		}else{
			Underworld.DebugText("钻石数不够",2);
			this.RechargeUIGameObject.Open();
		}
	}

	/// <summary>
	/// Fills the strengthen panels for the selected slot. The slot's attack and defense fields
	/// serve as scratch space here and end up holding whatever was computed last; ValueSet computes
	/// totals on its own and does not read them.
	/// </summary>
	public virtual void SelectEquipmentSet()
	{
		// Above 40 nothing is redrawn. At exactly 40 the current panel is drawn but the next-level
		// panel is hidden.
		if(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv > 40){
			Debug.Log("级数已满,需要进阶");
			return;
		}
		this.SelectEquipment.UI_Image[0].sprite =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.icon;
		this.SelectEquipment.UI_Text[0].text =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.equipmentName;
		this.SelectEquipment.UI_Text[1].text =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv.ToString();
		this.EquipmentDatas[this.SelectEquipmentID].attack = 
			this.Mathf_Attack(this.SelectEquipmentID,
			                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
			                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.SelectEquipment.UI_Text[2].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].attack;
		this.EquipmentDatas[this.SelectEquipmentID].defense =
			this.Mathf_Defense(this.SelectEquipmentID,
			                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
			                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.SelectEquipment.UI_Text[3].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].defense;
		if(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv < 40){
			this.NextEquipment.gameObject.SetActive(true);
			this.NextEquipment.UI_Image[0].sprite =
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.icon;
			this.NextEquipment.UI_Text[0].text =
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.equipmentName;
			this.NextEquipment.UI_Text[1].text =
				(this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv + 1).ToString();
			this.EquipmentDatas[this.SelectEquipmentID].attack = 
				this.Mathf_Attack(this.SelectEquipmentID,
				                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
				                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv + 1);
			this.NextEquipment.UI_Text[2].text = "+" + 
				this.EquipmentDatas[this.SelectEquipmentID].attack;
			this.EquipmentDatas[this.SelectEquipmentID].defense =
				this.Mathf_Defense(this.SelectEquipmentID,
				                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
				                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv + 1);
			this.NextEquipment.UI_Text[3].text = "+" + 
				this.EquipmentDatas[this.SelectEquipmentID].defense;
		}else{
			this.NextEquipment.gameObject.SetActive(false);
		}
		// Strengthen cost for the current level.
		this.MoneyData.UI_Text[2].text = 
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.UpdateMoney.ToString();
	}

	/// <summary>
	/// Fills the advanced panels for the selected slot; at the last tier it also fills the
	/// final-tier panel and hides the advanced controls.
	/// </summary>
	public virtual void SelectEquipmentStateSet()
	{
		if(this.EquipmentDatas[this.SelectEquipmentID].mainLv
		   >= this.EquipmentDatas[this.SelectEquipmentID].EquipmentLvDatas.Length - 1){
			if(this.equipmentMode == 1)
				this.FinalEquipmentState.gameObject.SetActive(true);
			this.Advanced_Obj.gameObject.SetActive(false);
			this.FinalEquipmentState.UI_Image[0].sprite =
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.icon;
			this.FinalEquipmentState.UI_Text[0].text =
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.equipmentName;
			this.FinalEquipmentState.UI_Text[1].text =
				this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv.ToString();
			this.EquipmentDatas[this.SelectEquipmentID].attack = 
				this.Mathf_Attack(this.SelectEquipmentID,
				                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
				                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
			this.FinalEquipmentState.UI_Text[2].text = "+" + 
				this.EquipmentDatas[this.SelectEquipmentID].attack;
			this.EquipmentDatas[this.SelectEquipmentID].defense =
				this.Mathf_Defense(this.SelectEquipmentID,
				                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
				                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
			this.FinalEquipmentState.UI_Text[3].text = "+" + 
				this.EquipmentDatas[this.SelectEquipmentID].defense;
		}else{
			this.FinalEquipmentState.gameObject.SetActive(false);
		}
		this.SelectEquipmentState.UI_Image[0].sprite =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.icon;
		this.SelectEquipmentState.UI_Text[0].text =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.equipmentName;
		this.SelectEquipmentState.UI_Text[1].text =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv.ToString();
		this.EquipmentDatas[this.SelectEquipmentID].attack = 
			this.Mathf_Attack(this.SelectEquipmentID,
			                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
			                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.SelectEquipmentState.UI_Text[2].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].attack;
		this.EquipmentDatas[this.SelectEquipmentID].defense =
			this.Mathf_Defense(this.SelectEquipmentID,
			                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lvState,
			                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.SelectEquipmentState.UI_Text[3].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].defense;
		this.NextEquipmentState.UI_Image[0].sprite =
			this.EquipmentDatas[this.SelectEquipmentID].nextEquipmentLvData.icon;
		this.NextEquipmentState.UI_Text[0].text =
			this.EquipmentDatas[this.SelectEquipmentID].nextEquipmentLvData.equipmentName;
		this.NextEquipmentState.UI_Text[1].text =
			this.EquipmentDatas[this.SelectEquipmentID].nextEquipmentLvData.lv.ToString();
		// The next-tier preview keeps the current level but uses the next tier's multipliers. At
		// the last tier, nextEquipmentLvData still holds whatever Equipment_Refresh last left
		// there.
		this.EquipmentDatas[this.SelectEquipmentID].attack = 
			this.Mathf_Attack(this.SelectEquipmentID,
			                  this.EquipmentDatas[this.SelectEquipmentID].nextEquipmentLvData.lvState,
			                  this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.NextEquipmentState.UI_Text[2].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].attack;
		this.EquipmentDatas[this.SelectEquipmentID].defense =
			this.Mathf_Defense(this.SelectEquipmentID,
			                   this.EquipmentDatas[this.SelectEquipmentID].nextEquipmentLvData.lvState,
			                   this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.lv);
		this.NextEquipmentState.UI_Text[3].text = "+" + 
			this.EquipmentDatas[this.SelectEquipmentID].defense;
		this.Makings.UI_Image[0].sprite =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.upProp;
		this.Makings.UI_Text[0].text =
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.upPropName;
		// Refreshes the owned card count from the prop list before display, so UI_Advanced
		// compares against the current stock.
		this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.hasNum = 
			this.mainPropControl.PropsSet[this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.upPropID].Num;
		Makings.UI_Text[1].text = this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.hasNum 
			+ "/" + this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.num;
		this.MoneyData.UI_Text[3].text = 
			this.EquipmentDatas[this.SelectEquipmentID].equipmentLvData.AdvancedMoney.ToString();
	}

	/// <summary>
	/// Order matters. Slots must exist before tier records are assigned to them, and records must
	/// exist before Equipment_Refresh reads them. The prop, data, save and character components
	/// must be found before anything redraws or recomputes totals.
	/// </summary>
	public virtual void Start()
	{
		this.mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
		this.underworldData = (UnderworldData)FindObjectOfType(typeof(UnderworldData));
		this.ui_CharacterSet = (UI_CharacterSet)this.GetComponent(typeof(UI_CharacterSet));
		this.saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		this.Equipment_Start();
		this.EquipmentLv_Start();
		this.Equipment_Refresh();
		this.SelectEquipmentSet();
		this.SelectEquipmentStateSet();
		this.UI_EquipmentMode(0);
		this.ValueSet();
		// Loaded levels are applied after the first draw. For each saved slot the tier is restored
		// before the level, and the loop follows the saved array's length, which must not exceed
		// the slot count.
		this.SaveData_Equipment = this.saveAndLoad.gameData.SaveData_Equipment;
		for(int i = 0;i < this.SaveData_Equipment.Lv.Length;i++){
			this.SetLvState(i,this.SaveData_Equipment.LvState[i]);
			SetLv(i,this.SaveData_Equipment.Lv[i]);
		}
	}

	public virtual void Update()
	{
		this.Equipment_Update();
	}

	/// <summary>
	/// Clones the template once per slot, parents each clone beside the template and labels it with
	/// the slot name. The toggle for SelectEquipmentID is switched on so Equipment_Update starts
	/// from that selection.
	/// </summary>
	public virtual void Equipment_Start()
	{
		this.EquipmentDatas = new EquipmentData[this.EquipmentName.length];
		for(int i = 0; i<this.EquipmentDatas.Length; i++){
			this.EquipmentDatas[i] = new EquipmentData();
			this.EquipmentDatas[i].name = this.EquipmentName[i].ToString();
			this.EquipmentDatas[i].obj = (GameObject)Instantiate(this.EquipmentData_GameObject_Temp);
			this.EquipmentDatas[i].obj.transform.SetParent(this.EquipmentData_GameObject_Temp.transform.parent);
			this.EquipmentDatas[i].obj.name = this.EquipmentDatas[i].name;
			Underworld.RectTransformReset(this.EquipmentDatas[i].obj.transform);
			this.EquipmentDatas[i].toggle = (Toggle)this.EquipmentDatas[i].obj.GetComponent(
				typeof(Toggle));
			this.EquipmentDatas[i].data = (UI_Data)this.EquipmentDatas[i].obj.GetComponent(typeof(UI_Data));
			this.EquipmentDatas[i].data.UI_Text[0].text =
				this.EquipmentDatas[i].name;
		}
		this.EquipmentData_GameObject_Temp.SetActive(false);
		this.EquipmentDatas[this.SelectEquipmentID].toggle.isOn = true;
	}

	/// <summary>
	/// Points every slot at the record for its tier, so mainLv must index one of the slot's three
	/// records. nextEquipmentLvData is replaced only below the last tier, so at the last tier it
	/// keeps its previous value.
	/// </summary>
	[ContextMenu("Equipment_Refresh")]
	public virtual void Equipment_Refresh()
	{
		for(int i = 0; i < this.EquipmentDatas.Length; i++){
			this.EquipmentDatas[i].equipmentLvData =
				this.EquipmentDatas[i].EquipmentLvDatas[this.EquipmentDatas[i].mainLv];
			if(this.EquipmentDatas[i].mainLv < this.EquipmentDatas[i].EquipmentLvDatas.Length - 1){
				this.EquipmentDatas[i].nextEquipmentLvData =
					this.EquipmentDatas[i].EquipmentLvDatas[this.EquipmentDatas[i].mainLv + 1];
			}
			this.EquipmentDatas[i].data.UI_Image[0].sprite =
				this.EquipmentDatas[i].equipmentLvData.icon;
		}
	}

	/// <summary>
	/// When several toggles are on, the highest index wins. Panels are redrawn only when the
	/// selection changes, not every frame.
	/// </summary>
	public virtual void Equipment_Update()
	{
		for(int i = 0; i<this.EquipmentDatas.Length; i++){
			if(this.EquipmentDatas[i].toggle.isOn)
				this.SelectEquipmentID = i;
		}
		if(this._SelectEquipmentID != this.SelectEquipmentID){
			this._SelectEquipmentID = this.SelectEquipmentID;
			this.EquipmentModeSet();
			this.SelectEquipmentSet();
			this.SelectEquipmentStateSet();
		}
	}

	/// <summary>
	/// Builds the tier records. The tier-1 sprite count n sets the number of slots per block, and
	/// the record for slot i at tier index lv sits at i + n * lv; with six slots, slot 2 at the
	/// third tier is record 14. The array is sized by all three sprite folders together, so each
	/// folder needs n sprites.
	/// </summary>
	public virtual void EquipmentLv_Start()
	{
		Sprite[] _lv_1_sprite = Resources.LoadAll<Sprite>("Equipment_Lv_1");
		Sprite[] _lv_2_sprite = Resources.LoadAll<Sprite>("Equipment_Lv_2");
		Sprite[] _lv_3_sprite = Resources.LoadAll<Sprite>("Equipment_Lv_3");
		Sprite[] _updata_1_sprite = Resources.LoadAll<Sprite>("Equipment_Updata_1");
		Sprite[] _updata_2_sprite = Resources.LoadAll<Sprite>("Equipment_Updata_2");
		TextAsset _txt = Resources.Load("EquipmentOriginData", typeof(TextAsset)) as TextAsset;
		this.EquipmentLvDatas = new EquipmentLvData[_lv_1_sprite.Length + _lv_2_sprite.Length + _lv_3_sprite.Length];
		for(int i = 0;i < this.EquipmentLvDatas.Length;i++){
			this.EquipmentLvDatas[i] = new EquipmentLvData();
		}
		// Each record's state holds the slot name, and icons and upgrade-card sprites are matched
		// to it by sprite name.
		for(int lv = 0; lv < 3; lv++){
			for(int i = 0;i < _lv_1_sprite.Length;i++){
				this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].name = 
					this.EquipmentName[i] + "_Lv" + (lv + 1);
				this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state = 
					this.EquipmentName[i].ToString();
				this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].lvState = lv + 1;
			}

			for(int i = 0; i < _lv_1_sprite.Length; i++){
				if(lv == 0){
					for(int j = 0; j < _lv_1_sprite.Length; j++){
						if(this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state 
						   == _lv_1_sprite[j].name)
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].icon 
								= _lv_1_sprite[j];
						// The same index j runs over both the tier sprites and the card sprites,
						// so the card folder must hold at least as many sprites as the tier
						// folder.
						if(this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state
						   == _updata_1_sprite[j].name){
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upProp = _updata_1_sprite[j];
							// The card prop is found by the sprite name plus a tier suffix. num
							// takes the prop's MaxNum as the number needed, and hasNum its current
							// count; if no prop matches, these fields keep their defaults.
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropName = 
								this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upProp.name + "_卡牌1级";
							for(int k = 0;k < this.mainPropControl.PropsSet.Length;k++){
								if(this.mainPropControl.PropsSet[k].Name
								   == this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropName){
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropID = k;
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].num =
										this.mainPropControl.PropsSet[k].MaxNum;
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].hasNum =
										this.mainPropControl.PropsSet[k].Num;
								}
							}
						}
					}
				}
				if(lv == 1){
					for(int j = 0; j < _lv_2_sprite.Length; j++){
						if(this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state 
						   == _lv_2_sprite[j].name)
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].icon 
								= _lv_2_sprite[j];
						if(this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state 
						   == _updata_2_sprite[j].name){
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upProp = _updata_2_sprite[j];
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropName = 
								this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upProp.name + "_卡牌2级";
							for(int k = 0;k < this.mainPropControl.PropsSet.Length;k++){
								if(this.mainPropControl.PropsSet[k].Name
								   == this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropName){
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].upPropID = k;
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].num =
										this.mainPropControl.PropsSet[k].MaxNum;
									this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].hasNum =
										this.mainPropControl.PropsSet[k].Num;
								}
							}
						}
					}
				}
				// The third tier gets an icon but no upgrade card, since no tier follows it.
				if(lv == 2){
					for(int j = 0; j < _lv_3_sprite.Length; j++){
						if(this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].state 
						   == _lv_3_sprite[j].name)
							this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].icon 
								= _lv_3_sprite[j];
					}
				}
				// Name and strengthen cost come from the text asset. The tier index is passed with
				// the first delimiter pair to pick a section, and the slot index is passed with @
				// and # to pick an entry within it. int.Parse throws if the entry is not a whole
				// number.
				string _equipmentNameOriginValue = 
					Underworld.GetTextInfos(_txt.text,"{","}",lv);
				this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].equipmentName = 
					Underworld.GetTextInfos(_equipmentNameOriginValue,"@","#",i);
				string _equipmentUpdateMoney = 
					Underworld.GetTextInfos(_txt.text,"[","]",lv);
				this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].UpdateMoney = 
					int.Parse(Underworld.GetTextInfos(_equipmentUpdateMoney,"@","#",i));
				// Advance costs are read only for the first two tiers.
				if(lv < 2){
					string _equipmentAdvancedMoney =
						Underworld.GetTextInfos(_txt.text,"《","》",lv);
					this.EquipmentLvDatas[i + _lv_1_sprite.Length * lv].AdvancedMoney =
						int.Parse(Underworld.GetTextInfos(_equipmentAdvancedMoney,"@","#",i));
				}
			}
		}
		// Gives each slot its three records in tier order. k is the tier expected next, so a slot
		// takes the first record for tier 1, then the first later record for tier 2, and so on; a
		// slot with no match keeps an empty record.
		for(int i = 0; i < this.EquipmentDatas.Length; i++){
			this.EquipmentDatas[i].EquipmentLvDatas = new EquipmentLvData[3];
			for(int j = 0;j < this.EquipmentDatas[i].EquipmentLvDatas.Length;j++){
				this.EquipmentDatas[i].EquipmentLvDatas[j] = new EquipmentLvData();
			}
			int k = 1;
			for(int j = 0;j < this.EquipmentLvDatas.Length;j++){
				if(this.EquipmentDatas[i].name == this.EquipmentLvDatas[j].state
				   && this.EquipmentLvDatas[j].lvState == k){
					this.EquipmentDatas[i].EquipmentLvDatas[k - 1] = this.EquipmentLvDatas[j];
					k++;
				}
			}
		}
	}

	/// <summary>
	/// Attack for slot id at tier state (1 to 3) and level lv: the slot weight times (state − 1) *
	/// 10 + state, plus the tier's base, plus the tier's step for each level above 1. For slot 0
	/// (weight 7) at tier 2, level 10, this gives 7 * 12 + 300 + 10 * 9 = 474.
	/// </summary>
	public virtual int Mathf_Attack (int id,int state,int lv){
		int lvValue;
		lvValue = int.Parse(this.EquipmentAttack[id].ToString()) 
							* ((state - 1)*10 + state) 
							+ int.Parse(this.AttackOriginValue[state - 1].ToString()) 
							+ int.Parse(this.AttackAddValue[state - 1].ToString()) * (lv - 1);
		return lvValue;
	}

	/// <summary>
	/// Same shape as Mathf_Attack, using the defense tables. For slot 0 (weight 3) at tier 1, level
	/// 5, this gives 3 * 1 + 10 + 3 * 4 = 25.
	/// </summary>
	public virtual int Mathf_Defense(int id,int state,int lv){
		int lvValue;
		lvValue = int.Parse(this.EquipmentDefense[id].ToString()) 
			* ((state - 1)*10 + state) 
				+ int.Parse(this.DefenseOriginValue[state - 1].ToString()) 
					+ int.Parse(this.DefenseAddValue[state - 1].ToString()) * (lv - 1);
		return lvValue;
	}

	/// <summary>
	/// Sums attack and defense over all slots at their current tier and level, publishes the totals
	/// to the player values, and asks the character panel on the same object to redraw.
	/// </summary>
	public virtual void ValueSet()
	{
		this.Attack = 0;
		this.Defense = 0;
		for(int i = 0;i < this.EquipmentDatas.Length;i++){
			this.Attack += this.Mathf_Attack(i,this.EquipmentDatas[i].equipmentLvData.lvState,this.EquipmentDatas[i].equipmentLvData.lv);
			this.Defense += this.Mathf_Defense(i,this.EquipmentDatas[i].equipmentLvData.lvState,this.EquipmentDatas[i].equipmentLvData.lv);
		}
		this.underworldData.PlayerValue.Attack = this.Attack;
		this.underworldData.PlayerValue.Defense = this.Defense;
		this.ui_CharacterSet.PlayerDatasRefresh();
	}

	/// <summary>
	/// Writes diamond and gold counts into texts 0 and 1; texts 2 and 3 are set by the strengthen
	/// and advanced redraws.
	/// </summary>
	public virtual void MoneyDataRefresh(int RMB, int Money)
	{
		this.MoneyData.UI_Text[0].text = RMB.ToString();
		this.MoneyData.UI_Text[1].text = Money.ToString();
	}
}
