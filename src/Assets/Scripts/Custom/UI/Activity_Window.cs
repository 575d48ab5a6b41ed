/*
 * Runs a daily-activity window with three tabs: daily tasks, a 30-day sign-in report and a turn
 * panel. Each tab is a group of GameObjects shown and hidden together, and all progress lives in
 * PlayerPrefs under the string keys declared at the bottom. Awake calls InitGameTask, which shifts
 * the layout, seeds the keys on first run, fills the reward tables and draws the task menu; code
 * run every frame indexes those tables, so it must happen before Update. Each Update polls button
 * flags, advances the saved date by one day whenever today is later, resets daily keys on that
 * rollover, and redraws the tab that TabChangeIndex selects. Claim handlers compare stored
 * progress with fixed thresholds, pay through AWE_trueGlobal or currentskills keys, store a
 * claimed flag and show a timed tip held in the last two DailyActivity entries.
 */
using UnityEngine;

/// <summary>
/// Most layout is addressed by fixed positions in the DailyActivity and DailyReport arrays, so
/// reordering those arrays in the scene changes which object each index touches.
/// </summary>
public class Activity_Window : MonoBehaviour 
{
	public AWE_guiProc_button  closebetplate;
	
	/// <summary>
	/// Hidden by every tab switch and every frame the window is closed; none of the tab handlers
	/// shows them.
	/// </summary>
	public AWE_guiProc_image[] zhuanoanimage;//tips1
	/// <summary>
	/// Shown only when the turn tab is selected, and hidden by the task and report tabs and by
	/// showcurrentint(0).
	/// </summary>
	public AWE_guiProcText[] showzhuanandes;//tips2
	public static int CntryOpen = -1;
	public static int HatsOpen = -1;
	public static int EyesOpen = -1;
	private static int WasCntry;
	private static int WasHats;
	private static int WasEyes;

	public Store_Window StoreLink;
	public A_menu_map MapMenuLink;
	
	// main menu
	public AWE_window MySelf;
	public AWE_guiProc_button CallGarderobeMain;
	public AWE_guiProc_button Close;
	public AWE_guiProcText CloseText;
	
	public Texture Garderob_MacDemo;
	public Texture OpenedFlag;
	public Texture ClosedFlag;
	public Texture OpenedDecor;
	public Texture ClosedDecor;

	/// <summary>
	/// Opens only when the window is hidden, so a repeated call while it is open does not reset the
	/// selected tab; opening always starts on the task tab through showcurrentint(0).
	/// </summary>
	public void ShowGarderobe()
	{
		if(MySelf.isVisible == false)
		{
			MySelf.SetVisible(true);
			showcurrentint(0);
			TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[1];
		}
	}

    /// <summary>
    /// Only the value 0 does anything: it activates the task group, deactivates the report, turn
    /// and bar objects, hides both tip image arrays, resets TabChangeIndex and the tab textures,
    /// and hides the gold tip. Any other value leaves the window as it is.
    /// </summary>
    public void showcurrentint(int currentint)
    {
        if (currentint == 0)
        {
            for (int i = 0; i < DailyActivity.Length; i++)
            {
                if (DailyActivity[i])
                    DailyActivity[i].SetActive(true);
            }
            for (int i = 0; i < DailyReport.Length; i++)
            {
                if (DailyReport[i])
                    DailyReport[i].SetActive(false);
            }
            for (int i = 0; i < DailyTurn.Length; i++)
            {
                if (DailyTurn[i])
                    DailyTurn[i].SetActive(false);
            }
            // Entries here are used without a null test, so each slot must be assigned.
            for (int i = 0; i < DailyReportBar.Length; i++)
            {
                DailyReportBar[i].SetActive(false);
            }
            for (int i = 0; i < zhuanoanimage.Length; i++)
            {
                if (zhuanoanimage[i])
                    zhuanoanimage[i].SetVisible(false);
            }
            for (int i = 0; i < showzhuanandes.Length; i++)
            {
                if (showzhuanandes[i])
                    showzhuanandes[i].SetVisible(false);
            }
            // Index 1 of each tab texture array marks the selected tab and index 0 the unselected
            // one, the same convention the three tab handlers below use.
            TabChangeIndex = 0;
            TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[1];
            TabDailyReportButton.guiTexture.texture = TabDailyReportImage[0];
            TabDailyFortuneButton.guiTexture.texture = TabDailyTurnImage[0];
            DailyShowHideGoldTips(false, -1);
            // Entries 0 and 1 end up active in every tab, because each tab handler reactivates
            // them after its loops.
            DailyActivity[0].SetActive(true);
            DailyActivity[1].SetActive(true);
        }
    }
	
	/// <summary>
	/// Hiding MySelf here means the window comes back closed when the component is enabled again,
	/// so ShowGarderobe has to run before it shows.
	/// </summary>
	void OnDisable()
	{
		MySelf.SetVisible(false);
	}
	
	
	
	/// <summary>
	/// The only place that polls the window's buttons, so every click and long press is handled
	/// here in a fixed order: tutorial gate, spin pause, open and close, day rollover, tip timeout,
	/// tab drawing, tab switches, chest clicks and long-press tips.
	/// </summary>
	void Update()
	{
		// Until the stored tutorial step reaches 4 the open button is disabled, and the open test
		// below repeats the same check.
		if (PlayerPrefs.GetInt("currenttutorial") < 4)
		{
			CallGarderobeMain.Enabled = false;
		}

	   // While the turn item spins, the rest of Update is skipped, including the date check, so
	   // rollover handling and tip timers wait for the spin to end.
	   if(RotatableGuiItem.turnstart)
		{
			return;
		}
		if(!MySelf.isVisible)
        {
            for (int i = 0; i < zhuanoanimage.Length; i++)
            {
                if (zhuanoanimage[i])
                    zhuanoanimage[i].SetVisible(false);
            }
        }
		if(MySelf.isVisible)
		{
             // Closing resets the tab textures and TabChangeIndex to the task tab, so the report
             // block further down does not run in this frame and the next open starts on tasks.
             if (Close.Action)
             {
                TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[1];
                TabDailyReportButton.guiTexture.texture = TabDailyReportImage[0];
                TabDailyFortuneButton.guiTexture.texture = TabDailyTurnImage[0];
                TabChangeIndex = 0;
				 MySelf.SetVisible(false);
			 }
		}
		else
		{
             if (CallGarderobeMain.Action && PlayerPrefs.GetInt("currenttutorial") >= 4)
             {
                 Debug.Log("________________ CallGarderobeMain.Action");
				 ShowGarderobe();
			 }
		}

        // When today's date is later than the saved one, the saved date moves forward one day from
        // its stored value, not to today. After several days away this branch fires on successive
        // frames, once per missed day, and each pass advances the 30-day and week counters and
        // clears the daily keys. Example: saved day 10 and today day 13 of the same month give
        // three passes (10 to 11, 11 to 12, 12 to 13).
        if (CheckNextTime())
        {
            Debug.Log(" ___________ yes update is new time");
            System.DateTime now = System.DateTime.Now;
            WriteNewNextTimePeak(now, 1);
            DailyModifyPlayerPrefs();
            DailyTaskResetAll();
        }
        // Counts frames while a tip shows and hides it after 41 frames; on the task tab
        // DailyForwardButtonPress also counts the same counter with a limit of 20, so there the
        // tip goes after about 11 frames (two steps per frame, 22 > 20).
        DailyTimeOutHideTips();

        // The task tab is redrawn every frame: offsety is set back to 0.02 before task clicks are
        // handled, the bar objects are forced off and the two header images get their task-tab
        // textures.
        if (TabChangeIndex == 0)
        {
            offsety = 0.02f;
            DailyForwardButtonPress();
            for (int j = 0; j < DailyReportBar.Length; j++)
            {
                DailyReportBar[j].SetActive(false);
            }
            // The report tab later swaps DailyActivity[1] to TurnMenuAllImage[3], so these two
            // lines restore the task-tab look each frame.
            DailyActivity[0].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[7];
            DailyActivity[1].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[4];
        }
        // Both redraw methods test TabChangeIndex themselves, so only the visible tab's content
        // changes.
        UpdateDailyReportMenu();
        UpdateDailyTaskMenu();

        // DailyTaskTabButtonPress does nothing while a claim tip shows, yet the long-press count
        // reset and the tip hiding here still happen.
        if (TabDailyTaskButton.Action)
        {
            Debug.Log(" ______________________ TabDailyTaskButton.Action ");
            DailyTaskTabButtonPress();
            checkKeyDownCount = 0;
            DailyShowHideGoldTips(false, -1);
        }
        // The report and turn tabs are exclusive here; if both flags are set in one frame the
        // report tab wins.
        if (TabDailyReportButton.Action)
        {
            DailyReportTabButtonPress();
        }
        else if (TabDailyFortuneButton.Action)
        {
            DailyTurnTabButtonPress();
        }

        // isDailyGoldButtonAction pays any chest whose threshold is met and returns true on any
        // chest click, paid or not, which resets the long-press count and hides the tip.
        if (isDailyGoldButtonAction())
        {
            checkKeyDownCount = 0;
            DailyShowHideGoldTips(false, -1);
        }

        // Holding a chest button counts frames in checkKeyDownCount; from the tenth counted frame
        // the tip is shown with that chest's reward text. The count is cleared only by a chest
        // click or the task tab button, so separate short holds add up.
        if (isDailyGoldButtonPress())
        {
            checkKeyDownCount++;
            if (checkKeyDownCount >= 10)
            {
                DailyShowHideGoldTips(true, -1);
                int daziindex = DailyActivity.Length;
                // LongKeyPressTipsIndex is set again by isDailyGoldButtonPress on every held
                // frame, and reset to -1 here once the text is written.
                if (LongKeyPressTipsIndex >= 0)
                {
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = EveryDayWeekBonusValue[LongKeyPressTipsIndex];
                    // For the weekly chests, once the first week has passed the text comes from
                    // entry 5 for chest 3 and entry 6 for chest 4, the same entries
                    // isDailyGoldButtonAction uses for its paid-out text after the first week.
                    if (LongKeyPressTipsIndex >= 3)
                    {
                        //判断是否是第一周
                        int index2 = LongKeyPressTipsIndex;
                        bool isFisrt = isBonusFirstWeek();
                        if (isFisrt == false)
                        {
                            index2 = LongKeyPressTipsIndex + 2;
                        }
                        DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = EveryDayWeekBonusValue[index2];
                    }
                    else if (LongKeyPressTipsIndex == 4)
                    {
                        //判断是否是第一周
                        int index3 = LongKeyPressTipsIndex;
                        bool isFisrt = isBonusFirstWeek();
                        if (isFisrt == false)
                        {
                            index3 = LongKeyPressTipsIndex + 2;
                        }
                        DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = EveryDayWeekBonusValue[index3];

                    }
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                    LongKeyPressTipsIndex = -1;
                }
            }
        }

        // Report tab: every DailyReportBar slot is activated and each day already claimed (key
        // MonthDailyBonusPre plus day 1 to 30) gets a claimed texture. Slots 5, 11, 17 and 23, the
        // sixth of each of the first four rows of six, use TurnMenuAllImage[6]; the others use
        // [5].
        if (TabChangeIndex == 1)
        {
            for (int i = 0; i < this.DailyReportBar.Length; i++)
            {
                this.DailyReportBar[i].SetActive(true);
                int state = PlayerPrefs.GetInt(MonthDailyBonusPre + (i + 1));
                if (state == 1)
                {
                    if (i == 5 || i== 11 || i==17 || i==23)
                    {
                        this.DailyReportBar[i].guiTexture.texture = this.TurnMenuAllImage[6];
                    }
                    else
                    {
                        this.DailyReportBar[i].guiTexture.texture = this.TurnMenuAllImage[5];
                    }
                    
                }
            }

           
            if (this.Close.Action)
            {
                MySelf.SetVisible(false);
            }
            // Every report button flag is checked each frame; indices 0 to 29 are day buttons, 30
            // to 33 pick an extra-reward tab and 34 claims it, as DailyReportMenudButtonCallback
            // interprets them.
            for (int i = 0; i < DailyReportMenuButton.Length; i++)
            {
               if (DailyReportMenuButton[i].Action)
               {
                    DailyReportMenudButtonCallback(i);
               }
               
            }
           
           DailyActivity[1].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[3];
           DailyReport[0].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[7];
        }
        else if (TabChangeIndex == 2)
        {
            // The turn tab only sets two DailyTurn textures each frame here.
            DailyTurn[0].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[0];
            DailyTurn[3].GetComponent<AWE_guiProc_image>().guiTexture.texture = this.TurnMenuAllImage[1];
            
        }
        
	}

