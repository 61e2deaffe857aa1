/*
 * Runs a spinning icon draw over a row of image windows, three by default. A button click starts
 * each window cycling through sprites loaded from Resources, and the windows stop one after
 * another. When every window shows the same icon, a prize sprite appears. UI_Open arms a countdown
 * per window. Update advances the icons and settles each window on SetIDs or a random index when
 * its countdown ends, then calls Result once the last window stops.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Components/PullThePA")]
public class PullThePA : MonoBehaviour {

	//打开按钮的启动状态
	public bool Open;

	//头像系数的数组
	public Sprite[] icons;

	//头像系数的总长度
	int iconCount;

	//窗口数组的长度
	int windowCount;

	//动画图标的数组
	public UnityEngine.UI.Image[] windows;

	//窗口头像系数
	int[] ids;

	//记录每个窗口停止的时间，通过这个时间决定每个窗口是否停转
	float[] times;

	//玩游戏按钮
	public UnityEngine.UI.Button Bejin;

	//外界设置传递过来的头像系数ID
	public int[] SetIDs;

	/// <summary>
	/// 0 makes each window stop on the matching entry of SetIDs; 1 makes it stop on a random icon
	/// index.
	/// </summary>
	[Range(0, 1)]
	public int resoultState;

	[Header("游戏结果")]
	public UnityEngine.UI.Text result_Text;
	public UnityEngine.UI.Image result_Icon;

	//检查结果时用到的图标
	Sprite[] resultIcons;

	public PullThePA ()
	{
		windows = new UnityEngine.UI.Image[3];
	}

	public virtual void Start ()
	{
		// Sprites come from the Resources folders PaIcon and PaResult; the first windowCount icons
		// become the starting faces, so PaIcon needs at least as many sprites as there are
		// windows.
		Object[] loadedIcons = Resources.LoadAll ("PaIcon", typeof(Sprite));
		Object[] loadedResultIcons = Resources.LoadAll ("PaResult", typeof(Sprite));
		iconCount = loadedIcons.Length;
		icons = new Sprite[iconCount];
		resultIcons = new Sprite[loadedResultIcons.Length];

		int i;
		for (i = 0; i < iconCount; i++) {
			icons [i] = loadedIcons [i] as Sprite;	
		}
		for (i = 0; i < resultIcons.Length; i++) {
			resultIcons [i] = loadedResultIcons [i] as Sprite;
		}
	

		windowCount = windows.Length;

		for (i = 0; i < windowCount; i++) {
			windows [i].sprite = icons [i];
		}

		ids = new int[windowCount];
		times = new float[windowCount];

		Bejin.onClick.AddListener (() => UI_Open ());
		// Gives SetIDs one entry per window, padding with 0 or dropping extra entries.
		System.Array.Resize (ref SetIDs, windowCount);
	}

	public virtual void Update ()
	{
		//如果还有窗口没有停稳，那么打开启动状态
		Open = false;
		int i;
		for (i = 0; i < windowCount; i++) {
			if (!(times [i] <= 0)) {
				Open = true;
			}
		}

		if (Open) {
			for (i = 0; i < windowCount; i++) {
				if (!(times [i] <= 0)) {
					times [i] -= Time.deltaTime;
					// Animation2D ignores the incoming index and derives the frame from the clock:
					// with Time.time 2.35 and window 1 it gives (int)(3.35 / 0.1) = 33, then 33 %
					// iconCount.
					ids [i] = Animation2D (ids [i], 0.1f, iconCount, i);
					if (!(times [i] > 0)) {

						//外界是否有指定结果
						if (resoultState == 0)
							ids [i] = SetIDs [i];
						if (resoultState == 1)
							ids [i] = UnityEngine.Random.Range (0, iconCount);
					}
					// The last window has the longest countdown, so this passes only while
					// handling that window on the frame it stops, and Result runs once on ids that
					// are all settled.
					if (!(times [windowCount - 1] > 0)) {
						Result ();
					}
					windows [i].sprite = icons [ids [i]];
				}
			}
		}
	}

	public virtual void UI_Open ()
	{
		if (Open) {
			return;
		} else {
			Open = true;
			int i;

			//每个窗口停止转动的时间
			for (i = 0; i < windowCount; i++) {
				// Countdowns of 4, 5 and 6 seconds for three windows make them stop one second
				// apart, in index order.
				times [i] = 4 + i;
			}
			result_Text.text = "游戏正在进行，请等待游戏结束";
			result_Icon.color = new Color (
				result_Icon.color.r,
				result_Icon.color.g,
				result_Icon.color.b,
				0);
		}
	}

	public virtual int Animation2D (int i, float _time, int Length, float Interval)
	{
		i = (int)((Time.time + Interval) / _time);
		i %= Length;
		return i;
	}

	public virtual void Result ()
	{
		result_Text.text = "很抱歉,你没有获得礼品,下次再来吧！";
		int i;
		result_Icon.color = new Color (
			result_Icon.color.r,
			result_Icon.color.g,
			result_Icon.color.b,
			0);
		
		// Any two neighbouring windows that differ end the check with the lose text still shown;
		// only when every id matches is resultIcons[ids[0]] shown, so PaResult needs an entry for
		// that icon index.
		for (i = 1; i < windowCount; i++) {
			if (ids [i] != ids [i - 1]) 
				return;
		}
		result_Text.text = "你运气真棒,恭喜你获得了";
		result_Icon.sprite = resultIcons [ids [0]];
		result_Icon.color = new Color (
			result_Icon.color.r,
			result_Icon.color.g,
			result_Icon.color.b,
			1);

	}

}
