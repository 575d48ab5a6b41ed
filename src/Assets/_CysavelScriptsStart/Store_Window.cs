/*
 * CallStore shows the store with only the page at index currentmode visible, which callers set
 * beforehand; a currentmode outside the range leaves every page hidden. Close hides every page and
 * the window.
 */
using UnityEngine;

public class Store_Window : MonoBehaviour {
	public static int currentmode;
	public Texture[] FLAGS;
	public Texture[] FORMS;
	public Texture[] HATS;
	public Texture[] EYES;
	public AWE_window myself;
	public AWE_window[] pages;
	public AWE_guiProc_button close;

	public void CallStore () {
		myself.SetVisible(true);
		for (int i = 0; i < pages.Length; i++) {
			pages[i].SetVisible(i == currentmode);
		}
	}

	void Update () {
		if (close.Action) {
			for (int i = 0; i < pages.Length; i++) {
				pages[i].SetVisible(false);
			}
			myself.SetVisible(false);
		}
	}
}
