/*
 * Stores each code the Android side sends to AndroidResult in the static Resultcode; Awake keeps
 * the object across scene loads and creates the UnityPlayer Java object.
 */
using UnityEngine;

//支付：jaro为安卓支付SDK对象(Call("UnityPay", 价格))，SDK付款后发消息给名为"ResultUnity"的物体的AndroidResult方法
[System.Serializable]
public class ResultUnity : MonoBehaviour
{
	//支付结果，付款成功为"Success"，读取后清空
	public static string Resultcode = string.Empty;
	public static AndroidJavaObject jaro;

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		jaro = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
	}

	//支付SDK返回的结果
	public virtual void AndroidResult(string code)
	{
		Resultcode = code;
	}
}
