using UnityEngine;

public class uiwindownomoney : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProc_button gotostore;
	public AWE_guiProc_button close;
	public AWE_window stor;
	public static int currentint;

	void Update () {
		if (uiwindowunlockgarderpbe.isbuymoney || uiwindowunlockgarderpbe.isbuystars) {
			myself.SetVisible(true);
		}
		if (close.Action) {
			myself.SetVisible(false);
		}
		if (gotostore.Action) {
			myself.SetVisible(false);
			Store_Window.currentmode = currentint;
			stor.GetComponent<Store_Window>().CallStore();
		}
	}
}
