/*
 * Acts as a drop slot for dragged UI objects: while a drag carrying an Image hovers it,
 * containerImage takes highlightColor, and on release receivingImage shows the dragged sprite. The
 * slot and the dragged UI_DragUp point at each other through Target and EndTarget. A dragOnce
 * source is hidden while it sits here and is restored when it is replaced or cleared. Awake stores
 * the original color and sprite that later resets return to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


[System.Serializable]
public class UI_DropDown  : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// 会变色的Image
	/// </summary>
	[Header("会变色的Image")]
	public Image containerImage;

	private Color originColor;//原本的颜色
	public Color highlightColor=Color.yellow;//会变色的颜色
	
	/// <summary>
	/// 被覆盖的Image
	/// </summary>
	[Header("被覆盖的Image")]
	public Image receivingImage;
	
	private Sprite originImage;//原本的图片

	public UnityEvent HasGet;//得到时触发部份事件

	public UI_DragUp Target;//得到的图片
	public void OnDrop(PointerEventData data)
	{
		if (containerImage) containerImage.color = originColor;
		
		if (receivingImage == null)
			return;
		
		var sprite = GetDropSprite(data);
		
		if (sprite != null)
		{
			//改变receivingImage的图片
			receivingImage.sprite = sprite;

			//得到图片，判断得到图片是否有改动
			var DragUpTemp=GetDropUp(data);
			// Runs when the new drop comes from a different source, including one with no
			// UI_DragUp. Before Target is overwritten, a previous dragOnce source is re-enabled,
			// gets its image back and is unlinked.
			if(Target&&DragUpTemp!=Target)
			{
				if(Target.dragOnce)
				{
					Target.enabled=true;
					Target.ResetImage();
					Target.EndTarget=null;
				}

			}
			Target=DragUpTemp;
			if(Target)Target.EndTarget=this;
			if(Target&&Target.dragOnce)
			{
				Target.DisableImage();
			}
		}
		// Fires on every drop that gets this far, even when the dragged object has no Image
		// sprite, but not when receivingImage is unset.
		HasGet.Invoke();
	}	

	public void OnPointerEnter(PointerEventData data)
	{
		if (containerImage == null)
			return;
		
		var sprite = GetDropSprite(data);
		if (sprite != null)
		{
			containerImage.color = highlightColor;
		}
	}
	
	public void OnPointerExit(PointerEventData data)
	{
		if (containerImage == null)
			return;
		
		containerImage.color = originColor;
	}

	//得到一个Image
	public Sprite GetDropSprite(PointerEventData data)
	{
		var originalObj = data.pointerDrag;
		if (originalObj == null)
			return null;
		
		var icon = originalObj.GetComponent(typeof (Image)) as Image;
		if (icon == null)
			return null;
		
		return icon.sprite;
	}
	//得到一个UI_DragUp
	public UI_DragUp GetDropUp(PointerEventData data)
	{
		var originalObj = data.pointerDrag;
		if (originalObj == null)
			return null;
		
		var up = originalObj.GetComponent(typeof (UI_DragUp)) as UI_DragUp;
		if (up == null)
			return null;
		
		return up;
	}


	public void Awake()
	{
		if(containerImage)originColor=containerImage.color;
		if(receivingImage)originImage=receivingImage.sprite;
	}
	
	//初始化
	[ContextMenu("Clear")]
	public void Clear()
	{
		// Unlike OnDrop, this unlinks any source, not only dragOnce ones, then returns both images
		// to their Awake values.
		if(Target)
		{
			if(Target.dragOnce)
			{
				Target.enabled=true;
				Target.ResetImage();
			}
			Target.EndTarget=null;
			Target=null;
		}
		if(containerImage)containerImage.color=originColor;
		if(receivingImage)receivingImage.sprite=originImage;
	}
}
