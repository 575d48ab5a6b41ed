/*
 * Drives the ability-selection window, which shows 24 abilities as picked, owned or locked. It
 * unlocks locked abilities for diamonds or money, moves owned charges into seven loadout slots,
 * starts the match, and animates small icons flying from the list to the slot they filled. Static
 * fields carry the clicked ability, the ability queued for unlocking and an outside close request
 * between frames and scripts. The purchase flags uiwindowunlockabils.tobuy and tobuy1 are read and
 * cleared here. Awake must run before Update, because the icon animation reads the AWE_gui
 * components it caches from Stack.
 */
using UnityEngine;
using System.Collections;

public class AbilsWindow : MonoBehaviour {

	public AWE_window NoAbils;
	public AWE_window NoFreeSlots;
	public A_menu_map menuMapLink;
	public AbilsPanel abilpanelLink;
	public AWE_window AbilListWindow;
	public Texture AbilList_MacDemo;
	public Texture UnlockButton;
	public Texture PickButton;
	public Texture PickedButton;
	public AudioClip BuySound;
	public AWE_guiProc_button[] AbilsListButtons;
	public AWE_guiProcText[] AbilsCostOrCount;
	/// <summary>
	/// Parallel to Stack, StackPidjom and StackTarget: entry i of each describes the same flying
	/// icon.
	/// </summary>
	public AWE_gui[] StackGUI = new AWE_gui[12];
	public AWE_guiProc_image[] Stack;
	/// <summary>
	/// Height of each flying icon's landing point above its slot, counted in whole pick amounts;
	/// the animation loop at the end of Update uses it.
	/// </summary>
	public int[] StackPidjom = new int[12];
	public AWE_guiProc_button[] StackTarget;
	public AWE_guiProc_image SelectedAbil;
	/// <summary>
	/// Cleared each frame just before the button scan and set only in the frame an ability button
	/// is pressed.
	/// </summary>
	static public int ClickOnAbilIndex = -1;
	static public int currentClickOnAbilIndex =-1;
	static public int LockedSelected = -1;
	/// <summary>
	/// Ability whose unlock is pending, or -1 for none. It is cleared after a successful unlock, on
	/// close, and in Freemium builds when an owned ability is clicked.
	/// </summary>
	static public int SelectToUnlock = -1;
	/// <summary>
	/// Set elsewhere to close the window on the next Update, which clears it again.
	/// </summary>
	static public bool ReqwestClose = false;
	
	public AWE_guiProc_button Close;
	public AWE_guiProc_button CloseNoFrPlace;
	public AWE_guiProc_button _UNLOCK;
	public AWE_guiProcText _UnlockLabel;
	public AWE_guiProcText HintAbilName;
	public AWE_guiProcText HintAbilDesc;
	public AWE_guiProc_button startgame;
	public AWE_window Win_AbilDownPanel;
	public AWE_guiProc_button ExitButton;
	public AWE_window NotAllAbilsUsedWin;
	public AWE_window UI_window_buyabils;
	public AWE_window UI_window_unlockabils;
	public AWE_window UI_window_nomoney;
	public AWE_window showtips;
	public AWE_guiProc_button addmoney;
	public AWE_guiProc_button addstars;
	public AWE_guiProc_button adddiamoned;
	public AWE_window stor;
	public AWE_window Tutorialshow;
	public AWE_window closetutorial;
	public AWE_guiProc_image closearrawe;
	public AWE_guiProcText resetabildes;

