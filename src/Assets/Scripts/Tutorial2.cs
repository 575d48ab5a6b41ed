using UnityEngine;

public class Tutorial2 : MonoBehaviour {
	public static bool gotonextscreen = false;
	public AWE_window myself;
	public AWE_guiProc_button replay;

	void Update () {
		if (replay.Action) {
			myself.SetVisible(false);
			gotonextscreen = true;
		}
	}
}
