/*
 * Adds two methods that only write a log line, showing each call arrived.
 */
using UnityEngine;

//Sample_GetC读取的C#示例脚本：字段沿用Sample_JS
[System.Serializable]
public class Sample_C : Sample_JS
{
    public void RunC ()
    {
       Debug.Log("RunC ok!");
    }
   public void RunC2 (float f ,string s)
   {
       Debug.Log("RunC2 ok!"+f+s);
   }
}
