/*
 * Serializable pairing of a prop ID with its UI icon image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class carryPropDatas
{
    public int ID;
    public Image Icon;
}
