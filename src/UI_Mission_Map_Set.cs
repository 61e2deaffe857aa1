/*
 * Sets up a map mission entry: Awake shows the lock overlay and disables Select while Locked,
 * starts a zero-delay coroutine that hides the mission objects, and fills CharactersIcon with
 * every Sprite under the UI_CharacterIDIcon Resources folder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class UI_Mission_Map_Set:MonoBehaviour{
	
	public bool Locked=true;
	public GameObject LockedObj;
	
	public Button Select;
	
	public GameObject[] Mission_Objs;
	
	public Image Map;
	public int CharacterID=-1;
	public Image CharacterIDIcon;
	public Sprite[] CharactersIcon;
	
	public UI_StoryMode StoryMode;
	
	int i;
	
	public virtual void  Awake (){
		MissionSet();
		
		StartCoroutine(MissionDataSet(false,0));
		
		//载入角色头像图片
		UnityEngine.Object[] _CharactersIcon=Resources.LoadAll("UI_CharacterIDIcon",typeof(Sprite));
		CharactersIcon=new Sprite[_CharactersIcon.Length];
		for (int j=0;j<CharactersIcon.Length;j++){
			CharactersIcon[j]=_CharactersIcon[j] as Sprite;
		}
	}
	
	/// <summary>
	/// Waits t seconds, then sets every mission object active or inactive as given.
	/// </summary>
	public virtual IEnumerator  MissionDataSet (bool active,float t){
		yield return new WaitForSeconds(t);
		
		for(i=0;i<Mission_Objs.Length;i++)
			Mission_Objs[i].SetActive(active);
	}
	
	public virtual void  MissionSet (){
		LockedObj.SetActive(Locked);
		Select.interactable=!Locked;
	}
	
	
}
