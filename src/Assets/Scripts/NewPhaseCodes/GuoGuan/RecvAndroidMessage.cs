using System;

using UnityEngine;

public class RecvAndroidMessage : MonoBehaviour {
	public static int[] CurrentSkills = new int[24];
	public static TimeSpan bb;
	// The fortune wheel's four online-time marks (minutes online this play session): each gives one spin.
	public static int[] OnlineMarks = new int[] { 5, 10, 20, 30 };
	/// <summary>
	/// Static, so the marks are cleared once per run of the game, not on every load of this scene.
	/// </summary>
	static bool marksCleared;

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
		// The handler is removed as soon as purchaseProduct returns, so only an OnPurchase raised
		// during that call marks the gift.
		HeroCraft.SDK.ProfileManager.OnPurchase -= paid;
	}

	// The map's inventory: the charges owned (PlayerPrefs currentskills_<i>, which Activity_Window and the wheel write
	// as well) less those the ability book has moved into the loadout's slots. A_menu_map empties the loadout when the
	// map loads (A_AbilProc has returned what was left of it and saved), so no charge is counted twice or lost.
	// A profile that has never saved its charges starts with a pick's worth (abilsCountPick) of each ability it owns.
	// A new start of the game clears the online-time marks that the last play session reached.
	void Start () {
		// currentskills_0 left at its −1 default stands for all 24 never having been saved.
		if (PlayerPrefs.GetInt("currentskills_0", -1) == -1) {
			for (int i = 0; i < CurrentSkills.Length; i++) {
				addskills(i, AWE_trueGlobal.ProfileOpenedAbilities[i] ? AWE_trueGlobal.abilsCountPick[i] : 0);
			}
		}
		if (!marksCleared) {
			marksCleared = true;
			for (int k = 1; k <= OnlineMarks.Length; k++) PlayerPrefs.SetInt("time" + k + "ok", 0);
		}
		loadskills();
	}

	// Adds charges of an ability to those owned (an unlock grants a pick's worth, as its tip says).
	public static void addskills (int i, int count) {
		PlayerPrefs.SetInt("currentskills_" + i, PlayerPrefs.GetInt("currentskills_" + i) + count);
		CurrentSkills[i] += count;
	}

	void loadskills () {
		for (int i = 0; i < CurrentSkills.Length; i++) {
			CurrentSkills[i] = PlayerPrefs.GetInt("currentskills_" + i);
			for (int j = 0; j < 7; j++) {
				// A slot holding ability i takes its count off, so two slots with the same ability
				// both count.
				if (AWE_trueGlobal.SelectedAbilsType7[j] == i) CurrentSkills[i] -= AWE_trueGlobal.SelectedAbilsCount7[j];
			}
		}
	}

	void Update () {
		// Reloaded every frame, so the map's counts follow loadout changes at once.
		loadskills();
		bb = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		// Hours is the hour part of the session time (0–23), not total hours; the marks use
		// TotalMinutes.
		PlayerPrefs.SetInt("currenthours", bb.Hours);
		PlayerPrefs.SetInt("currentmints", bb.Minutes);
		// Each online-time mark reached gives one spin of the wheel, once a play session.
		for (int k = 1; k <= OnlineMarks.Length; k++) {
			if (bb.TotalMinutes >= OnlineMarks[k - 1] && PlayerPrefs.GetInt("time" + k + "ok") != 1) {
				PlayerPrefs.SetInt("time" + k + "ok", 1);
				PlayerPrefs.SetInt("turntimes", PlayerPrefs.GetInt("turntimes") + 1);
			}
		}
	}
}
