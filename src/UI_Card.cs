/*
 * Keeps the main-menu player card in step with the saved game data and runs a stamina (physical
 * value) meter that refills one point every BackTime seconds. Start finds the shared scene
 * components, then Load, PhysicalValueStart and Refresh run in that order. PhysicalValueStart
 * works out the stamina from the stored full-refill timestamp, so Load must fill that timestamp
 * first. Each frame, Update pushes changed level and currency values to the prop, equipment and
 * skill panels. PhysicalValueSet then drives a GameTimer while stamina is below max and writes the
 * new full-refill time back into saveAndLoad.gameData through SendData.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/MainMenu/MainComponents/UI_Card")]
public class UI_Card : MonoBehaviour
{
    private SaveAndLoad saveAndLoad;
    private MainCharacterControl mainCharacterControl;
    private MainPropControl mainPropControl;
    private UI_BattleMode ui_BattleMode;

    private UI_EquipmentSet EquipmentSet;
    private UI_SkillSet SkillSet;

    //基础数据
    public UI_Data cardDataSample;
    /// <summary>
    /// Its UI_Text, UI_Image and GameObjects arrays are read by fixed index, so the prefab must
    /// have at least 9 texts, 2 images and 1 object.
    /// </summary>
    public UI_Data cardData;
    private UI_Button FullButton;
    //数据
    private int _Lv;
    private int _RMB;
    private int _Money;
    //体力值
    [Header("体力值")]
    public int PhysicalValue = 120;
    public int PhysicalValueMax = 120;
    private bool BackPhysicalValue;
    /// <summary>
    /// Seconds needed to restore one stamina point.
    /// </summary>
    public int BackTime = 10;
    private GameTimer PhysicalValueTimer;
    /// <summary>
    /// Whole seconds until stamina is full. SendData adds this to the current time to get the
    /// stored full-refill timestamp.
    /// </summary>
    private int mainTime;
    /// <summary>
    /// Whole seconds until the next single point is restored.
    /// </summary>
    private int nextTime;
    /// <summary>
    /// Set by PhysicalValueStart from the saved timestamp. It is used once to size the first timer
    /// and is then cleared.
    /// </summary>
    private int lerpTime;



    public void Start()
    {
        saveAndLoad = UnityEngine.Object.FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad;
        mainCharacterControl = UnityEngine.Object.FindObjectOfType(typeof(MainCharacterControl)) as MainCharacterControl;
        mainPropControl = UnityEngine.Object.FindObjectOfType(typeof(MainPropControl)) as MainPropControl;
        ui_BattleMode = UnityEngine.Object.FindObjectOfType(typeof(UI_BattleMode)) as UI_BattleMode;

        EquipmentSet = UnityEngine.Object.FindObjectOfType(typeof(UI_EquipmentSet)) as UI_EquipmentSet;
        SkillSet = UnityEngine.Object.FindObjectOfType(typeof(UI_SkillSet)) as UI_SkillSet;

        // Caches the refill-to-full button, which Update polls each frame.
        FullButton = cardData.GameObjects[0].GetComponent(typeof(UI_Button)) as UI_Button;
        Load();

        PhysicalValueStart();
        Refresh();
    }

    public void Refresh()
    {
        cardDataSample.UI_Text[0].text = saveAndLoad.gameData.PlayerName;
        cardDataSample.UI_Text[1].text = saveAndLoad.gameData.Lv.ToString();
        cardDataSample.UI_Text[2].text = saveAndLoad.gameData.RMB.ToString();
        cardDataSample.UI_Text[3].text = saveAndLoad.gameData.Money.ToString();

        // The displayed ID is derived from the character index. For example, PlayerID 3 gives
        // 3*3*99+2000 = 2891.
        cardData.UI_Text[0].text = "ID  <color=#009900ff>" + (saveAndLoad.gameData.PlayerID * saveAndLoad.gameData.PlayerID * 99 + 2000) + "</color>";
        cardData.UI_Text[1].text = saveAndLoad.gameData.PlayerName;
        cardData.UI_Text[2].text = saveAndLoad.gameData.Lv + "级";
        cardData.UI_Text[3].text = saveAndLoad.gameData.RMB.ToString();
        cardData.UI_Text[4].text = saveAndLoad.gameData.Money.ToString();
        cardData.UI_Text[5].text = "惠人帮";

        cardData.UI_Image[0].sprite = mainCharacterControl.CharactersSet[saveAndLoad.gameData.PlayerID].Icon;
        cardData.UI_Image[1].fillAmount = (PhysicalValue * 1.0f) / PhysicalValueMax;

        // This runs after the assignments above, so an empty name is overwritten with the
        // placeholder text on both cards.
        if (saveAndLoad.gameData.PlayerName == string.Empty)
        {
            cardDataSample.UI_Text[0].text = "此处为名字";
            cardData.UI_Text[1].text = "此处为名字";
        }
    }

    public void Update()
    {
        if (saveAndLoad)
            if (saveAndLoad.gameData.Lv != _Lv || saveAndLoad.gameData.RMB != _RMB || saveAndLoad.gameData.Money != _Money)
            {
                _Lv = saveAndLoad.gameData.Lv;
                _RMB = saveAndLoad.gameData.RMB;
                _Money = saveAndLoad.gameData.Money;

                mainPropControl.RMB = saveAndLoad.gameData.RMB;
                mainPropControl.Money = saveAndLoad.gameData.Money;
                EquipmentSet.MoneyDataRefresh(saveAndLoad.gameData.RMB, saveAndLoad.gameData.Money);
                SkillSet.MoneyDataRefresh(saveAndLoad.gameData.RMB, saveAndLoad.gameData.Money);
                Refresh();
                // Battle mode is enabled only from level 30 upward. It is re-sent on each later
                // change of level or currency.
                if (_Lv >= 30)
                    ui_BattleMode.EnableBattleMode(_Lv);
            }
        // Runs every frame, whether or not the currency branch ran.
        PhysicalValueSet();

        if (FullButton.Pressed)
        {
            // The pressed flag is cleared here so one press is handled once. On the next
            // PhysicalValueSet call, stamina at max stops and destroys the refill timer.
            FullButton.Pressed = false;
            PhysicalValue = PhysicalValueMax;
            Underworld.DebugText("体力恢复完毕", 2);
        }
    }

    //体力值恢复
    public void PhysicalValueRefresh()
    {
        cardDataSample.UI_Image[0].fillAmount = (PhysicalValue * 1.0f) / PhysicalValueMax;
        cardDataSample.UI_Text[4].text = PhysicalValue + "/" + PhysicalValueMax;

        cardData.UI_Image[1].fillAmount = (PhysicalValue * 1.0f) / PhysicalValueMax;
        cardData.UI_Text[6].text = PhysicalValue + "/" + PhysicalValueMax;
    }

    public void PhysicalValueSet()
    {
        if (PhysicalValueTimer)
        {
            mainTime = Mathf.CeilToInt(PhysicalValueTimer.lerpSecond);
            // The timer's lerpSecond is treated as the seconds left to full. Subtracting the time
            // for every missing point except the next one leaves the time to the next point. For
            // example, max 120, value 118, BackTime 10 and 15 seconds left gives ceil(15 - 10*1) =
            // 5.
            nextTime = Mathf.CeilToInt(PhysicalValueTimer.lerpSecond - BackTime * (PhysicalValueMax - PhysicalValue - 1));
            SendData();
        }

        if (BackPhysicalValue)
        {
            // When the next point's time runs out, one point is added. On the next frame nextTime
            // is recomputed with one fewer missing point, so it becomes positive again.
            if (nextTime <= 0)
            {
                PhysicalValue++;
                PhysicalValueRefresh();
            }
            cardData.UI_Text[7].text = "全部恢复 " + Underworld.SecToTime(mainTime);
            cardData.UI_Text[8].text = "下次恢复 " + Underworld.SecToTime(nextTime);
            // A destroyed timer tests as null here, so the countdown labels fall back to zero.
            if (PhysicalValueTimer == null) { mainTime = 0; nextTime = 0; }
        }

        // Starts a refill cycle whenever stamina drops below max and no cycle is running.
        if (BackPhysicalValue == false && PhysicalValue < PhysicalValueMax)
        {
            BackPhysicalValue = true;
            Debug.Log("体力值下降");
            //读档时正在恢复的那一格已过lerpTime秒，这一格也要计时
            PhysicalValueTimer = Underworld.SetSecondTimer("体力恢复", BackTime * (PhysicalValueMax - PhysicalValue + (lerpTime > 0 ? 1 : 0)) - lerpTime,
                new UnityAction(PhysicalValueRefresh));
            PhysicalValueRefresh();
            lerpTime = 0;
        }

        if (BackPhysicalValue && PhysicalValue >= PhysicalValueMax)
        {
            PhysicalValue = PhysicalValueMax;
            BackPhysicalValue = false;
            Debug.Log("体力值恢复完毕");
            PhysicalValueRefresh();
            lerpTime = 0;
            // Destroys the timer once stamina is back at max. BackPhysicalValue was reset above,
            // so the next drop starts a new timer.
            if (PhysicalValueTimer) Destroy(PhysicalValueTimer.gameObject);

        }
    }
    //计算恢复后的体力值
    public void PhysicalValueStart()
    {
        DateTime currentTime = System.DateTime.Now;

        // Stamina is recomputed only when the saved full-refill time is still ahead of now.
        // Otherwise the save is treated as already full.
        if (Underworld.TimeToOperator(currentTime.ToString("yyyy-MM-dd HH:mm:ss"), "<", saveAndLoad.gameData.PhysicalValueFullTime))
        {
            ///使用秒计算需要多时间
            int mainTimes = Underworld.RealTimeTimes(currentTime.ToString("yyyy-MM-dd HH:mm:ss"), saveAndLoad.gameData.PhysicalValueFullTime, "秒", BackTime * 1.0f);

            // This overwrites the value Load copied from the save.
            PhysicalValue = PhysicalValueMax - mainTimes;

            //使用秒相除还需要多少时间
            lerpTime = BackTime - Underworld.RealTimeR(currentTime.ToString("yyyy-MM-dd HH:mm:ss"), saveAndLoad.gameData.PhysicalValueFullTime, "秒", BackTime * 1.0f);
            Debug.Log("时间未到，差 <color=yellow>" + mainTimes + "</color>值才满，现在的体力值是 <color=yellow>" + PhysicalValue + "</color>，还差 <color=yellow>" + lerpTime + "</color>秒恢复一格");
        }
        else
            PhysicalValue = PhysicalValueMax;

        // Keeps the result within 0..max whatever Underworld.RealTimeRimes returns.
        PhysicalValue = Mathf.Clamp(PhysicalValue, 0, PhysicalValueMax);

    }
    //载入
    public void Load()
    {
        // With no save, the full-refill time becomes now and stamina starts at max.
        if (saveAndLoad.HasData == false)
        {
            DateTime currentTime = System.DateTime.Now;
            saveAndLoad.gameData.PhysicalValueFullTime = currentTime.ToString("yyyy-MM-dd HH:mm:ss");
            saveAndLoad.gameData.PhysicalValue = PhysicalValueMax;
        }

        Debug.Log("上次保存的<color=yellow>体力值</color> ：" + saveAndLoad.gameData.PhysicalValue);
        Debug.Log("体力值全部恢复时间 ：" + saveAndLoad.gameData.PhysicalValueFullTime);
        PhysicalValue = saveAndLoad.gameData.PhysicalValue;
    }

    //发送数据
    public void SendData()
    {
        DateTime currentTime = System.DateTime.Now.AddSeconds(mainTime);
        saveAndLoad.gameData.PhysicalValue = PhysicalValue;
        // Stores stamina and the projected full time in the shared game data each frame the timer
        // exists. Whatever persists gameData then records them.
        saveAndLoad.gameData.PhysicalValueFullTime = currentTime.ToString("yyyy-MM-dd HH:mm:ss");
    }
    public void MinusPhysicalValue()
    {
        // Subtracts a fixed 40 points with no lower bound in this method.
        PhysicalValue = PhysicalValue - 40;
        // Tears down any running cycle so the following PhysicalValueSet call starts a new timer
        // sized to the new deficit.
        if (PhysicalValueTimer) { Destroy(PhysicalValueTimer.gameObject); PhysicalValueTimer = null; BackPhysicalValue = false; }
        PhysicalValueSet();
    }
}