	/// <summary>
	/// Sets each of the 24 list buttons to picked, owned or locked art. Picked and owned abilities
	/// show their remaining charges, scaled up 10% per level of GradesCur[1]: 20 charges at level 2
	/// gives 20 + 20 × 0.2 = 24. Locked ones show a blank label and play BuySound on click.
	/// </summary>
	public void RefreshAbilsTexturesAndLabels () 
	{
		for (int i=0;i<24;i++) {
			// An ability counts as picked when any of the seven slots holds its index; an empty
			// slot holds 24, which never matches.
			if (i<24 && (AWE_trueGlobal.SelectedAbilsType7[0]==i ||
					AWE_trueGlobal.SelectedAbilsType7[1]==i ||
					AWE_trueGlobal.SelectedAbilsType7[2]==i ||
					AWE_trueGlobal.SelectedAbilsType7[3]==i ||
					AWE_trueGlobal.SelectedAbilsType7[4]==i ||
					AWE_trueGlobal.SelectedAbilsType7[5]==i ||
					AWE_trueGlobal.SelectedAbilsType7[6]==i  ))
			{
				float fc=RecvAndroidMessage.CurrentSkills[i]; fc+=fc*0.1f*AWE_trueGlobal.GradesCur[1];
				AbilsCostOrCount[i].TextLANG[AWE.LANG]=Mathf.RoundToInt(fc).ToString();
				AbilsCostOrCount[i].Refreh_Text_Lang();
				AbilsListButtons[i].guiTexture.texture = PickedButton;
				AbilsListButtons[i].ClickSound=null;
			}
			else if (AWE_trueGlobal.ProfileOpenedAbilities[i]) 
			{
				float fc=RecvAndroidMessage.CurrentSkills[i]; fc+=fc*0.1f*AWE_trueGlobal.GradesCur[1];
				AbilsCostOrCount[i].TextLANG[AWE.LANG]=Mathf.RoundToInt(fc).ToString();
				AbilsCostOrCount[i].Refreh_Text_Lang();
				AbilsListButtons[i].guiTexture.texture = PickButton;
				AbilsListButtons[i].ClickSound=null;
			} 
			else {
				AbilsCostOrCount[i].TextLANG[AWE.LANG]=" ";
				AbilsCostOrCount[i].Refreh_Text_Lang();
				AbilsListButtons[i].guiTexture.texture = UnlockButton;
				AbilsListButtons[i].ClickSound = BuySound;
			}
		}
	}
	
	void Awake () 
	{
		// StackGUI has twelve entries, so Stack and StackTarget need at least twelve as well.
		for (int i=0;i<StackGUI.Length;i++) {
			StackGUI[i]=Stack[i].GetComponent<AWE_gui>();
		}
	}
	
	void Update () 
	{ 
		if (!AbilListWindow.isVisible) {
			NotAllAbilsUsedWin.SetVisible(false);
		}
		// The store shortcuts work only while none of the buy, unlock or no-money popups is open.
		if (!UI_window_buyabils.isVisible && !UI_window_unlockabils.isVisible && !UI_window_nomoney.isVisible){
			if(adddiamoned.Action){
				
				// Before tutorial step 4 a press ends the whole Update for this frame, so clicks
				// and the icon animation also wait.
				if(PlayerPrefs.GetInt("currenttutorial") <4){
					return;
				}
				// currentmode is set before CallStore so the store opens in that mode.
				Store_Window.currentmode=1;
				AbilListWindow.SetVisible(false);
				stor.GetComponent<Store_Window>().CallStore();
			}
			if(addstars.Action){
				if(PlayerPrefs.GetInt("currenttutorial") <4){
					return;
				}
				Store_Window.currentmode=4;
				AbilListWindow.SetVisible(false);
				stor.GetComponent<Store_Window>().CallStore();
			}
			if(addmoney.Action){
				if(PlayerPrefs.GetInt("currenttutorial") <4){
					return;
				}
				Store_Window.currentmode=4;
				AbilListWindow.SetVisible(false);
				stor.GetComponent<Store_Window>().CallStore();
			}
		}
		if (startgame.Action) { 
			// The match can't start while slot 0 holds 24 (nothing picked) or while ability points
			// are left over. Only a full loadout snapshots the counts and switches to render mode
			// 3.
			if(AWE_trueGlobal.SelectedAbilsType7[0] == 24){
				NotAllAbilsUsedWin.SetVisible(true);
				resetabildes.TextLANG[AWE.LANG]="请选择出赛技能。";
				resetabildes.Refreh_Text_Lang();
			}else if (AWE_trueGlobal.CurrentAbilPoints != 0) {
				NotAllAbilsUsedWin.SetVisible (true);
				resetabildes.TextLANG[AWE.LANG]="有未使用的技能点，请添加出赛技能。";
				resetabildes.Refreh_Text_Lang();
			} else {
				closetutorial.gameObject.SetActive(false);
				closearrawe.gameObject.SetActive(false);
				// SelectedAbilsCountSaveOnStart7 records how many charges each slot held when the
				// match began.
				for (int i=0;i<7;i++) {
					AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i]=AWE_trueGlobal.SelectedAbilsCount7[i];
				}
				Win_AbilDownPanel.SetVisible (false);
				ExitButton.SetVisible (false);
				AWE.SetRenderMode (3);
			}
		}
		if (ExitButton.Action) {
			AWE.SetRenderMode (1);
		}
		
