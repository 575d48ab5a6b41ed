using UnityEngine;

// The "not enough money" dialog (the ability book and the wardrobe open it): closes, or opens the store at the page
// currentint (the wardrobe's unlock dialog sets 4).
public class uiwindownomoney : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProc_button gotostore;
	public AWE_guiProc_button close;
	public AWE_window stor;
	public static int currentint;

	void Update () {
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
