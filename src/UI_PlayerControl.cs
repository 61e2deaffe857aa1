/*
 * Updates the player HUD's power points from PowerNum and accumulates GameTime.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("CALMEVIO_FightingSystem/Game/UIs/UI_PlayerControl")]  
[System.Serializable]
public class UI_PlayerControl:MonoBehaviour{
	//player的血量和怒气
	public Image HealtyImage;
	public Image PowerImage;
	//自由模式的连斩
	public int PowerNum=-1;
	int _PowerNum=-1;
	public Image[] PowerPoints=new Image[3];
	public Sprite PowerIng;
	public Sprite UnPower;
	public GameObject ComboObject;
	public Text Combo;
	
	[Header("时间")]
	public float GameTime;
	
	public virtual void  Start (){
		// With PowerNum -1 all points become empty; with 1, point 1 is filled, point 2 empty,
		// point 0 untouched.
		for (int i=PowerNum;i<PowerPoints.Length;i++){
			if(i>=0)PowerPoints[i].sprite=UnPower;
		}
		if(PowerNum>=0) PowerPoints[PowerNum].sprite=PowerIng;
		
		GameTime=0;
	}

	public virtual void  PowerSet (){
		// Redraws only on change; PowerNum 1 fills points 0 and 1.
		if(_PowerNum!=PowerNum)
		{
			for (int i=0;i<PowerPoints.Length;i++){
				PowerPoints[i].sprite=UnPower;
			}
			for (int i=0;i<PowerNum+1;i++){
				PowerPoints[i].sprite=PowerIng;
			}
			_PowerNum=PowerNum;
		}
		
		// Adds frame time per call, so GameTime counts only while PowerSet runs.
		GameTime+=Time.deltaTime;
	}
	
}
