using UnityEngine;

// The unlock dialog of a locked ability (AbilsWindow opens it and calls initbuy): pays with money or stars (tobuy,
// ProfileAbilsPrices: > 0 money, < 0 stars) or with diamonds (tobuy1, ProfileAbilsPrices3); AbilsWindow does the paying.
public class uiwindowunlockabils : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProcText abilname;
	public AWE_guiProcText pricedes;
	public AWE_guiProcText pricediamond;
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
		pricedes.TextLANG[AWE.LANG] = Mathf.Abs(prices).ToString() + (prices < 0 ? AWE_trueGlobal.Star : "");
		pricedes.Refreh_Text_Lang();
		pricediamond.TextLANG[AWE.LANG] = AWE_trueGlobal.ProfileAbilsPrices3[AbilsWindow.SelectToUnlock].ToString();
		pricediamond.Refreh_Text_Lang();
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
			prices = AWE_trueGlobal.ProfileAbilsPrices[AbilsWindow.SelectToUnlock];
			tobuy = true;
		}
		if (buydiamond.Action) {
			myself.SetVisible(false);
			prices = AWE_trueGlobal.ProfileAbilsPrices3[AbilsWindow.SelectToUnlock];
			tobuy1 = true;
		}
	}
}
