using System;

using UnityEngine;

public class RecvAndroidMessage : MonoBehaviour {
	public static int[] CurrentSkills = new int[24];
	public static TimeSpan bb;

	public static void saveskills () {
		for (int i = 0; i < CurrentSkills.Length; i++) {
			PlayerPrefs.SetInt("currentskills_" + i, CurrentSkills[i]);
		}
	}

	public static void FuFeiIonf (int id) {
		// Pack id is product 13 + id; once paid, it is marked bought under the key its gift window reads.
		HeroCraft.SDK.ProfileManager.PurchaseDelegate paid = (product, state, data) => {
			if (state == HeroCraft.SDK.ProfileManager.PurchaseStates.Succeeded && product == 13 + id)
				AWE.SAVE_int("gift" + ((id + 1) % 5), 1);
		};
		HeroCraft.SDK.ProfileManager.OnPurchase += paid;
		HeroCraft.SDK.ProfileManager.purchaseProduct(13 + id, null);
		HeroCraft.SDK.ProfileManager.OnPurchase -= paid;
	}

	// The map's inventory: the charges owned (PlayerPrefs currentskills_<i>, which Activity_Window and the wheel write
	// as well) less those the ability book has moved into the loadout's slots. A_menu_map empties the loadout when the
	// map loads (A_AbilProc has returned what was left of it and saved), so no charge is counted twice or lost.
	void Start () {
		loadskills();
	}

	void loadskills () {
		for (int i = 0; i < CurrentSkills.Length; i++) {
			CurrentSkills[i] = PlayerPrefs.GetInt("currentskills_" + i);
			for (int j = 0; j < 7; j++) {
				if (AWE_trueGlobal.SelectedAbilsType7[j] == i) CurrentSkills[i] -= AWE_trueGlobal.SelectedAbilsCount7[j];
			}
		}
	}

	void Update () {
		loadskills();
		bb = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		PlayerPrefs.SetInt("currenthours", bb.Hours);
		PlayerPrefs.SetInt("currentmints", bb.Minutes);
	}
}
