/*
 * Keeps one character's list of CALMEVIO_Anim clips and plays them by index on a single legacy
 * Animation. Awake can copy the entries from an instantiated PublicAnimationList, then registers
 * every clip and swaps each entry for a child clone. Play sets PlayingAnim, and PlayAll, Stop and
 * Over then act on it. Its playing status changes only when callers run CALMEVIOAnimBool each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class AnimationList : MonoBehaviour
{	
	public Animation _Animation;
	public CALMEVIO_Anim PlayingAnim;
	public CALMEVIO_Anims[] AllCALMEVIO_Anims=new CALMEVIO_Anims[0];
	public PublicAnimationList publicAnimationList;
	public int PlayID;
	public string folderName=string.Empty;
	
	public virtual void Awake()
	{
		if(_Animation==null)
		{
			// Falls back to the root object's Animation when none is assigned.
			_Animation = transform.root.animation;
		}
		if(publicAnimationList)
		{
		GameObject go = (GameObject)Instantiate(publicAnimationList.gameObject,transform.position,Quaternion.identity);
		go.transform.parent = transform;
		publicAnimationList = go.GetComponent<PublicAnimationList>();
		AllCALMEVIO_Anims=new CALMEVIO_Anims[publicAnimationList.AllCALMEVIO_Anims.Length];
		for (var i = 0; i < publicAnimationList.AllCALMEVIO_Anims.Length; i++) 
			{
			AllCALMEVIO_Anims[i]=publicAnimationList.AllCALMEVIO_Anims[i];
                }
		}
		for (var i = 0; i < AllCALMEVIO_Anims.Length; i++) 
		{
			// From here on the entries hold per-character clones, and later Play calls use those.
			AllCALMEVIO_Anims[i].Anim =  CALMEVIOAnimClass.AnimAwake(_Animation,AllCALMEVIO_Anims[i].Anim,transform);
		}
	}

		
	
	
	public virtual void Play ( int id  ){
		if(AllCALMEVIO_Anims[id] != null)
		{
			PlayingAnim = AllCALMEVIO_Anims[id].Anim;
			PlayingAnim.CALMEVIOAnimPlay(_Animation);
		}
	}
	
	public virtual void Play ( int id , float Speed  ){
		if(AllCALMEVIO_Anims[id] != null)
		{
			PlayingAnim = AllCALMEVIO_Anims[id].Anim;
			PlayingAnim.CALMEVIOAnimPlay(_Animation,Speed);
		}
	}

	public virtual void PlayAll ( int min , int max  ){
		
		// Steps only after the current clip reports playing 2. With min 0 and max 3, PlayID 3
		// wraps to 0 and any lower value adds one. Play runs on every call either way.
		if(PlayingAnim != null && PlayingAnim.Anim.playing == 2){
			if(PlayID>=max) 
                  {
				PlayID=min;
			}else{
				PlayID++;
			}
		}
		this.Play(PlayID);
		
	}
	
	public virtual void Stop (){
		
		if(PlayingAnim != null)
		{
			PlayingAnim.CALMEVIOAnimBack(_Animation,0);
		}
		
	}
	
	public virtual void Over (){
		
		if(PlayingAnim != null)
		{
			PlayingAnim.CALMEVIOAnimBack(_Animation,1);
			PlayingAnim.Anim.playing = 1;
		}
	}
	
	[ContextMenu("GetCALMEVIO_AnimsList")]
	public virtual void GetCALMEVIO_AnimsList ()
	{
		
		Object[] lists = Resources.LoadAll(folderName, typeof(PublicAnimationList));
		Object[] prefabs = Resources.LoadAll(folderName, typeof(GameObject));
		GameObject[] listObjects = new GameObject[prefabs.Length];
		
		for (var i = 0; i < lists.Length; i++) 
		{
			listObjects[i] = (lists[i] as PublicAnimationList).gameObject;
			// Picks the loaded list whose object name equals this object's name. With no match,
			// the field keeps its previous value.
			if(listObjects[i].name == gameObject.name){
				this.publicAnimationList = lists[i] as PublicAnimationList;
			}
		}
		if(this.publicAnimationList)
		{
			Debug.Log(folderName + "文件夹里的动画列表获取成功");
		}else
		{
			Debug.LogWarning(folderName+"文件夹里的动画列表获取失败");
		}
	}

}
