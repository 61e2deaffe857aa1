/*
 * Lets a UI image be dragged as a floating copy, optionally only once. OnBeginDrag builds a
 * temporary icon under the canvas found in Awake, OnDrag moves it through SetDraggedPosition, and
 * OnEndDrag destroys it. Once EndTarget has been assigned from outside and dragOnce is set, each
 * drag callback switches the component off instead. Clear turns it back on and restores the color
 * saved in Awake, while Disabled grays it out and switches it off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


[System.Serializable]
public class UI_DragUp : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool dragOnSurfaces = true;//图片浮动在表面
    public bool dragOnce=true;//只能拖拽一次

    private Image originImage;//本身的背景图片
    private  Color OriginColor;//原本的颜色
    public Color DisableColor=Color.gray;

    private GameObject m_DraggingIcon;
    private RectTransform m_DraggingPlane;

    public UnityEvent OnSelect;//开始拖拽时触发部分事件

    Canvas canvas;
    public UI_DropDown EndTarget;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A finished single drag turns the component off, so later drags are ignored until Clear
        // runs.
        if (EndTarget && dragOnce)
        {
            enabled=false;
            return;
        }
        m_DraggingIcon = new GameObject("icon");
        m_DraggingIcon.transform.SetParent(canvas.transform, false);
        // As the last sibling, the icon draws above every other child of the canvas.
        m_DraggingIcon.transform.SetAsLastSibling();		

        var image = m_DraggingIcon.AddComponent(typeof(Image)) as Image;
        var group = m_DraggingIcon.AddComponent(typeof(CanvasGroup)) as CanvasGroup;
		// Without this, the icon would sit under the pointer and catch the raycasts that drop
		// targets need.
		group.blocksRaycasts = false;

		image.sprite = (GetComponent(typeof(Image)) as Image).sprite;
		image.SetNativeSize();

		if (dragOnSurfaces)
			m_DraggingPlane = transform as RectTransform;
		else
			m_DraggingPlane = canvas.transform as RectTransform;

        SetDraggedPosition(eventData);

        OnSelect.Invoke();
    }

    public void OnDrag(PointerEventData data)
    {
        if (EndTarget && dragOnce)            
        {
            enabled=false;
            return;
        }
        if (m_DraggingIcon != null)
            SetDraggedPosition(data);
    }

    public void SetDraggedPosition(PointerEventData data)
    {
        // When dragging on surfaces, the plane follows whatever rect the pointer is over, so the
        // icon takes on that rect's rotation.
        if (dragOnSurfaces && data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;

        var rt = (m_DraggingIcon.GetComponent(typeof(RectTransform)) as RectTransform);
        Vector3 globalMousePos;
        // If the screen point cannot be projected onto the plane, the icon keeps its last
        // position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlane.rotation;
        }
    }


    public void OnEndDrag(PointerEventData eventData)
    {        
        if (m_DraggingIcon != null)
            Destroy(m_DraggingIcon);
        if (EndTarget && dragOnce)            
        {
            enabled=false;
        }
    }

    public void Awake()
    {
        canvas =FindObjectOfType(typeof (Canvas))as Canvas;
        originImage=GetComponent(typeof (Image))as Image;
        OriginColor=originImage.color;
    }
    public void ResetImage()
    {
        originImage.color=OriginColor;
    }
    public void DisableImage()
    {
        originImage.color=DisableColor;
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        if(dragOnce)
        {
            enabled=true;
            ResetImage();
        }
        EndTarget=null;
    }
    public void Disabled() 
    {
        DisableImage();
        enabled=false;
    }
}
