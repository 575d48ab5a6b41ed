using UnityEngine;

public class uiwindowunlockabils : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProcText abilname;
	public AWE_guiProcText pricedes;
	public AWE_guiProc_button buy;
	public AWE_guiProc_button buydiamond;
	public AWE_guiProc_button close;
	public static int prices;
	public static bool tobuy = false;
	public static bool tobuy1 = false;
	public static bool showhint = false;

	public void initbuy () {
		prices = AWE_trueGlobal.ProfileAbilsPrices[AbilsWindow.SelectToUnlock];
		abilname.TextLANG[AWE.LANG] = AWE_trueGlobal.ProfileAbilsPrices_name[AbilsWindow.SelectToUnlock];
		abilname.Refreh_Text_Lang();
		pricedes.TextLANG[AWE.LANG] = Mathf.Abs(prices).ToString();
		pricedes.Refreh_Text_Lang();
	}

	void Update () {
		if (showhint) {
			showhint = false;
			myself.SetVisible(true);
		}
		if (close.Action) {
			myself.SetVisible(false);
		}
		if (buy.Action) {
			myself.SetVisible(false);
			tobuy = true;
		}
		if (buydiamond.Action) {
			myself.SetVisible(false);
			tobuy1 = true;
		}
	}
}
