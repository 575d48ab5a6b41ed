/*
 * Drives the match-mode picker, whose first four children are mode buttons and next four are
 * labels. Start shows it in map modes 1 and 2 and deactivates it in mode 0. Mode 2 also resets
 * GameModeType to 0. Update stores the clicked mode and rechecks buttons.
 */
using UnityEngine;

public class SelectMatchMode : MonoBehaviour {

	AWE_window	win;
	AWE_guiProc_button[] btn = new AWE_guiProc_button[4];
	/// <summary>
	/// Only filled in map mode 2, the only mode where Update reads it.
	/// </summary>
	AWE_guiProcText[] lab = new AWE_guiProcText[4];
	void Start ()
	{
		if (AWE_trueGlobal.MapMenuMode == 2)
		{
			AWE_trueGlobal.GameModeType = 0;
		}
		win = gameObject.GetComponent<AWE_window>();
		if (AWE_trueGlobal.MapMenuMode == 0)
		{
			win.SetVisible(false);
		    gameObject.SetActive(false); 
		}
		else if (AWE_trueGlobal.MapMenuMode == 1)
		{
			win.SetVisible(true);
		}
		else if (AWE_trueGlobal.MapMenuMode == 2)
		{
			win.SetVisible(true);
		}
		if (AWE_trueGlobal.MapMenuMode == 2)
		{
			for (int i  = 0; i < 4; ++i)
			{
				btn[i] = gameObject.transform.GetChild(i).GetComponent<AWE_guiProc_button>();
				lab[i] = gameObject.transform.GetChild(i + 4).GetComponent<AWE_guiProcText>();
				btn[i].SetCheced(i == AWE_trueGlobal.GameModeType);
			}
		}
		if (AWE_trueGlobal.MapMenuMode == 1)
		{
			for (int i  = 0; i < 4; ++i)
			{
				btn[i] = gameObject.transform.GetChild(i).GetComponent<AWE_guiProc_button>();
				btn[i].SetCheced(i == AWE_trueGlobal.GameModeType);
			}
		}
		
	}
	void Update () {
	
		// Hides the picker while a render mode switch is pending.
		if (AWE.RenderMode != AWE.NewRenderMode )
		{
			win.SetVisible(false);			
		}
		
		if (AWE_trueGlobal.MapMenuMode == 2)
		{
			btn[1].SetVisible(false);
			lab[1].SetVisible(false);
		}
		
		
		if(btn[0].Action || btn[1].Action || btn[2].Action || btn[3].Action)
		{		
			
			if(btn[0].Action)
			{
				AWE_trueGlobal.GameModeType = 0;
				btn[0].Action = false;
			}
			if(btn[1].Action)
			{
				AWE_trueGlobal.GameModeType = 1;
				// Mode 1 also asks ShowMission to refresh.
				ShowMission.refresh = true;
				btn[0].Action = false;
			}
			if(btn[2].Action)
			{
				AWE_trueGlobal.GameModeType = 2;
				btn[0].Action = false;
			}
			if(btn[3].Action)
			{
				AWE_trueGlobal.GameModeType = 3;
				btn[0].Action = false;
			}
			// Keeps exactly one button checked, the one matching GameModeType.
			for (int i  = 0; i < 4; ++i)
			{
				btn[i].SetCheced(i == AWE_trueGlobal.GameModeType);
			}
		}
	}
}
