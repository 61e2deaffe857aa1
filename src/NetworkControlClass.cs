/*
 * Relays player input and character state through Unity's legacy networking RPCs. A client packs
 * its Controller's buttons into a delimited string every frame and sends it to the server. The
 * server decodes it with GetInput into the controller of the matching character slot. The server
 * in turn sends each existing character's animation ID, speed, position and rotation to the other
 * peers, where ServerToClientCharacterCotrol applies them. NetworkControlSet must run before
 * Update sends anything, because it sets networkState and controller.
 */
using UnityEngine;
using System;
using System.Globalization;

[Serializable]
public class ServerCharacterDatas{
	public AnimationPlayForNetwork animationPlayForNetwork;
	public CharacterControls characterControl;
}

[Serializable]
public class NetworkControl:MonoBehaviour{
	public GameMainControl gameMainControl;
	public PCControl pcControl;
	public TouchControl touchControl;
	public networkStates networkState = networkStates.none;
	[Header("当前客户端控制的角色")]public int characterID;
	public Controller controller;

	[Header("当前服务器端")]public ServerCharacterDatas[] characterData = new ServerCharacterDatas[4];

	string InputInfo;

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset.
	/// </summary>
	public virtual void Reset(){
		transform.name = "NetworkControl";
		transform.position = Vector3.zero;
	}

	public virtual void NetworkControlSet(string ControlState){
		gameMainControl = FindObjectOfType(typeof(GameMainControl)) as GameMainControl;
		// Selects which of the four character slots this client's input drives.
		if (gameMainControl) characterID = gameMainControl.NetworkCharacterID;
		if (gameMainControl && gameMainControl.UseNetwork){
			// A Controller exists only when networking is on; otherwise controller stays null and
			// the client branch of Update sends nothing.
			GameObject NetworkController = new GameObject("Network_Controller");
			NetworkController.transform.parent = transform;
			NetworkController.transform.position = Vector3.zero;
			controller = NetworkController.AddComponent(typeof(Controller)) as Controller;
			networkState = gameMainControl.networkState;
		}
		pcControl = FindObjectOfType(typeof(PCControl)) as PCControl;
		touchControl = FindObjectOfType(typeof(TouchControl)) as TouchControl;
		// Only on a client are the local input components pointed at the network controller,
		// chosen by the control mode string.
		if (gameMainControl && gameMainControl.networkState == networkStates.client){
			if (ControlState == "键盘控制") pcControl.controller = controller;
			if (ControlState == "触摸控制") touchControl.controller = controller;
		}
	}

	public virtual void Update(){
		//客户端
		if (networkState == networkStates.client && controller){
			// Each value is wrapped as @value#, and invariant culture keeps '.' as the decimal
			// mark on every locale. Move x and y are fields 0 and 1, and the flags follow as
			// fields 2 to 13, the indexes GetInput reads; moving right with only Lock held gives
			// "@1#@0#@1#@0#…".
			InputInfo = "@" ;
			InputInfo += controller.Button.Move.x.ToString(CultureInfo.InvariantCulture)+"#@";	//1
			InputInfo += controller.Button.Move.y.ToString(CultureInfo.InvariantCulture)+"#@";
			InputInfo += controller.Button.Lock?"1#@":"0#@";	//2
			InputInfo += controller.Button.Sprint?"1#@":"0#@";	//3
			InputInfo += controller.Button.Attack_Normal?"1#@":"0#@";	//4
			InputInfo += controller.Button.Attack_AddNormal?"1#@":"0#@";	//5
			InputInfo += controller.Button.Attack_AddUp?"1#@":"0#@";	//6
			InputInfo += controller.Button.Attack_AddDown?"1#@":"0#@";	//7
			InputInfo += controller.Button.Attack_Sprint?"1#@":"0#@";	//8
			InputInfo += controller.Button.Attack_UpWall?"1#@":"0#@";	//9
			InputInfo += controller.Button.Special?"1#@":"0#@";	//10
			InputInfo += controller.Button.SpecialAdd?"1#@":"0#@";	//11
			InputInfo += controller.Button.Defense?"1#@":"0#@";	//12
			// The last field ends with '#' and has no following '@'.
			InputInfo += controller.Button.Interact?"1#@":"0#";	//13
			// Sent to the server alone on every frame.
			networkView.RPC("ClientToServerCharacterCotrol",RPCMode.Server,characterID,InputInfo);
		}
		//主机端
		if (networkState == networkStates.server){
			for (int i = 0 ;i < 4 ;i++){
				// Every slot's characterData entry and characterControl must be assigned; only
				// slots whose Character transform exists are broadcast.
				if ( characterData[i].characterControl.Character ){	//角色存在
					// RPCMode.Others sends to every connected peer except this server.
					networkView.RPC("ServerToClientCharacterCotrol",RPCMode.Others,
					i,
					characterData[i].animationPlayForNetwork.PlayID,
					characterData[i].animationPlayForNetwork.PlaySpeed,
					characterData[i].characterControl.Character.position.x,characterData[i].characterControl.Character.position.y,characterData[i].characterControl.Character.position.z,
					characterData[i].characterControl.Character.rotation.x,characterData[i].characterControl.Character.rotation.y,characterData[i].characterControl.Character.rotation.z,characterData[i].characterControl.Character.rotation.w
					);
				}
			}
		}
	}

