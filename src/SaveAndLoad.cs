/*
 * Keeps one GameData in memory and mirrors it to gameData.xml through XmlSerializer: Awake
 * replaces the default object when the file exists, Save rewrites the whole file, and quitting
 * rewrites it only once a Save has created it.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

//存档：Awake时读取 Application.persistentDataPath 下的存档(其他脚本在Start中使用)，Save()及退出游戏时写入
[System.Serializable]
public class SaveAndLoad : MonoBehaviour
{
	public GameData gameData = new GameData();
	//读取时是否已有存档(没有则各脚本设置初始数据)
	public bool HasData;

	public virtual void Awake()
	{
		HasData = File.Exists(SavePath());
		if (HasData)
			using (FileStream file = File.OpenRead(SavePath()))
				gameData = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(file);
	}

	public virtual void Save()
	{
		using (FileStream file = File.Create(SavePath()))
			new XmlSerializer(typeof(GameData)).Serialize(file, gameData);
	}

	//退出游戏时写入只改了gameData的数据(按钮统计、体力等)；还没有存档(未注册)时不写
	public virtual void OnApplicationQuit()
	{
		if (File.Exists(SavePath())) Save();
	}

	string SavePath()
	{
		return Path.Combine(Application.persistentDataPath, "gameData.xml");
	}
}
