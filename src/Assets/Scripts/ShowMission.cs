/*
 * Builds and shows the mission briefing for the map point selected in A_MapPoints.PointSelected,
 * and handles the briefing window's buttons. Update polls the buttons every frame, and does a full
 * rebuild only when the static refresh flag is set. A rebuild reads per-point tables from
 * AWE_trueGlobal and writes target scores, per-mode goals and star-condition values back into
 * AWE_trueGlobal. It then fills the des1/des2/des3 texts, lights the star icons and shows the
 * opponent's ability icons. Other code reads the mission texts it stores in WinMission, WinAward_1
 * and WinAward_2, so the rebuild has to finish before those are used.
 */
using UnityEngine;

public class ShowMission : MonoBehaviour {
	public AWE_guiProcText levels;
	public AWE_guiProc_button close;
	public AWE_guiProcText des1;
	public AWE_guiProcText des2;
	public AWE_guiProcText des3;
	public AWE_gui desbg2;
	public AWE_gui desbg3;
	/// <summary>
	/// The star icons are indexed 0..2 by the rebuild loop, so at least three must be assigned.
	/// texturestar[1] is used for a lit star and texturestar[0] for an unlit one.
	/// </summary>
	public GUITexture[] stars;
	public Texture[] texturestar;

	/// <summary>
	/// The rebuild loop indexes this array 0..4, so it must hold at least five entries.
	/// </summary>
	public AWE_guiProc_image[] skills;
	public AWE_guiProc_image skills_bg;
	/// <summary>
	/// Indexed by ability id after values of 100 or more have been reduced, so it needs an entry
	/// for every reduced id that can appear in AITournamentAbils.
	/// </summary>
	public Texture[] texturesskills;
	public AWE_guiProc_button openskill;
	public AWE_window showmission;

	public AWE_guiProc_button closebtn;
	public AWE_guiProcText closetext;
	public AWE_guiProc_button startgame;
	
	public AbilsPanel opmenabils;
	
	 /// <summary>
	 /// Other code sets this static flag to ask for a rebuild. Update clears it before rebuilding,
	 /// so each request rebuilds the briefing once, on the next frame.
	 /// </summary>
	 public static bool refresh=false;
	 /// <summary>
	 /// The default branch of the des1 text indexes this array by GameModeType, so a mode used
	 /// there must lie within its nine entries.
	 /// </summary>
	 public static string[] modetype=new string[] {
		 "比赛结束分出胜负",
		 "完成比赛的比分:",
		 "比对手多进5球",
		 "双杯",
		 "获得一张入场券",
		 "获得一场平局",
		 "比对手失球@或更多",
		 "射进@火球",
		 "炸飞加速的对手"
	};
	
		
		
