/*
 * Lets the player browse four planets on the map, with the arrow buttons or a horizontal swipe.
 * Each change moves the map selection to the newest open level on that planet. Planets ease toward
 * positions around a circle that depend on the selected one. LateUpdate shows the arrows only when
 * no listed window is open.
 */
using UnityEngine;

public class PlanetRotor : MonoBehaviour {

	/// <summary>
	/// Latches so that one touch triggers at most one planet step; it is released when the touch
	/// ends.
	/// </summary>
	bool Slided;
	
	public AWE_window	STORE;
	public AWE_window	Achives;
	public AWE_window	GARDER;
	public AWE_window	CONFIRM;
	public AWE_window	AbilsList;	
	public AWE_window	NotAllAbilsUsedWin;
	public AWE_guiProc_button	PlanetNext;
	public AWE_guiProc_button	PlanetPrev;
	public AWE_window	giftwindows0;
	public AWE_window	giftwindows1;
	public AWE_window	giftwindows2;
	public AWE_window	giftwindows3;
	public AWE_window	giftwindows4;
	public AWE_window activity_windows_show;
	public AWE_window showmission;

	public GameObject[] Planets = new GameObject[4];
	

	void Awake(){

		// Outside map mode 0 the browser always starts on planet 0.
		if(AWE_trueGlobal.MapMenuMode != 0){
			AWE_trueGlobal.PlanetSelectedInSpace = 0;
		}

	}
	void Update(){
		
		if(AWE.Input_Up[0])
		{
			Slided = false;
		}
		if(AWE.Input_Moving[0] && !Slided)
		{
			Slided = true;
			// A swipe with negative x delta acts as Prev, anything else as Next.
			if(AWE.Input_delta[0].x < 0.00f)
			{
				PlanetPrev.RemoteAction = true;
			}
			else
			{
				PlanetNext.RemoteAction = true;
			}
		}
		
		
		if(PlanetPrev.Action)
		{
			AWE_trueGlobal.PlanetSelectedInSpace--;
			if(AWE_trueGlobal.PlanetSelectedInSpace < 0)
			{
				AWE_trueGlobal.PlanetSelectedInSpace = 3;
			}
			
		}
		if(PlanetNext.Action)
		{
			AWE_trueGlobal.PlanetSelectedInSpace++;
			if(AWE_trueGlobal.PlanetSelectedInSpace > 3)
			{
				AWE_trueGlobal.PlanetSelectedInSpace = 0;
			}
		}
		
		// Slided stays true until the touch ends, so this search runs on every frame of a swiping
		// touch.
		if(PlanetNext.Action || PlanetPrev.Action || Slided)
		{
			int Ini = 0;
			int Fin = 30;
			// Planet 0 owns level points 0–29; planet p owns 20+10p to 29+10p, for example planet
			// 2 owns 40–49.
			if(AWE_trueGlobal.PlanetSelectedInSpace != 0)
			{
				Ini = 20 + AWE_trueGlobal.PlanetSelectedInSpace * 10;
				Fin = Ini + 10;
			}
			
			int targetPlanetLevelPoint=-1;
			
			int i;
	
			// Keeps the highest index whose grid value is neither 0 nor 5; if none qualifies, the
			// selection is left unchanged.
			for(i=Ini;i<Fin;i++) //choose last not "closed" point on selected planet
			{
				if(AWE_trueGlobal.LevelsGRID[i] != 0 && AWE_trueGlobal.LevelsGRID[i] != 5) // not closed
				{
					targetPlanetLevelPoint = i;
				}
			}
			if(targetPlanetLevelPoint != -1)
			{
				A_MapPoints.targObj = GameObject.Find("A_Levelpoint" + targetPlanetLevelPoint.ToString());
				A_MapPoints.PointSelected = targetPlanetLevelPoint;
			}	
			
		}
		
		
		
		
		
		
		
		for(int i = 0 ; i < 4 ; i++)
		{
			Vector3 pos = Planets[i].transform.position;
			
			// Offset from the selected planet in quarter steps of AWE.PI2: the selected planet
			// targets x 0 and y 0, and the others move along the curve.
			int relRot = i - AWE_trueGlobal.PlanetSelectedInSpace;
			
			AWE.Flow(ref pos.x, AWE.RADsin(relRot * 0.25f * AWE.PI2) * 2.53f,1,2);
			AWE.Flow(ref pos.y, (AWE.RADcos(relRot * 0.25f * AWE.PI2)-1.00f) * 6.00f,1,2);
			
			
			// Depth follows height: y = -6 gives z = 1.3.
			pos.z = 0.10f + pos.y * -0.20f;
			
			Planets[i].transform.position = pos;
		}
		
		
	}
	void LateUpdate()
	{
	
		bool NoWinsVisible = 	(!showmission.isVisible && !activity_windows_show.isVisible  && !giftwindows4.isVisible && !giftwindows3.isVisible && !giftwindows2.isVisible && !giftwindows0.isVisible && !giftwindows1.isVisible && !STORE.isVisible && !Achives.isVisible && !AbilsList.isVisible && !CONFIRM.isVisible && !GARDER.isVisible && !NotAllAbilsUsedWin.isVisible);
		if(AWE_trueGlobal.MapMenuMode != 2)
		{
			// In normal mode, the arrows stay hidden while planet 0 is shown, point 5 or lower is
			// selected and no other planet is open.
			if(AWE_trueGlobal.MapMenuMode == 0 && (A_MapPoints.PointSelected <= 5 && AWE_trueGlobal.PlanetSelectedInSpace == 0) && (AWE_trueGlobal.PlanetsOpen[1] == false && AWE_trueGlobal.PlanetsOpen[2] == false && AWE_trueGlobal.PlanetsOpen[3] == false )) //don't show selectors on first planet first levels in normal mode
			{
				PlanetPrev.SetVisible(false);
				PlanetNext.SetVisible(false);
			}
			else
			{
				PlanetPrev.SetVisible(NoWinsVisible);
				PlanetNext.SetVisible(NoWinsVisible);
			}
		}
		else
		{
			PlanetPrev.SetVisible(false);
			PlanetNext.SetVisible(false);
		}
	}
}
