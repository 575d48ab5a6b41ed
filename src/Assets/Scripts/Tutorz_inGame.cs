/*
 * Shows the window in the match only if the saved tutorial step was 3 (then set to 4) and
 * currentok is not 0.
 */
using UnityEngine;

public class Tutorz_inGame : MonoBehaviour {
	public static int currentok = -1;
	public AWE_window myself;
	bool guided;

	void Start () {
		currentok = -1;
		guided = PlayerPrefs.GetInt("currenttutorial") == 3;
		if (guided) PlayerPrefs.SetInt("currenttutorial", 4);
	}

	void Update () {
		myself.SetVisible(guided && currentok != 0 && AWE_trueGlobal.BeginMatch);
	}
}
