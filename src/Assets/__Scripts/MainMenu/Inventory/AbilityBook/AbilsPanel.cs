/*
 * Draws the slot bar from AWE_trueGlobal's selected ability types and counts, once at Start and
 * again when opmenabil opens the ability list window and refreshes its labels.
 */
using UnityEngine;

public class AbilsPanel : MonoBehaviour {
	public Texture[] ABIL;
	public Texture EmptySlot;
	public AWE_guiProc_button[] AbilBtn;
	public AWE_guiProcText[] AbilCount;
	public AWE_window AbilListWindow;

	void Start () {
		UpdateAbilsTexturesAndCount();
	}

	public void UpdateAbilsTexturesAndCount () {
		for (int i = 0; i < AbilBtn.Length; i++) {
			int type = AWE_trueGlobal.SelectedAbilsType7[i];
			// A type of 24 or more, as A_menu_map's Awake sets, shows the empty texture and a
			// blank count; lower types index ABIL.
			if (type < 24) {
				AbilBtn[i].guiTexture.texture = ABIL[type];
				AbilCount[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[i].ToString();
			} else {
				AbilBtn[i].guiTexture.texture = EmptySlot;
				AbilCount[i].TextLANG[AWE.LANG] = " ";
			}
			AbilCount[i].Refreh_Text_Lang();
		}
	}

	public void opmenabil () {
		AbilListWindow.SetVisible(true);
		AbilListWindow.GetComponent<AbilsWindow>().RefreshAbilsTexturesAndLabels();
		UpdateAbilsTexturesAndCount();
	}
}
