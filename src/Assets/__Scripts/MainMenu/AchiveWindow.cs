/*
 * Runs the achievements window each frame. It closes the window, toggles it from the achievements
 * button, and when it opens fills in the win count, rank and unlocked icons. While it is open, it
 * shows the text of whichever achievement icon is clicked. The first 16 child transforms are read
 * as the icons in index order: children 0–14 match AWE.AchivesGained and child 15 is the
 * star-rating entry.
 */
using UnityEngine;
using System;

public class AchiveWindow : MonoBehaviour {

	public Texture AchiveOpened;
	
	public AWE awe;
	public AWE_guiProc_button AchivesButton;
	public AWE_guiProc_button Close;
	public AWE_window AchWind;
	
	public AWE_guiProcText Victories;
	public AWE_guiProcText Rank;
	public AWE_guiProcText Describe;
	public AWE_window showmission;
	public int currentlevels;
	public AWE_window showtips;
	// Use this for initialization
	void Start () {
		
	}
	void Update () 
	{ 
		if (Close.Action) {
			AchWind.SetVisible (false);
		}
		// The button stays disabled for every frame in which RotatableGuiItem.turnstart is set.
		if(RotatableGuiItem.turnstart){
			AchivesButton.Enabled=false;
		}else{
			AchivesButton.Enabled=true;
		}
		Describe.guiText.lineSpacing=1.5f;
		// A press while showmission is visible does nothing; otherwise each press toggles AchWind.
		if (AchivesButton.Action&&!showmission.isVisible) {
			if (!AchWind.isVisible) {
				AchWind.SetVisible (true);
				Victories.TextLANG[AWE.LANG]=AWE_trueGlobal.WinsCounter.ToString();
				Victories.Refreh_Text_Lang();
				
				// Maps wins to one of nine ranks. For example, 30 wins is below 50, giving 3, and
				// with AWE.LANG 1 the title comes from Ranks[3 + 9] = Ranks[12], so Ranks holds
				// nine titles per language.
				int ranknum=0;
			if(AWE_trueGlobal.WinsCounter<5)
				ranknum=0;
			else if(AWE_trueGlobal.WinsCounter<10)
				ranknum=1;
			else if(AWE_trueGlobal.WinsCounter<25)
				ranknum=2;
			else if(AWE_trueGlobal.WinsCounter<50)
				ranknum=3;
			else if(AWE_trueGlobal.WinsCounter<75)
				ranknum=4;
			else if(AWE_trueGlobal.WinsCounter<100)
				ranknum=5;
			else if(AWE_trueGlobal.WinsCounter<150)
				ranknum=6;
			else if(AWE_trueGlobal.WinsCounter<200)
				ranknum=7;
			else
				ranknum=8;

				Rank.TextLANG[AWE.LANG]=AWE_trueGlobal.Ranks[ranknum+AWE.LANG*9];
				Rank.Refreh_Text_Lang();
				Describe.TextLANG[AWE.LANG]=" ";
				Describe.Refreh_Text_Lang();
				
				for (int i=0;i<15;i++) {
					if (AWE.AchivesGained[i]) {
						transform.GetChild(i).guiTexture.texture=AchiveOpened;
					}
				}
				if(PlayerPrefs.GetInt("achivescurrentlevels") > 0){
					transform.GetChild(15).guiTexture.texture=AchiveOpened;
				}
			} else {
				AchWind.SetVisible (false);
			}
		}
		if( AchWind.isVisible){
			// Takes the lowest-indexed icon whose button reports Action this frame; -1 leaves the
			// description as it was.
			int curr=-1;
			for (int i=0;i<16;i++) {
				if(transform.GetChild(i).GetComponent<AWE_guiProc_button>().Action){ 
					curr=i;
					break;
				}
			}
			if(curr==15){
				Describe.TextLANG[AWE.LANG]="三星奖励\n每个关卡达到三星可获得200球币,完成度："+PlayerPrefs.GetInt("achivescurrentlevels").ToString()+"/60";
				Describe.Refreh_Text_Lang();
			}else if(curr!=-1) {
				if (AWE.LANG == 0) {
					Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG0[curr] + "\n" + awe.AchivesDescribeShort_LANG0[curr];
				} else if (AWE.LANG == 1) {
					Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG1[curr] + "\n" + awe.AchivesDescribeShort_LANG1[curr];
				} else if (AWE.LANG == 2) {
					Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG2[curr] + "\n" + awe.AchivesDescribeShort_LANG2[curr];
				} else if (AWE.LANG == 3) {
					Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG3[curr] + "\n" + awe.AchivesDescribeShort_LANG3[curr];
				} else if (AWE.LANG == 4) {
					Describe.TextLANG[AWE.LANG] = awe.AchivesNames_LANG4[curr] + "\n" + awe.AchivesDescribeShort_LANG4[curr];
				}
				
				// Non-Freemium builds add a reward line for icons 5–9 (row 2) and 10–14 (row 3,
				// per language). Freemium builds add the star reward instead, so icon 7 reads
				// AchiveBringStars[2], shown as its absolute value.
				if (!AWE.Freemium) {
					if(curr>9){
						Describe.TextLANG[AWE.LANG] += "\n" +awe.RewardPremiumRow3[AWE.LANG];
					}else if(curr>4){
						Describe.TextLANG[AWE.LANG] += "\n" +awe.RewardPremiumRow2;
					}
				}else if(curr>4){
					Describe.TextLANG[AWE.LANG] +="+"+Mathf.Abs(AWE_trueGlobal.AchiveBringStars[curr-5])+AWE_trueGlobal.Star;
				}
				Describe.Refreh_Text_Lang();
			}
		}
	}
}
