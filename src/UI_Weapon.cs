/*
 * Runs the weapon inventory panel. Start finds SaveAndLoad and MainPropControl, clones weapon_Temp
 * once for each prop whose Class is "Weapon", waits one frame, refreshes the counts and hides
 * UIObj. Update polls the Pressed flags of the weapon toggles and the gem-slot buttons. SelectID
 * indexes weapon_Datas and weapon_Toggle in parallel, and each entry's ID indexes both PropsSet
 * and SaveData_PropDatas. Gem exchange, gem setting, upgrade and repair each change
 * MainPropControl data, call Save and then redraw the affected sections.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UI_Weapon:MonoBehaviour{
	
	
	//存档
	SaveAndLoad saveAndLoad;
	MainPropControl mainPropControl;
	
	public GameObject UIObj;
	//货币
	[Header("货币和材料")]
	public UI_Data MoneyAndGewel;
	//兑换材料
	[Header("武器兑换")]
	public UI_Data MaterialExchange;
	/// <summary>
	/// Number of surplus weapon copies queued for exchange into gems.
	/// </summary>
	public int canExchangeNum;
	
	//武器选择
	[Header("武器选择")]
	public GameObject weapon_Temp;

	UI_Data[] weapon_Datas;
	UI_Toggle[] weapon_Toggle;
	
	 /// <summary>
	 /// -1 means no weapon is selected; every action that reads the selection returns early in that
	 /// case.
	 /// </summary>
	 int SelectID=-1;
	
	//武器详情
	[Header("武器详情")]
	public UI_Data weapon_Data;
	UI_Button[] SetGewelButton;
	int Level;
	
	
	public virtual IEnumerator Start (){	
		saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
		mainPropControl = (MainPropControl)FindObjectOfType(typeof(MainPropControl));
		
		MaterialExchange_Refresh();
		
		
		WeaponSelect_Start();
		WeaponData_Start();
		
		yield return null;
		
		MoneyAndGewel_Refresh();
		WeaponSelect_Refresh();
		
		UIObj.SetActive(false);
		
	}
	
	public virtual void Update (){
		for(int i=0;i<weapon_Toggle.Length;i++){
			if(weapon_Toggle[i].Pressed){
				weapon_Toggle[i].Pressed=false;
				SelectID=i;
				
				WeaponData_Get();
				MaterialExchange_Refresh();
				
			}
		}
		
		
		for (int i=0; i<SetGewelButton.Length;i++){
			if(SetGewelButton[i].Pressed){
				SetGewelButton[i].Pressed=false;
				
				// Returns out of Update entirely, so no other buttons are checked this frame. A
				// slot that is already lit is ignored.
				if(SelectID==-1) return;
				if(weapon_Data.GameObjects[i].activeSelf) return;
				
				// MoneyAndGewel.ID is the gem prop index cached by MoneyAndGewel_Refresh.
				if(mainPropControl.PropsSet[MoneyAndGewel.ID].Num==0){
					Underworld.DebugText("镶嵌宝石的个数不够!",2);
					break;
				}
				
				if(mainPropControl.PropsSet[MoneyAndGewel.ID].Num>0)	mainPropControl.PropsSet[MoneyAndGewel.ID].Num-=1;
				
				weapon_Data.GameObjects[i].SetActive(true);
				// Only the number of lit slots is stored; WeaponData_Get lights the first that
				// many slots in order.
				SetGewelToggles_Set();
				
				
				MoneyAndGewel_Refresh();
				mainPropControl.Save();
				
				
				
			}
		}
		
		
		
		
		
		
		
	}
	
	public virtual void UI_OpenRefresh (){
		MaterialExchange_Refresh();
		MoneyAndGewel_Refresh();
		WeaponSelect_Refresh();
	}
	
	public virtual void MoneyAndGewel_Refresh (){
		MoneyAndGewel.UI_Text[0].text=saveAndLoad.gameData.RMB.ToString();
		MoneyAndGewel.UI_Text[1].text=saveAndLoad.gameData.Money.ToString();
		
		
		for(int i=0;i<mainPropControl.PropsSet.Length;i++){
			if(mainPropControl.PropsSet[i].Name=="武器镶嵌宝石"){
				MoneyAndGewel.UI_Text[2].text=mainPropControl.PropsSet[i].Num.ToString();
				// Caches the index of the gem prop, found by name, for Update and display.
				MoneyAndGewel.ID=i;
			}
		}
	}
	
	public virtual void MaterialExchange_Refresh (){
		if(SelectID==-1) return;
		
		
		
		//当碎片大于1个时候，可以兑换
		bool canExchange=weapon_Datas[SelectID].Value_int[0]>1;
		MaterialExchange.GameObjects[0].SetActive(canExchange);
		MaterialExchange.GameObjects[1].SetActive(!canExchange);
		
		//剩余个数的显示
		int Num=weapon_Datas[SelectID].Value_int[0]-1;
		canExchangeNum=Num;
		MaterialExchange.UI_Text[0].text=Num.ToString();
		MaterialExchange.UI_Text[1].text=Num.ToString();
	}
	
	public virtual void UI_MaterialExchange_SetNum (string state){
		if(SelectID==-1) return;
		
		int Num=weapon_Datas[SelectID].Value_int[0]-1;
		
		if(state=="加")	canExchangeNum++;
		if(state=="减")	canExchangeNum--;
		
		// The sign buttons pass "加" or "减". With Num 3, the count stays within 1 to 3.
		canExchangeNum=Mathf.Clamp(canExchangeNum,1,Num);
		MaterialExchange.UI_Text[0].text=canExchangeNum.ToString();
		MaterialExchange.UI_Text[1].text=canExchangeNum.ToString();
		
	}
	
	
	public virtual void  UI_ExchangeMaterial(){
		if(SelectID==-1) return;
		
		// Removes the chosen copies and credits the same number to every prop whose name matches
		// the gem name.
		mainPropControl.PropsSet[weapon_Datas[SelectID].ID].Num-=canExchangeNum;
		
		for (int i=0;i<mainPropControl.PropsSet.Length;i++){
			if(mainPropControl.PropsSet[i].Name=="武器镶嵌宝石"){
				mainPropControl.PropsSet[i].Num+=canExchangeNum;
			}
		}
		
		mainPropControl.Save();
		
		MoneyAndGewel_Refresh();
		WeaponSelect_Refresh();
		MaterialExchange_Refresh();
		
		Underworld.DebugText("兑换成功！",2);
	}
	
	
	/// <summary>
	/// Counts the weapons first so the arrays can be sized, then fills them. Toggle i and data i
	/// come from the same clone. The template is destroyed afterwards.
	/// </summary>
	public virtual void WeaponSelect_Start (){
		int obj_Count=0;
		for(int i=0;i<mainPropControl.PropsSet.Length;i++){
			if(mainPropControl.PropsSet[i].Class=="Weapon") obj_Count++;
		}
		
		weapon_Datas=new UI_Data[obj_Count];
		weapon_Toggle=new UI_Toggle[obj_Count];
		obj_Count=0;
		for(int i=0;i<mainPropControl.PropsSet.Length;i++){
			if(mainPropControl.PropsSet[i].Class=="Weapon"){
				GameObject Temp_UIObj=(GameObject)Instantiate(weapon_Temp);
				Temp_UIObj.name=mainPropControl.PropsSet[i].Name;
				Temp_UIObj.transform.SetParent(weapon_Temp.transform.parent);
				
				Underworld.TransformReset(Temp_UIObj.transform);
				
				weapon_Datas[obj_Count]=(UI_Data)Temp_UIObj.GetComponent(typeof(UI_Data));
				weapon_Datas[obj_Count].Name=mainPropControl.PropsSet[i].Name;
				weapon_Datas[obj_Count].ID=i;
				
				weapon_Datas[obj_Count].UI_Image[0].sprite=mainPropControl.PropsSet[i].Icon;
				weapon_Datas[obj_Count].UI_Text[0].text=mainPropControl.PropsSet[i].Num.ToString();
				weapon_Datas[obj_Count].Value_int[0]=mainPropControl.PropsSet[i].Num;
				
				weapon_Toggle[obj_Count]=(UI_Toggle)Temp_UIObj.GetComponent(typeof(UI_Toggle));

					obj_Count++;
			}
		}
		Destroy(weapon_Temp);
	}
	
	
	public virtual void WeaponSelect_Refresh (){
		
		for (int i=0;i<weapon_Datas.Length;i++){
			int ID=weapon_Datas[i].ID;
			
			weapon_Datas[i].UI_Text[0].text=mainPropControl.PropsSet[ID].Num.ToString();
			weapon_Datas[i].Value_int[0]=mainPropControl.PropsSet[ID].Num;
			
			weapon_Datas[i].gameObject.SetActive(true);
			// Weapons with a count of 0 are hidden.
			if(weapon_Datas[i].Value_int[0]==0) weapon_Datas[i].gameObject.SetActive(false);
				
		}
	
	}
	
	
	//WeaponData部分的代码
	
	//初始化
	public virtual void WeaponData_Start (){
		int gewelCount=weapon_Data.GameObjects.Length;
		
		SetGewelButton=new UI_Button[gewelCount];

			for (int j=0;j<gewelCount;j++){
				// Searches slot j and its parents for a button, so button j maps to slot j.
				SetGewelButton[j]=(UI_Button)weapon_Data.GameObjects[j].GetComponentInParent(typeof(UI_Button));
			}
	}
	
	//确认武器信息
	public virtual void WeaponData_Get (){
		if(SelectID==-1) return;
		
		weapon_Data.UI_Image[0].sprite=weapon_Datas[SelectID].UI_Image[0].sprite;
		weapon_Data.UI_Text[0].text=weapon_Datas[SelectID].Name;
		
		int lv=mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].lv;
		
		Level=WeaponLevelSet(0,lv);
		
		if(Level>70) Level=70;
		
		int minLv=WeaponLevelSet(1,lv);
		int maxLv=WeaponLevelSet(2,lv);
		
		weapon_Data.UI_Text[1].text="等级:<color=yellow>"+Level+"</color>";
		// Fill shows progress within the current level band. For example, lv 3 lies in band 2 to 5
		// and fills 1/3.
		weapon_Data.UI_Image[1].fillAmount=(lv-minLv)*1F/((maxLv-minLv)*1F);
		weapon_Data.UI_Text[2].text=WeaponAttackSet(Level).ToString();
		
		weapon_Data.UI_Text[3].text="+ "+WeaponDurabilitySet(Level)+"%";
		
		for (int i=0;i<weapon_Data.GameObjects.Length;i++){
			weapon_Data.GameObjects[i].SetActive(false);
		}
		
		for (int j=0;j<mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].setGewel;j++){
			weapon_Data.GameObjects[j].SetActive(true);
		}
		
		// The stored damage value is subtracted from 100, so stored 100 shows 0 and an empty bar.
		float damage=100-mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage*1F;
		
		weapon_Data.UI_Text[4].text="破损度: "+damage+"%";
		weapon_Data.UI_Image[2].fillAmount=damage/100F;
	}
	
	public virtual void UI_WeaponUpdate (){
		if(SelectID==-1) return;
		
		int lvToNext=WeaponLevelSet(2,mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].lv)-mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].lv;
		// Raises lv to the top of its band. For example, lv 3 becomes 5, which is level 2.
		mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].lv+=lvToNext;
		
		WeaponData_Get();
		mainPropControl.Save();
	}
	
	//计算形式
	public virtual int WeaponLevelSet (int state,int lv){
		int min=0;
		int max=2;
		int level=0;
		
		// Thresholds are 2, 5, 9, 14 and so on, each adding level+2. Once lv falls below max, max
		// stops growing, so later iterations do nothing. lv 0 gives level 0, min 0 and max 2.
		for (int i=0;i<lv;i++){
			if(lv>=max){
				min=max;
				max+=i+3;
				level++;
			}
		}
		
		if(state==0) return level;
		if(state==1) return min;
		if(state==2) return max;
		return 0;
	}
	
	
	public virtual int WeaponAttackSet (int lv){
		int attack=lv*lv+5;
		
		return attack;
	}
	
	public virtual void  UI_RepairWeapon(){
		if(SelectID==-1) return;
		
		if(mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage==100) return;
		
		
		// RepairWeapon is passed as the callback of a confirmation prompt.
		Underworld.DebugIfSure("是否花费200金币来修复10%的武器破损",this.RepairWeapon);
	}
	
	public virtual void RepairWeapon(){
		if(mainPropControl.Money<200){
			Underworld.DebugText("金币数不够",2);
			return;}
		
		
		
		mainPropControl.Money-=200;
		
		mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage+=10;
		
		// The message is chosen before clamping. For example, stored 95 becomes 105, shows the
		// full-repair message and is then clamped to 100.
		if(mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage<100)	Underworld.DebugText("修复了10%的破损",2);
		else Underworld.DebugText("修复完美!",2);
		
		mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage=Mathf.Clamp(mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].damage,0,100);
		
		mainPropControl.Save();
		WeaponData_Get();
		MoneyAndGewel_Refresh();
	}
	
	
	
	
	
	
	public virtual float WeaponDurabilitySet (int lv){
		// Level 0 gives ceil(1000/210)=5 and level 10 gives ceil(1400/210)=7.
		float durability=4*lv*lv+1000;
		durability/=210;
		durability=Mathf.CeilToInt(durability);
		return durability;
	}
	
	public virtual void  SetGewelToggles_Set(){
		if(SelectID==-1) return;
		
		int setCount=0;
		for (int i=0;i<weapon_Data.GameObjects.Length;i++){
			if(weapon_Data.GameObjects[i].activeSelf) setCount++;
		}
		
		mainPropControl.SaveData_PropDatas[weapon_Datas[SelectID].ID].setGewel=setCount;
	}
	
	
}
