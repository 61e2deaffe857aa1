using UnityEngine;

// Attach this script as a parent to some game objects. The script
// will then combine the meshes at startup. This is useful as a performance optimization.
// (MeshFilter and MeshRenderer take quite some CPU time. If you have a lot of geometry in your
// scene that cannot be batched and will stay separate, it might make sense
// to combine some objects)

// The script is not useful for objects that will be moving around
// (since They would not be combined in the correct spot due to the origin translation)

[AddComponentMenu("UrbanReignSystem/Optimizations/CombineMeshesSample")]
[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
[System.Serializable]
public class CombineMeshesSample : MonoBehaviour {
	
	public void  Awake (){
		// Remember children
		MeshFilter[]  filters = GetComponentsInChildren<MeshFilter>();
		MeshRenderer[]  renders = GetComponentsInChildren<MeshRenderer>();
		
		// DONT let us mess with its orientation during combine. Just keep orig.
		Quaternion  tRot = transform.rotation;
	 
		
		transform.position = transform.TransformPoint(Vector3.zero);
		
		// Index 0 of GetComponentsInChildren is this object's own MeshFilter, so only children are
		// combined; with no children both arrays are empty.
		CombineInstance[]  combiners = new CombineInstance[filters.Length-1];
		Vector3[]  childPositions = new Vector3[filters.Length-1];
		for (int i =1; i < filters.Length; i ++)
		{
			combiners[i-1].mesh = filters[i].sharedMesh;
			combiners[i-1].transform = filters[i].transform.localToWorldMatrix;
			// Store its child position
			childPositions[i-1] = filters[i].transform.position;
			// Destroy renderer component 
			Destroy (filters[i]);
			// Destroy is deferred to the end of the frame, so GetComponent on the object of the
			// just-destroyed filter still works here.
			Destroy(filters[i].GetComponent(typeof(MeshRenderer)));
		 
		}


		((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh = new Mesh();
		((MeshFilter)transform.GetComponent(typeof(MeshFilter)) ).mesh.CombineMeshes(combiners);

		transform.position = transform.InverseTransformPoint(transform.position);
		 
        transform.rotation = tRot * Quaternion.Inverse(transform.rotation);
		 	 
		// Maintain all children their world position
        for (int i =1; i < filters.Length; i ++)
	        filters[i].transform.position =  childPositions[i-1];
	}
		
	/// <summary>
	/// Runs when the component is added or reset in the editor.
	/// </summary>
	void  Reset (){
		GetChildMaterial();
	}
	
		[ContextMenu("GetChildMaterial")]
	public void GetChildMaterial (){
		MeshRenderer[]  renders = GetComponentsInChildren<MeshRenderer>();
		MeshRenderer m_ComponentMR=(MeshRenderer)(GetComponent( typeof(MeshRenderer)));
		// renders[1] is the first child renderer, since index 0 is this object's own; without
		// children the material is left unchanged.
		if(renders.Length>1){
			 m_ComponentMR.material=renders[1].sharedMaterial;
			 Debug.Log("子文件的材质获取完毕");
		}
		Debug.Log("准备好在运行的时候合并子文件的材质");
	}
	
}
