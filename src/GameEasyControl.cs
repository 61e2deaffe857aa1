/*
 * Finds the scene's AIControl and CharactersDataControl at start and passes AI and test-data calls
 * on to them; each of those calls needs its object to exist in the scene.
 */
using System;

using UnityEngine;

[Serializable]
public class GameEasyControl : MonoBehaviour {
	public AIControl aiControl;
	public CharactersDataControl charactersDataControl;

	public virtual void Start() {
		aiControl = (AIControl)FindObjectOfType(typeof(AIControl));
		charactersDataControl = (CharactersDataControl)FindObjectOfType(typeof(CharactersDataControl));
	}

	public virtual void CloseAI() {
		aiControl.CloseAI();
	}

	public virtual void SetAI() {
		aiControl.SetAI();
	}

	public virtual void CharacterDataTestSet(bool e) {
		charactersDataControl.CharacterDataTestSet(e);
	}
}
