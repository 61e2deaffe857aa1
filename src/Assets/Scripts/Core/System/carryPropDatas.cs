#pragma warning disable 109, 1591

using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;
using boolean = System.Boolean;
using single = System.Single;
using SString = System.String;

[System.Serializable]
public class carryPropDatas
{
    public int ID;
    public Image Icon;
}