	/// <summary>
	/// Reads the fields in the order Update writes them and changes cont in place, also returning
	/// it. Any flag value other than "1" becomes false, and float.Parse throws on a malformed move
	/// value.
	/// </summary>
	public virtual Controller GetInput(Controller cont,string _InputInfo){
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",0);
		cont.Button.Move.x = float.Parse(InputInfo,CultureInfo.InvariantCulture);
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",1);
		cont.Button.Move.y = float.Parse(InputInfo,CultureInfo.InvariantCulture);
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",2);
		cont.Button.Lock = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",3);
		cont.Button.Sprint = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",4);
		cont.Button.Attack_Normal = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",5);
		cont.Button.Attack_AddNormal = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",6);
		cont.Button.Attack_AddUp = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",7);
		cont.Button.Attack_AddDown = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",8);
		cont.Button.Attack_Sprint = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",9);
		cont.Button.Attack_UpWall = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",10);
		cont.Button.Special = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",11);
		cont.Button.SpecialAdd = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",12);
		cont.Button.Defense = InputInfo == "1"?true:false;
		InputInfo = Underworld.GetTextInfos(_InputInfo,"@","#",13);
		cont.Button.Interact = InputInfo == "1"?true:false;
		// Clears InputInfo, which is the same field Update uses to build outgoing messages.
		InputInfo = string.Empty;
		return cont;
	}

	[RPC]
	public virtual void ClientToServerCharacterCotrol(int _characterID,string _InputInfo){
		// The sender's character ID chooses which slot's controller receives the decoded input.
		characterData[_characterID].characterControl.controller = GetInput (characterData[_characterID].characterControl.controller,_InputInfo);
	}

	[RPC]
	public virtual void ServerToClientCharacterCotrol(int _characterID,int _PlayID,float _PlaySpeed,float _PosX,float _PosY,float _PosZ,float RotX,float RotY,float RotZ,float RotW){
		characterData[_characterID].animationPlayForNetwork.PlayID = _PlayID;
		characterData[_characterID].animationPlayForNetwork.PlaySpeed = _PlaySpeed;
		// The pose is set directly each message, with no smoothing between updates.
		var character = characterData[_characterID].characterControl.Character;
		Vector3 position = character.position;
		position.x = _PosX;
		position.y = _PosY;
		position.z = _PosZ;
		character.position = position;
		Quaternion rotation = character.rotation;
		// The components are copied unchanged from the server's quaternion.
		rotation.x = RotX;
		rotation.y = RotY;
		rotation.z = RotZ;
		rotation.w = RotW;
		character.rotation = rotation;
		// Also records the applied pose on the animation component.
		characterData[_characterID].animationPlayForNetwork.CharacterPosition = character.position;
		characterData[_characterID].animationPlayForNetwork.CharacterRotation = character.rotation;
	}
}
