/*
 * Serializable pair of a name and one animation, with a default name.
 */
using System;
using UnityEngine;

[Serializable]
public class CALMEVIO_Anims {
	public String Name;
	public CALMEVIO_Anim Anim;
	
	public CALMEVIO_Anims () {
		Name = "NewAnim";
	}
}
