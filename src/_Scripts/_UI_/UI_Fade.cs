/*
 * Scales the alpha of every Graphic under this object by colorFade, relative to each one's own
 * alpha captured by GetColors one frame after Start. Update reapplies it only when colorFade
 * differs from the last applied value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class UI_Fade : MonoBehaviour
{
	public Graphic[] graphics;
	private float[] originColorAlpha;


	[Range(0,1)]
	public float colorFade=1;
	private float _colorFade;


	public IEnumerator Start()
	{
		yield return null;
		GetColors();
	}
	[ContextMenu("GetColors")]
	public void GetColors()
	{
		var temp=gameObject.GetComponentsInChildren(typeof (Graphic));
		graphics=new Graphic[temp.Length];
		originColorAlpha =new float[temp.Length];
		for(var cnt1=0;cnt1<temp.Length;cnt1++)
		{
			graphics[cnt1]=temp[cnt1] as Graphic;
			originColorAlpha[cnt1]=graphics[cnt1].color.a;
		}
		FadeSet();
	}

	public void Update()
	{
		if(_colorFade!=colorFade&&originColorAlpha!=null)
		{
			_colorFade=colorFade;
			FadeSet();
		}
	}

	public void FadeSet()
	{
		for(var cnt1=0;cnt1<graphics.Length;cnt1++)
		{
			// An original alpha of 0.8 with colorFade 0.5 gives 0.4; colorFade 0 makes the graphic
			// fully transparent.
			var alpha= Mathf.Lerp(0,originColorAlpha[cnt1],colorFade);
			var color=graphics[cnt1].color;
			color.a=alpha;
			graphics[cnt1].color=color;
		}
	}
}