    /// <summary>
    /// Adds days to the saved date, not to now; now only supplies defaults for keys never written.
    /// Month length comes from the table, with February at 29 in leap years of the saved year. Only
    /// one month carry is done, so days must not exceed a month's length; the callers here pass 1.
    /// Example: saved day 31 of month 12 plus 1 gives day 32, over 31, so day 1 of month 13, which
    /// then carries to month 1 of the next year.
    /// </summary>
    private void WriteNewNextTimePeak(System.DateTime now, int days)
    {
        int[] daysInMonth = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        int year = PlayerPrefs.GetInt(SaveTimeYear, now.Year);
        if (System.DateTime.IsLeapYear(year)) daysInMonth[1] = 29;
        int month = PlayerPrefs.GetInt(SaveTimeMonth, now.Month);
        int day = PlayerPrefs.GetInt(SaveTimeDay, now.Day);
        int hour = PlayerPrefs.GetInt(SaveTimeHour, now.Hour);
        int minute = PlayerPrefs.GetInt(SaveTimeMin, now.Minute);
        int second = PlayerPrefs.GetInt(SaveTimeSecond, now.Second);
        day += days;
        // Clamping keeps a stored month outside 1 to 12 from indexing past the table.
        int monthIndex = Mathf.Clamp(month - 1, 0, 11);
        if (day > daysInMonth[monthIndex])
        {
            day -= daysInMonth[monthIndex];
            month++;
        }
        if (month > 12)
        {
            month -= 12;
            year++;
        }
        PlayerPrefs.SetInt(SaveTimeYear, year);
        PlayerPrefs.SetInt(SaveTimeMonth, month);
        PlayerPrefs.SetInt(SaveTimeDay, day);
        // Hour, minute and second are written back unchanged; CheckNextTime compares only year,
        // month and day.
        PlayerPrefs.SetInt(SaveTimeHour, hour);
        PlayerPrefs.SetInt(SaveTimeMin, minute);
        PlayerPrefs.SetInt(SaveTimeSecond, second);
    }

