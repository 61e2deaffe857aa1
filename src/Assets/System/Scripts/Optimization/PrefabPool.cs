/*
 * Reuses existing objects from groups instead of creating new ones. InstantiatePrefab takes slot
 * id from the group at index ID, moves that object to the given position and rotation, and appends
 * it to Prefabs_Temped. If the slot's object is already recorded there, ID moves on to the next
 * group and wraps back to zero.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/PrefabPool")]
[System.Serializable]
public class PrefabPool : MonoBehaviour {
    public PrefabsValue[] Prefabs=new PrefabsValue[0];
    public GameObject[] Prefabs_G=new GameObject[0];
    public string FileName="Resources文件夹里的文件夹名字";
	public int Size;
	public int ID;
    public GameObject[] Prefabs_Temped = new GameObject[0];

    public GameObject InstantiatePrefab(int id, Vector3 Pos,Quaternion Rot) {

        GameObject prefab = null;
		UnityScript.Lang.Array prefabarray = (UnityScript.Lang.Array)Prefabs_Temped;
        // Each recorded object that matches the current group's slot moves ID forward by one. For
        // example, with three groups ID 2 becomes 0, and any remaining entries are then compared
        // against the new group's slot.
        foreach (GameObject _Prefabs  in Prefabs_Temped)
        {
            if (Prefabs[ID].Prefabs_Temp[id] == _Prefabs)
            {
              if (ID < Prefabs.Length - 1)
                    ID++;
              else
                    ID = 0;
            }
        }
        prefab = Prefabs[ID].Prefabs_Temp[id];
        prefab.transform.position = Pos;
        prefab.transform.rotation = Rot;
        prefabarray.Add(prefab);
        // The array is rebuilt with the new object added, so Prefabs_Temped grows by one on each
        // call.
        Prefabs_Temped = (GameObject[])prefabarray.ToBuiltin(typeof(GameObject));
        return prefab;
    }
}

[System.Serializable]
public class PrefabsValue
{
    public string Prefabs_Name;
    public GameObject[] Prefabs_Temp;
}
