/*
 * Shows the replay window once the tutorial reaches its last line while WinLose is 0; replay hides
 * it and raises gotonextscreen.
 */
using UnityEngine;

public class Tutorial2 : MonoBehaviour {
	public static bool gotonextscreen = false;
	public AWE_window myself;
	public AWE_guiProc_button replay;

	void Update () {
		myself.SetVisible(Tutorial.isshow && Tutorial.memory == Tutorial.Tutorialtext.Length - 1 && AWE_trueGlobal.WinLose == 0);
		if (replay.Action) {
			myself.SetVisible(false);
			gotonextscreen = true;
		}
	}
}
