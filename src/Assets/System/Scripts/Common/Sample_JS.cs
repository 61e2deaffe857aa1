/*
 * Holds sample values with preset defaults and two methods that only log. RunJS2 also prints its
 * bool and Vector4 arguments, and class C wraps a single string field.
 */
using UnityEngine;

[System.Serializable]
public class C
{
    public string Not;
}

[System.Serializable]
public class Sample_JS : MonoBehaviour
{
    public int Int = 50;
    public bool Bool;
    public float Float=10.05f;
    public string Note="获取JS成功";
    public GameObject GObj;
    public Vector4 Vector;
    public C cl;
	
    public void RunJS ()
    {
       Debug.Log("RunJS ok!");
    }
   public void RunJS2 (bool b ,Vector4 v)
   {
       Debug.Log("RunJS2 ok!"+b+v);
   }
	
}
