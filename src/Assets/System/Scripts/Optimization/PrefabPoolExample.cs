/*
 * A context-menu command asks prefabPool for the object in slot ID and places it at this object's
 * position and rotation.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/PrefabPoolExample")]
[System.Serializable]
public class PrefabPoolExample : MonoBehaviour {
    public PrefabPool prefabPool;
    public GameObject PrefabObj;
    public int ID;

    [ContextMenu("CreatePre")]
    public void CreatePre()
    {
        PrefabObj = prefabPool.InstantiatePrefab(ID, this.transform.position,this.transform.rotation);
    }
}
