/*
 * Shows one mission entry in a story-mode list: Start applies the lock overlay, fills the ID, name
 * and info texts, then greys the entry and hides its objects unless StoryMode's MissionID matches
 * this entry.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_MissionSet:MonoBehaviour{
	
	public bool Locked=true;
	public GameObject LockedObj;
	
	public int MissionID;
	public string _MissionID;
	
	public GameObject[] Mission_Objs;
	
	public Text MissionIDText;
	public string MissionName;
	public Text MissionNameText;
	
	public string MissionInfo;
	public Text MissionInfoText;
	
	public Image BackGround;
	public GameObject Bound;
	
	public UI_StoryMode StoryMode;
	
	int i;
	
	
	public virtual void  Start (){
		MissionSet();
		
		MissionIDSet();
		
		
		MissionDataSet();
		 
	}
	
	public virtual void  MissionIDSet (){
		MissionIDText.text=_MissionID;
		MissionNameText.text=MissionName;
		MissionInfoText.text=MissionInfo;
	}
	
	/// <summary>
	/// Only records this entry's ID in StoryMode; no visuals are refreshed here.
	/// </summary>
	public virtual void  UI_MissionGet (){
		StoryMode.MissionID=MissionID;
	}
	
	public virtual void  MissionDataSet (){
		for(i=0;i<Mission_Objs.Length;i++)
			Mission_Objs[i].SetActive(false);
			
		Bound.SetActive(false);
		BackGround.color=new Color(0.6f,0.6f,0.6f,1);	
			
		// A matching but locked entry shows its objects yet keeps the grey background and hidden
		// Bound.
		if(StoryMode&&StoryMode.MissionID==MissionID)
		{
			
			for(i=0;i<Mission_Objs.Length;i++)
				Mission_Objs[i].SetActive(true);
			
			if(!Locked)
			{
				Bound.SetActive(true);
				BackGround.color=Color.white;
			}
				
		}
		
	}
	
	public virtual void  MissionSet (){
		LockedObj.SetActive(Locked);
	}
	
}
