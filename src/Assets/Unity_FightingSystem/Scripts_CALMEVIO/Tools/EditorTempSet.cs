/*
 * Holds inspector references to the game's main control, data and scene components, and its Awake
 * is empty, so the component does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CALMEVIO_FightingSystem/Tools/EditorTempSet")]
public class EditorTempSet : MonoBehaviour {
	
	
	public GameMainControl gameMainControl;
	
	public MainCharacterControl mainCharacterControl;
	public MainPropControl mainPropControl;
	public SweepControl sweepControl;

	public LoadScene loadScene;
		
	public GameLeadSystem gameLeadSystem;
	
	public UnderworldData underworldData;
	
	public DataStatistics dataStatistics;
	
	public TemporaryTask temporaryTask;
	
	public ResultUnity resultUnity;
	

	  
	public void Awake () {
	
	}
	
	 
	 
	
}
