/*
 * Runs the online lobby on Unity's legacy Network and MasterServer APIs. A host creates a server
 * on port 8080 and registers it under the game type "Underworld". SendRoomMessage packs the room
 * details into the host comment, and the host re-sends that comment whenever a slot fills or
 * empties. Clients request the host list and LateUpdate turns each returned host into a room
 * prefab by parsing that comment. After connecting, a client claims a slot 1–4 by RPC. Character
 * and weapon choices go to the server by RPC and are broadcast back. PlayerArray, EnemyArray and
 * WeaponArray are mirrored into UI_BattleMode, and StartGame hands networkState and the local slot
 * to GameMainControl.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Array = UnityScript.Lang.Array;

[System.Serializable]
[AddComponentMenu("UrbanReignSystem/NetWork/UI_Server")]
public class UI_Server : MonoBehaviour
{
    //NetworkView
    public NetworkView _networkView;
    //角色选择
    private UI_BattleMode BattleMode;
    private GameMainControl gameMainControl;
    private MainPropControl mainPropControl;
    /// <summary>
    /// Chooses which branch LateUpdate runs and whether the server-side RPC handlers act. It is set
    /// to server by CreateServer and to client by UI_ClientRefresh.
    /// </summary>
    public networkStates networkState = networkStates.none;
    //Room
    private string RoomID;
    private string RoomName;
    public string PlayerName;
    public InputField RoomNameInput;
    //角色情况，玩家对战还是npc对战，或者是npc对战玩家
    public Vector2 PlayerVsEnemy = Vector2.one;
    /// <summary>
    /// Slots 1 and 2 map to PlayerArray[0] and [1], and slots 3 and 4 map to EnemyArray[0] and [1].
    /// Elements are read back through ToString and int.Parse because this is an untyped Array.
    /// </summary>
    public Array PlayerArray = new Array(0, 0);
    public Array EnemyArray = new Array(0, 0, 0, 0, 0);
    //武器选择，-1为没有武器
    public int[] WeaponArray = new int[] { -1, -1, -1, -1 };
    //加入情况
    [Range(1, 4)]
    public int JoinedNum = 1;
    /// <summary>
    /// Each component is 1 when slots 1–4 are taken. x starts at 1 because the host holds slot 1.
    /// </summary>
    public Vector4 JoinedID = new Vector4(1, 0, 0, 0);
    /// <summary>
    /// Indexed by slot id minus one. OnPlayerDisconnected uses it to find which slot a leaving
    /// player held.
    /// </summary>
    public clientData[] ClientData = new clientData[4];
    //网络类型
    public bool LocalAreaNetwork = true;
    public bool WideAreaNetwork;
    public UI_TextLerp DebugText;
    public Button LocalNet;
    public Button WideNet;
    //创建服务器成功
    [Header("创建服务器成功")]
    public UnityEvent ServerCreated = new UnityEvent();
    //关闭服务器
    [Header("关闭服务器")]
    public UnityEvent ServerClosed = new UnityEvent();
    //填入ip地址加入服务器
    public string IPs;
    public bool HasJoin;
    [HideInInspector]
    public int _JoinedID;
    public UnityEvent JoinServered = new UnityEvent();
    //更改创建房间
    public int SelectID;
    public Transform ClientRoomParent;
    public RectTransform ClientRoom;
    public GameObject[] clientRooms;
    public UI_ClientRoom[] clientRoomsData;

    /// <summary>
    /// The most recently connected player. ClientToServerJoinedID binds the claimed slot to this
    /// value.
    /// </summary>
    private NetworkPlayer PlayerData;

    public void Start()
    {
        BattleMode = GetComponent<UI_BattleMode>();
        gameMainControl = GameObject.FindObjectOfType(typeof(GameMainControl)) as GameMainControl;
        mainPropControl = GameObject.FindObjectOfType(typeof(MainPropControl)) as MainPropControl;
        PlayerName = (GameObject.FindObjectOfType(typeof(SaveAndLoad)) as SaveAndLoad).gameData.PlayerName;
        _networkView = GameObject.FindObjectOfType(typeof(NetworkView)) as NetworkView;
    }

    //使用公共服务器网络的时候才用的
    public void UI_UseWideNetwork(bool ifLocal)
    {
        if (Network.HavePublicAddress()) { Debug.Log("有公共IP"); WideAreaNetwork = true; }
        else { Debug.Log("无公共IP"); LocalAreaNetwork = true; WideAreaNetwork = false; }
        // A local-network choice is honoured only when a public address exists. Without one,
        // LocalAreaNetwork is always forced on.
        if (WideAreaNetwork) LocalAreaNetwork = ifLocal;
    }

    //UI开启服务器
    [ContextMenu("CreateServer")]
    public void CreateServer()
    {
        // Does nothing on the network side if already connected, but the state is still set to
        // server below.
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            //外网模拟，用于测试公共IP
            //服务器的Facilitator在本地模拟
            Network.natFacilitatorIP =Network.player.ipAddress;
            Network.natFacilitatorPort = 8080;
            //判断有没有公共IP
            if (Network.HavePublicAddress()) { Debug.Log("有公共IP"); }
            else { Debug.Log("无公共IP"); LocalAreaNetwork = true; }

            // Allows 32 connections on port 8080. LocalAreaNetwork is passed as Unity's useNat
            // flag.
            Network.InitializeServer(32, 8080, LocalAreaNetwork);
            SendRoomMessage();
        }
        networkState = networkStates.server;
    }

    //发送IP、密码、人数等服务器有关信息给大厅
    public void SendRoomMessage()
    {
        string IPAddress = Network.player.ipAddress;
        //房间编号
        RoomID = Underworld.GetTextInfos(IPAddress, ".", string.Empty, 2);
        //默认房间名为“对战房”
        if (RoomNameInput.text == string.Empty) RoomNameInput.text = "对战房";
        //获取对战状态，1个1v1，2个2v1，3个2v2
        PlayerVsEnemy = BattleMode.PlayerVsEnemy;
        //建立通讯包，用#分割每个字段，名字里的@和#去掉
        RoomName = "@"
                        + RoomID + "#@" //0
                        + PlayerName.Replace("@", "").Replace("#", "") + "#@" //1
                        + RoomNameInput.text.Replace("@", "").Replace("#", "") + "#@" //2
                        + PlayerVsEnemy.x + "#@"//3
                        + PlayerVsEnemy.y + "#@"//4
                        + JoinedNum + "#@" + "等待" + "#@"//5，6
                        + JoinedID.x + "#@"//7
                        + JoinedID.y + "#@"//8
                        + JoinedID.z + "#@"//9
                        + JoinedID.w + "#";//10
        // Re-registering replaces the listing, so other clients see the updated slot occupancy on
        // their next refresh.
        MasterServer.RegisterHost("Underworld", RoomID, RoomName);
    }

    public void GetRoomMessage()
    {
    }

    //连接服务器的回掉函数,https://docs.unity3d.com/ScriptReference/NetworkPeerType.Connecting.html
    public void OnServerInitialized()
    {
        Debug.Log("服务器已经创建");
        // The host counts as the first joined player.
        JoinedNum = 1;
        ServerCreated.Invoke();
        DebugText.Play("服务器已经创建");
    }

    //UI关闭服务器
    public void CloseServer()
    {
        Debug.Log("服务器关闭");
        Network.Disconnect();
        MasterServer.UnregisterHost();
        ServerClosed.Invoke();
        networkState = networkStates.none;
        // Returns slot and player-count state to the same values a fresh component starts with.
        JoinedID = new Vector4(1, 0, 0, 0);
        DebugText.Play("服务器关闭");
        JoinedNum = 1;
    }
    //刷新房间
    public void UI_ClientRefresh()
    {
        networkState = networkStates.client;
        // Clears any cached host list first, so the LateUpdate client branch only builds entries
        // from the new request's reply.
        MasterServer.ClearHostList();
        //手动删除预制
        for (int i = 0; i < clientRooms.Length; i++) Destroy(clientRooms[i]);
        //数组变回本来的0
        clientRoomsData = new UI_ClientRoom[0];
        //根据名字请求其他服务器房间数据
        MasterServer.RequestHostList("Underworld");
    }

    //UI加入服务器
    public void UI_JoinServer(int id)
    {
        // Connects to whatever address is in IPs. The slot id is kept until OnConnectedToServer
        // can send it.
        Network.Connect(IPs, 8080);
        _JoinedID = id;
        Debug.Log(_JoinedID);
        GetRoomMessage();

    }

    //退出服务器
    public void QuitServer()
    {
        Network.Disconnect();
        //手动删除预制
        for (int i = 0; i < clientRooms.Length; i++) Destroy(clientRooms[i]);
        //数组变回本来的0
        clientRoomsData = new UI_ClientRoom[0];

    }

    //加入服务器结束后的会掉，https://docs.unity3d.com/ScriptReference/NetworkPeerType.Connecting.html
    public void OnConnectedToServer()
    {
        Debug.Log("加入服务器成功");
        HasJoin = true;
        JoinServered.Invoke();
        // Claims the chosen slot on the server. This is the only path that fills ClientData.
        _networkView.RPC("ClientToServerJoinedID", RPCMode.Server, _JoinedID);
    }

    //掉线的回掉
    public void OnDisconnectedFromServer(NetworkDisconnection info)
    {
        if (info == NetworkDisconnection.LostConnection)
        {
            Debug.Log("丢失了服务器");
            Network.Disconnect();
        }
        else
            Debug.Log("顺利断开服务器");
        HasJoin = false;
        _JoinedID = 0;
        // A client that drops or leaves goes straight back to a refreshed room list.
        if (networkState == networkStates.client) UI_ClientRefresh();
    }

    public void OnGUI()
    {
        //服务器界面开启提示
        if (Network.peerType == NetworkPeerType.Server)
        {
            GUI.Label(new Rect(0, 40, 100, 30), "服务器创建完毕");
            GUI.Label(new Rect(0, 80, 400, 30), "服务器信息：" + RoomName);
        }
        //客户端界面提示
        if (networkState == networkStates.client)
            GUI.Label(new Rect(0, 40, 100, 30), "当前有" + clientRooms.Length + "个房间");

        //加载等待
        if (Network.connections.Length > 0)
            GUI.Label(new Rect(0, 80, 100, 30), "ping : " + Network.GetLastPing(Network.connections[0]) + " ms");

    }

    //创建服务器结束后的会掉
    public void LateUpdate()
    {
        switch (networkState)
        {
            case networkStates.server:

                if (Network.peerType == NetworkPeerType.Server)
                {
                }
                break;

                //多人大厅
            case networkStates.client:

                // A non-empty poll means the host list reply has arrived. The list is cleared
                // after building, so entries are made once per reply, not every frame.
                if (MasterServer.PollHostList().Length != 0)
                {

                    HostData[] hostData = MasterServer.PollHostList();
                    //创建房间物体
                    clientRooms = new GameObject[hostData.Length];
                    //得到房间数据脚本
                    clientRoomsData = new UI_ClientRoom[hostData.Length];
                    //得到主机数据，并且修改量的多少
                    for (int x = 0; x < hostData.Length; x++)
                    {
                        //创建预制
                        clientRooms[x] = Instantiate(ClientRoom.gameObject) as GameObject;
                        clientRooms[x].transform.parent = ClientRoomParent;
                        Underworld.TransformReset(clientRooms[x].transform);
                        clientRoomsData[x] = clientRooms[x].GetComponent(typeof(UI_ClientRoom)) as UI_ClientRoom;
                        clientRoomsData[x].SelectID = x;
                        clientRoomsData[x].server = this;

                        Array ip = new Array();
                        //数组转字符
                        for (int i = 0; i < hostData[x].ip.Length; i++) ip.Add(hostData[x].ip[i]);
                        // Collects the host's IP entries into one string for the room entry.
                        clientRoomsData[x].IP = ip.toString();
                        Debug.Log(hostData[x].comment);
                        //显示在UI上
                        clientRoomsData[x].RoomID.text = Underworld.GetTextInfos(hostData[x].comment, "@", "#", 0);
                        clientRoomsData[x].PlayerName.text = Underworld.GetTextInfos(hostData[x].comment, "@", "#", 1);
                        clientRoomsData[x].RoomName.text = Underworld.GetTextInfos(hostData[x].comment, "@", "#", 2);
                        //对战人数与个数
                        //轮次制
                        int players = int.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 3));
                        int enemies = int.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 4));
                        int joined = int.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 5));
                        // For example, 2 players, 1 enemy and 2 joined shows "2Vs1" and "2/3".
                        clientRoomsData[x].RoomInfo.text = players + "Vs" + enemies + "\n" + joined + "/" + (players + enemies);
                        clientRoomsData[x].PlayerVsEnemy = new Vector2(players, enemies);
                        //等待
                        clientRoomsData[x].RoomState.text = Underworld.GetTextInfos(hostData[x].comment, "@", "#", 6);
                        //加入的情况
                        clientRoomsData[x].JoinedID.x = float.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 7));
                        clientRoomsData[x].JoinedID.y = float.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 8));
                        clientRoomsData[x].JoinedID.z = float.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 9));
                        clientRoomsData[x].JoinedID.w = float.Parse(Underworld.GetTextInfos(hostData[x].comment, "@", "#", 10));
                    }
                    //重置
                    MasterServer.ClearHostList();
                }

                if (HasJoin)
                {
                }
                break;
        }
    }

    //当有玩家连接进来了就调用OnPlayerConnected (NetworkPlayer player) 
    public void OnPlayerConnected(NetworkPlayer player)
    {
        Debug.Log("来自于" + player.ipAddress + "的玩家 : player " + player);
        // Only the latest connection is remembered, so each join RPC is bound to whoever connected
        // last.
        PlayerData = player;
        //修正当前
        JoinedNum++;
    }
    //掉线后 OnPlayerDisconnected (NetworkPlayer player)
    public void OnPlayerDisconnected(NetworkPlayer player)
    {
        Debug.Log("清理了 player " + player);
        DebugText.Play(player + "退出了服务器");
        //清理掉线用户的RPC
        Network.RemoveRPCs(player);

        //修正当前
        JoinedNum--;

        //redjoinedID
        int leftSlot = -1;
        // Scans every entry, so the last matching slot wins. With no match, leftSlot stays -1 and
        // no slot is cleared.
        for (int i = 0; i < ClientData.Length; i++) if (ClientData[i].networkPlayer == player) leftSlot = i;

        if (leftSlot == 0) { JoinedID.x = 0; PlayerArray[0] = 0; BattleMode.PlayerArray[0] = 0; }
        if (leftSlot == 1) { JoinedID.y = 0; PlayerArray[1] = 0; BattleMode.PlayerArray[1] = 0; }
        if (leftSlot == 2) { JoinedID.z = 0; EnemyArray[0] = 0; BattleMode.EnemyArray[0] = 0; }
        if (leftSlot == 3) { JoinedID.w = 0; EnemyArray[1] = 0; BattleMode.EnemyArray[1] = 0; }

        // Re-publishes the room so the lobby listing drops the freed slot.
        SendRoomMessage();
    }
    //角色选择，已上是断开连接，下面是进入连接
    [RPC]
    //网络类型默认是RPC.Others和RPC.Server
    public void ClientToServerJoinedID(int id)
    {
        if (networkState == networkStates.server)
        {
            if (id == 1) JoinedID.x = 1;
            if (id == 2) JoinedID.y = 1;
            if (id == 3) JoinedID.z = 1;
            if (id == 4) JoinedID.w = 1;

            //发送房间信息
            SendRoomMessage();

            // id must be 1–4, or indexing ClientData throws.
            ClientData[id - 1].name = PlayerData.ToString();
            ClientData[id - 1].networkPlayer = PlayerData;
            ClientData[id - 1].joinedID = id;


            //发送开启角色选择
            _networkView.RPC("ServerToClientOpenCharacterChoice", RPCMode.OthersBuffered);
            Debug.Log(RoomName);
            // Passes the current slot-1 character back in unchanged, which rebroadcasts all four
            // characters to the new client.
            OnServerChoiceCharacter(int.Parse(PlayerArray[0].ToString()));
        }
    }

    [RPC]
    //网络类型默认是RPC.Others
    public void ServerToClientOpenCharacterChoice()
    {
        DebugText.Play("加入房间成功");
    }

    //确认角色后，开始把自己的角色ID发给服务器
    public void OnServerChoiceCharacter(int id)
    {
        PlayerArray[0] = id;
        // Sent to Others only. The host's own UI_BattleMode arrays are set in ClientToServerDatas.
        _networkView.RPC("ServerToClientCharacterID", RPCMode.Others, int.Parse(PlayerArray[0].ToString()), int.Parse(PlayerArray[1].ToString()), int.Parse(EnemyArray[0].ToString()), int.Parse(EnemyArray[1].ToString()));
    }

    [RPC]
    //网络类型默认是RPC.Others,服务器广播其他玩家的角色
    public void ServerToClientCharacterID(int P_A_ID, int P_B_ID, int E_A_ID, int E_B_ID)
    {
        PlayerArray[0] = P_A_ID;
        PlayerArray[1] = P_B_ID;
        EnemyArray[0] = E_A_ID;
        EnemyArray[1] = E_B_ID;

        // Assigns the same Array objects, so this script and UI_BattleMode share one set of slot
        // values afterwards.
        BattleMode.PlayerArray = PlayerArray;
        BattleMode.EnemyArray = EnemyArray;

    }

    public void OnServerChoiceWeapon(int id)
    {
        WeaponArray[0] = id;
        _networkView.RPC("ServerToClientWeaponID", RPCMode.Others, WeaponArray[0], WeaponArray[1], WeaponArray[2], WeaponArray[3]);
        //服务器在存储一份
        BattleModeWeaponSet();
    }

    [RPC]
    //网络类型默认是RPC.Others
    public void ServerToClientWeaponID(int P_A_ID, int P_B_ID, int E_A_ID, int E_B_ID)
    {
        WeaponArray[0] = P_A_ID;
        WeaponArray[1] = P_B_ID;
        WeaponArray[2] = E_A_ID;
        WeaponArray[3] = E_B_ID;

        BattleModeWeaponSet();
    }

    //武器ID(物品ID)写入对战模式的角色框
    public void BattleModeWeaponSet()
    {
        for (int i = 0; i < WeaponArray.Length; i++)
            BattleMode.Characters[i].weaponID = WeaponArray[i] < 0 ? string.Empty : mainPropControl.PropsSet[WeaponArray[i]].Name;
    }

    //客户端发送信息给服务器选择角色，现在为角色选择服务器代理ID
    public void OnClientChoiceCharacter(int characterID)
    {
        // The server maps the sender's slot through ClientToServerDatas.
        _networkView.RPC("ClientToServerDatas", RPCMode.Server, _JoinedID, characterID);
    }

    [RPC]
    //网络类型默认是RPC.Server
    public void ClientToServerDatas(int joinedID, int characterID)
    {
        if (networkState == networkStates.server)
        {
            if (joinedID == 1) PlayerArray[0] = characterID;
            if (joinedID == 2) PlayerArray[1] = characterID;
            if (joinedID == 3) EnemyArray[0] = characterID;
            if (joinedID == 4) EnemyArray[1] = characterID;
            //储存数据
            for (int i = 0; i < ClientData.Length; i++) if (ClientData[i].joinedID == joinedID)
                    ClientData[i].characterID = characterID - 1;
            OnServerChoiceCharacter(int.Parse(PlayerArray[0].ToString()));

            //服务器在存储一份
            BattleMode.PlayerArray = PlayerArray;
            BattleMode.EnemyArray = EnemyArray;
        }
    }

    public void OnClientChoiceWeapon(int id)
    {
        _networkView.RPC("ClientToServerWeaponDatas", RPCMode.Server, _JoinedID, id);
    }
    [RPC]
    //网络类型默认是RPC.Server
    public void ClientToServerWeaponDatas(int joinedID, int weaponID)
    {
        if (networkState == networkStates.server)
        {
            if (joinedID == 1) WeaponArray[0] = weaponID;
            if (joinedID == 2) WeaponArray[1] = weaponID;
            if (joinedID == 3) WeaponArray[2] = weaponID;
            if (joinedID == 4) WeaponArray[3] = weaponID;
            // Rebroadcasts all four weapons and refreshes the host's own battle-mode slots.
            OnServerChoiceWeapon(WeaponArray[0]);
        }
    }

    //开始游戏
    public void StartGame()
    {

        // RPCMode.All also runs ClientStartGame on the sender.
        _networkView.RPC("ClientStartGame", RPCMode.All);
    }
    [RPC]
    //网络类型默认是RPC.Server
    public void ClientStartGame()
    {
        //网络对战：网络状态和自己控制的角色
        if (gameMainControl)
        {
            gameMainControl.UseNetwork = true;
            gameMainControl.networkState = networkState;
            // A joined client controls its slot minus one, and the host always controls index 0.
            gameMainControl.NetworkCharacterID = HasJoin ? _JoinedID - 1 : 0;
        }
        BattleMode.UI_StartGame();
    }
}
