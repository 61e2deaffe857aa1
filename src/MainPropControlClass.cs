/*
 * Builds an item catalog at startup from the text assets and sprites in the UI_MallProps resource
 * folder, then ties each entry to a count and a save record held by a SaveAndLoad object. Awake
 * fills PropsSet and four empty carry slots. Start then calls Load, which depends on Awake having
 * set propLength and PropsSet. Save and SetData write counts back into the shared game data; Save
 * also copies both currencies and asks SaveAndLoad to persist them.
 */
using UnityEngine;
using System;

[Serializable]
public class propSet{
	public string ID;
	public int id;
	public string Name;
	public string PropName;
	public string Class;
	public string Info;
	public Sprite Icon;
	public GameObject Obj;
	public propDatas PropData;
	public string MoneyClass="游戏币";
	public int Money;
	public int Num;
	public int MaxNum;
	/// <summary>
	/// Load replaces this default with the shared save record at the same index.
	/// </summary>
	public SaveData_PropData Datas = new SaveData_PropData();
}

[Serializable]
public class propDatas{
	[Range(0,100)]public int Healthy = 0;	//健康值增减
	[Range(0,300)]public int Power = 0;	//气力
	[Range(0,10)]public int Attack = 0;	//攻击等级
	[Range(0,10)]public int Interact = 0;	//交互行为
	[Range(0,10)]public int Special_I = 0;	//特殊能力1
	[Range(0,10)]public int Special_II = 0;	//特殊能力2
}

[Serializable]
public class SaveData_PropData{
	public int lv = 0;	//等级
	public int setGewel = 0;	//宝石插放
	public int damage = 100;	//磨损度
}

[System.Serializable]
public class MainPropControl : MonoBehaviour{
	[Header("游戏币")]public int Money;
	[Header("钻石")]public int RMB;
	[Header("总物品")]public propSet[] PropsSet;
	/// <summary>
	/// Number of text assets found; it sizes PropsSet here and the count and record arrays that
	/// Load creates.
	/// </summary>
	int propLength;
	[Header("携带物品")]public propSet[] CarryProps =  new propSet[4];

	public SaveData_PropData[] SaveData_PropDatas;

	SaveAndLoad saveAndLoad;

	public virtual void Awake(){
		// Keeps the catalog alive across scene loads.
		DontDestroyOnLoad(gameObject);
		UnityEngine.Object[] PropTxt = Resources.LoadAll("UI_MallProps",typeof(TextAsset));
		propLength = PropTxt.Length;
		UnityEngine.Object[] PropsIcon = Resources.LoadAll("UI_MallProps",typeof(Sprite));
		PropsSet = new propSet[propLength];
		for (int i = 0 ;i < propLength ;i++){
			PropsSet[i] = new propSet();
			// Combines index and asset name; index 2 with an asset named Sword gives
			// "Prop_2_Sword".
			PropsSet[i].ID = "Prop_"+i+"_"+PropTxt[i].name;
			PropsSet[i].id = i;
			PropsSet[i].Name = PropTxt[i].name;
			TextAsset propText = PropTxt[i] as TextAsset ;
			// Fields are read by index: 0 currency kind, 1 display name, 2 class, 3 info, 4 price,
			// 5 max count; int.Parse throws if field 4 or 5 is not an integer.
			PropsSet[i].PropName = Underworld.GetTextInfos(propText.text,">","#",1);
			PropsSet[i].Class = Underworld.GetTextInfos(propText.text,">","#",2);
			PropsSet[i].Info = Underworld.GetTextInfos(propText.text,">","#",3);
			PropsSet[i].MoneyClass = Underworld.GetTextInfos(propText.text,">","#",0);
			PropsSet[i].Money = int.Parse(Underworld.GetTextInfos(propText.text,">","#",4));
			PropsSet[i].MaxNum = int.Parse(Underworld.GetTextInfos(propText.text,">","#",5));
			// The icon is the sprite whose name equals the text asset name; with no match Icon
			// stays null, and with several matches the last one wins.
			for (int k = 0 ;k < PropsIcon.Length ;k++) if (PropsIcon[k].name == PropsSet[i].Name) PropsSet[i].Icon = PropsIcon[k] as Sprite;
			PropsSet[i].PropData = new propDatas();
		}

		// An id of -1 marks an empty slot, because Save and SetData count a slot only when its id
		// equals an item index.
		CarryProps =  new propSet[4];
		for (int i = 0 ;i < CarryProps.Length ;i++){
			CarryProps[i] = new propSet();
			CarryProps[i].id = -1 ;
		}
	}

	public virtual void Start(){
		Load();
	}

	public virtual void Load(){
		saveAndLoad = FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
		// With no saved data, zero counts and default records sized to the catalog are created
		// before being read below.
		if (!saveAndLoad.HasData){
			saveAndLoad.gameData.PropsNum = new int[propLength];
			saveAndLoad.gameData.SaveData_PropDatas = new SaveData_PropData[propLength];
			for (int i = 0 ;i < propLength ;i++){
				saveAndLoad.gameData.SaveData_PropDatas[i] = new SaveData_PropData();
			}
		}
		for (int i = 0 ;i < propLength ;i++) PropsSet[i].Num = saveAndLoad.gameData.PropsNum[i];
		SaveData_PropDatas = saveAndLoad.gameData.SaveData_PropDatas;
		// SaveData_PropData is a class, so PropsSet entries and the game data array share the same
		// record objects.
		for (int i = 0 ;i < PropsSet.Length ;i++) PropsSet[i].Datas = SaveData_PropDatas[i];

	}

	public virtual void Save(){
		for (int i = 0 ;i < propLength ;i++){
			// Each carry slot holding item i adds one to its count before it is stored; two slots
			// with id 3 raise item 3's Num by 2.
			for (int k = 0 ;k < 4 ;k++) if (CarryProps[k] != null && CarryProps[k].id == i) PropsSet[i].Num += 1 ;
			saveAndLoad.gameData.PropsNum[i] = PropsSet[i].Num;
			SaveData_PropDatas[i] = PropsSet[i].Datas;
		}

		saveAndLoad.gameData.Money = Money;
		saveAndLoad.gameData.RMB = RMB;
		saveAndLoad.Save();
		Debug.Log("保存了物品数据");
	}

	public virtual void SetData(){
		for (int i = 0 ;i < propLength ;i++){
			// Same slot counting as Save, without copying records or money and without persisting.
			for (int k = 0 ;k < 4 ;k++) if (CarryProps[k] != null && CarryProps[k].id == i) PropsSet[i].Num += 1 ;
			saveAndLoad.gameData.PropsNum[i] = PropsSet[i].Num;
		}
	}
}
