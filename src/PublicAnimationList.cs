/*
 * Serializable template list that AnimationList copies in Awake and finds by name.
 */
using UnityEngine;



[System.Serializable]
public class PublicAnimationList : MonoBehaviour
{
	public CALMEVIO_Anims[] AllCALMEVIO_Anims = new CALMEVIO_Anims[0];
	
	
	
}
