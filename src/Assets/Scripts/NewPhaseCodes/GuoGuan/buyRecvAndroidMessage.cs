/*
 * savesaddkills stores a skill count in PlayerPrefs under the given key, then refreshes the
 * abilities window's textures and labels if that window is visible, so the new count appears.
 */
using UnityEngine;

public class buyRecvAndroidMessage : MonoBehaviour {
	public AWE_window AbilsListlink;
	public AWE_guiProc_button Addgoldstars;
	public AWE_guiProc_button Addgoldmoney;
	public AWE_guiProc_button AddgoldDiamoned;
	// Use this for initialization
	void Start () {
	
	}

	public void savesaddkills(string skillsname,int number){
		PlayerPrefs.SetInt(skillsname,number);
		if(AbilsListlink.isVisible){
			AbilsListlink.GetComponent<AbilsWindow>().RefreshAbilsTexturesAndLabels();
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
