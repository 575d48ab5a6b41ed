using UnityEngine;

public class Tutorz_inGame : MonoBehaviour {
	public static int currentok = -1;
	public AWE_window myself;

	void Update () {
		myself.SetVisible(currentok != 0 && A_MapPoints.PointSelected == 0 && PlayerPrefs.GetInt("currenttutorial") == 3);
	}
}
