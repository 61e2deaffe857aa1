/*
 * Serializable record for one task whose TaskSet writes Info and a Get-dependent sprite into its
 * linked UI elements.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TaskDatas
{
    public string Name = "任务_";
    public bool Get;
    public Image Get_Icon;
    public UI_MotorCurve Get_Effect;
    public string Info;
    public Text Info_Text;
    public UI_TextLerp Info_Effect;

    public virtual void TaskSet(Sprite getIcon, Sprite UgetIcon)
    {
        // Get false shows UgetIcon; true shows getIcon.
        Get_Icon.sprite = Get == false ? UgetIcon : getIcon;
        Info_Text.text = Info;
    }
}