		// Closing resets the selection and hint text, hides every popup and refreshes the ability
		// panel so it matches the loadout.
		if (Close.Action || ReqwestClose) {
			ReqwestClose=false;
			SelectedAbil.SetVisible (false);
			LockedSelected = -1;
			if (AWE.Freemium) {
				_UNLOCK.SetVisible (false);
				_UnlockLabel.SetVisible (false);
				SelectToUnlock = -1;
			}
			HintAbilDesc.TextLANG[AWE.LANG]=" ";
			HintAbilDesc.Refreh_Text_Lang();
			HintAbilName.TextLANG[AWE.LANG]=" ";
			HintAbilName.Refreh_Text_Lang();
			AbilListWindow.SetVisible (false);
			abilpanelLink.UpdateAbilsTexturesAndCount ();
			NoAbils.SetVisible (false);
			NoFreeSlots.SetVisible (false);
			UI_window_buyabils.SetVisible(false);
			UI_window_unlockabils.SetVisible(false);
			UI_window_nomoney.SetVisible(false);
		}
		if (CloseNoFrPlace.Action) {
			NoFreeSlots.SetVisible (false);
		}
		
		// Unlock handling runs only while an ability is queued and no popup is open, so flags set
		// from a popup are handled once it has closed.
		if (SelectToUnlock != -1 && !UI_window_buyabils.isVisible && !UI_window_unlockabils.isVisible && !UI_window_nomoney.isVisible) {
			int price = AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock]; 
			// Without real purchases, the unlock button is enabled by affordability. A positive
			// price is paid in Money and a negative one in MoneyStars by its absolute value, so
			// -30 needs 30 stars. A disabled button turns grey.
			if (!AWE.CanBuyForReal) {
				bool eb=false;
				if (price>0 && AWE_trueGlobal.Money>=price) eb=true;
				if (price<0 && AWE_trueGlobal.MoneyStars>=Mathf.Abs(price)) eb=true;
				_UNLOCK.Enabled = eb;
				if (!eb) _UNLOCK.GetComponent<AWE_gui>().OriginalColor = Color.grey;
				else _UNLOCK.GetComponent<AWE_gui>().OriginalColor = new Color32 (254,111,0,128);
			}
			
			// Diamond purchase: charges uiwindowunlockabils.prices from the Diamondnum pref, or
			// opens the no-money popup if diamonds fall short.
			if (uiwindowunlockabils.tobuy1) {
				uiwindowunlockabils.tobuy1 = false;
				if (PlayerPrefs.GetInt ("Diamondnum") >= (uiwindowunlockabils.prices)) {
					PlayerPrefs.SetInt ("Diamondnum", PlayerPrefs.GetInt ("Diamondnum") - uiwindowunlockabils.prices);
					int Task5 = 0;
					Task5 = PlayerPrefs.GetInt ("Task5", 0);
					// Task5 adds the spent diamonds only while it is below 50: 45 plus 10 stores
					// 55, and later purchases no longer count.
					if (Task5 < 50) {
						Task5 += uiwindowunlockabils.prices;
						PlayerPrefs.SetInt ("Task5",Task5);
					}
					int Task2 = 0;
					Task2 = PlayerPrefs.GetInt ("Task2", 0);
					if (Task2 < 1) {
						Task2 = 1;
						PlayerPrefs.SetInt ("Task2",Task2);
					}
					// Unlocking grants the ability's pick amount of charges and rewrites the open
					// flag of all 24 abilities to the keys Abil0 through Abil23.
					AWE_trueGlobal.ProfileOpenedAbilities [SelectToUnlock] = true;
					RecvAndroidMessage.addskills (SelectToUnlock, AWE_trueGlobal.abilsCountPick [SelectToUnlock]);
					HeroCraft.SDK.ForwardClasses.Analytics.Track ("Unlock_abil", "Type=" + SelectToUnlock);
					_UNLOCK.SetVisible (false);
					_UnlockLabel.SetVisible (false);
					for (int i = 0; i < 24; i++) {
						if (AWE_trueGlobal.ProfileOpenedAbilities [i]) {
							AWE.SAVE_int ("Abil" + i.ToString (), 1);
						} else {
							AWE.SAVE_int ("Abil" + i.ToString (), 0);
						}
					}
					HintAbilDesc.TextLANG [AWE.LANG] = AWE_trueGlobal.abilsNames [SelectToUnlock + AWE.LANG * 25] [1];
					HintAbilDesc.Refreh_Text_Lang ();
					RefreshAbilsTexturesAndLabels ();
					// Shows the success tip for 2 seconds; SelectToUnlock is reset only after it
					// has been used to build the tip text.
					tips.currenttime=2.0f;
					Debug.Log("_______________ AbilsWindow.SelectToUnlock="+SelectToUnlock);
					tips.tipstext="技能解锁成功获得"+AWE_trueGlobal.ProfileAbilsPrices_name[SelectToUnlock]+"*"+AWE_trueGlobal.abilsCountPick[SelectToUnlock].ToString();
					showtips.SetVisible(true);
					SelectToUnlock = -1;
				}else{
					if(!UI_window_unlockabils.isVisible && !UI_window_buyabils.isVisible && !UI_window_nomoney.isVisible){
					UI_window_nomoney.SetVisible(true);
					}
				}
			}
			