	void Start () {
 }

	
	void Update () {
		// Opening the ability panel hides the briefing and shows the start button, so the match is
		// started from that panel rather than from the briefing.
		if (openskill.Action) {
			 showmission.SetVisible(false);
			 opmenabils.opmenabil();
			 startgame.SetVisible(true);
			
		 }

		if (close.Action) {
			
			 showmission.SetVisible(false);
		 }

		if (ShowMission.refresh) {
			Debug.Log("_____________- showmission level");
			ShowMission.refresh=false;
			// PointSelected is zero-based, so the level shown to the player is one higher.
			levels.TextLANG[AWE.LANG]=(A_MapPoints.PointSelected+1).ToString();
			levels.Refreh_Text_Lang();
			
			// Column 1 of the point's TournamentTypeTime row scales the random sub-targets below.
			// Column 3 is read later as a time code.
			int time=AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];
			
			// In mode 1, a total goal count is split between the two teams, with team1 given the
			// larger share. For example, with PointSelected at most 20, the integer
			// Random.Range(3,6) gives 3 to 5. If goalSum=5 and team1 draws 1, team2 gets 4, and
			// the swap below makes it 4:1.
			if (AWE_trueGlobal.GameModeType==1) {
				int goalSum=0;
				if (A_MapPoints.PointSelected<=20) {
					goalSum=Random.Range(3,6);
				}else if (A_MapPoints.PointSelected<=40) {
					goalSum=Random.Range(4,7);
				}else {
					goalSum=Random.Range(5,8);
				}
				
				// Integer Random.Range excludes its maximum, so team1 gets 1..goalSum-1 and team2
				// always gets at least one goal.
				AWE_trueGlobal.team1_TargPoints=Random.Range(1,goalSum);
				AWE_trueGlobal.team2_TargPoints=goalSum-AWE_trueGlobal.team1_TargPoints;
				
				// Setting team1 to team2's value and then re-deriving team2 from goalSum amounts
				// to swapping the two, so team1 ends with the larger share. On a tie, nothing
				// changes.
				if (AWE_trueGlobal.team1_TargPoints<AWE_trueGlobal.team2_TargPoints) {
					AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.team2_TargPoints;
					
					AWE_trueGlobal.team2_TargPoints=goalSum-AWE_trueGlobal.team1_TargPoints;
				}
				
				// The sub-targets are fractions of the split. For a 4:1 split: 4*0.32 rounds to 1,
				// 1*0.32 rounds to 0, 1*0.52 rounds to 1, and 4*0.52 rounds to 2. Note that the
				// Small2 values cross the teams.
				AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(AWE_trueGlobal.team1_TargPoints*0.32f);
				AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(AWE_trueGlobal.team2_TargPoints*0.32f);
				AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(AWE_trueGlobal.team2_TargPoints*0.52f);
				AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(AWE_trueGlobal.team1_TargPoints*0.52f);
			}else if (AWE_trueGlobal.GameModeType==0 || AWE_trueGlobal.GameModeType==4 || AWE_trueGlobal.GameModeType==5) {
				
				
				if (AWE_trueGlobal.GameModeType==4) {
					
					// Float Random.Range includes both ends. With time=3, TargSmall1 is drawn from
					// 3.2..6.2 and TargSmall2 from 6.2..10.2, each then rounded.
					AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range((time+1)*0.8f,(time+1)*1.3f+1));
					AWE_trueGlobal.team2_TargSmall1=0;
					AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*1.3f+1,(time+1)*2.3f+1));
					AWE_trueGlobal.team2_TargSmall2=0;
					
				}else if (AWE_trueGlobal.GameModeType==5) {
					
					// An int minimum with a float maximum selects the float overload, so the
					// result is a rounded float, not an exclusive integer range.
					AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range(0,(time+1)*0.7f));
					AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(1,(time+1)*1.0f));
					AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.7f,(time+1)*1.6f));
					AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.7f,(time+1)*1.6f));
					
				}else {
					
					AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range((time+1)*0.2f,(time+1)*0.8f));
					AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(0,(time+1)*0.7f));
					AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.4f,(time+1)*1.7f));
					AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.6f,(time+1)*1.7f));
				}
				
			}else if (AWE_trueGlobal.GameModeType==6) {
				// Unlike the other modes, this one scales by time itself and adds 1 after the
				// draw. With time=2, TargSmall2 for team2 is drawn from 2..4 and then becomes
				// 3..5.
				AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range(time*0.2f,time*0.8f)+1);
				AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(0,time*0.7f)+1);
				AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range(time*0.4f,time*1.3f)+1);
				AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range(time*1f,time*2f)+1);
			}else if (AWE_trueGlobal.GameModeType==7) {
				AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range((time+1)*0.2f,(time+1)*0.8f));
				AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(0,(time+1)*0.7f));
				AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.4f,(time+1)*1.7f));
				AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.6f,(time+1)*1.7f));
			}else if (AWE_trueGlobal.GameModeType==8) {
				AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range((time+1)*0.2f,(time+1)*0.8f));
				AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(0,(time+1)*0.7f));
				AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.4f,(time+1)*1.7f));
				AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.6f,(time+1)*1.7f));
			}else if (AWE_trueGlobal.GameModeType==3) {
				AWE_trueGlobal.team1_TargSmall1=Mathf.RoundToInt(Random.Range((time+1)*0.4f,(time+1)*1.2f));
				AWE_trueGlobal.team2_TargSmall1=Mathf.RoundToInt(Random.Range(0,(time+1)*1.0f));
				AWE_trueGlobal.team1_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*0.7f,(time+1)*2.2f));
				AWE_trueGlobal.team2_TargSmall2=Mathf.RoundToInt(Random.Range((time+1)*1.0f,(time+1)*2.2f));
			}else {
				// Integer ranges exclude the maximum, so these yield 0..3, 1..3, 3..6 and 4..5.
				AWE_trueGlobal.team1_TargSmall1=Random.Range(0,4);
				AWE_trueGlobal.team2_TargSmall1=Random.Range(1,4);
				AWE_trueGlobal.team1_TargSmall2=Random.Range(3,7);
				AWE_trueGlobal.team2_TargSmall2=Random.Range(4,6);
			}
			
			// Modes 4 to 8 are kept out of the time-based overrides that follow.
			bool specialMode=AWE_trueGlobal.GameModeType==4 || AWE_trueGlobal.GameModeType==5 || AWE_trueGlobal.GameModeType==6 || AWE_trueGlobal.GameModeType==7 || AWE_trueGlobal.GameModeType==8;
			
			
			// With MapMenuMode 0 and a non-special mode, a time value of 1 or less sets all four
			// sub-targets to 500, and a value of exactly 2 sets only the Small2 pair.
			if (AWE_trueGlobal.MapMenuMode==0) {
					if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1]<=1 && !specialMode) {
						AWE_trueGlobal.team1_TargSmall1=500;
						AWE_trueGlobal.team2_TargSmall1=500;
						AWE_trueGlobal.team1_TargSmall2=500;
						AWE_trueGlobal.team2_TargSmall2=500;
					}else if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1]==2 && !specialMode) {
						AWE_trueGlobal.team1_TargSmall2=500;
						AWE_trueGlobal.team2_TargSmall2=500;
					}
				
			}
			
			
			// Any sub-target below 400 that exceeds its team's target raises that target. Values
			// of 500 set above are skipped by the limit. team1 is raised to the sub-target plus 1,
			// while team2 is raised only to equal it.
			if (AWE_trueGlobal.team1_TargSmall1>AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_TargSmall1<400) {
					AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.team1_TargSmall1+1;
				}
		
			if (AWE_trueGlobal.team2_TargSmall1>AWE_trueGlobal.team2_TargPoints && AWE_trueGlobal.team2_TargSmall1<400) {
					AWE_trueGlobal.team2_TargPoints=AWE_trueGlobal.team2_TargSmall1;
				}
		
			if (AWE_trueGlobal.team1_TargSmall2>AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_TargSmall2<400) {
					AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.team1_TargSmall2+1;
				}
		
			if (AWE_trueGlobal.team2_TargSmall2>AWE_trueGlobal.team2_TargPoints && AWE_trueGlobal.team2_TargSmall2<400) {
					AWE_trueGlobal.team2_TargPoints=AWE_trueGlobal.team2_TargSmall2;
				}
		
			// Keeps team1's target strictly above team2's. For example, targets of 3:3 become 4:3.
			if (AWE_trueGlobal.team1_TargPoints<=AWE_trueGlobal.team2_TargPoints) {
					AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.team2_TargPoints+1;
				}
		
			// The four clamps below stop any target or sub-target from going under zero.
			if (AWE_trueGlobal.team1_TargPoints<0) {
					AWE_trueGlobal.team1_TargPoints=0;
				}
		
			if (AWE_trueGlobal.team2_TargPoints<0) {
					AWE_trueGlobal.team2_TargPoints=0;
				}
		
			if (AWE_trueGlobal.team1_TargSmall1<0) {
					AWE_trueGlobal.team1_TargSmall1=0;
				}
		
			if (AWE_trueGlobal.team2_TargSmall1<0) {
					AWE_trueGlobal.team2_TargSmall1=0;
				}
		
			if (AWE_trueGlobal.team1_TargSmall2<0) {
					AWE_trueGlobal.team1_TargSmall2=0;
				}
		
			if (AWE_trueGlobal.team2_TargSmall2<0) {
					AWE_trueGlobal.team2_TargSmall2=0;
				}
		
			
			// In MapMenuMode 2, a Photon client that is not the master takes the targets held in
			// the Multy fields rather than its own random ones, so both sides use the same scores.
			if (AWE_trueGlobal.MapMenuMode==2 && !PhotonNetwork.isMasterClient) {
				AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.team1_MultyPoint;
				AWE_trueGlobal.team2_TargPoints=AWE_trueGlobal.team2_MultyPoint;
			}
			
			
			// All four sub-targets end at 500 whatever was drawn above. The earlier draws
			// therefore matter only through the target adjustments they caused.
			AWE_trueGlobal.team1_TargSmall1=500;
			AWE_trueGlobal.team1_TargSmall2=500;
			AWE_trueGlobal.team2_TargSmall1=500;
			AWE_trueGlobal.team2_TargSmall2=500;
			
			
			if (AWE_trueGlobal.GameModeType==6) {
				if (A_MapPoints.PointSelected<=20) {
					// Random.Range with int arguments excludes the maximum, so this gives 3..5,
					// 4..6 or 5..7 depending on how far along the point is.
					AWE_trueGlobal.lose_diff=Mathf.RoundToInt(Random.Range(3,6));
				}else if (A_MapPoints.PointSelected<=40) {
					AWE_trueGlobal.lose_diff=Mathf.RoundToInt(Random.Range(4,7));
				}else {
					AWE_trueGlobal.lose_diff=Mathf.RoundToInt(Random.Range(5,8));
				}
			}else if (AWE_trueGlobal.GameModeType==7) {
				
				// Column 3 is a time code based at 700, where each step adds half a minute to a
				// base of 1.5. Code 703 gives 3 minutes, and 8*3/1.5 gives 16 fireballs.
				float matchMinutes=(AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3]-700)/2f+1.5f;
				AWE_trueGlobal.fireball_need=Mathf.RoundToInt(8f*matchMinutes/1.5f);
			}else if (AWE_trueGlobal.GameModeType==8) {
				float timeCode=AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];			
				
				// Codes 800..899 encode minutes and seconds. For 803, 1.5-0.1 rounds to 1, so
				// min=2, and 1.5 is not whole, so sec=30, giving 2:30. For 804, min=3 and sec=0.
				// For 800, min=1 and sec=0.
				if (timeCode>=800f && timeCode<900) {
					AWE_trueGlobal.min=1+Mathf.RoundToInt((timeCode-800f)/2f-0.1f);
					if ((timeCode-800f)/2f==Mathf.RoundToInt((timeCode-800f)/2f)) {
						AWE_trueGlobal.sec=0;
					}else {
						AWE_trueGlobal.sec=30;
					}
				}
				
				// For codes 700..799 the parity is reversed. 700 gives 1:30, 701 gives 2:00 (0.6
				// rounds to 1, and 0.5 is not whole), and 702 gives 2:30. A code outside both
				// ranges leaves min and sec as they were.
				if (timeCode>=700f && timeCode<800) {
					AWE_trueGlobal.min=1+Mathf.RoundToInt((timeCode-700f)/2f+0.1f);
					if ((timeCode-700f)/2f==Mathf.RoundToInt((timeCode-700f)/2f)) {
						AWE_trueGlobal.sec=30;
					}else {
						AWE_trueGlobal.sec=0;
					}
				}
				
				// Counters for this mode start from zero before each match.
				AWE_trueGlobal.speedPl_count=0;
				AWE_trueGlobal.addspeed_count=0;
				AWE_trueGlobal.speedPl_countxxx=0;
				float minutes=AWE_trueGlobal.min;
				if (AWE_trueGlobal.sec>0) {
					minutes+=0.5f;
				}
				// Twenty per minute, with 30 seconds counted as half a minute. A time of 2:30
				// gives 2.5 minutes, so 50.
				AWE_trueGlobal.speedPl_need=Mathf.RoundToInt(20*minutes);
			}
			
			Debug.Log("__________ GameModeType="+AWE_trueGlobal.GameModeType);
			// The win-condition text goes into des1. Apart from mode 1 outside MapMenuMode 0, each
			// goal value shown comes from column 0 (and column 1 for mode 1) of the point's
			// GameOvermission row.
			if (AWE_trueGlobal.GameModeType==1) {
				
				// Only in MapMenuMode 0 do the table values replace the random targets. Other menu
				// modes keep the targets computed above.
				if (AWE_trueGlobal.MapMenuMode==0) AWE_trueGlobal.team1_TargPoints=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				if (AWE_trueGlobal.MapMenuMode==0) AWE_trueGlobal.team2_TargPoints=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][1];
				des1.TextLANG[AWE.LANG]="规定比分"+AWE_trueGlobal.team1_TargPoints.ToString()+":"+AWE_trueGlobal.team2_TargPoints.ToString()+"赢得比赛";
				
			}else if (AWE_trueGlobal.GameModeType==6) {
				AWE_trueGlobal.lose_diff=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				des1.TextLANG[AWE.LANG]="比对手少进"+AWE_trueGlobal.lose_diff.ToString()+"球或更多";
			}else if (AWE_trueGlobal.GameModeType==7) {
				AWE_trueGlobal.fireball_need=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				des1.TextLANG[AWE.LANG]="射进"+AWE_trueGlobal.fireball_need.ToString()+"个火球";
			}else if (AWE_trueGlobal.GameModeType==8) {
				AWE_trueGlobal.speedPl_need=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				des1.TextLANG[AWE.LANG]=modetype[8]+AWE_trueGlobal.speedPl_need.ToString()+"次";
			}else if (AWE_trueGlobal.GameModeType==4) {
				AWE_trueGlobal.gamemode4=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				des1.TextLANG[AWE.LANG]="进球大于"+AWE_trueGlobal.gamemode4.ToString()+"失球为0";
			}else if (AWE_trueGlobal.GameModeType==2) {
				AWE_trueGlobal.gamemode2=AWE_trueGlobal.GameOvermission[A_MapPoints.PointSelected][0];
				des1.TextLANG[AWE.LANG]="比对手多进"+AWE_trueGlobal.gamemode2.ToString()+"球";
			}else {
				// Modes without their own branch here, such as 0, 3 and 5, use the fixed label
				// from modetype.
				des1.TextLANG[AWE.LANG]=modetype[AWE_trueGlobal.GameModeType];
			}
			
			
			
			// The final des1 text is saved before it is drawn, so the result screens can show the
			// same wording.
			AWE_trueGlobal.WinMission=des1.TextLANG[AWE.LANG];
			des1.Refreh_Text_Lang();
			
			// Each branch reads the point's two star-condition values from GameOvermission2 and
			// GameOvermission3. The branches differ only in the labels written to des2/des3, which
			// change by mode and, for some points, by the exact point number.
			if (AWE_trueGlobal.GameModeType==0 || AWE_trueGlobal.GameModeType==3 || AWE_trueGlobal.GameModeType==7 || AWE_trueGlobal.GameModeType==8) {
				if (A_MapPoints.PointSelected==16) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="进球多于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用时间变慢"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else{
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="进球多于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="失去少于"+AWE_trueGlobal.team2_Targstar.ToString()+"个";
				
					des3.Refreh_Text_Lang();
				}
			}else if (AWE_trueGlobal.GameModeType==1 || AWE_trueGlobal.GameModeType==4) {
				
				if (A_MapPoints.PointSelected==12) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用障碍物"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==27) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用下雨技能"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==44) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="使用空袭"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="加速"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
		
				}else if (A_MapPoints.PointSelected==54) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="进球为"+AWE_trueGlobal.team2_Targstar.ToString()+"个";
				
					des3.Refreh_Text_Lang();
		
				}else{
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="加速"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				}
			
			}else if (AWE_trueGlobal.GameModeType==2) {
				if (A_MapPoints.PointSelected==21) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="失球少于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用火墙"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==56) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="失球少于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用奶牛"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else{
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="失球少于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="加速"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				}
			}else if (AWE_trueGlobal.GameModeType==5) {
				if (A_MapPoints.PointSelected==7) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="使用火球"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="炸飞"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==38) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="进球多于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用笼子"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==51) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="进球多于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用龙卷风"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				
				}else{
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="进球多于"+AWE_trueGlobal.team1_Targstar.ToString()+"个";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="炸飞"+AWE_trueGlobal.team2_Targstar.ToString()+"次";
				
					des3.Refreh_Text_Lang();
				}
			}else if (AWE_trueGlobal.GameModeType==6) {
				
				if (A_MapPoints.PointSelected==32) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用粉丝"+AWE_trueGlobal.team2_Targstar.ToString()+"个";
				
					des3.Refreh_Text_Lang();
				
				}else if (A_MapPoints.PointSelected==35) {
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="使用斯巴达"+AWE_trueGlobal.team2_Targstar.ToString()+"个";
				
					des3.Refreh_Text_Lang();
				
				}else{
					
					AWE_trueGlobal.team1_Targstar=AWE_trueGlobal.GameOvermission2[A_MapPoints.PointSelected];
					AWE_trueGlobal.team2_Targstar=AWE_trueGlobal.GameOvermission3[A_MapPoints.PointSelected];
				
					des2.TextLANG[AWE.LANG]="炸飞敌人"+AWE_trueGlobal.team1_Targstar.ToString()+"次";
				
					des2.Refreh_Text_Lang();
				
					des3.TextLANG[AWE.LANG]="进球为"+AWE_trueGlobal.team2_Targstar.ToString()+"个";
				
					des3.Refreh_Text_Lang();
				}
			}
			
			
		// These copy whatever des2/des3 now hold. A mode with no branch above would carry over the
		// previous point's text.
		AWE_trueGlobal.WinAward_1=des2.TextLANG[AWE.LANG];
				AWE_trueGlobal.WinAward_2=des3.TextLANG[AWE.LANG];
			
			
			// LevelsGRID minus 1 is the number of lit stars. A value of 3 lights stars 0 and 1 and
			// leaves star 2 unlit, while a value of 1 or less leaves all three unlit.
			for (int i=0;i<3;i++) {
				if (i<AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected]-1) {
					stars[i].texture=texturestar[1];
				}else {
					stars[i].texture=texturestar[0];
				}
			}

			// All five icons are hidden first, so icons left from a previously viewed point do not
			// stay on screen when this point has fewer abilities.
			for (int i=0;i<5;i++) {
				skills[i].SetVisible(false);
			}

			
			// Only the first five ability entries are shown. A negative id hides that slot, and
			// the background is hidden only when the first entry is negative.
			for (int i=0;i<AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected].Length;i++) {
				
				if (i<5) {
					int abilId=AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected][i];
					if (abilId>=0) {
						// Up to three subtractions reduce the id below 100 for ids under 400. For
						// example, 205 becomes 5, and texturesskills[5] is shown.
						if (abilId>=100) {abilId-=100;}
						if (abilId>=100) {abilId-=100;}
						if (abilId>=100) {abilId-=100;}
						
						skills_bg.SetVisible(true);
						
						skills[i].GetComponent<GUITexture>().texture=texturesskills[abilId];
						skills[i].SetVisible(true);
					}else {
						if (i==0) skills_bg.SetVisible(false);
						skills[i].SetVisible(false);
					}
			}
			}
		 }
	}
}
