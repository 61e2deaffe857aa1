/*
 * Room list entry: a click copies its SelectID, IP, team counts and JoinedID into the linked
 * UI_Server, then calls GetRoomMessage.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_ClientRoom : MonoBehaviour
{
	public int SelectID = 0;
	public Text RoomID;
	public Text PlayerName;
	public Text RoomName;
	public Text RoomInfo;
	public Text RoomState;
	public string IP = null;
	public Vector2 PlayerVsEnemy = Vector2.one;
	public Vector4 JoinedID = new Vector4(1,0,0,0);		
	Button Self;
	public UI_Server server;



	public void Start()
	{
		Self = GetComponent (typeof(Button))as Button;			
		Self.onClick.AddListener (SetClient);
	}
	public void SetClient()
	{
		server.SelectID  = SelectID;
		server.IPs = IP;
		server.PlayerVsEnemy = PlayerVsEnemy;
		server.JoinedID = JoinedID;
		server.GetRoomMessage ();
	}
}
