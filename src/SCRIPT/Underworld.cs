/*
 * Static helpers used across the game: resetting transforms, evaluating a comparison operator
 * given as a string, formatting seconds and comparing time spans parsed from date strings,
 * counting and extracting marked text, and spawning UI popups and timer objects. The popup helpers
 * load a prefab from Resources by name, instantiate it and parent it under the first Canvas found,
 * so a Canvas must exist before they are called. The timer helpers create a new GameObject with a
 * timer component and attach the callback to a fresh UnityEvent only when one is given.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Underworld
{

	/// <summary>
	/// Resets in local space, so the object sits exactly at its parent's origin with the parent's
	/// orientation and unit scale.
	/// </summary>
	public static void TransformReset(Transform tran)
	{
		
		tran.localPosition = Vector3.zero;
		tran.localRotation = Quaternion.identity;
		tran.localScale = Vector3.one;
		
	}
	public static void RectTransformReset(Transform tran)
	{
		RectTransform r = tran as RectTransform;
		r.anchoredPosition3D = Vector3.zero;
		// A zero sizeDelta makes the rect exactly as large as the span between its anchors, so
		// with stretch anchors it fills the parent.
		r.sizeDelta = Vector2.zero;
		
		r.localRotation = Quaternion.identity;
		r.localScale = Vector3.one;
		
	}
	public static void RectTransformReset(RectTransform tran)
	{
		tran.anchoredPosition3D = Vector3.zero;
		tran.sizeDelta = Vector2.zero;
		
		tran.localRotation = Quaternion.identity;
		tran.localScale = Vector3.one;
		
	}
	//对条件运算符的简化
	public static bool StringToOperator(int i1,string S ,int i2)
	{
		// At most one test can match a given operator string, and any other string leaves the
		// result false: (3, ">=", 3) is true, while (3, "!=", 4) is false.
		bool Bool = false;
		
		if(S==">"&&i1>i2)Bool=true;
		if(S==">="&&i1>=i2)Bool=true;
		if(S=="=="&&i1==i2)Bool=true;
		if(S=="<"&&i1<i2)Bool=true;
		if(S=="<="&&i1<=i2)Bool=true;
		return Bool;
	}public static bool StringToOperator(float i1,string S ,float i2)
	{
		bool Bool = false;
		
		// Each test is written as the negation of the opposite comparison. For a NaN operand the
		// negated tests come out true, so (NaN, ">", 1) returns true.
		if(S==">"&& !(i1 <= i2))Bool=true;
		if(S==">="&& !(i1 < i2))Bool=true;
		if(S=="=="&& i1== i2)Bool=true;
		if(S=="<"&& !(i1 >= i2))Bool=true;
		if(S=="<="&& !(i1 > i2))Bool=true;
		return Bool;
	}public static bool StringToOperator(int i1,string S ,float i2)
	{
		bool Bool = false;
		
		// The int operand is converted to float before each comparison.
		if(S==">"&& !(i1 <= i2))Bool=true;
		if(S==">="&& !(i1 < i2))Bool=true;
		if(S=="=="&& i1== i2)Bool=true;
		if(S=="<"&& !(i1 >= i2))Bool=true;
		if(S=="<="&& !(i1 > i2))Bool=true;
		return Bool;
	}public static bool StringToOperator(float i1,string S ,int i2)
	{
		bool Bool = false;
		
		if(S==">"&& !(i1 <= i2))Bool=true;
		if(S==">="&& !(i1 < i2))Bool=true;
		if(S=="=="&& i1== i2)Bool=true;
		if(S=="<"&& !(i1 >= i2))Bool=true;
		if(S=="<="&& !(i1 > i2))Bool=true;
		return Bool;
	}
	//把秒数转换为时间格式
	public static string SecToTime(float S)
	{
		string s = null;
		int second = 0;
		string d = null;
		int minute =0;
		string m = null;
		int Hour=0;
		if(S>=60)
		{
			// Under an hour, 125.7 gives minute 2 and second (int)5.7 = 5.
			minute = Mathf.FloorToInt((S/60));
			second = (int)(S - minute*60);
			
		}else{
			second = (int)S;
		}
		// From an hour up, the minutes are recomputed from what is left after whole hours. For
		// 3725, Hour is 1, the remainder is 125, and 125/60 is integer division giving 2, so the
		// result is "1:02:05".
		if(S>=3600)
		{
			Hour = Mathf.FloorToInt((S/3600));
			minute = (int)(S-Hour*3600);
			minute = Mathf.FloorToInt((float)(minute/60));
		}
		// Seconds and minutes are padded to two digits but hours are not, so 65 seconds gives
		// "0:01:05".
		if(second>=10){
			d = second.ToString();
		}else{
			d = "0"+second;
		}
		if(minute>=10){
			m =minute.ToString();
		}else{
			m = "0"+minute;
		}
		s = Hour+":"+m+":"+d;
		return s;
	}
	//移动消失文本
	public static UI_Debug DebugText(string info ,float t){
		GameObject objTXT = Resources.Load("DebugText",typeof(GameObject))as GameObject;
		
		GameObject gTXT =  Object.Instantiate(objTXT) as GameObject;
		Text mTXT = gTXT.GetComponent(typeof(Text)) as Text;
		mTXT.text = info;
		
		UI_Debug ui = gTXT.GetComponent(typeof(UI_Debug)) as UI_Debug;
		
		if(gTXT){
			gTXT.transform.SetParent( (Object.FindObjectOfType(typeof(Canvas)) as Canvas).transform);
			TransformReset(gTXT.transform);
			RectTransform rect = gTXT.transform as RectTransform;
			// Places the text half a screen height below its anchor and narrows it by 30% of the
			// screen width relative to its anchors. On a 1920x1080 screen that is y -540 and a
			// width delta of -576.
			rect.anchoredPosition = Vector2.zero - (Vector2.up*Screen.height*0.5f);
			rect.sizeDelta = new Vector2(-Screen.width*0.3f,rect.sizeDelta.y);
			ui.Timer = t;
		}
		return ui;
	}
	public static UI_IfSure DebugIfSure(string info, UnityAction call ){
		GameObject objTXT = Resources.Load("DebugIfSure",typeof(GameObject))as GameObject;
		
		GameObject gTXT =  Object.Instantiate(objTXT) as GameObject;
		
		gTXT.transform.SetParent( (Object.FindObjectOfType(typeof(Canvas)) as Canvas).transform);
		RectTransformReset(gTXT.transform);


		// The dialog starts at zero scale and stays invisible until its scale is raised.
		gTXT.transform.localScale = Vector3.zero;
		UI_IfSure ui = gTXT.GetComponent(typeof(UI_IfSure)) as UI_IfSure;
		
		ui.SetInfo(info);
		// A null callback adds no listener to the Enter button.
		if(call != null)ui.Enter.onClick.AddListener(call);
		return ui;
		}
	public static UI_IfSure DebugIfSure(string info, UnityAction call ,UnityAction Cancel){
		GameObject objTXT = Resources.Load("DebugIfSure",typeof(GameObject))as GameObject;
		
		GameObject gTXT =  Object.Instantiate(objTXT) as GameObject;
		
		gTXT.transform.SetParent( (Object.FindObjectOfType(typeof(Canvas)) as Canvas).transform);
		RectTransformReset(gTXT.transform);
		
		gTXT.transform.localScale = Vector3.zero;
		UI_IfSure ui = gTXT.GetComponent(typeof(UI_IfSure)) as UI_IfSure;
		
		ui.SetInfo(info);
		if(call != null)ui.Enter.onClick.AddListener(call);
		// Cancel gets its listener only when one is given, the same way as Enter.
		if(Cancel != null )ui.Cancel.onClick.AddListener(Cancel);
		return ui;
	}
	
//计时器
	public static GameTimer SetSecondTimer(string name , int s,UnityAction call)
	{
		
		GameObject game  = new GameObject(name);
		GameTimer timer = game.AddComponent(typeof (GameTimer))as GameTimer;
		
		// newTime is an absolute wall-clock deadline s seconds from now, and lerpSecond keeps the
		// length itself.
		timer.newTime = DateTime.Now.AddSeconds(s);
		timer.lerpSecond = s;
		if(call != null){
			timer.Over = new UnityEvent();
			timer.Over.AddListener(call);
		}
		
		return timer;
		
	}
	public static int RealTimeTimes(string time1,string time2,string state,float times)
	{

		// The span is time2 minus time1. state picks the unit with the Chinese words for day,
		// hour, minute or second, and any other state leaves the total at 0. The absolute value is
		// split into whole periods of length times: from 10:00 to 12:30 in hours with times 1, 2.5
		// gives 2.
		TimeSpan t = DateTime.Parse(time2) - DateTime.Parse(time1);
		float totalTime = 0;

		if(state == "天")totalTime =  (float)t.TotalDays;
		if(state == "时")totalTime =  (float)t.TotalHours;
		if(state == "分")totalTime =  (float)t.TotalMinutes;
		if(state == "秒")totalTime =  (float)t.TotalSeconds;
		
		int times_I = Mathf.FloorToInt(Mathf.Abs(totalTime) / times);
		return times_I;
		
	}
	//和余数
	public static int RealTimeR(string time1,string time2,string state,float times)
	{
		
		TimeSpan t = DateTime.Parse(time2) - DateTime.Parse(time1);
		float totalTime = 0;
		
		if(state == "天")totalTime =  (float)t.TotalDays;
		if(state == "时")totalTime =  (float)t.TotalHours;
		if(state == "分")totalTime =  (float)t.TotalMinutes;
		if(state == "秒")totalTime =  (float)t.TotalSeconds;
		
		// The float remainder is truncated, so 150 minutes with times 60 gives 30, and 2.5 hours
		// with times 1 gives 0.
		int times_I = (int)(Mathf.Abs(totalTime) % times);
		return times_I;
	}
	//时间格式
	public static string RealTimeTimesR(string time1,string time2,string state,float times)
	{
		
		TimeSpan t = DateTime.Parse(time2) - DateTime.Parse(time1);
		float totalTime = 0;
		
		if(state == "天")totalTime =  (float)t.TotalDays;
		if(state == "时")totalTime =  (float)t.TotalHours;
		if(state == "分")totalTime =  (float)t.TotalMinutes;
		if(state == "秒")totalTime =  (float)t.TotalSeconds;
		
		int times_I = Mathf.FloorToInt(Mathf.Abs(totalTime) / times);
		int S =(int) (Mathf.Abs(totalTime) % times);
		// Joins both numbers as "quotient_remainder", so 150 minutes with times 60 gives "2_30".
		return times_I+"_"+S;
	}
	public static bool TimeToOperator(string time1 ,string S,string time2)
	{
		// Unlike the helpers above, the sign of time1 minus time2 decides the result: ("12:00",
		// "<", "13:00") gives -3600 seconds, so it is true.
		TimeSpan t = DateTime.Parse(time1) - DateTime.Parse(time2);
		
		float totalTime = (float)t.TotalSeconds;
		
		bool Bool = false;
		
		if(S==">"&& !(totalTime <= 0))		Bool=true;
		if(S==">="&& !(totalTime < 0))	Bool=true;
		if(S=="=="&& totalTime == 0)		Bool=true;
		if(S=="<"&& !(totalTime >= 0))		Bool=true;
		if(S=="<="&& !(totalTime > 0))		Bool=true;
		
		return Bool;

	}
	
	//文本中标记出现的次数
	public static int GetTextLength(string text,string mark)
	{
		int length = 0;
		// The search is ordinal, and each search resumes after the end of the previous match, so
		// overlapping matches are not counted: "aaaa" with mark "aa" counts 2.
		for(int i = text.IndexOf(mark,StringComparison.Ordinal); i >= 0; i = text.IndexOf(mark,i+mark.Length,StringComparison.Ordinal))length++;
		return length;
	}
	//第index+1个开始标记之后到下一个结束标记之前的文本(结束标记为空或找不到时到文本末尾,开始标记不够时为空)
	public static string GetTextInfos(string text,string open,string close,int index)
	{
		// start begins at -open.Length so that the first search starts at index 0, and each pass
		// finds the next open marker after the previous one. For "[a][b]" with open "[", close "]"
		// and index 1, the second "[" is at 3, start becomes 4, end is 5, and "b" is returned.
		int start = -open.Length;
		for(int i = 0; i <= index; i++)
		{
			start = text.IndexOf(open,start+open.Length,StringComparison.Ordinal);
			if(start < 0)return string.Empty;
		}
		start += open.Length;
		int end = close == string.Empty ? -1 : text.IndexOf(close,start,StringComparison.Ordinal);
		return end < 0 ? text.Substring(start) : text.Substring(start,end-start);
	}
	
	public static EasyTimer SetEasyTimer(string name , float s,UnityAction call)
	{
		
		// Unlike SetSecondTimer, the GameObject keeps its default name and name goes into the
		// timer's Name field, while s is a float duration.
		GameObject game  = new GameObject();
		EasyTimer timer = game.AddComponent(typeof (EasyTimer))as EasyTimer;

		timer.time = s;
		timer.Name = name;
		if(call != null){
			timer.Over = new UnityEvent();
		    timer.Over.AddListener(call);
		}

		return timer;
		
	}
}