			// Money purchase: runs the same unlock steps, paid through A_menu_map.DecreaseModeny.
			// When that returns false, the no-money popup opens instead.
			if (_UNLOCK.Action || uiwindowunlockabils.tobuy) { 
				uiwindowunlockabils.tobuy=false;
				if(A_menu_map.Singletone.DecreaseModeny(uiwindowunlockabils.prices)){
					AWE_trueGlobal.ProfileOpenedAbilities[SelectToUnlock] = true;
					RecvAndroidMessage.addskills(SelectToUnlock, AWE_trueGlobal.abilsCountPick[SelectToUnlock]);
					HeroCraft.SDK.ForwardClasses.Analytics.Track("Unlock_abil","Type="+SelectToUnlock);
					_UNLOCK.SetVisible (false);
					_UnlockLabel.SetVisible (false);
					for (int i=0;i<24;i++) {
						if (AWE_trueGlobal.ProfileOpenedAbilities[i]) {
							AWE.SAVE_int ("Abil"+i.ToString(),1); 
						}else{
							AWE.SAVE_int ("Abil"+i.ToString(),0);
						}
					}
					HintAbilDesc.TextLANG[AWE.LANG]=AWE_trueGlobal.abilsNames[SelectToUnlock+AWE.LANG*25][1];
					HintAbilDesc.Refreh_Text_Lang();
					RefreshAbilsTexturesAndLabels();
					tips.currenttime=2.0f;
					Debug.Log("_______________ AbilsWindow.SelectToUnlock="+SelectToUnlock);
					tips.tipstext="技能解锁成功获得"+AWE_trueGlobal.ProfileAbilsPrices_name[SelectToUnlock]+"*"+AWE_trueGlobal.abilsCountPick[SelectToUnlock].ToString();
					showtips.SetVisible(true);
					SelectToUnlock = -1;
					
					int Task2 = 0;
					Task2 = PlayerPrefs.GetInt ("Task2", 0);
					if (Task2 < 1) {
						Task2 = 1;
						PlayerPrefs.SetInt ("Task2",Task2);
					}
				}else{
					if(!UI_window_unlockabils.isVisible && !UI_window_buyabils.isVisible && !UI_window_nomoney.isVisible){
					UI_window_nomoney.SetVisible(true);
					}
				}
			}
			
		}
		
		// If several buttons report Action in one frame, the highest index wins. The click also
		// queues that ability for unlocking.
		ClickOnAbilIndex = -1;
		if (AWE.Input_OnGui [0]) {
			for (int i=0;i<24;i++) {
				if (AbilsListButtons [i].Action) {
					ClickOnAbilIndex = i; 
					SelectToUnlock = i;
				}
			}
		}
		// While the tutorial is showing, step 2 accepts only ability 0 and step 3 only abilities 0
		// and 1. Any other click ends this frame's Update.
		if(Tutorialshow.isVisible){
			if(PlayerPrefs.GetInt("currenttutorial") ==2 && ClickOnAbilIndex>0){
				return;
			}
			if(PlayerPrefs.GetInt("currenttutorial") ==3 && ClickOnAbilIndex>1){
				//略过
				return;
			}
		}
		if (ClickOnAbilIndex != -1 && !UI_window_buyabils.isVisible && !UI_window_unlockabils.isVisible && !UI_window_nomoney.isVisible) {
			bool wasPick=false;
			// A locked ability that sits in no slot only gets the selection marker. Owned or
			// slotted abilities go on to the charge transfer.
			if( AWE_trueGlobal.SelectedAbilsType7[0]!=ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType7[1]!=ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType7[2]!=ClickOnAbilIndex 
			   && AWE_trueGlobal.SelectedAbilsType7[3]!=ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType7[4]!=ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType7[5]!=ClickOnAbilIndex 
			   && AWE_trueGlobal.SelectedAbilsType7[6]!=ClickOnAbilIndex && AWE_trueGlobal.ProfileOpenedAbilities[ClickOnAbilIndex] == false && !wasPick) {
				
				LockedSelected = ClickOnAbilIndex;
				SelectedAbil.alignHorizontal = AbilsListButtons [LockedSelected].alignHorizontal;
				SelectedAbil.YPercentOffset = AbilsListButtons [LockedSelected].YPercentOffset;
				SelectedAbil.SetVisible (true);
				
			} else {
				
				// With no charges left, the buy popup opens, the ability is kept in
				// currentClickOnAbilIndex, and the frame ends.
				if (RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex] <= 0) {
					if(!UI_window_unlockabils.isVisible && !UI_window_buyabils.isVisible && !UI_window_nomoney.isVisible){
					currentClickOnAbilIndex=ClickOnAbilIndex;
					UI_window_buyabils.SetVisible(true);
					uiwindowbuyabils.showhint=true;
					}
					
					return;
				} else {
					SelectedAbil.alignHorizontal = AbilsListButtons [ClickOnAbilIndex].alignHorizontal;
					SelectedAbil.YPercentOffset = AbilsListButtons [ClickOnAbilIndex].YPercentOffset;
					SelectedAbil.SetVisible (true);
					LockedSelected =-1;
					bool AbilAdded = false;
					
					// Finds the slot already holding this ability. The loop keeps the last match,
					// so with duplicates the highest slot index is used.
					int mostLeftIndex = -1;
					for(int i=0; i < 7; i++){
						if(AWE_trueGlobal.SelectedAbilsType7[i] == ClickOnAbilIndex){
							mostLeftIndex = i;
						}
					}
					if (mostLeftIndex != -1) {
						// Each transfer needs menuMapLink.DecreaseAbil() to return true. It moves
						// one pick amount of charges, scaled like the labels, or all that remain.
						// For example, a pick of 10 at grade 3 is 13; with 8 charges left, the
						// slot gains 8 and the charges drop to 0.
						if (menuMapLink.DecreaseAbil ()) {
							AbilAdded = true;
							float ff=AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex]; ff+=ff*0.1f*AWE_trueGlobal.GradesCur[1];
							if(RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex] >= Mathf.RoundToInt(ff)){
								RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex]-=Mathf.RoundToInt(ff);
								AWE_trueGlobal.SelectedAbilsCount7[mostLeftIndex]+=Mathf.RoundToInt(ff);
							}else{
								AWE_trueGlobal.SelectedAbilsCount7[mostLeftIndex]+= RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex];
								RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex]=0;
							}
							abilpanelLink.UpdateAbilsTexturesAndCount ();
							// Launches the first hidden stack icon from the clicked list button
							// toward the slot button. StackPidjom is the slot count divided by one
							// pick amount, so 26 charges with a pick of 13 gives 2.
							for (int i=0;i<12;i++) {
								if (!StackGUI [i].Visible) {
									StackPidjom [i] = AWE_trueGlobal.SelectedAbilsCount7 [mostLeftIndex] / Mathf.RoundToInt(ff);
									Stack[i].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal*1.025f;
									Stack[i].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset-0.005f;
									Stack[i].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
									Stack[i].guiTexture.texture = abilpanelLink.ABIL[ClickOnAbilIndex];
									Stack[i].SetVisible(true);
									StackTarget[i] = abilpanelLink.AbilBtn[mostLeftIndex];
									break;
								}
							}
						}
					} else {
						// With no matching slot, the ability goes into the first empty slot (value
						// 24) for which DecreaseAbil() succeeds. The same transfer and icon launch
						// follow.
						for(int i=0; i < 7; i++){
							if(AWE_trueGlobal.SelectedAbilsType7[i] == 24){
								if (menuMapLink.DecreaseAbil ()) {
									AbilAdded = true;
									AWE_trueGlobal.SelectedAbilsType7 [i] = ClickOnAbilIndex;
									float ff=AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex]; ff+=ff*0.1f*AWE_trueGlobal.GradesCur[1];ff=Mathf.RoundToInt(ff);
									if(RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex] >= Mathf.RoundToInt(ff)){
										RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex]-=Mathf.RoundToInt(ff);
										AWE_trueGlobal.SelectedAbilsCount7[i]+=Mathf.RoundToInt(ff);
									}else{
										AWE_trueGlobal.SelectedAbilsCount7[i]+= RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex];
										RecvAndroidMessage.CurrentSkills[ClickOnAbilIndex]=0;
									}
									abilpanelLink.UpdateAbilsTexturesAndCount ();
									for (int j=0;j<12;j++) {
										if (!StackGUI [j].Visible) {
											StackPidjom [j] = AWE_trueGlobal.SelectedAbilsCount7 [i] / Mathf.RoundToInt(ff);
											Stack[j].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal*1.025f;
											Stack[j].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset-0.005f;
											Stack[j].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
											Stack[j].guiTexture.texture = abilpanelLink.ABIL[ClickOnAbilIndex];
											Stack[j].SetVisible(true);
											StackTarget[j] = abilpanelLink.AbilBtn[i];
											break;
										}
									}
									break;
								}
							}
						}
					}
					
					// The no-free-slot notice appears only when nothing was added and ability
					// points remain.
					if (!AbilAdded && AWE_trueGlobal.CurrentAbilPoints != 0) {
						NoFreeSlots.SetVisible (true);
					}
					RefreshAbilsTexturesAndLabels ();
				}
			}
				// abilsNames holds 25 rows per language; column 0 is the name and column 1 the
				// description.
				HintAbilName.TextLANG [AWE.LANG] = AWE_trueGlobal.abilsNames [ClickOnAbilIndex + AWE.LANG * 25][0];
				HintAbilName.Refreh_Text_Lang ();
				HintAbilDesc.TextLANG [AWE.LANG] = AWE_trueGlobal.abilsNames [ClickOnAbilIndex + AWE.LANG * 25][1];
				HintAbilDesc.Refreh_Text_Lang ();
				if (AWE_trueGlobal.ProfileOpenedAbilities [ClickOnAbilIndex] || wasPick) {
					if (AWE.Freemium) {
						_UNLOCK.SetVisible (false);
						_UnlockLabel.SetVisible (false);
						SelectToUnlock = -1;
					}
				}else{
					Debug.Log("__________________ lock");
					// An ability whose three prices are all zero can't be bought here, so only a
					// tip is shown. Otherwise the unlock popup opens and initbuy prepares it. The
					// frame ends either way.
					if (AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock] ==0 && AWE_trueGlobal.ProfileAbilsPrices2[SelectToUnlock] ==0 && AWE_trueGlobal.ProfileAbilsPrices3[SelectToUnlock] ==0) {
						tips.currenttime=2.0f;
						tips.tipstext="此技能通过活动礼包解锁";
						showtips.SetVisible(true);
					}else{
						if(!UI_window_unlockabils.isVisible && !UI_window_buyabils.isVisible && !UI_window_nomoney.isVisible){
						SelectToUnlock=ClickOnAbilIndex;
						UI_window_unlockabils.SetVisible(true);
						
						UI_window_unlockabils.GetComponent<uiwindowunlockabils>().initbuy();
						uiwindowunlockabils.showhint=true;
						}
					}
					return;
				}
				
		}
		
		// Each visible flying icon eases toward its slot button, first with Flow, then with Fade.
		// The vertical target is raised 0.003 per StackPidjom step and lowered 0.005, so 2 gives
		// +0.006 - 0.005 = +0.001.
		for (int i=0;i<StackGUI.Length;i++) {
			if(StackGUI[i].guiTexture.color.a!=0){
				AWE.Flow (ref Stack[i].alignHorizontal,StackTarget[i].alignHorizontal,1,2);
				AWE.Fade(ref Stack[i].alignHorizontal,StackTarget[i].alignHorizontal,0.07f);
				AWE.Flow (ref Stack[i].YPercentOffset,StackTarget[i].YPercentOffset+StackPidjom[i]*0.003f-0.005f,2,3);
				AWE.Fade(ref Stack[i].YPercentOffset,StackTarget[i].YPercentOffset+StackPidjom[i]*0.003f-0.005f,0.07f);
				AWE.Flow (ref Stack[i].alignVertical,StackTarget[i].alignVertical,2,3);
				AWE.Fade(ref Stack[i].alignVertical,StackTarget[i].alignVertical,0.07f);
			}
		}
	}
}
