using System;

using UnityEngine;

public class unlockslot : MonoBehaviour {
	public AWE_window myself;
	public AWE_guiProc_button moneybuy;
	public AWE_window abils;
	public AWE_window stor;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(moneybuy.Action){
			abils.SetVisible(false);
			myself.SetVisible(false);
			// Requires stor to carry a Store_Window; otherwise GetComponent returns null and
			// CallStore throws.
			stor.GetComponent<Store_Window>().CallStore();
		}
	}
}
