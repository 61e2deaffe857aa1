using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Game/UIs/Game_Prop")]
public class Game_Prop : MonoBehaviour
{
    private MainPropControl mainPropControl;

    public CharacterData characterData;

    public CarryPropOfGame[] CarryPropsOfGame;

    public Game_Prop()
    {
        CarryPropsOfGame = new CarryPropOfGame[3];
    }

    public virtual void Start()
    {
        mainPropControl = (MainPropControl)UnityEngine.Object.FindObjectOfType(typeof(MainPropControl));
        if ((bool)mainPropControl)
        {
            for (int i = default(int); i < CarryPropsOfGame.Length; i++)
            {
                CarryPropsOfGame[i].id = mainPropControl.CarryProps[i].id;
                CarryPropsOfGame[i].icon.sprite = mainPropControl.CarryProps[i].Icon;
                int num = 0;
                Color color = CarryPropsOfGame[i].icon.color;
                float num2 = color.a = num;
                Color color2 = CarryPropsOfGame[i].icon.color = color;
                if ((bool)CarryPropsOfGame[i].icon.sprite)
                {
                    int num3 = 1;
                    Color color3 = CarryPropsOfGame[i].icon.color;
                    float num4 = color3.a = num3;
                    Color color4 = CarryPropsOfGame[i].icon.color = color3;
                }
                CarryPropsOfGame[i].name = mainPropControl.CarryProps[i].Name;
            }
        }
    }

    public virtual void PropEffectSet(string name)
    {
        if (name == "健康_大" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Healthy += 60;
        }
        if (name == "健康_中" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Healthy += 30;
        }
        if (name == "健康_小" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Healthy += 15;
        }
        if (name == "能量_大" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Power += 200;
        }
        if (name == "能量_中" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Power += 100;
        }
        if (name == "能量_小" && (bool)characterData)
        {
            CharacterData data = characterData;
            data.Power += 50;
        }
        if ((bool)characterData && characterData.Healthy > 100)
        {
            characterData.Healthy = 100;
        }
        if ((bool)characterData && characterData.Power > 300)
        {
            characterData.Power = 300;
        }
    }

    public virtual void UI_PropEffect(int id)
    {
        PropEffectSet(CarryPropsOfGame[id].name);
        CarryPropsOfGame[id].id = -1;
        CarryPropsOfGame[id].icon.sprite = null;
        CarryPropsOfGame[id].name = string.Empty;
        int num = 0;
        Color color = CarryPropsOfGame[id].icon.color;
        float num2 = color.a = num;
        Color color2 = CarryPropsOfGame[id].icon.color = color;
        if ((bool)mainPropControl)
        {
            mainPropControl.CarryProps[id].id = -1;
            mainPropControl.CarryProps[id].Icon = null;
            mainPropControl.CarryProps[id].Name = string.Empty;
            mainPropControl.SetData();
        }
    }
}
