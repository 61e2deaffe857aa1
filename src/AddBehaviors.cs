/*
 * Unity component holding serialized fields only; it defines no methods.
 */
using UnityEngine;


/// <summary>
/// Puts this component under this path in Unity's Add Component menu.
/// </summary>
[AddComponentMenu("CALMEVIO_FightingSystem/AddBehaviors")]
public class AddBehaviors :MonoBehaviour {
	public Transform character; //角色脸部朝向
	private CharacterController characterController;

	public string School;
}
