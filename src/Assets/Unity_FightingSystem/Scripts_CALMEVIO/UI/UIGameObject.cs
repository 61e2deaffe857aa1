/*
 * Builds a tree of UI panels from the transform hierarchy and switches between them. The Refresh
 * context menu links each UIGameObject to its nearest UIGameObject ancestor and computes depth
 * (Layer), sibling index (LocalID), an ordered LocalChild list, a group ID and a root-to-node
 * index path. Open, Close, Next and Back variants then activate or hide UIObj targets, mark Select
 * on the shown ones and fire the UIEvent callbacks. Every operation that touches other panels goes
 * through the cached UIGameObjects array, so Refresh must have run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu ("UI/CALMEVIO/UIGameObject")]
public partial class UIGameObject : MonoBehaviour {
	
	/// <summary>
	/// Set to this in GetUIGameObjects, so Refresh can append it to the parent's LocalChild.
	/// </summary>
	public UIGameObject self;
	
	public UIGameObject parent;
	public GameObject UIObj;
	public UIEvent _UIEvent;
	public int Layer = 0;
	public int ID;
	public int LocalID = 0;
	public int ChildNum = 0;
	
	public UIGameObject[] LocalChild;
	/// <summary>
	/// Holds one entry per depth, each the LocalID of the ancestor at that depth, ending with this
	/// object's own. OpenPath and ClosePath match against it.
	/// </summary>
	public int[] path;
	public bool CloseOnStart = false;
	
	public bool Select = false;
	[HideInInspector]
	public Rect rect;

	public UIGameObject[] UIGameObjects;
	/// <summary>
	/// With CloseOnStart, UIObj is switched on here and switched off one frame later in Start, so
	/// it is briefly active before being hidden.
	/// </summary>
	public void Awake () {
		if(!CloseOnStart || !UIObj) return;
		
		if(CloseOnStart) UIObj.SetActive(true);
	}
	
	
	public IEnumerator Start () {
		if(!CloseOnStart || !UIObj) yield break;
		
		yield return null;
		if(CloseOnStart) UIObj.SetActive(false);
	}
	
	
	
	[ContextMenu("Refresh")]
	public void Refresh () {
		UIGameObject[] ts;
		ts = FindObjectsOfType(typeof(UIGameObject)) as UIGameObject[];
		
		// This pass clears the child data and names each object after its UIObj before relinking.
		for(var i = 0; i < ts.Length;i++)
		{
			ts[i].ChildNum = 0;
			ts[i].LocalChild = new UIGameObject[0];
			if(ts[i].UIObj) ts[i].name = ts[i].UIObj.name;
		}
		
		// GetUIGameObjects must run before SetLayer, because depth follows the parent links it
		// sets.
		for(var i = 0; i < ts.Length;i++)
		{
			ts[i].GetUIGameObjects();
			ts[i].SetLayer();
			ts[i].SetSelect();
		}
		
		// This pass rebuilds each parent's LocalChild by appending every object that names it as
		// parent, so ChildNum becomes the real child count.
		for(var i = 0; i < ts.Length;i++)
		{
			if(ts[i].parent)
			{
				var _List = new UnityScript.Lang.Array();
				for(var j =0; j < ts[i].parent.LocalChild.Length; j++) _List.Add( ts[i].parent.LocalChild[j]);
				_List.Add(ts[i].self);
				
				ts[i].parent.LocalChild = new UIGameObject[_List.length];
				for(var j = 0; j < _List.length; j++) ts[i].parent.LocalChild[j] = _List[j] as UIGameObject;
				ts[i].parent.ChildNum = _List.length;
			}
		}
		 
		//local排序
		for(var i = 0; i < ts.Length;i++)
		{
			var _tempUIGameObj = new UIGameObject[ts[i].LocalChild.Length];
			for(var j = 0; j < ts[i].LocalChild.Length; j++) _tempUIGameObj[j] = ts[i].LocalChild[j];
			
			// This reorders children so that the child with LocalID k lands at index k.
			for(var j = 0; j < ts[i].LocalChild.Length; j++)
			{
				for(var k =0; k < ts[i].LocalChild.Length; k++)
				if(_tempUIGameObj[j].LocalID == k)  ts[i].LocalChild[k] = _tempUIGameObj[j];
			}
		}
		
		//ID 
		UIGameObject root= null;
		// The root is the last object found without a parent.
		for(var i = 0; i < ts.Length;i++)
		{
			if(!ts[i].parent) root = ts[i];
		}
		var p = root.GetComponentsInChildren (typeof(UIGameObject));
		
		var id = 0;
		var p2 = new UIGameObject[p.Length];
		for(var i = 0; i < p.Length;i++) p2[i] = p[i] as UIGameObject;
		
		// The ID goes up whenever an entry is not deeper than the one before it. Layers 0,1,2,1,2
		// give IDs -,0,0,1,1, and the first entry keeps its ID.
		for(var i = 1; i < p.Length; i++)
		{
			if(p2[i].Layer <= p2[i -1].Layer) 
			{
				id+= 1;
			}
			p2[i].ID = id;
		}
		
		//path
		for(var i = 0; i < ts.Length;i++)
		{
			// The path is sized to depth + 1, and the object's own LocalID goes last.
			ts[i].path = new int[ts[i].Layer + 1];
			ts[i].path[ts[i].Layer] = ts[i].LocalID;
		}
		
		// Each object writes its LocalID at its own depth into every UIGameObject beneath it. Root
		// 0, child index 1 and grandchild index 2 give the grandchild [0,1,2].
		for(var i = 0; i < ts.Length;i++)
		{
			var _child = ts[i].GetComponentsInChildren (typeof(UIGameObject));
			
			for(var j = 0; j < _child.Length;j++)
			{
				var e = _child[j] as UIGameObject;
				e.path[ts[i].Layer] = ts[i].LocalID;
			}
		}
	}
	
	
	/// <summary>
	/// Caches all scene UIGameObjects, then climbs the transform parents until one has a
	/// UIGameObject, skipping plain transforms. Exceptions during the lookup are swallowed. Calling
	/// the found parent recursively fills its cache as well.
	/// </summary>
	public void GetUIGameObjects () {
		
		UIGameObjects = FindObjectsOfType(typeof(UIGameObject))as UIGameObject[];
		
		self = this;
		
		var a = 0;
		
		var t = transform.parent as Transform;
		
		if(t)
		{
			a = 1;
			
			for(var i = 0; i < a; i++)
			{
				try
				{
					parent = t.GetComponent(typeof(UIGameObject)) as UIGameObject;
					
					if(parent)
					{
						parent.GetUIGameObjects();
						
						parent.ChildNum = parent.ChildNum + 1;
					}
				}
				catch(System.Exception)
				{
				}
				
				if(parent) return;
				else
				{
					a++;
					
					if(t) t = t.parent;
					else return;
				}
			}
		}
		else
		{
			parent = null;
		}
	}
	
	
	
	/// <summary>
	/// Counts UIGameObject ancestors, so the root is 0.
	/// </summary>
	public int GetDeep (int i) {
	
		if(parent)
		{
			i++;
			
			i = parent.GetDeep(i);
		}
		return i;
	}
	
	
	
	public void SetLayer () {
		
		Layer = GetDeep(0);
		
		LocalID = 0; 
		
		// The sibling index counts every transform sibling, not only UIGameObjects.
		if(parent) LocalID = transform.GetSiblingIndex();
	}
	
		
	public void SetSelect () {
		Select = false;
		
		if(!parent) Select = true;
	}
	
	
	
	/// <summary>
	/// Depends on the UIGameObjects array that GetUIGameObjects fills.
	/// </summary>
	public void ResetSelection () {
	
		for(var i = 0; i< UIGameObjects.Length; i++) UIGameObjects[i].Select = false;
	}
	
	
	
	[ContextMenu("Open")]
	public void Open () {
	
		ResetSelection();
		
		this.Select = true;
		
		if(UIObj) UIObj.SetActive(true);
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	/// <summary>
	/// Clears every selection, then shows each panel whose UIObj has this name. Other panels are
	/// not hidden.
	/// </summary>
	public void OpenName (string name) {
		
		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			UIGameObjects[i].Select = false;
			if(UIGameObjects[i].UIObj && UIGameObjects[i].UIObj.name == name)
			{
				UIGameObjects[i].UIObj.SetActive(true);
				
				UIGameObjects[i].Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	/// <summary>
	/// Parses text such as "0/1" into ints and shows only the panels whose path has exactly that
	/// length and those entries. A non-numeric or empty segment makes int.Parse throw.
	/// </summary>
	public void OpenPath (string _path) {
		
		
		var a = GetPathLength(_path);

		if(a < 0) a = 0;
		int[] path =  new int[a];

		for(var j = 0; j < a; j++) path[j] = GetPath(_path,j);

		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			
			UIGameObjects[i].Select = false;
			if(UIGameObjects[i].UIObj && SamePath(UIGameObjects[i].path, path))
			{
				UIGameObjects[i].UIObj.SetActive(true);
				
				UIGameObjects[i].Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	
	[ContextMenu("OpenAll")]
	public void OpenAll () {
		
		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			UIGameObjects[i].Select = true;
			
			if(UIGameObjects[i].UIObj) UIGameObjects[i].UIObj.SetActive(true);
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	
	[ContextMenu("Close")]
	public void Close () {
		
		
		Select = false;
		
		if(UIObj) UIObj.SetActive(false);
		
		if(_UIEvent) _UIEvent.Close.Invoke();
	}
	
	public void CloseName (string name) {
		
		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			if(UIGameObjects[i].UIObj && UIGameObjects[i].UIObj.name == name)
			{
				UIGameObjects[i].UIObj.SetActive(false);
				UIGameObjects[i].Select = false;
			}
		}
		
		if(_UIEvent) _UIEvent.Close.Invoke();
	}
	
	/// <summary>
	/// Unlike OpenPath, this leaves the Select flag of non-matching panels unchanged.
	/// </summary>
	public void ClosePath (string _path) {
		
		var a = GetPathLength(_path);

		if(a < 0) a = 0;
		int[] path =  new int[a];

		for(var j = 0; j < a; j++) path[j] = GetPath(_path,j);
		
		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			if(UIGameObjects[i].UIObj && SamePath(UIGameObjects[i].path, path))
			{
				UIGameObjects[i].UIObj.SetActive(false);
				
				UIGameObjects[i].Select = false;
			}
		}
		
		if(_UIEvent) _UIEvent.Close.Invoke();
	}
	
	
	private static bool SamePath (int[] a, int[] b) {
		if(a == b) return true;
		if(a == null || b == null || a.Length != b.Length) return false;
		for(var i = 0; i < a.Length; i++) if(a[i] != b[i]) return false;
		return true;
	}
	
	//路径文本："0/1/2"，从根物体到该物体每一层的LocalID(与path相同)
	public int GetPathLength (string _path) {
		return _path.Split('/').Length;
	}
	
	public int GetPath (string _path, int i) {
		return int.Parse(_path.Split('/')[i]);
	}
	
	
	[ContextMenu("CloseAll")]
	public void CloseAll () {
		
		for(var i = 0; i < UIGameObjects.Length; i++)
		{
			UIGameObjects[i].Select = false;
			
			if(UIGameObjects[i].UIObj) UIGameObjects[i].UIObj.SetActive(false);
		}
		
		if(_UIEvent) _UIEvent.Close.Invoke();
	}
	
	
	
	/// <summary>
	/// Hides this panel and shows the first child in LocalID order.
	/// </summary>
	[ContextMenu("Next1")]
	public void Next1 () {
		
		ResetSelection();
		
		if(UIObj && LocalChild.Length > 0)
		{
			UIObj.SetActive(false);
			
			LocalChild[0].UIObj.SetActive(true);
			
			LocalChild[0].Select = true;
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	/// <summary>
	/// An id outside LocalChild only clears the selection and still fires Open.
	/// </summary>
	public void Next (int id) {
		
		ResetSelection();
		
		if(UIObj)
		{
			if(id >= 0 && id < LocalChild.Length)
			{
				UIObj.SetActive(false);
				
				LocalChild[id].UIObj.SetActive(true);
				
				LocalChild[id].Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	
	
	/// <summary>
	/// Shows the first child and leaves this panel visible.
	/// </summary>
	[ContextMenu("Next1Add")]
	public void Next1Add () {
		
		ResetSelection();
		
		if(LocalChild.Length > 0)
		{
			if(LocalChild[0].UIObj)
			{
				LocalChild[0].UIObj.SetActive(true);
				
				LocalChild[0].Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	
	public void NextAdd (int id) {
		
		ResetSelection();
		
		if(id >= 0 && id < LocalChild.Length)
		{
			if(LocalChild[id].UIObj)
			{
				LocalChild[id].UIObj.SetActive(true);
				
				LocalChild[id].Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Open.Invoke();
	}
	
	
	
	/// <summary>
	/// Swaps this panel for its parent's. On the root it only clears the selection and fires Close.
	/// </summary>
	[ContextMenu("Back")]
	public void Back () {
		
		ResetSelection();
		
		if(parent)
		{
			if(UIObj) UIObj.SetActive(false);
		
			if(parent.UIObj)
			{
				parent.UIObj.SetActive(true);
				
				parent.Select = true;
			}
		}
		
		if(_UIEvent) _UIEvent.Close.Invoke();
	}
	
	
}
