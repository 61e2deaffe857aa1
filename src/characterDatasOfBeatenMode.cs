using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Serializable lets Unity save and show these public fields in the Inspector.
/// </summary>
[Serializable]
public class characterDatasOfBeatenMode
{//记录搜索到的角色的数据
    public string name;//角色的名字
    /// <summary>
    /// Starts at -1 until an ID is assigned.
    /// </summary>
    public int characterID = -1;//记录当前角色的ID
    public string weaponID;//记录当前武器的ID，如果没有武器保持为null
    public Transform Parent;//父级
    public GameObject Obj;//这个角色对象的克隆
    public UI_Data UIData;//显示当前角色信息的ui_Data
    public UI_Button characterButton;//当前角色的ui_button
    public UI_Button weaponButton;//当前角色的配置武器的ui_button
}
