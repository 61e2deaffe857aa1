/*
 * Drives a tab-like strip: Awake collects child Toggles, Buttons and optionally Texts, and every
 * toggle change or button click calls SetLayout. SetLayout moves the selected toggle and the
 * Button at the same index to the end of the sibling order, so they draw on top, and recolors the
 * matching Text. ContentSizeFitter and GridLayoutGroup are switched off, since an enabled layout
 * would also move elements when the sibling order changes.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class UI_LabelButton :MonoBehaviour
{
	public int ID=0;

	private Toggle[] toggles;
	private Button[] buttons;

	public bool IfText=false;
	private Text[] texts;
	private Color OriginColor;
	public Color TextChoicedColor=Color.yellow;
	//关掉可能会出现问题的组件
	public void Reset()
	{
		// Reset runs in the editor when the component is added or reset; Awake repeats the check
		// at runtime and logs when it had to disable something.
		var fitter=GetComponent(typeof (ContentSizeFitter))as ContentSizeFitter;
		if(fitter)
		{
			fitter.enabled=false;
		}
		var grid=GetComponent(typeof (GridLayoutGroup))as GridLayoutGroup;
		if(grid)
		{
			grid.enabled=false;
		}
	}

	//得到所有Toggle，并初始化监听
	[ContextMenu("GetToggles")]
	public void GetToggles()
	{
		var temp1=GetComponentsInChildren(typeof (Toggle));
		toggles=new Toggle[temp1.Length];
		for(var cnt1=0;cnt1<temp1.Length;cnt1++)
		{
			toggles[cnt1]=temp1[cnt1]as Toggle;
			// Each call adds one more listener per toggle; the new value is ignored because
			// SetLayout reads isOn itself.
			toggles[cnt1].onValueChanged.AddListener(b=>SetLayout());
		}
	}

	//得到所有Button，并初始化监听
	[ContextMenu("GetButtons")]
	public void GetButtons()
	{
		var temp1=GetComponentsInChildren(typeof (Button));
		buttons=new Button[temp1.Length];
		for(var cnt1=0;cnt1<temp1.Length;cnt1++)
		{
			buttons[cnt1]=temp1[cnt1]as Button;
			buttons[cnt1].onClick.AddListener(SetLayout);
		}
	}

	//得到所有Text
	[ContextMenu("GetTexts")]
	public void GetTexts()
	{
		var temp1=GetComponentsInChildren(typeof (Text));
		texts=new Text[temp1.Length];
		for(var cnt1=0;cnt1<temp1.Length;cnt1++)
		{
			texts[cnt1]=temp1[cnt1]as Text;
			// Overwritten on each pass, so OriginColor ends up as the last Text's color, which
			// SetLayout applies to all texts.
			OriginColor=texts[cnt1].color;
		}		
	}

	public void Awake()
	{
		var fitter=GetComponent(typeof (ContentSizeFitter))as ContentSizeFitter;
		if(fitter&&fitter.enabled)
		{
			Debug.Log("未关闭ContentSizeFitter");
			fitter.enabled=false;
		}
		var grid=GetComponent(typeof (GridLayoutGroup))as GridLayoutGroup;
		if(grid&&grid.enabled)
		{
			Debug.Log("未关闭GridLayoutGroup");
			grid.enabled=false;
		}
		GetToggles();
		GetButtons();
		if(IfText)GetTexts();
		SetLayout();
	}

	//设置样式
	public void SetLayout()
	{
		//找到是哪一个Toggle是开的，并设置好顺序
		for(var cnt1=0;cnt1<toggles.Length;cnt1++)
		{
			// Restores index order first; ID becomes the last toggle found on, or keeps its old
			// value if none is. With three toggles and the second on, the order becomes 0, 2, 1.
			toggles[cnt1].transform.SetSiblingIndex(cnt1);
			if(toggles[cnt1].isOn)ID=cnt1;
		}
		if(toggles.Length>0)toggles[ID].transform.SetSiblingIndex(toggles.Length-1);
		//设置Button的顺序
		for(var cnt1=0;cnt1<buttons.Length;cnt1++)buttons[cnt1].transform.SetSiblingIndex(cnt1);
		if(buttons.Length>ID)	buttons[ID].transform.SetSiblingIndex(buttons.Length-1);
		//设置文本的颜色
		if(IfText)
		{
			for(var cnt1=0;cnt1<texts.Length;cnt1++)texts[cnt1].color=OriginColor;
			if(texts.Length>ID)texts[ID].color=TextChoicedColor;
		}
	}

	//初始化为第一个元素
	[ContextMenu("ResetLayout")]
	public void ResetLayout()
	{
		ID=0;
		for(var cnt1=0;cnt1<toggles.Length;cnt1++)toggles[cnt1].isOn=false;
		if(toggles.Length>0)toggles[ID].isOn=true;
		SetLayout();
	}
}
