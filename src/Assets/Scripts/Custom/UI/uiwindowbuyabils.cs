/*
 * Opens the window once when static showhint is set, and hides it on the close button.
 */
using UnityEngine;

public class uiwindowbuyabils : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProc_button close;
	public static bool showhint = false;

	void Update () {
		if (showhint) {
			showhint = false;
			myself.SetVisible(true);
		}
		if (close.Action) {
			myself.SetVisible(false);
		}
	}
}
