/*
 * Survives scene loads; SceneDataSave and SceneDataLoad both switch to the "Loading" scene, and
 * the SceneDataLoadAdd coroutine loads LevelName asynchronously, copying its progress as a
 * percentage and setting 100 when done.
 */
using UnityEngine;
using System.Collections;

//切换场景：保存要进入的场景名称，先进入加载场景(Loading)，再由Loading异步载入该场景
[System.Serializable]
public class LoadScene : MonoBehaviour {
	
	public string LevelName;
	
	[Range (0,100)]
	public float progress;
	
	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	//保存场景名称，进入加载场景
	public virtual void SceneDataSave () {
		Application.LoadLevel("Loading");
	}
	
	//重新载入保存的场景
	public virtual void SceneDataLoad () {
		SceneDataSave();
	}
	
	//异步载入保存的场景
	public virtual IEnumerator SceneDataLoadAdd () {
		AsyncOperation async = Application.LoadLevelAsync(LevelName);
		while(!async.isDone)
		{
			progress = async.progress * 100;
			yield return null;
		}
		progress = 100;
	}
}
