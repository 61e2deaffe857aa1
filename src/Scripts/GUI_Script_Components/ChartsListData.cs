/*
 * Serializable plain record holding two strings and a sprite icon, created through an empty
 * constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[Serializable]
public class ChartsListData  
{

    public string name;
    public string school;
    public Sprite icon;

    public ChartsListData()
    {
    }
}
