/*
 * Serializable data holders for equipment. SaveData_Strengthen_Advanced keeps per-item level and
 * level-state arrays for saving. EquipmentData pairs an equipment UI entry with its current, next
 * and full list of EquipmentLvData. EquipmentLvData holds one level's costs, requirements and
 * advancement material.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityScript.Lang;
using UnityEngine.Events;

//装备强化+进阶数据
[Serializable]
public class SaveData_Strengthen_Advanced
{
    public int[] Lv;
    public int[] LvState;
}

[Serializable]
public class EquipmentData
{
    public string name;
    public GameObject obj;
    public Toggle toggle;
    public UI_Data data;
    [Header("当前等级")]
    public int attack;
    public int defense;
    [Range(0,2)]
    public int mainLv;

    public EquipmentLvData equipmentLvData;
    public EquipmentLvData nextEquipmentLvData;
    public EquipmentLvData[] EquipmentLvDatas;
}

[Serializable]
public class EquipmentLvData
{
    [Header("基本属性")]
    public string name;
    public string equipmentName;
    public Sprite icon;
    public string state;
    public int lvState;
    public int lv;
    public string lvInfo;
    public int UpdateMoney;
    public int AdvancedMoney;
    public int SkillPoint;
    public int PlayerLv;

    [Header("进阶属性")]
    public Sprite upProp;
    public string upPropName;
    public int upPropID;
    public int hasNum;
    public int num;
    public string mission; 

    /// <summary>
    /// New instances start at level 1 rather than 0.
    /// </summary>
    public EquipmentLvData()
    {
        lv=1;
    }

}
