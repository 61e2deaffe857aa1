/*
 * Waits one frame, then switches a found Game_UI_Control to its "游戏" screen and opens character AI
 * and data through an enabled TemporaryTask, or else through GameMainControl; any object not found
 * is skipped.
 */
using System.Collections;
using UnityEngine;

//准备完毕(剧情对话结束时由UI_Dialog启用)：打开角色AI和数据，切换到游戏界面
[System.Serializable]
public class GameReady : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		//等角色生成之后(Game_UI_Control.Start)
		yield return null;
		//先打开游戏界面(触摸控制等)，角色数据要用到
		Game_UI_Control game_UI_Control = (Game_UI_Control)FindObjectOfType(typeof(Game_UI_Control));
		if (game_UI_Control)
			game_UI_Control.UI_UISet("游戏");
		TemporaryTask temporaryTask = (TemporaryTask)FindObjectOfType(typeof(TemporaryTask));
		GameMainControl gameMainControl = (GameMainControl)FindObjectOfType(typeof(GameMainControl));
		if (temporaryTask && temporaryTask.Enabled)
			temporaryTask.OpenCharacterAIAndData();
		else if (gameMainControl)
			gameMainControl.OpenCharacterAIAndData();
	}
}
