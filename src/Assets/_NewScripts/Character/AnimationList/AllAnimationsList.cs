/*
 * Collects animation components from the character's hierarchy and plays the one chosen by the
 * four-digit PlayID. Awake builds one AnimListDatas per category by looking up a child by name and
 * gathering its AnimationList components. Start adds the main-bip CALMEVIO_Anim components of each
 * category and all of them for the whole object. LateUpdate splits PlayID into category, list and
 * clip indices, refreshes the active clips and plays the selected one, between calls into
 * CALMEVIO_Animation.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimListDatas {
	public String Name;
	public Transform Behaviour;
	public AnimationList[] AnimLists;
	public CALMEVIO_Anim[] CALMEVIO_Anims;
	public int AnimLength;
	public AnimListModes AnimListMode;
}

[Serializable]
public class AllAnimationsList : MonoBehaviour {
	private Animation anim;
	private CALMEVIO_Animation calmevio_Animation;
	/// <summary>
	/// The thousands digit selects an AnimListData entry, the hundreds digit an AnimLists entry,
	/// and the last two digits a clip.
	/// </summary>
	public int PlayID;
	private int[] AnimMainID = new int[] { 0, 1000, 2000, 3000, 4000, 5000, 6000, 7000 };
	/// <summary>
	/// The order must match AnimListModes, because GetAnimList pairs each name with the enum value
	/// at the same index.
	/// </summary>
	private String[] AnimScriptName = new String[] { "Idle", "BackNormal", "Move", "Attack", "Character", "Interact", "Defense", "Weapon" };
	/// <summary>
	/// Applied only when PlayID is 2004 or 2005.
	/// </summary>
	public float PlaySpeed;
	private int LayerI;
	private int LayerII;
	private int LayerIII;
	private int _LayerIII;

	public AnimListDatas[] AnimListData;
	public CALMEVIO_Anim[] CALMEVIO_Anims;

	[ContextMenu("GetAnimList")]
	public virtual void GetAnimList() {
		AnimListData = new AnimListDatas[AnimScriptName.Length];
		for (int i = 0; i < AnimListData.Length; i++) {
			AnimListData[i] = new AnimListDatas();
				// GetValue(i) throws if AnimListModes has fewer values than AnimScriptName has
				// names.
				AnimListData[i].AnimListMode = (AnimListModes)Enum.GetValues(typeof(AnimListModes)).GetValue(i);
				AnimListData[i].Name = AnimListData[i].AnimListMode.ToString();
				AnimListData[i].Behaviour = CALMEVIO_Character.GetBones(this.transform, AnimScriptName[i]);
				AnimListData[i].AnimLists = AnimationListSet (AnimListData[i].Behaviour.gameObject, AnimListData[i].AnimLists);
			}  
	}
	
	/// <summary>
	/// Running in Awake makes Behaviour available before Start reads it.
	/// </summary>
	public virtual void Awake() {
		GetAnimList();	
	}
	
	public virtual void Start () {
		anim = animation;
		calmevio_Animation = this.gameObject.GetComponent(typeof(CALMEVIO_Animation)) as CALMEVIO_Animation;
		for (int i = 0; i < AnimListData.Length; i++) {
			AnimListData[i].CALMEVIO_Anims = CALMEVIO_AnimsSet (AnimListData[i].Behaviour.gameObject, AnimListData[i].CALMEVIO_Anims);
			AnimListData[i].AnimLength = AnimListData[i].CALMEVIO_Anims.Length;
		}
		Component[] comps = this.gameObject.GetComponentsInChildren(typeof(CALMEVIO_Anim));
		CALMEVIO_Anims = new CALMEVIO_Anim[comps.Length];
		for (int i = 0; i < CALMEVIO_Anims.Length; i++) 
			CALMEVIO_Anims[i] = comps[i] as CALMEVIO_Anim;
	}
	
	public virtual AnimationList[] AnimationListSet(GameObject parent, AnimationList[] AnimLists) {
		Component[] comps = parent.GetComponentsInChildren(typeof(AnimationList));
		AnimLists = new AnimationList[comps.Length];
		for (int i = 0; i < AnimLists.Length; i++) 
			AnimLists[i] = comps[i] as AnimationList;
		return AnimLists;
	}
	
	/// <summary>
	/// The passed array is replaced. Components whose Anim.MainBip is true are copied into a
	/// scratch array, then compacted into an array of exactly IDlength entries, keeping the order
	/// of GetComponentsInChildren.
	/// </summary>
	public virtual CALMEVIO_Anim[] CALMEVIO_AnimsSet(GameObject parent, CALMEVIO_Anim[] CALMEVIO_Anims) {
		Component[] comps = parent.GetComponentsInChildren(typeof(CALMEVIO_Anim));
		CALMEVIO_Anim[] allCALMEVIO_Anims = new CALMEVIO_Anim[comps.Length];
		int IDlength = 0;
		CALMEVIO_Anim[] MainID_CALMEVIO_Anims = new CALMEVIO_Anim[comps.Length];
		for (int i = 0; i < allCALMEVIO_Anims.Length; i++) {
			allCALMEVIO_Anims[i] = comps[i] as CALMEVIO_Anim;
			if (allCALMEVIO_Anims[i].Anim.MainBip) {
				MainID_CALMEVIO_Anims[IDlength] = allCALMEVIO_Anims[i];
				IDlength++;
			}
		}
		CALMEVIO_Anims = new CALMEVIO_Anim[IDlength];
		for (int i = 0; i < CALMEVIO_Anims.Length; i++) 
			CALMEVIO_Anims[i] = MainID_CALMEVIO_Anims[i];
		return CALMEVIO_Anims;	
	}
	
	public virtual void Update () {
		calmevio_Animation.update();
	}
	
	public virtual void LateUpdate () {
		// Example: PlayID 3215 gives LayerI 3, LayerII 15, _LayerIII 215 and LayerIII 2, so clip
		// 15 of AnimListData[3].AnimLists[2] is chosen.
		LayerI =  PlayingIDToInt(PlayID, 1000);
		LayerII = PlayingIDToPlayID1(PlayID);
		_LayerIII = PlayingIDToPlayID2(PlayID);
		LayerIII = PlayingIDToInt(_LayerIII, 100);
		// Every clip still playing is refreshed before the selected one.
		for (int i = 0; i < CALMEVIO_Anims.Length; i++) if (CALMEVIO_Anims[i].Anim.playing > 0) CALMEVIO_Anims[i].CALMEVIOAnimBool(anim);
		AnimListData[LayerI].AnimLists[LayerIII].AllCALMEVIO_Anims[LayerII].Anim.CALMEVIOAnimBool(anim);
		if (PlayID != 2004 && PlayID != 2005)
			AnimListData[LayerI].AnimLists[LayerIII].Play(LayerII);
		else AnimListData[LayerI].AnimLists[LayerIII].Play(LayerII, PlaySpeed);
		calmevio_Animation.lateUpdate();
	}

	/// <summary>
	/// Returns the decimal digit at the _Num place; for example, 3215 with 100 gives 2.
	/// </summary>
	public virtual int PlayingIDToInt(int _PlayingID, int _Num) {
		return _PlayingID / _Num % 10;
	}
	
	/// <summary>
	/// Keeps the last two digits: 3215 gives 3215 − 3000 − 200 = 15.
	/// </summary>
	public virtual int PlayingIDToPlayID1(int _PlayingID) {
		int playID;
		if (_PlayingID >= 1000)
			playID = _PlayingID - PlayingIDToInt(_PlayingID, 1000) * 1000 - PlayingIDToInt(_PlayingID, 100) * 100;
		else playID = _PlayingID - PlayingIDToInt(_PlayingID, 100) * 100;
		return playID;
	}
	
	/// <summary>
	/// Drops the thousands digit: 3215 gives 215, and a value under 1000 is returned unchanged.
	/// </summary>
	public virtual int PlayingIDToPlayID2(int _PlayingID) {
		int playID;
		if (_PlayingID >= 1000)
			playID = _PlayingID - PlayingIDToInt(_PlayingID, 1000) * 1000;
		else playID = _PlayingID;
		return playID;
	}
}
