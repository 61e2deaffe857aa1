/*
 * Reads and writes members of the Sample_C component on GameObject C by name through CALMEVIO_JS.
 * On Start it pulls Int, Bool, Float, Note and GObj, sets the component's Note to "OK!", then
 * calls RunC with no arguments and RunC2 with a float and a string.
 */
using UnityEngine;

[System.Serializable]
public class Sample_GetC : MonoBehaviour
{
    public int Int;
    public bool Bool;
    public float Float;
    public string Note;
    public GameObject GObj;
    public Vector4 Vector;
    public object[] Objs;
    public GameObject C;

	void Start ()
    {
        this.Int    = System.Convert.ToInt32(CALMEVIO_JS.GetC(C.GetComponent("Sample_C"), "Int"));
        this.Bool   = System.Convert.ToBoolean(CALMEVIO_JS.GetC(C.GetComponent("Sample_C"), "Bool"));
        // The value is converted to double first and then narrowed to float.
        this.Float  = (float)(System.Convert.ToDouble(CALMEVIO_JS.GetC(C.GetComponent("Sample_C"), "Float"))); 
        this.Note = System.Convert.ToString(CALMEVIO_JS.GetC(C.GetComponent("Sample_C"), "Note"));
        this.GObj = CALMEVIO_JS.GetC(C.GetComponent("Sample_C"), "GObj") as GameObject;
		
        CALMEVIO_JS.SetC(C.GetComponent("Sample_C"), "Note", "OK!");
        CALMEVIO_JS.GetCFunction(C.GetComponent("Sample_C"), "RunC", null);        

        Objs    = new object[]{(float)5,"很不错"};
        CALMEVIO_JS.GetCFunction(C.GetComponent("Sample_C"), "RunC2",Objs);

        Debug.Log(Note);
	}
}
