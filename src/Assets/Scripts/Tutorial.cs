/*
 * Steps through a fixed list of tutorial lines on level 60 only: Awake resets the static index and
 * decides isshow, Start shows the window and first line, and each next press advances one line,
 * stopping at the last.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public static string[] Tutorialtext = new string[] {
		"欢迎来到足球比赛",
		"点击按钮选择技能",
		"你的队服",
		"点击球场使用技能",
		"对手的队服",
		"地雷会炸飞踩到它的牛",
		"看,地雷",
		"红牌把牛罚下场",
		"看,红牌",
		"大炮会把球打进球门",
		"看,大炮",
		"开始比赛吧"
	};
	public static int memory;
	public static int memory1;
	public static bool isshow;
	public AWE_window myself;
	public AWE_guiProcText text;
	public AWE_guiProc_button next;

	void Awake () {
		memory = 0;
		memory1 = 0;
		isshow = A_MapPoints.PointSelected == 60;
	}

	void Start () {
		myself.SetVisible(isshow);
		if (isshow) Show();
	}

	void Show () {
		text.TextLANG[AWE.LANG] = Tutorialtext[memory];
		text.Refreh_Text_Lang();
	}

	void Update () {
		if (!isshow || !next.Action || memory == Tutorialtext.Length - 1) return;
		memory++;
		Show();
	}
}
