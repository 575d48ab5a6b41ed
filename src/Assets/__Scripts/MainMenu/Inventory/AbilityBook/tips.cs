/*
 * Shows the static tipstext each frame while currenttime counts down, then hides the window once
 * the countdown reaches zero.
 */
using UnityEngine;

public class tips : MonoBehaviour {
	public static string tipstext = string.Empty;
	public static float currenttime;
	public AWE_window myself;
	public AWE_guiProcText tiptext;

	void Update () {
		if (currenttime > 0) {
			tiptext.TextLANG[AWE.LANG] = tipstext;
			tiptext.Refreh_Text_Lang();
			currenttime -= Time.deltaTime;
			if (currenttime <= 0) myself.SetVisible(false);
		}
	}
}