    /// <summary>
    /// Runs once from Awake. The offset steps use +=, so a second run would shift every item again.
    /// </summary>
    private void InitGameTask()
    {
        // Each DailyActivity item is shifted by offsety according to its tag, which decides which
        // component is changed; objects with other tags stay put, and each tagged object must
        // carry the matching component.
        for (int i = 0; i < DailyActivity.Length; i++)
        {
            if (DailyActivity[i].tag.Equals("button"))
            {
                DailyActivity[i].GetComponent<AWE_guiProc_button>().YPercentOffset += offsety;
            }
            else if (DailyActivity[i].tag.Equals("label"))
            {
                DailyActivity[i].GetComponent<AWE_guiProcText>().YPercentOffset += offsety;
            }
            else if (DailyActivity[i].tag.Equals("image"))
            {
                if (i == 3)
                {
                    DailyActivity[i].GetComponent<AWE_guiProc_image>().YPercentOffset += offsety;
                }
                else
                {
                    DailyActivity[i].GetComponent<AWE_guiProc_image>().YPercentOffset += offsety;
                }
            }

        }

        // Report items get offsety plus 0.01, which is 0.03 with the default offsety.
        for (int i = 0; i < DailyReport.Length; i++)
        {
            if (DailyReport[i].tag.Equals("button"))
            {
                DailyReport[i].GetComponent<AWE_guiProc_button>().YPercentOffset += offsety + 0.01f;
            }
            else if (DailyReport[i].tag.Equals("label"))
            {
                DailyReport[i].GetComponent<AWE_guiProcText>().YPercentOffset += offsety + 0.01f;
            }
            else if(DailyReport[i].tag.Equals("image"))
            {
                DailyReport[i].GetComponent<AWE_guiProc_image>().YPercentOffset += offsety + 0.01f;
            }
        }

        // Bars start inactive; the report tab turns them on.
        for (int i = 0; i < DailyReportBar.Length; i++)
        {
            DailyReportBar[i].SetActive(false);
        }

        TabChangeIndex = 0;
        // FirstTime reads 0 only on the first run, so the block below seeds the keys this window
        // reads: saved date, day counter, day-1 claim flag and the turn keys.
        int iKey = PlayerPrefs.GetInt(FirstTimeStartGamePre, 0);
        //打开每日任务时检查今天是否是第一次打开若是第一次打开则存入当前时间
        if (iKey == 0)
        {
             PlayerPrefs.SetInt(FirstTimeStartGamePre, 1);
             System.DateTime now = System.DateTime.Now;
             // The SetInt calls right after this overwrite all six date keys with now, so the
             // saved date ends as the current moment and CheckNextTime first fires on the next
             // calendar day.
             WriteNewNextTimePeak(now, 1);
             PlayerPrefs.SetInt(SaveTimeYear, now.Year);
             PlayerPrefs.SetInt(SaveTimeMonth, now.Month);
             PlayerPrefs.SetInt(SaveTimeDay, now.Day);
             PlayerPrefs.SetInt(SaveTimeHour, now.Hour);
             PlayerPrefs.SetInt(SaveTimeMin, now.Minute);
             PlayerPrefs.SetInt(SaveTimeSecond, now.Second);
             // The 30-day counter starts at 1 so that day button 1 can be claimed on the first
             // day.
             PlayerPrefs.SetInt(Report30DaysCounter, 1);
             int index = 1;
             PlayerPrefs.SetInt(MonthDailyBonusPre + index, 0);
             PlayerPrefs.SetInt(DailyTurnChanceCounter, 1);
             PlayerPrefs.SetInt(DailyTurnOnTimer, 0);

        }
         
        
        //开始关联"本月签到奖励 "菜单
        int baseindex = 0;
        // DailyReport entries 2 to 31 are the 30 day buttons in five rows of six. Each pass takes
        // column i of row 0 and places rows 1 to 4 beneath it, each 0.08 below the row before,
        // with the same horizontal alignment. Example: i = 0 sets entry 8 from entry 2, 14 from 8,
        // 20 from 14 and 26 from 20.
        int daziindex = 2;
        for (int i = 0; i < 6; i++)
        {
            DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().YPercentOffset - 0.08f;
            DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().YPercentOffset - 0.08f;
            DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().YPercentOffset - 0.08f;
            DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 24].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().YPercentOffset - 0.08f;
            DailyReport[daziindex + i + 24].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 6].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 12].GetComponent<AWE_guiProc_button>().alignHorizontal;

            DailyReport[daziindex + i + 24].GetComponent<AWE_guiProc_button>().alignHorizontal = DailyReport[daziindex + i + 18].GetComponent<AWE_guiProc_button>().alignHorizontal;

        }

        daziindex = 2;
        // All 30 day buttons get the same 0.05 by 0.05 size; on the first run their claimed flags
        // MonthDailyBonusPre1 to MonthDailyBonusPre30 are cleared.
        for (int i = 0; i < 30; i++)
        {
            DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().PercentHeight = 0.05f;
            DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().PercentWidth = 0.05f;
            
            if (i == 4 || i == 7 || i == 17 || i == 26)
            {
                DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().PercentHeight = 0.05f;
                DailyReport[daziindex + i].GetComponent<AWE_guiProc_button>().PercentWidth = 0.05f;
            }

            if (iKey == 0)
            {
                PlayerPrefs.SetInt(MonthDailyBonusPre + (i + 1), 0);
            }
        }
       
        //开始设置“奖励”状态
        DailyReport[34].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[33].GetComponent<AWE_guiProc_button>().YPercentOffset;
        // Entries 34 to 36 take the height of entry 33, and entries 38 to 41 the height of entry
        // 37; 37 is read as a button while 38 and 39 are images and 40 and 41 text.
        DailyReport[35].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[33].GetComponent<AWE_guiProc_button>().YPercentOffset;
        DailyReport[36].GetComponent<AWE_guiProc_button>().YPercentOffset = DailyReport[33].GetComponent<AWE_guiProc_button>().YPercentOffset;
        DailyReport[38].GetComponent<AWE_guiProc_image>().YPercentOffset = DailyReport[37].GetComponent<AWE_guiProc_button>().YPercentOffset;
        DailyReport[39].GetComponent<AWE_guiProc_image>().YPercentOffset = DailyReport[37].GetComponent<AWE_guiProc_button>().YPercentOffset;
        DailyReport[40].GetComponent<AWE_guiProcText>().YPercentOffset = DailyReport[37].GetComponent<AWE_guiProc_button>().YPercentOffset;
        DailyReport[41].GetComponent<AWE_guiProcText>().YPercentOffset = DailyReport[37].GetComponent<AWE_guiProc_button>().YPercentOffset;

        Transform t = base.transform;
        // 每日任务
        GodBoxPeakCounter = new int[] { 200, 15, 1, 30000, 500, 50 };
        // Read by chest index: chests 0 to 2 use entries 0 to 2; chest 3 pays entry 5 as money and
        // entry 6 as stars, plus entry 4 to currentskills_2 in the first week; chest 4 pays entry
        // 7 as money and entry 8 as stars, plus entry 4 to currentskills_4 in the first week.
        AddMoneyValue = new int[] { 20000, 100, 100, 200, 200, 80000, 400, 100000, 500, 80000, 400, 100000, 500 };
        // Seven reward texts: entries 0 to 4 per chest, with 5 and 6 replacing chests 3 and 4
        // after the first week.
        EveryDayWeekBonusValue = new string[] { "金币20000", "球币100", "地雷*100", "加速器*200 金币80000  球币400", "克隆*200 金币100000  球币500", "金币80000  球币400", "金币100000  球币500" };
        
        // One tip per day button, indexed like the day buttons, changing every six days in step
        // with the ButtonValue and StarsButtonValue tables in DailyReportMenudButtonCallback.
        Days30BonusTip = new string[] { "金币10000，球币50", "金币10000，球币50", "金币10000，球币50", "金币10000，球币50", "金币10000，球币50", "金币10000，球币50",
		                                  "金币20000，球币100", "金币20000，球币100", "金币20000，球币100", "金币20000，球币100", "金币20000，球币100", "金币20000，球币100",
										    "金币30000，球币150", "金币30000，球币150", "金币30000，球币150", "金币30000，球币150", "金币30000，球币150", "金币30000，球币150",
										      "金币40000，球币200", "金币40000，球币200", "金币40000，球币200", "金币40000，球币200", "金币40000，球币200", "金币40000，球币200",
											    "金币50000，球币300", "金币50000，球币300", "金币50000，球币300", "金币50000，球币300", "金币50000，球币300", "金币50000，球币300"
		};

        DailyHideGoldTips();
        // Six flags, one per daily task, written by UpdateTaskState.
        TotalTaskFlag = new int[6];
     
        // Must come after the tables above, since it reads GodBoxPeakCounter.
        UpdateDailyTaskMenu();

    }

    /// <summary>
    /// Awake runs before any Update, so the tables read every frame exist by then.
    /// </summary>
    void Awake()
    {

        InitGameTask();
    }

    /// <summary>
    /// Reduces a stored int to 0 or 1: only an exact 1 counts, so a missing key or any other value,
    /// such as 2, reads as 0.
    /// </summary>
    private int DailyGetPlayerPrefsState(string Savepre)
    {
        int retvalue = 0;
        int iKey = PlayerPrefs.GetInt(Savepre, 0);
        if (iKey == 1)
        {
            retvalue = 1;
        }
        return retvalue;
    }

    /*
     *  设置
     */
    private void DailySetPlayerPrefsState(string Savepre, int value)
    {
        // Writes the raw value, not only 0 or 1; DailyModifyPlayerPrefs also uses it to store the
        // week day count.
        PlayerPrefs.SetInt(Savepre, value);
    }

    /// <summary>
    /// Called once per day rollover; it advances the 30-day counter and the week counter and clears
    /// whatever the new period makes stale.
    /// </summary>
    private void DailyModifyPlayerPrefs()
    {
        int iKey = PlayerPrefs.GetInt(Report30DaysCounter, 1);
        iKey++;
        PlayerPrefs.SetInt(Report30DaysCounter, iKey);
        // Past day 30 the cycle restarts only when all 30 day rewards are claimed: the counter
        // goes back to 1 and the day and extra-reward flags are cleared. If any day is unclaimed,
        // the counter stays above 30 and keeps rising by one each day.
        if (iKey > 30)
        {
            Debug.Log("___________ days > 30");
            bool allgot = true;
            for (int i = 1; i < 31; i++)
            {
                int state = DailyGetPlayerPrefsState(MonthDailyBonusPre + i);
                if (state == 0)
                {
                    allgot = false;
                    PlayerPrefs.SetInt(Report30DaysCounter, iKey);

                    break;
                }
            }
            if (allgot == true)
            {
                Debug.Log("___________ have got 30 days bonus reset counter");
                DailySetPlayerPrefsState(Report30DaysCounter,1);
                for (int i = 1; i < 31; i++)
                {
                    DailySetPlayerPrefsState(MonthDailyBonusPre + i, 0);
                }
                // TotalReportGotState0 to 3 are the extra rewards tied to days 5, 11, 18 and 27.
                for (int i = 0; i < 4; i++)
                {
                    DailySetPlayerPrefsState(TotalReportGotState + i, 0);
                }
            }
        }

        // WeekDaysCounter counts rollovers from 0. On the eighth the first-week flag is set and
        // weekly score 1 and chest 3 are cleared; at 15 the count returns to 0 and weekly score 2
        // and chest 4 are cleared. Example: from 0, rollover 8 clears week 1, rollover 15 clears
        // week 2 and restarts, and week 1 clears again on the eighth rollover after that.
        iKey = PlayerPrefs.GetInt(WeekDaysCounter, 0);
        iKey++;
        DailySetPlayerPrefsState(WeekDaysCounter, iKey);
        if (iKey == 8)
        {
            PlayerPrefs.SetInt(isPassedFirstWeeks, 1);
            PlayerPrefs.SetInt(Week1GongXianPre, 0);
            int daoshuindex = 3;
            PlayerPrefs.SetInt(CheckGoldBoxStatusPre + daoshuindex, 0);
        }

        if (iKey >= 15)
        {
            int counter = PlayerPrefs.GetInt(WeekDaysCounter, 0);
            DailySetPlayerPrefsState(WeekDaysCounter, 0);
            PlayerPrefs.SetInt(Week2GongXianPre, 0);
            int daoshuindex = 4;
            PlayerPrefs.SetInt(CheckGoldBoxStatusPre + daoshuindex, 0);
        }
    }

    /// <summary>
    /// Clears what belongs to one day: daily chest flags goldBox0 to goldBox2, today's activity
    /// score, the six task progress counters and their claimed flags. The weekly chests 3 and 4 are
    /// cleared by DailyModifyPlayerPrefs on their own schedule.
    /// </summary>
    private void DailyTaskResetAll()
    {
        int index = 0;
        for (index = 0; index < 3; index++)
        {
            PlayerPrefs.SetInt(CheckGoldBoxStatusPre + index,0);
        }

        PlayerPrefs.SetInt(CheckGongXianCountPre,0);
        for (index = 0; index < 6; index++)
        {
            PlayerPrefs.SetInt(DailyTaskPref + index,0);
            DailySetPlayerPrefsState(TotalTaskGotState + index, 0);
        }
    }

    /// <summary>
    /// True when the saved date is earlier than today by year, month or day; only those three parts
    /// are compared. Missing keys read as 0, so with no saved date any date counts as later.
    /// </summary>
    private bool CheckNextTime()
    {
        bool retvalue = false;
        int iKeyYear = PlayerPrefs.GetInt(SaveTimeYear);
        int iKeyMonth = PlayerPrefs.GetInt(SaveTimeMonth);
        int iKeyDay = PlayerPrefs.GetInt(SaveTimeDay);
        int iKeyHour = PlayerPrefs.GetInt(SaveTimeHour);
        int iKeyMin = PlayerPrefs.GetInt(SaveTimeMin);
        int iKeyS = PlayerPrefs.GetInt(SaveTimeSecond);

        System.DateTime now = System.DateTime.Now;

        if (now.Year > iKeyYear) 
        {

            Debug.Log(" ____________ new Year \n");
            retvalue = true;
        } 
        else if (now.Year == iKeyYear)
        {
            if (now.Month > iKeyMonth)
            {
                Debug.Log(" ____________ new Month \n");
                retvalue = true;
            }
            else if (now.Month == iKeyMonth)
            {
                if (now.Day > iKeyDay)
                {
                    Debug.Log(" ____________ new Day \n");
                    retvalue = true;
                }
            }
        }
       
        return retvalue;

    }

    /// <summary>
    /// True until isPassedFirstWeeks holds 1; this class only writes 1 to it, on the eighth day
    /// rollover.
    /// </summary>
    private bool isBonusFirstWeek()
    {
        int passedFirstWeek = PlayerPrefs.GetInt(isPassedFirstWeeks, 0);
        
        if (passedFirstWeek == 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// The tip is the last two DailyActivity entries, with the text component on the last, so the
    /// array must keep them at its end.
    /// </summary>
    private void DailyHideGoldTips()
    {
        int daziindex = DailyActivity.Length;
        DailyActivity[daziindex - 2].SetActive(false);
        DailyActivity[daziindex - 1].SetActive(false);

    }

    /// <summary>
    /// Shows or hides both tip entries together from value.
    /// </summary>
    private void DailyShowHideGoldTips(bool value,int index)
    {
        int daziindex = DailyActivity.Length;
        DailyActivity[daziindex - 2].SetActive(value);
        DailyActivity[daziindex - 1].SetActive(value);
    }



    /// <summary>
    /// Handles a click on one of the five chest buttons; clicks are ignored while a tip shows or
    /// another tab is open. Daily chests 0 to 2 compare today's activity with 30, 50 and 100;
    /// weekly chests 3 and 4 compare Week1GongXian with 500 and Week2GongXian with 700. A met
    /// threshold pays once per reset period, recorded under goldBox plus the index.
    /// </summary>
    bool isDailyGoldButtonAction()
    {
        bool retvalue = false;
        int index = -1;
        if (isGetBonusTipsDisplaying == true || TabChangeIndex > 0)
            return false;
        //加上目前的进度
        int productcountervalue = PlayerPrefs.GetInt(CheckGongXianCountPre);
        int iKey;
        int counter = 0;
        if (DailyGoldButton0.Action)
        {
            index = 0;
            counter = 30;
        }
        else if (DailyGoldButton1.Action)
        {
            index = 1;
            counter = 50;
        }
        else if (DailyGoldButton2.Action)
        {
            index = 2;
            counter = 100;
        }
        else if(WeeklyGoldButton0.Action)
        {
            index = 3;
            productcountervalue = PlayerPrefs.GetInt(Week1GongXianPre);
            counter = 500;
        }
        else if(WeeklyGoldButton1.Action)
        {
            index = 4;
            productcountervalue = PlayerPrefs.GetInt(Week2GongXianPre);
            counter = 700;
        }
        //奖品
        if (index >= 0)
        {
            Debug.Log(" _________ dyz index=" + index + " mbonus=" + productcountervalue);
            int daziindex = DailyActivity.Length;

            // Below the threshold nothing is paid and no tip is set; the method still returns true
            // further down because a chest was clicked.
            if (productcountervalue >= counter)
            {
                isGetBonusTipsDisplaying = true;
                BonusTipsShowLastTime = 0;
                iKey = PlayerPrefs.GetInt(CheckGoldBoxStatusPre + index, 0);
                // Already claimed: the tip shows the already-claimed text and false is returned,
                // so Update does not hide it in the same frame.
                if (iKey == 1)
                {
                    isGetBonusTipsDisplaying = true;
                    BonusTipsShowLastTime = 0;
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "今天的奖励已领取过了!";
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                    DailyShowHideGoldTips(true, index);
                    return false;
                }
                //设置样式
                DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "您已获得" + EveryDayWeekBonusValue[index] + "奖励";
              
                // Chest 0 pays money, chest 1 stars and chest 2 adds to currentskills_0; for
                // example chest 1 adds AddMoneyValue[1] = 100 stars.
                if (index == 0)
                {
                    AWE_trueGlobal.ChangeMoney(AddMoneyValue[index]);
                }
                else if (index == 1)
                {
                    AWE_trueGlobal.ChangeMoneyStars(AddMoneyValue[index]);
                }
                else if (index == 2)
                {
                    PlayerPrefs.SetInt("currentskills_0", PlayerPrefs.GetInt("currentskills_0") + AddMoneyValue[index]);
                }
                else if (index == 3)
                {
                    // Chest 3 pays 400 stars (entry 6) and 80000 money (entry 5); only in the
                    // first week does it also add 200 to currentskills_2.
                    AWE_trueGlobal.ChangeMoneyStars(AddMoneyValue[index + 3]);
                    AWE_trueGlobal.ChangeMoney(AddMoneyValue[index + 2]);
                    int index2 = index;
                    //判断是否是第一周
                    bool isFisrt = isBonusFirstWeek();
                    if (isFisrt == false)
                    {
                        index2 = index + 2;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("currentskills_2", PlayerPrefs.GetInt("currentskills_2") + AddMoneyValue[index + 1]);
                      
                    }
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "您已获得:" + EveryDayWeekBonusValue[index2];
                }
                else if (index == 4)
                {
                    // Chest 4 pays 500 stars (entry 8) and 100000 money (entry 7), plus 200 to
                    // currentskills_4 in the first week only.
                    AWE_trueGlobal.ChangeMoneyStars(AddMoneyValue[index + 4]);
                    AWE_trueGlobal.ChangeMoney(AddMoneyValue[index + 3]);
                    int index2 = index;
                    //判断是否是第一周
                    bool isFisrt = isBonusFirstWeek();
                    if (isFisrt == false)
                    {
                        index2 = index + 2;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("currentskills_4", PlayerPrefs.GetInt("currentskills_4") + AddMoneyValue[index]);
                    }
                    DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "您已获得" + EveryDayWeekBonusValue[index2] + "奖励";
                 
                }

                // The claimed flag is written after payment and read back by UpdateDailyTaskMenu
                // to swap the chest texture.
                PlayerPrefs.SetInt(CheckGoldBoxStatusPre + index, 1);
                DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyShowHideGoldTips(true, index);
                retvalue = true;
            }
        }
        // Any chest click returns true, paid or not, so Update resets the long-press count.
        if ((DailyGoldButton0.Action || DailyGoldButton1.Action || DailyGoldButton2.Action 
                                     || WeeklyGoldButton0.Action || WeeklyGoldButton1.Action))
        {
            retvalue = true;
        }
        return retvalue;
    }

    /// <summary>
    /// Reports whether any chest button is held this frame and records which one in
    /// LongKeyPressTipsIndex, checked in order so the first held button wins; if none is held the
    /// index keeps its last value. Ignored during a tip or on other tabs.
    /// </summary>
    bool isDailyGoldButtonPress()
    {
        if (isGetBonusTipsDisplaying == true || TabChangeIndex > 0)
            return false;
        if (DailyGoldButton0.Downed)
        {
            LongKeyPressTipsIndex = 0;
        }
        else if (DailyGoldButton1.Downed)
        {
            LongKeyPressTipsIndex = 1;
        }
        else if (DailyGoldButton2.Downed)
        {
            LongKeyPressTipsIndex = 2;
        }
        else if (WeeklyGoldButton0.Downed)
        {
            LongKeyPressTipsIndex = 3;
        }
        else if (WeeklyGoldButton1.Downed)
        {
            LongKeyPressTipsIndex = 4;
        }

        if (DailyGoldButton0.Downed || DailyGoldButton1.Downed || DailyGoldButton2.Downed
                                    || WeeklyGoldButton0.Downed || WeeklyGoldButton1.Downed)
        {
            return true;
        }
        return false;
    }

    //active  daily task menu
    private void DailyTaskTabButtonPress()
    {
        // Tab switches are refused while a claim tip shows, so the tip stays over the tab it was
        // raised on.
        if (isGetBonusTipsDisplaying == true)
            return;
        TabChangeIndex = 0;
        // All task items are activated, including the two tip entries, which Update hides again
        // right after this call.
        for (int i = 0; i < DailyActivity.Length; i++)
        {
            DailyActivity[i].SetActive(true);
        }
        for (int i = 0; i < DailyReport.Length; i++)
        {
            if (DailyReport[i])
                DailyReport[i].SetActive(false);
        }
        for (int i = 0; i < DailyTurn.Length; i++)
        {
            if (DailyTurn[i])
                DailyTurn[i].SetActive(false);
        }
        for (int i = 0; i < DailyReportBar.Length; i++)
        {
            Debug.Log("________________ init DailyTaskTabButtonPress");
            if (DailyReportBar[i])
                DailyReportBar[i].SetActive(false);
        }
        for (int i = 0; i < zhuanoanimage.Length; i++)
        {
            if (zhuanoanimage[i])
                zhuanoanimage[i].SetVisible(false);
        }

        for (int i = 0; i < showzhuanandes.Length; i++)
        {
            if (showzhuanandes[i])
                showzhuanandes[i].SetVisible(false);
        }
        TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[1];
        TabDailyReportButton.guiTexture.texture = TabDailyReportImage[0];
        TabDailyFortuneButton.guiTexture.texture = TabDailyTurnImage[0];
        DailyActivity[0].SetActive(true);
        DailyActivity[1].SetActive(true);
    }

    //active report menu
    private void DailyReportTabButtonPress()
    {
        // Report tab: task items off, report items and bars on, turn items and both tip image
        // arrays off.
        if (isGetBonusTipsDisplaying == true)
            return;
        TabChangeIndex = 1;
        TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[0];
        TabDailyReportButton.guiTexture.texture = TabDailyReportImage[1];
        TabDailyFortuneButton.guiTexture.texture = TabDailyTurnImage[0];
        for (int i = 0; i < DailyActivity.Length; i++)
        {
            DailyActivity[i].SetActive(false);
        }
        for (int i = 0; i < DailyReport.Length; i++)
        {
            if (DailyReport[i])
                DailyReport[i].SetActive(true);
        }
        for (int i = 0; i < DailyReportBar.Length; i++)
        {
            if (DailyReportBar[i])
                DailyReportBar[i].SetActive(true);
        }
        for (int i = 0; i < DailyTurn.Length; i++)
        {
            if (DailyTurn[i])
                DailyTurn[i].SetActive(false);
        }
        for (int i = 0; i < zhuanoanimage.Length; i++)
        {
            if (zhuanoanimage[i])
                zhuanoanimage[i].SetVisible(false);
        }
        for (int i = 0; i < showzhuanandes.Length; i++)
        {
            if (showzhuanandes[i])
                showzhuanandes[i].SetVisible(false);
        }

        // Entries 0 and 1 are switched back on after the loop turned every task item off, because
        // they are shared by all tabs.
        DailyActivity[0].SetActive(true);
        DailyActivity[1].SetActive(true);
    }

    //active turn menu
    private void DailyTurnTabButtonPress()
    {
        // Turn tab: the only handler that shows showzhuanandes.
        if (isGetBonusTipsDisplaying == true)
            return;
        TabChangeIndex = 2;
        TabDailyTaskButton.guiTexture.texture = TabDailyTaskImage[0];
        TabDailyReportButton.guiTexture.texture = TabDailyReportImage[0];
        TabDailyFortuneButton.guiTexture.texture = TabDailyTurnImage[1];
        for (int i = 0; i < DailyActivity.Length; i++)
        {
            DailyActivity[i].SetActive(false);
        }
        for (int i = 0; i < DailyReport.Length; i++)
        {
            if (DailyReport[i])
                DailyReport[i].SetActive(false);
        }
        for (int i = 0; i < DailyTurn.Length; i++)
        {
            if (DailyTurn[i])
                DailyTurn[i].SetActive(true);
        }

        for (int i = 0; i < DailyReportBar.Length; i++)
        {
            if (DailyReportBar[i])
                DailyReportBar[i].SetActive(false);
        }
        for (int i = 0; i < zhuanoanimage.Length; i++)
        {
            if (zhuanoanimage[i])
                zhuanoanimage[i].SetVisible(false);
        }

        for (int i = 0; i < showzhuanandes.Length; i++)
        {
            if (showzhuanandes[i])
                showzhuanandes[i].SetVisible(true);
        }

        DailyActivity[0].SetActive(true);
        DailyActivity[1].SetActive(true);
    }

    /// <summary>
    /// Returns 1 when the stored progress Task plus index has reached GodBoxPeakCounter[index],
    /// else 0; index must be 0 to 5. Example: Task1 at 15 with target 15 returns 1.
    /// </summary>
    private int isCurrentDailyTaskFinish(int index)
    {
        int retvalue = 0;
        int iKey = PlayerPrefs.GetInt(DailyTaskPref + index, 0);
        int counter = GodBoxPeakCounter[index];
        
        if (iKey >= counter)
        {
            retvalue = 1;
        }
        
        return retvalue;
    }

    /// <summary>
    /// Plain read with 0 for a missing key, unlike DailyGetPlayerPrefsState, which reduces the
    /// value to 0 or 1.
    /// </summary>
    private int DailyGetCurrentSaveCounter(string Savepre)
    {
       return PlayerPrefs.GetInt(Savepre, 0);
    }

    /// <summary>
    /// Counts Update frames while a tip shows and hides it once the count passes 40.
    /// </summary>
    private void DailyTimeOutHideTips()
    {
        if (isGetBonusTipsDisplaying == true)
        {
            BonusTipsShowLastTime ++;
            if (BonusTipsShowLastTime > 40)
            {
                BonusTipsShowLastTime = 0;
                isGetBonusTipsDisplaying = false;
                DailyShowHideGoldTips(false, -1);
            }
        }
    }


    /// <summary>
    /// Handles the six task claim buttons. Each finished task pays contribution points (20, 20, 20,
    /// 10, 15, 15) into today's score and into both weekly scores at once, and those scores drive
    /// the chest thresholds. Clicking an already claimed or unfinished task closes the window
    /// instead.
    /// </summary>
    private void DailyForwardButtonPress()
    {
        int index = -1;
        int counter = 0;
        // A second tip timer: on the task tab this runs each frame after DailyTimeOutHideTips,
        // with a lower limit of 20.
        if (isGetBonusTipsDisplaying == true)
        {
            BonusTipsShowLastTime++;
            if (BonusTipsShowLastTime > 20)
            {
                BonusTipsShowLastTime = 0;
                isGetBonusTipsDisplaying = false;
                DailyShowHideGoldTips(false, -1);
            }
        }

        if (ForwardButton0.Action)
        {
            index = 0;
            counter = 20;
        }
        else if (ForwardButton1.Action)
        {
            index = 1;
            counter = 20;
        }
        else if (ForwardButton2.Action)
        {
            index = 2;
            counter = 20;
        }
        else if (ForwardButton3.Action)
        {
            index = 3;
            counter = 10;
        }
        else if (ForwardButton4.Action)
        {
            index = 4;
            counter = 15;
        }
        else if (ForwardButton5.Action)
        {
            index = 5;
            counter = 15;
        }
        if (index >= 0)
        {

            //按下时先判断这个按钮是否已经领取过了
            if (DailyGetPlayerPrefsState(TotalTaskGotState + index) == 1)
            {
                if (MySelf.isVisible)
                    MySelf.SetVisible(false);
                return;
            }
            int isFinish = isCurrentDailyTaskFinish(index);
            if (isFinish == 1)
            {
                DailySetPlayerPrefsState(TotalTaskGotState + index, 1);
                int daziindex = DailyActivity.Length;
                // Example: claiming all six tasks in one day adds 20 + 20 + 20 + 10 + 15 + 15 =
                // 100, enough for all three daily chests at 30, 50 and 100.
                int iKey = PlayerPrefs.GetInt(CheckGongXianCountPre, 0);
                iKey += counter;
                PlayerPrefs.SetInt(CheckGongXianCountPre, iKey);
                iKey = PlayerPrefs.GetInt(Week1GongXianPre, 0);
                iKey += counter;
                PlayerPrefs.SetInt(Week1GongXianPre, iKey);

                iKey = PlayerPrefs.GetInt(Week2GongXianPre, 0);
                iKey += counter;
                PlayerPrefs.SetInt(Week2GongXianPre, iKey);

                DailyShowHideGoldTips(true, index);
                //set condition
                isGetBonusTipsDisplaying = true;
                daziindex = DailyActivity.Length;
                DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "您已经成功领取了" + counter + "贡献";
                DailyActivity[daziindex - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                
            }
            else
            {
                if (MySelf.isVisible)
                    MySelf.SetVisible(false);

            }
           

        }
    }

    //更新按键内容
    private void UpdateDailyTaskMenu()
    {
        // Redraws the task list and chest buttons from PlayerPrefs every frame and at init. Task n
        // uses DailyActivity 14 + 6n as its progress label and 15 + 6n as its claim button; for
        // example task 2 uses 26 and 27, task 5 uses 44 and 45.
        int baseindex = 11;
        int daziindex = 0;
        int iKey = 0;
        for (int index = 0; index < 6; index++)
        {
            iKey = DailyGetCurrentSaveCounter(DailyTaskPref + index);
            // Finished tasks hide the label and use button texture 3, or 4 once claimed;
            // unfinished ones show stored progress over the target and texture 2.
            if (isCurrentDailyTaskFinish(index) == 1)
            {
                daziindex = baseindex + index * 5 + 3 + index * 1;
                DailyActivity[daziindex].SetActive(false);
                daziindex = baseindex + index * 5 + 5 + index * 1;
                daziindex = baseindex + index * 5 + 4 + index * 1;
               
                DailyActivity[daziindex].GetComponent<AWE_guiProc_button>().guiTexture.texture = DailyTaskGoldBtn[3];
                if (DailyGetPlayerPrefsState(TotalTaskGotState + index) == 1)
                {
                    DailyActivity[daziindex].GetComponent<AWE_guiProc_button>().guiTexture.texture = DailyTaskGoldBtn[4];
                }
            }
            else
            {
                daziindex = baseindex + index * 5 + 3 + index * 1;
                DailyActivity[daziindex].GetComponent<AWE_guiProcText>().TextLANG[0] = "当前" + iKey + "/" + GodBoxPeakCounter[index];
                DailyActivity[daziindex].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                daziindex = baseindex + index * 5 + 5 + index * 1;
               
                daziindex = baseindex + index * 5 + 4 + index * 1;
                DailyActivity[daziindex].GetComponent<AWE_guiProc_button>().guiTexture.texture = DailyTaskGoldBtn[2];
            }

            // The stored claimed flag, 0 or 1, is the index into DailyTaskGoldBtn, so entries 0
            // and 1 are the unclaimed and claimed chest textures. Claimed daily chests are resized
            // and moved using offsety; index 5 matches no chest branch.
            iKey = DailyGetPlayerPrefsState(CheckGoldBoxStatusPre + index);
            if (index == 0)
            {
                DailyGoldButton0.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton0.PercentWidth =0.06f;
                    DailyGoldButton0.PercentHeight = 0.07f;
                    DailyGoldButton0.YPercentOffset = 0.18f + offsety;
                    
                }
            }
            else if (index == 1)
            {
                DailyGoldButton1.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton1.PercentWidth = 0.06f;
                    DailyGoldButton1.PercentHeight = 0.07f;
                    DailyGoldButton1.YPercentOffset = 0.18f + offsety;
                    
                }
            }
            else if (index == 2)
            {
                DailyGoldButton2.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton2.PercentWidth = 0.06f;
                    DailyGoldButton2.PercentHeight = 0.07f;
                    DailyGoldButton2.YPercentOffset = 0.18f + offsety;
                }
            }
            else if (index == 3)
            {
               
                WeeklyGoldButton0.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    WeeklyGoldButton0.YPercentOffset = -0.265f + offsety;
                }
            }
            else if (index == 4)
            {
              
                WeeklyGoldButton1.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                   
                    WeeklyGoldButton1.YPercentOffset = -0.265f + offsety;
                }
            }

        }

        // The weekly label shows Week1GongXian during the first week and Week2GongXian after it.
        if (TabChangeIndex == 0)
        {
            int todayActivity = DailyGetCurrentSaveCounter(CheckGongXianCountPre);
            DailyActivity[2].GetComponent<AWE_guiProcText>().TextLANG[0] = "今日活跃度" + todayActivity;
            DailyActivity[2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

            int value = DailyGetCurrentSaveCounter(Week1GongXianPre);
            if (!isBonusFirstWeek())
            {
                value = DailyGetCurrentSaveCounter(Week2GongXianPre);
            }
            DailyActivity[DailyActivity.Length - 7].GetComponent<AWE_guiProcText>().TextLANG[0] = "本周活跃度" + value;
            DailyActivity[DailyActivity.Length - 7].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

            // The bar at DailyActivity[3] is sized by bands of today's score: 0, 1 to 20, 21 to
            // 29, 30 to 49, exactly 50, 51 to 99, and 100 or more. Example: a score of 45 falls in
            // the 30 to 49 band and gets width 0.27.
            if (todayActivity == 0)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.01f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = 0.016f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.508f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.17f + offsety;
            }
            else if (todayActivity <= 20)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.06f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = 0.016f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.482f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.17f + offsety;
            }
            else if (todayActivity < 30)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.09f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = 0.016f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.465f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.17f + offsety;
            }
            else if (todayActivity < 50)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.27f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.34f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.173f + offsety;
            }
            else if (todayActivity == 50)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.31f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.30f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.173f + offsety;
            }
            else if (todayActivity < 100)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.45f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.12f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.173f + offsety;
            }
            else if (todayActivity >= 100)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.598f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = 0.19f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.173f + offsety;
            }

        }

    }

    //更新按键内容
    private void UpdateDailyReportMenu()
    {
        // Runs only on the report tab. For the selected extra-reward tab it sets the prize image
        // and texts, and gives the claim button at DailyReport[Length-5] texture 8 when the reward
        // is unclaimed and the counter has reached its day (5, 11, 18 or 27), otherwise texture 9.
        if (TabChangeIndex == 1)
        {
            int baseindex = 5;
            int lastMonthState = PlayerPrefs.GetInt(MonthDailyBonusPre + baseindex, 0);
            int counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
            if (ReportMenuTabIndex == 0)//countrymenu
            {
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[0];
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "英格兰";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "100";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

                int day30counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
                int state = PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex, 0);
                if (state == 0 && day30counter >= 5)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[8];
                }
                else
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[9];
                }

            }
            else if (ReportMenuTabIndex == 1)
            {
                DailyReport[DailyReport.Length - 2].SetActive(true);
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[2];

                int day30counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
                int state = PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex, 0);
                if (state == 0 && day30counter >= 11)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[8];
                }
                else
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[9];
                }
            }
            else if (ReportMenuTabIndex == 2)
            {
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "300";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[3];
                int day30counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
                int state = PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex, 0);
                if (state == 0 && day30counter >= 18 )
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[8];
                }
                else
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[9];
                }
            }
            else if (ReportMenuTabIndex == 3)
            {
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[1];
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "德国";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "500";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

                int day30counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
                int state = PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex, 0);
                if (state == 0 && day30counter >= 27)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[8];
                }
                else
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().guiTexture.texture = this.ReportBottomTabImage[9];
                }
            }

            // Claimed days get the claimed texture and a 0.055 size; unclaimed ones are not
            // touched here, so they keep the look set in InitGameTask.
            for (int i = 0; i < 30; i++)
            {
                int state = DailyGetPlayerPrefsState(MonthDailyBonusPre + (i+1));
                if (state == 1)
                {

                    DailyReportMenuButton[i].guiTexture.texture = DailyReportGoldBtn[1];

                    DailyReportMenuButton[i].GetComponent<AWE_guiProc_button>().PercentHeight = 0.055f;
                    DailyReportMenuButton[i].GetComponent<AWE_guiProc_button>().PercentWidth = 0.055f;
                }
            }

        }
    }

    /// <summary>
    /// Redraws the task chests and the report tab's claim button; on the report tab it enables or
    /// disables that button rather than swapping its texture.
    /// </summary>
    void UpdateTaskState()
    {
        int baseindex = 11;
        int daziindex = 0;
        for (int index = 0; index < 6; index++)
        {
            string valueReward = DailyTaskPref;
            valueReward = DailyTaskPref + index;
            TotalTaskFlag[index] = 0;
            int iKey = PlayerPrefs.GetInt(valueReward, 0);
            TotalTaskFlag[index] = 1;

            if (TotalTaskFlag[index] == 1)
            {
                daziindex = baseindex + index * 5 + 3 + index * 1;
                DailyActivity[daziindex].SetActive(false);
                daziindex = baseindex + index * 5 + 5 + index * 1;
                daziindex = baseindex + index * 5 + 4 + index * 1;
              
                DailyActivity[daziindex].GetComponent<AWE_guiProc_button>().guiTexture.texture = DailyTaskGoldBtn[3];
            }
            else
            {
                daziindex = baseindex + index * 5 + 3 + index * 1;
                
                DailyActivity[daziindex].GetComponent<AWE_guiProcText>().TextLANG[0] = "当前" + iKey + "/" + GodBoxPeakCounter[index];
                DailyActivity[daziindex].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                daziindex = baseindex + index * 5 + 5 + index * 1;
                daziindex = baseindex + index * 5 + 4 + index * 1;
                DailyActivity[daziindex].GetComponent<AWE_guiProc_button>().guiTexture.texture = DailyTaskGoldBtn[2];
            }

            // Same chest drawing as UpdateDailyTaskMenu, but claimed weekly chests are moved to
            // -0.265 without offsety.
            iKey = DailyGetPlayerPrefsState(CheckGoldBoxStatusPre + index);
            if (index == 0)
            {
                DailyGoldButton0.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton0.PercentWidth = 0.06f;
                    DailyGoldButton0.PercentHeight = 0.07f;
                    DailyGoldButton0.YPercentOffset = 0.18f + offsety;
                }
            }
            else if (index == 1)
            {
                DailyGoldButton1.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton1.PercentWidth = 0.06f;
                    DailyGoldButton1.PercentHeight = 0.07f;
                    DailyGoldButton1.YPercentOffset = 0.18f + offsety;
                }
            }
            else if (index == 2)
            {
                DailyGoldButton2.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    DailyGoldButton2.PercentWidth = 0.06f;
                    DailyGoldButton2.PercentHeight = 0.07f;
                    DailyGoldButton2.YPercentOffset = 0.18f + offsety;
                }
            }
            else if (index == 3)
            {

                WeeklyGoldButton0.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    WeeklyGoldButton0.YPercentOffset = -0.265f;
                }
            }
            else if (index == 4)
            {
                WeeklyGoldButton1.guiTexture.texture = DailyTaskGoldBtn[iKey];
                if (iKey == 1)
                {
                    WeeklyGoldButton1.YPercentOffset = -0.265f;
                }
            }

        }

        // Bar bands here are below 30, 30 to 49, 50 to 99, and 100 or more.
        if (TabChangeIndex == 0)
        {
            int todayActivity = PlayerPrefs.GetInt(CheckGongXianCountPre, 0);
            DailyActivity[2].GetComponent<AWE_guiProcText>().TextLANG[0] = "今日活跃度" + todayActivity;
            DailyActivity[2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

            if (todayActivity < 30)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.09f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = 0.01f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.465f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.171f + offsety;
            }
            else if (todayActivity < 50)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.27f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.34f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.172f;
            }
            else if (todayActivity < 100)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.45f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = -0.12f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.172f;
            }
            else if (todayActivity >= 100)
            {
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentWidth = 0.598f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().PercentHeight = -0.014f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().alignHorizontal = 0.19f;
                DailyActivity[3].GetComponent<AWE_guiProc_image>().YPercentOffset = 0.172f;
            }

        }
        if (TabChangeIndex == 1)
        {
            baseindex = 5;
            int lastMonthState = PlayerPrefs.GetInt(MonthDailyBonusPre + baseindex, 0);
            int counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
            // The claim button is disabled once the flag for that tab's day is set
            // (MonthDailyBonusPre5, 11, 18 or 27) or while the counter is short of that day; tab 0
            // instead disables it only when day 5 is claimed and the counter is at least 5.
            if (ReportMenuTabIndex == 0)//countrymenu
            {
                if (lastMonthState == 1 && counter >= 5)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                }
                else
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = true;
                }
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[0];
                DailyReport[DailyReport.Length - 2].SetActive(false);
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "100";

                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
            }
            else if (ReportMenuTabIndex == 1)
            {
                baseindex = 11;
                lastMonthState = PlayerPrefs.GetInt(MonthDailyBonusPre + baseindex, 0);

                if (lastMonthState == 1)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                }
                else
                {
                    if (counter >= 11)
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = true;
                    }
                    else
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                    }
                }

                DailyReport[DailyReport.Length - 2].SetActive(true);
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[2];
            }
            else if (ReportMenuTabIndex == 2)
            {
                DailyReport[DailyReport.Length - 2].SetActive(true);
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().TextLANG[0] = "200";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "300";
                DailyReport[DailyReport.Length - 2].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[3];

                baseindex = 18;
                lastMonthState = PlayerPrefs.GetInt(MonthDailyBonusPre + baseindex, 0);

                if (lastMonthState == 1)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                }
                else
                {
                    if (counter >= 18)
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = true;
                    }
                    else
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                    }
                }
                
            }
            else if (ReportMenuTabIndex == 3)
            {
                DailyReport[DailyReport.Length - 4].GetComponent<AWE_guiProc_image>().guiTexture.texture = Days30ExtraBonusImage[1];
                DailyReport[DailyReport.Length - 2].SetActive(false);
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "500";
                DailyReport[DailyReport.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();

                baseindex = 5 + 22;
                lastMonthState = PlayerPrefs.GetInt(MonthDailyBonusPre + baseindex, 0);

                if (lastMonthState == 1)
                {
                    DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                }
                else
                {
                    if (counter >= 27)
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = true;
                    }
                    else
                    {
                        DailyReport[DailyReport.Length - 5].GetComponent<AWE_guiProc_button>().Enabled = false;
                    }
                }
               
            }

            // Claimed days get the claimed texture at 0.08 size here, larger than the 0.055 used
            // by UpdateDailyReportMenu.
            for (int i = 0; i < 30; i++)
            {

                int iKey = DailyGetPlayerPrefsState(MonthDailyBonusPre + (i+1));
                if (iKey == 1)
                {

                    DailyReportMenuButton[i].guiTexture.texture = DailyReportGoldBtn[1];

                    DailyReportMenuButton[i].GetComponent<AWE_guiProc_button>().PercentHeight = 0.08f;
                    DailyReportMenuButton[i].GetComponent<AWE_guiProc_button>().PercentWidth = 0.08f;

                }
            }
        }

    }




    /// <summary>
    /// Starts a spin of DailyTurn[2]: picks an integer speed from 100 to 499 (the int overload of
    /// Random.Range excludes the maximum), subtracts mDelta and turns the panel once about the
    /// negative z axis by speed times frame time. Example: speed 300 becomes 299.5, so at 0.02 s
    /// per frame this call turns it 5.99 degrees.
    /// </summary>
    void TurnMenudButtonCallback(int index)
    {
        Debug.Log(" ___________ TurnMenudButtonCallback");
        mInitSpeed = Random.Range(100, 500);
        TurnisRunning = true;
        mRoolPanel = this.DailyTurn[2].transform;
        //initial part
        mInitSpeed = mInitSpeed - mDelta;
        DailyTurn[2].transform.Rotate(new Vector3(0, 0, -1) * mInitSpeed * Time.deltaTime);
    }

    /// <summary>
    /// btnIndex follows the DailyReportMenuButton array: 34 claims the selected tab's extra reward,
    /// 30 to 33 select tabs 0 to 3, and 0 to 29 claim day btnIndex + 1.
    /// </summary>
    void DailyReportMenudButtonCallback(int btnIndex)
    {
        if (btnIndex == 34)
        {
            bool isChangeAnimation = false;
            int iKey = PlayerPrefs.GetInt(Report30DaysCounter, 1);
            int state = PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex, 0);
            string dziTips = "获得英格兰队服和100球币";
            // Each extra reward needs its day count and an unclaimed TotalReportGotState flag for
            // the tab. Tabs 0 and 3 unlock FlagStoreFreemium 8 or 12, set CountrySelectedTeam1 to
            // that number and save through A_menu_map.SAVE(); tabs 1 and 2 add 200 to
            // currentskills_5 or currentskills_10. Stars paid are 100, 200, 300 and 500.
            if (ReportMenuTabIndex == 0 && iKey >= 5 && state == 0)
            {
                PlayerPrefs.SetInt(TotalReportGotState + ReportMenuTabIndex, 1);
                Debug.Log("________________________ 领取5天额外奖励  state=" + PlayerPrefs.GetInt(TotalReportGotState + ReportMenuTabIndex));

                AWE_trueGlobal.FlagStoreFreemium[8] = true;
                AWE_trueGlobal.ChangeMoneyStars(100);

                AWE_trueGlobal.CountrySelectedTeam1 = 8;
                A_menu_map.SAVE();
                isChangeAnimation = true;
            }
            else if (ReportMenuTabIndex == 1 && iKey >= 11 && state == 0)
            {
                dziTips = "获得200障碍物和200球币";
                PlayerPrefs.SetInt(TotalReportGotState + ReportMenuTabIndex, 1);
                Debug.Log("________________________ 领取11天额外奖励");
                int tmpvalue = PlayerPrefs.GetInt("currentskills_5");
                tmpvalue += 200;

                PlayerPrefs.SetInt("currentskills_5", tmpvalue);
                AWE_trueGlobal.ChangeMoneyStars(200);
                isChangeAnimation = true;
            }
            else if (ReportMenuTabIndex == 2 && iKey >= 18 && state == 0)
            {
                dziTips = "获得200火墙和300球币";
                PlayerPrefs.SetInt(TotalReportGotState + ReportMenuTabIndex, 1);
                Debug.Log("________________________ 领取18天额外奖励");
                int tmpvalue = PlayerPrefs.GetInt("currentskills_10");
                tmpvalue += 200;
                PlayerPrefs.SetInt("currentskills_10", tmpvalue);
                AWE_trueGlobal.ChangeMoneyStars(300);
                isChangeAnimation = true;
            }
            else if (ReportMenuTabIndex == 3 && iKey >= 27 && state == 0)
            {
                dziTips = "获得德国队服和500球币";
                PlayerPrefs.SetInt(TotalReportGotState + ReportMenuTabIndex, 1);
                Debug.Log("________________________ 领取27天额外奖励");
                AWE_trueGlobal.FlagStoreFreemium[12] = true;
                AWE_trueGlobal.ChangeMoneyStars(500);

                AWE_trueGlobal.CountrySelectedTeam1 = 12;
                A_menu_map.SAVE();
                isChangeAnimation = true;
            }


            // A successful claim puts its text in the shared tip and restarts the tip timer.
            if (isChangeAnimation == true)
            {
                isChangeAnimation = false;
                isGetBonusTipsDisplaying = true;
                BonusTipsShowLastTime = 0;
                DailyActivity[DailyActivity.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = dziTips;
                DailyActivity[DailyActivity.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                DailyShowHideGoldTips(true, 0);
            }


        }
        else
        {
            // Tab buttons set ReportMenuTabIndex; day buttons leave it unchanged and only redraw
            // the tab strip.
            if (btnIndex >= 30)
            {
                ReportMenuTabIndex = (btnIndex - 30);
            }
            // DailyReport 33 to 36 form the tab strip: the selected tab gets texture 0, 2, 4 or 6
            // and the others 1, 3, 5 or 7 in the same order.
            if (ReportMenuTabIndex == 0)
            {
                DailyReport[33].guiTexture.texture = ReportBottomTabImage[0];
                DailyReport[34].guiTexture.texture = ReportBottomTabImage[3];
                DailyReport[35].guiTexture.texture = ReportBottomTabImage[5];
                DailyReport[36].guiTexture.texture = ReportBottomTabImage[7];
            }
            else if (ReportMenuTabIndex == 1)
            {
                DailyReport[33].guiTexture.texture = ReportBottomTabImage[1];
                DailyReport[34].guiTexture.texture = ReportBottomTabImage[2];
                DailyReport[35].guiTexture.texture = ReportBottomTabImage[5];
                DailyReport[36].guiTexture.texture = ReportBottomTabImage[7];
            }
            else if (ReportMenuTabIndex == 2)
            {
                DailyReport[33].guiTexture.texture = ReportBottomTabImage[1];
                DailyReport[34].guiTexture.texture = ReportBottomTabImage[3];
                DailyReport[35].guiTexture.texture = ReportBottomTabImage[4];
                DailyReport[36].guiTexture.texture = ReportBottomTabImage[7];
            }
            else if (ReportMenuTabIndex == 3)
            {
                DailyReport[33].guiTexture.texture = ReportBottomTabImage[1];
                DailyReport[34].guiTexture.texture = ReportBottomTabImage[3];
                DailyReport[35].guiTexture.texture = ReportBottomTabImage[5];
                DailyReport[36].guiTexture.texture = ReportBottomTabImage[6];
            }

            // For tab buttons 30 to 33 this reads MonthDailyBonusPre31 to 34, and the btnIndex <
            // 30 test below keeps them from paying.
            int day30counter = PlayerPrefs.GetInt(Report30DaysCounter, 1);
            int state = PlayerPrefs.GetInt(MonthDailyBonusPre + (btnIndex + 1), 0);
            Debug.Log(" ___________ index=" + btnIndex + " dayIndex=" + day30counter + " BonusStatus=" + state);
            // Day btnIndex + 1 pays only if unclaimed and the 30-day counter has reached it.
            // Example: btnIndex 7 needs a counter of at least 8 and pays 20000 money and 100
            // stars, index 7 of the two tables below.
            if (state == 0 && day30counter >= (btnIndex + 1))
            {
                int[] ButtonValue = {10000,10000,10000,10000,10000,10000, 
						             20000,20000,20000,20000,20000,20000,
						             30000,30000,30000,30000,30000,30000,
						             40000,40000,40000,40000,40000,40000,
						             50000,50000,50000,50000,50000,50000};
                //球币部分
				int[] StarsButtonValue = {50,50,50,50,50,50,		
		                                  100,100,100,100,100,100,
	                                      150,150,150,150,150,150,
			                              200,200,200,200,200,200,
			                              300,300,300,300,300,300};
                if (btnIndex < 30)
                {
                    Debug.Log(" ___________ 领取");
                    PlayerPrefs.SetInt(MonthDailyBonusPre + (btnIndex + 1), 1);
                    AWE_trueGlobal.ChangeMoney(ButtonValue[btnIndex]);
                    AWE_trueGlobal.ChangeMoneyStars(StarsButtonValue[btnIndex]);
                    isGetBonusTipsDisplaying = true;
                    BonusTipsShowLastTime = 0;
                    DailyActivity[DailyActivity.Length - 1].GetComponent<AWE_guiProcText>().TextLANG[0] = "恭喜你获得" + Days30BonusTip[btnIndex];
                    DailyActivity[DailyActivity.Length - 1].GetComponent<AWE_guiProcText>().Refreh_Text_Lang();
                    DailyShowHideGoldTips(true, 0);
                }
            }
        }
    }


    private bool isPause = true;

    /// <summary>
    /// Spin speed set by TurnMenudButtonCallback; mDelta is subtracted from it once per call.
    /// </summary>
    private float mInitSpeed;
    private Transform mRoolPanel;
    /// <summary>
    /// Chest index held this frame, or -1 once Update has written its tip text.
    /// </summary>
    private int LongKeyPressTipsIndex = -1;
    /// <summary>
    /// Shift added to layout in InitGameTask and to claimed chest positions; Update sets it back to
    /// 0.02 each frame on the task tab.
    /// </summary>
    private float offsety = 0.02f;
    private float mDelta = 0.5f;
    /// <summary>
    /// Created with six entries in InitGameTask and written by UpdateTaskState.
    /// </summary>
    public int[] TotalTaskFlag;
    /// <summary>
    /// Task targets; null until Awake has run InitGameTask.
    /// </summary>
    private int[] GodBoxPeakCounter;
    private int[] AddMoneyValue;
    private string[] EveryDayWeekBonusValue;
    private string[] Days30BonusTip;
    private int[] Days30BonusValue;
    System.DateTime DailyTaskTimer;

    // Main Page 
    public GameObject[] DailyActivity;
    /// <summary>
    /// Entries 2 to 31 are the day buttons and 33 to 41 the tab strip and prize row; the entries at
    /// Length-5, Length-4, Length-2 and Length-1 hold the claim button, prize image and two texts,
    /// all read from the end.
    /// </summary>
    public GameObject[] DailyReport;
    public GameObject[] DailyTurn;
    /// <summary>
    /// One bar per day, indexed like the day buttons, active only on the report tab.
    /// </summary>
    public GameObject[] DailyReportBar;
    /// <summary>
    /// Index 34 is the extra-reward claim, 30 to 33 the tabs and 0 to 29 the days.
    /// </summary>
    public AWE_guiProc_button[] DailyReportMenuButton;
    public AWE_guiProc_button[] TurnMenuButton;


    //daily menu button
    public AWE_guiProc_button DailyGoldButton0;
    /// <summary>
    /// Daily chests open at 30, 50 and 100 activity; the weekly chests, indices 3 and 4, at 500 and
    /// 700.
    /// </summary>
    public AWE_guiProc_button DailyGoldButton1;
    public AWE_guiProc_button DailyGoldButton2;
    public AWE_guiProc_button WeeklyGoldButton0;
    public AWE_guiProc_button WeeklyGoldButton1;

    /// <summary>
    /// Button n claims task n, whose keys are Task plus n and TotalTaskGotState plus n.
    /// </summary>
    public AWE_guiProc_button ForwardButton0;
    public AWE_guiProc_button ForwardButton1;
    public AWE_guiProc_button ForwardButton2;
    public AWE_guiProc_button ForwardButton3;
    public AWE_guiProc_button ForwardButton4;
    public AWE_guiProc_button ForwardButton5;
    // 上面的菜单
    public AWE_guiProc_button TabDailyReportButton;
    public AWE_guiProc_button TabDailyTaskButton;
    public AWE_guiProc_button TabDailyFortuneButton;

    //最下面Tab按
    public AWE_guiProc_button TabBottomButton0;
    public AWE_guiProc_button TabBottomButton1;
    public AWE_guiProc_button TabBottomButton2;
    public AWE_guiProc_button TabBottomButton3;
    public AWE_guiProc_button TabBottomButton4;


    /// <summary>
    /// Each tab image array holds the unselected look at 0 and the selected one at 1.
    /// </summary>
    public Texture[] TabDailyTaskImage;
    public Texture[] TabDailyReportImage;
    public Texture[] TabDailyTurnImage;
    /// <summary>
    /// Entries 0 and 1 are chosen by a chest's claimed flag; 2, 3 and 4 are the task button for
    /// unfinished, finished and claimed.
    /// </summary>
    public Texture[] DailyTaskGoldBtn;
    public Texture[] DailyReportGoldBtn;
    public Texture[] Days30ExtraBonusImage;
    /// <summary>
    /// Entries 0 to 7 are the tab strip textures; 8 and 9 are the claim button's ready and
    /// not-ready textures.
    /// </summary>
    public Texture[] ReportBottomTabImage;
    public Texture[] TurnMenuAllImage;

    /// <summary>
    /// Frames of chest holding counted by Update; from 10 the reward tip shows.
    /// </summary>
    public int checkKeyDownCount = 0;
    public int showtipscounter = 0;
    // dailytask 键
    string FirstTimeStartGamePre = "FirstTime";
    /// <summary>
    /// goldBox plus chest index 0 to 4 holds 1 once that chest is claimed.
    /// </summary>
    string CheckGoldBoxStatusPre = "goldBox";
    /// <summary>
    /// Today's activity score; the two weekly scores are fed by the same task claims but cleared on
    /// different rollovers.
    /// </summary>
    string CheckGongXianCountPre = "GongXian";
    string Week1GongXianPre = "Week1GongXian";
    string Week2GongXianPre = "Week2GongXian";

    /// <summary>
    /// Suffixed with a day number 1 to 30; 1 means that day's reward was claimed.
    /// </summary>
    string MonthDailyBonusPre = "MonthDailyBonusPre";
    //一个月30天领取情况
    string Report30DaysCounter = "Report30DaysCounter";

    /// <summary>
    /// Suffixed with a task index 0 to 5 for claimed tasks; TotalReportGotState takes the
    /// extra-reward tab 0 to 3.
    /// </summary>
    string TotalTaskGotState = "TotalTaskGotState";
    string TotalReportGotState = "TotalReportGotState";
    string WeekTimeStartGamePre = "WeekTime";
    /// <summary>
    /// Task plus 0 to 5 holds each task's progress, compared with GodBoxPeakCounter; this class
    /// only resets it to 0.
    /// </summary>
    string DailyTaskPref = "Task";

    /// <summary>
    /// Saved date for rollover detection, written by InitGameTask and WriteNewNextTimePeak.
    /// </summary>
    string SaveTimeYear = "SaveTimeYear";
    string SaveTimeMonth = "SaveTimeMonth";
    string SaveTimeDay = "SaveTimeDay";
    string SaveTimeHour = "SaveTimeHour";
    string SaveTimeMin = "SaveTimeMin";
    string SaveTimeSecond = "SaveTimeSecond";
    /// <summary>
    /// Rollovers since the current two-week cycle began, stored as 0 to 14.
    /// </summary>
    string WeekDaysCounter = "WeekDaysCounter";
    //第一周是改变时间的数据在7天之后开始请0
    string isPassedFirstWeeks = "isPassedFirstWeeks";

    string DailyTurnChanceCounter = "DailyTurnChanceCounter";
    string DailyTurnOnTimer = "DailyTurnOnTimer";

    /// <summary>
    /// 0 task tab, 1 report tab, 2 turn tab.
    /// </summary>
    int TabChangeIndex = 0;
	/// <summary>
	/// Selected extra-reward tab 0 to 3, set by report buttons 30 to 33.
	/// </summary>
	int ReportMenuTabIndex = 0;
    bool TurnisRunning = false;
    /// <summary>
    /// True while a claim tip is up; blocks tab switches and chest input until a timer clears it.
    /// </summary>
    bool isGetBonusTipsDisplaying = false;
    /// <summary>
    /// Frames the current tip has been shown, reset whenever a new tip starts.
    /// </summary>
    int BonusTipsShowLastTime = 0;

}
