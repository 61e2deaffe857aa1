/*
 * Tracks the player's level and experience and shows the guide object registered for the current
 * level. Awake builds MaxLv empty level slots and computes the first threshold. Start takes the
 * saved level, and Update reacts to any level change by starting that level's guide and writing Lv
 * back to save data. Level N lives at LvDatas[N - 1].
 */
using System;
using UnityEngine;

[Serializable]
public class GameLeadSystem : MonoBehaviour {
  private SaveAndLoad saveAndLoad;

	public bool Enabled = true;

	[Header("最高等级")]
	public int MaxLv = 200;

	public int Lv;

	private int _Lv;
	
	public LvData[] LvDatas;

	[Header("经验")]
	public int nowExperience;
	
	public int fullExperience;
	
	private int lerpExperience;

	public virtual void LvDatasSet() {
	for (int i = 0; i < LvDatas.Length; i++)
	  if (LvDatas[i].main)
	    LvDatas[i].main.SetActive(false);
	if (Lv > 0 && Lv - 1 < LvDatas.Length && LvDatas[Lv - 1].main)
	  LvDatas[Lv - 1].main.SetActive(true);
	}

	[ContextMenu("ExperienceSet")]
	public virtual void ExperienceSet() {
	lerpExperience = 0;
	// The comparison uses the threshold from the previous call or the inspector. If fullExperience
	// is still 0 on the first call, that call levels up once.
	if (nowExperience >= fullExperience) {
	  Lv++;
	  lerpExperience = nowExperience - fullExperience;
	  nowExperience = lerpExperience;
	  Debug.Log("升级到" + Lv);
	}
	// Threshold for the new level: 16·Lv²+240. Lv 1 gives 256 and Lv 2 gives 304. From Lv 1 with
	// 300 experience, the player reaches Lv 2 with 44 left, below 304.
	fullExperience = (int)(16 * Mathf.Pow(Lv, 2) + 240);
  
	for (int i = 0; i < LvDatas.Length; i++)
	  if (LvDatas[i].main)
	    LvDatas[i].main.SetActive(false);
	if (!Enabled)
	  Debug.Log("关闭了引导");
	else if (Lv > 0 && Lv - 1 < LvDatas.Length && LvDatas[Lv - 1].main)
	  LvDatas[Lv - 1].main.SetActive(true);
	if (nowExperience >= fullExperience)	//剩下的经验还够再升一级
	  ExperienceSet();
	}

	public virtual void Open() {
	if (LvDatas[Lv - 1].gameLead) {
	  LvDatas[Lv - 1].gameLead.ObjsSet(1);
	  LvDatas[Lv - 1].gameLead.Begin.Invoke();
	}
	}

	public virtual void Awake() {
	DontDestroyOnLoad(gameObject);
		// The slots are rebuilt at runtime, so values set for LvDatas in the inspector are
		// replaced here.
		LvDatas = new LvData[MaxLv];
		for (int i = 0, count = LvDatas.Length; i < count; i++) {
			LvDatas[i] = new LvData();
			LvDatas[i].name = "null";
			LvDatas[i].id = i;
		}
	ExperienceSet();
	// Matching _Lv to Lv here keeps Update from treating the starting level as a change.
	_Lv = Lv;
	}

  public virtual void Start()
  {
    saveAndLoad = (SaveAndLoad)FindObjectOfType(typeof(SaveAndLoad));
    if (Lv != saveAndLoad.gameData.Lv)
    {
      Lv = saveAndLoad.gameData.Lv;
      ExperienceSet();
    }
  }

	public virtual void Update() {
	// The change check catches Lv edits from any source, including ExperienceSet and direct
	// assignment. Lv must be at least 1 here for the index to be valid.
	if (Lv != _Lv) {
	  _Lv = Lv;
	  if (LvDatas[Lv - 1].gameLead)
	    LvDatas[Lv - 1].gameLead.ObjsSet(1);
	    if(Lv > 1)
        Underworld.DebugText("升级到" + Lv, 2);

      saveAndLoad.gameData.Lv = Lv;
	}
	}
}
