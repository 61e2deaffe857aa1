/*
 * Mirrors the carried props held by the scene's MainPropControl into a three-slot in-game bar and
 * applies a prop's effect when a slot is used. Start copies the id, icon and name for each slot
 * from MainPropControl.CarryProps at the same index, and shows the icon only when a sprite exists.
 * UI_PropEffect applies the slot's effect through PropEffectSet. It then empties both the local
 * slot and the matching MainPropControl entry and calls its SetData, so the two arrays stay
 * index-aligned.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Game/UIs/Game_Prop")]
public class Game_Prop : MonoBehaviour
{
    private MainPropControl mainPropControl;

    public CharacterData characterData;

    public CarryPropOfGame[] CarryPropsOfGame;

    public Game_Prop()
    {
        // There are three slots by default. Start reads MainPropControl.CarryProps at the same
        // index, so that array needs at least as many entries as this one.
        CarryPropsOfGame = new CarryPropOfGame[3];
    }

    public virtual void Start()
    {
        mainPropControl = (MainPropControl)UnityEngine.Object.FindObjectOfType(typeof(MainPropControl));
        if (mainPropControl)
        {
            for (int i = 0; i < CarryPropsOfGame.Length; i++)
            {
                CarryPropsOfGame[i].id = mainPropControl.CarryProps[i].id;
                CarryPropsOfGame[i].icon.sprite = mainPropControl.CarryProps[i].Icon;
                Color color = CarryPropsOfGame[i].icon.color;
                // The icon is hidden first and revealed only if a sprite was assigned, so empty
                // slots stay invisible.
                color.a = 0;
                CarryPropsOfGame[i].icon.color = color;
                if (CarryPropsOfGame[i].icon.sprite)
                {
                    color = CarryPropsOfGame[i].icon.color;
                    color.a = 1;
                    CarryPropsOfGame[i].icon.color = color;
                }
                CarryPropsOfGame[i].name = mainPropControl.CarryProps[i].Name;
            }
        }
    }

    public virtual void PropEffectSet(string name)
    {
        // Each known name adds a fixed amount: +60, +30 or +15 health, or +200, +100 or +50 power.
        // An unknown or empty name, such as a slot already used, changes nothing except the
        // clamping below.
        if (name == "健康_大" && characterData)
        {
            characterData.Healthy += 60;
        }
        if (name == "健康_中" && characterData)
        {
            characterData.Healthy += 30;
        }
        if (name == "健康_小" && characterData)
        {
            characterData.Healthy += 15;
        }
        if (name == "能量_大" && characterData)
        {
            characterData.Power += 200;
        }
        if (name == "能量_中" && characterData)
        {
            characterData.Power += 100;
        }
        if (name == "能量_小" && characterData)
        {
            characterData.Power += 50;
        }
        // Values are clamped after adding. For example, Healthy 80 plus 30 gives 110, which is
        // stored as 100. Power is capped at 300 the same way.
        if (characterData && characterData.Healthy > 100)
        {
            characterData.Healthy = 100;
        }
        if (characterData && characterData.Power > 300)
        {
            characterData.Power = 300;
        }
    }

    public virtual void UI_PropEffect(int id)
    {
        PropEffectSet(CarryPropsOfGame[id].name);
        // -1 and an empty name mark the slot as used, so using it again matches no effect.
        CarryPropsOfGame[id].id = -1;
        CarryPropsOfGame[id].icon.sprite = null;
        CarryPropsOfGame[id].name = string.Empty;
        Color color = CarryPropsOfGame[id].icon.color;
        color.a = 0;
        CarryPropsOfGame[id].icon.color = color;
        if (mainPropControl)
        {
            mainPropControl.CarryProps[id].id = -1;
            mainPropControl.CarryProps[id].Icon = null;
            mainPropControl.CarryProps[id].Name = string.Empty;
            mainPropControl.SetData();
        }
    }
}
