// Level 2 (the map) as the example builds it, driven through AWE's pointer input: level points, planets, briefing,
// mode picker, ability book, unlocking, starting a match, achievements, and the ability inventory across levels.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests drive the map through Play's clicks and pointer calls. They read back the AWE_trueGlobal
/// statics and the PlayerPrefs keys, with the globals set in Play.Level's setup.
/// </summary>
public class MapTests
{
    // Campaign levels 0..last-1 won (one star), level last open.
    static void Campaign(int last)
    {
        // In LevelsGRID, as these tests use it, 0 is locked, 1 open, 2 won with one star and 3 won
        // with two stars; 5 and 6 are a special level's locked and unlocked states.
        for (int i = 0; i < last; i++) AWE_trueGlobal.LevelsGRID[i] = 2;
        AWE_trueGlobal.LevelsGRID[last] = 1;
    }

    /// <summary>
    /// The clickable button is the first child of the object named A_Levelpoint plus the point's
    /// index.
    /// </summary>
    static AWE_guiProc_button Point(int i) => Play.Find("A_Levelpoint" + i).transform.GetChild(0).GetComponent<AWE_guiProc_button>();

    static string Shown(AWE_guiProcText t) => t.guiText.text;

    /// <summary>
    /// Writes the per-ability inventory key directly, the same key the unlock tests read back.
    /// </summary>
    static void Charges(int ability, int count) => PlayerPrefs.SetInt("currentskills_" + ability, count);

    [Fact]
    public void ANewPlayerFreshFromTheTutorialPicksOwnedAbilitiesInTheBookAndStartsLevelOne()
    {
        // A new player: Play and then Campaign lead into the tutorial, level 3, whose pages are
        // clicked through one per frame.
        Play.Level(1);
        var menu = Play.Find<A_MainMenuProc>();
        Play.Click(menu.PlayButton);
        Play.Click(menu.CampaignButton);
        Play.Frames(2);
        Assert.Equal(3, Application.loadedLevel);                 // the tutorial
        var tut = Play.Find<Tutorial>();
        for (int i = 1; i < Tutorial.Tutorialtext.Length; i++) { Play.Click(tut.next); Play.Frames(1); }
        // Allows up to 125 s at 30 frames a second for the tutorial to finish on its own. It must
        // end on the map (level 2) and store 2 in currenttutorial.
        for (int i = 0; i < 125 * 30 && Application.loadedLevel == 3; i++) Play.Frames(1);   // to its end
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("currenttutorial"));
        Play.Seconds(2);

        Play.Click(Point(0));
        var mission = Play.Find<ShowMission>();
        Assert.True(mission.showmission.isVisible);
        Play.Click(mission.openskill);
        var book = Play.Find<AbilsWindow>();
        Assert.True(book.AbilListWindow.isVisible);
        // A new player owns the first two abilities: each pick fills a slot with 5 charges, and no
        // buy window opens.
        Play.Click(book.AbilsListButtons[0]);
        Play.Click(book.AbilsListButtons[1]);
        Assert.False(book.UI_window_buyabils.isVisible);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCount7[1]);
        Play.NoErrors();

        // Starting from the book loads the match for point 0 and copies slot 0's 5 charges into
        // the on-start count.
        Play.Click(book.startgame);
        Play.Frames(1);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(0, A_menu_map.PointSelected_curr);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0]);
    }

    [Fact]
    public void OpenLevelsGetEnabledPointsLockedOnesDoNotAndTheLastOpenIsSelected()
    {
        Play.Level(2, () =>
        {
            // Points 0 to 30 are won and 31 is open. Point 4 is then set to locked-special, 5 to
            // its unlocked state, and 32 to locked.
            Campaign(31);
            AWE_trueGlobal.LevelsGRID[4] = 5;    // locked (special)
            AWE_trueGlobal.LevelsGRID[5] = 6;    // its unlocked state
            AWE_trueGlobal.LevelsGRID[32] = 0;
        });
        for (int i = 0; i < 60; i++)
        {
            int g = AWE_trueGlobal.LevelsGRID[i];
            // Each point is compared with its actual grid value, so the defaults past 32 need not
            // be known: a point is enabled unless its value is 0 or 5.
            Assert.Equal(g != 0 && g != 5, Point(i).Enabled);
        }
        // The last open point, 31, is selected, and it lies on planet 1.
        Assert.Equal(31, A_MapPoints.PointSelected);
        Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
        Assert.False(Play.Find("A_Levelpoint7").transform.GetChild(1).gameObject.activeSelf);

        // A click on a locked point opens nothing.
        Play.Seconds(2);
        // Point 32 is locked, so the click leaves the briefing closed and 31 selected.
        Play.Click(Point(32));
        Assert.False(Play.Find<ShowMission>().showmission.isVisible);
        Assert.Equal(31, A_MapPoints.PointSelected);
        Play.NoErrors();
    }

    [Fact]
    public void ASwipeEndingOnALevelPointDoesNotOpenItsBriefing()
    {
        Play.Level(2, () => Campaign(3));
        Play.Seconds(2);
        var p = Point(2).transform.position;
        // Point positions are screen fractions, so they are scaled to pixels. The pointer is
        // pressed 60 px left of the point, dragged onto it and released there, which must not
        // count as a tap.
        float x = p.x * Screen.width, y = p.y * Screen.height;
        Input.SetPointer(x - 60, y, true);
        Play.Frames(1);
        Input.SetPointer(x, y, true);
        Play.Frames(1);
        Input.SetPointer(x, y, false);
        Play.Frames(2);
        Assert.False(Play.Find<ShowMission>().showmission.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void PlanetArrowsTurnThePlanetsAndSelectTheLastOpenLevelOfEach()
    {
        // Points 0 to 34 are won, 35 is open and planet 1 is opened, so the map starts on planet
        // 1.
        Play.Level(2, () => { Campaign(35); AWE_trueGlobal.PlanetsOpen[1] = true; });
        var rotor = Play.Find<PlanetRotor>();
        Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
        Play.Click(rotor.PlanetPrev);
        Assert.Equal(0, AWE_trueGlobal.PlanetSelectedInSpace);
        // Going back to planet 0 selects its last open point, 29, and makes it the map's target. 2
        // s later planet 0 must be within 0.2 of the centre.
        Assert.Equal(29, A_MapPoints.PointSelected);
        Assert.Same(Play.Find("A_Levelpoint29"), A_MapPoints.targObj);
        Play.Seconds(2);
        Assert.True(rotor.Planets[0].transform.position.magnitude < 0.2f);

        // Round to planet 3, where nothing is open: the selection stays.
        Play.Click(rotor.PlanetPrev);
        // Previous from planet 0 wraps to planet 3; nothing is open there, so the selection stays
        // at 29. Two Nexts then go 3 → 0 → 1, which selects 35 again.
        Assert.Equal(3, AWE_trueGlobal.PlanetSelectedInSpace);
        Assert.Equal(29, A_MapPoints.PointSelected);
        Play.Click(rotor.PlanetNext);
        Play.Click(rotor.PlanetNext);
        Assert.Equal(1, AWE_trueGlobal.PlanetSelectedInSpace);
        Assert.Equal(35, A_MapPoints.PointSelected);
        Play.NoErrors();
    }

    [Fact]
    public void AtTheStartOfTheCampaignThePlanetArrowsStayHidden()
    {
        // With only levels 0 and 1 won, both arrows must be hidden after two frames.
        Play.Level(2, () => Campaign(2));
        Play.Frames(2);
        var rotor = Play.Find<PlanetRotor>();
        Assert.False(rotor.PlanetPrev.GetComponent<AWE_gui>().Visible);
        Assert.False(rotor.PlanetNext.GetComponent<AWE_gui>().Visible);
        Play.NoErrors();
    }

    [Fact]
    public void ClickingALevelOpensItsBriefingWithItsGoalsAndSetsTheMatchTargets()
    {
        // Grid value 3 at index 2: that level was won with two stars.
        Play.Level(2, () => { Campaign(3); AWE_trueGlobal.LevelsGRID[2] = 3; });
        Play.Seconds(2);
        Play.Click(Point(2));
        Play.Frames(1);
        var mission = Play.Find<ShowMission>();
        Assert.True(mission.showmission.isVisible);
        Assert.Equal(2, A_MapPoints.PointSelected);
        Assert.Equal(2, A_menu_map.PointSelected_curr);
        Assert.Same(Play.Find("A_Levelpoint2"), A_MapPoints.targObj);
        // Level 3 (index 2) is a "win with this score" level: 2:1.
        Assert.Equal(1, AWE_trueGlobal.GameModeType);
        Assert.Equal(2, AWE_trueGlobal.team1_TargPoints);
        Assert.Equal(1, AWE_trueGlobal.team2_TargPoints);
        Assert.Equal(500, AWE_trueGlobal.team1_TargSmall1);
        // The briefing numbers levels from 1, so index 2 shows as "3". Its goal text is also
        // stored in WinMission.
        Assert.Equal("3", Shown(mission.levels));
        Assert.Contains("2:1", Shown(mission.des1));
        Assert.Equal(Shown(mission.des1), AWE_trueGlobal.WinMission);
        // Won with two stars: two lit.
        Assert.Same(mission.texturestar[1], mission.stars[1].texture);
        Assert.Same(mission.texturestar[0], mission.stars[2].texture);
        // The map's points hide while the briefing shows; closing it brings them back.
        Play.Frames(2);
        // Point 3 is checked hidden two frames after the briefing opens, and shown again once the
        // briefing closes.
        Assert.False(Point(3).GetComponent<AWE_gui>().Visible);
        Play.Click(mission.close);
        Assert.False(mission.showmission.isVisible);
        Assert.True(Point(3).GetComponent<AWE_gui>().Visible);
        Play.NoErrors();
    }

    [Fact]
    public void TheModePickerSetsTheGameModeOutsideTheCampaignOnly()
    {
        // MapMenuMode 1 is outside the campaign. The picker's buttons are taken in child order,
        // and each one tried here sets GameModeType to its own index.
        Play.Level(2, () => AWE_trueGlobal.MapMenuMode = 1);
        var picker = Play.Find<SelectMatchMode>();
        var buttons = picker.GetComponentsInChildren<AWE_guiProc_button>();
        Play.Click(buttons[2]);
        Assert.Equal(2, AWE_trueGlobal.GameModeType);
        // Only the last pressed button stays on.
        Assert.True(buttons[2].State);
        Assert.False(buttons[0].State);
        Play.Click(buttons[3]);
        Assert.Equal(3, AWE_trueGlobal.GameModeType);
        // Mode 3 also hides the level points.
        Assert.False(Point(0).GetComponent<AWE_gui>().Visible);
        // Exact score: a target score is drawn, team 1 ahead (never 0:0, which the kick-off would already reach).
        Play.Click(buttons[1]);
        Play.Frames(1);
        Assert.Equal(1, AWE_trueGlobal.GameModeType);
        Assert.True(AWE_trueGlobal.team1_TargPoints > AWE_trueGlobal.team2_TargPoints);
        // Exit leads back to the main menu.
        Play.Click(Play.Find<AbilsWindow>().ExitButton);
        Play.Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Play.NoErrors();

        // Back in the campaign with Campaign(1), the picker object exists but is inactive; it is
        // found by name among Engine.SceneObjects.
        Play.Level(2, () => Campaign(1));
        Assert.False(System.Array.Find(Engine.SceneObjects(), g => g.name == "SelectMatchMode").activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void PickingAnOwnedAbilityMovesItsChargesIntoASlotAndUsesAPoint()
    {
        // Nine points; abilities 0 to 7 are owned with 12 charges each, except ability 1 with only
        // 3.
        Play.Level(2, () =>
        {
            AWE_trueGlobal.MapMenuMode = 1;
            AWE_trueGlobal.OpenedAbilPoints = 9;
            for (int i = 0; i < 8; i++) { AWE_trueGlobal.ProfileOpenedAbilities[i] = true; Charges(i, 12); }
            Charges(1, 3);
        });
        var panel = Play.Find<AbilsPanel>();
        var book = Play.Find<AbilsWindow>();
        Play.Click(panel.AbilBtn[3]);
        Assert.True(book.AbilListWindow.isVisible);

        // A pick takes 5 charges and a point: slot 0 gets type 0 with 5 charges, the inventory
        // drops 12 → 7, and points drop 9 → 8. The slot's icon and count show the pick.
        Play.Click(book.AbilsListButtons[0]);
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsType7[0]);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal(7, RecvAndroidMessage.CurrentSkills[0]);
        Assert.Equal(8, AWE_trueGlobal.CurrentAbilPoints);
        Assert.Same(panel.ABIL[0], panel.AbilBtn[0].guiTexture.texture);
        Assert.Equal("5", Shown(panel.AbilCount[0]));
        // Fewer charges than a pick: all of them.
        Play.Click(book.AbilsListButtons[1]);
        Assert.Equal(3, AWE_trueGlobal.SelectedAbilsCount7[1]);
        Assert.Equal(0, RecvAndroidMessage.CurrentSkills[1]);
        // A picked ability again: into its own slot.
        Play.Click(book.AbilsListButtons[0]);
        // The repeat goes into slot 0 (5 → 10), and slot 2 keeps 24, the empty marker.
        Assert.Equal(10, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal(24, AWE_trueGlobal.SelectedAbilsType7[2]);

        // Picks 2 to 6 fill slots 2 to 6. Every pick, the repeat included, spent a point: 9 - 1 -
        // 1 - 1 - 5 = 1.
        for (int i = 2; i < 7; i++) Play.Click(book.AbilsListButtons[i]);
        Assert.Equal(1, AWE_trueGlobal.CurrentAbilPoints);
        Assert.False(book.NoFreeSlots.isVisible);
        // With all seven slots full, the eighth ability is refused even though a point is left:
        // NoFreeSlots shows, and both its 12 charges and the point stay.
        Play.Click(book.AbilsListButtons[7]);
        Assert.True(book.NoFreeSlots.isVisible);
        Assert.Equal(12, RecvAndroidMessage.CurrentSkills[7]);
        Assert.Equal(1, AWE_trueGlobal.CurrentAbilPoints);
        Play.NoErrors();
    }

    [Fact]
    public void AnOwnedAbilityWithNoChargesOffersToBuyThemAndALockedOneForEventsOnlySaysSo()
    {
        // All three prices of ability 9 are set to 0, and the book then treats it as unlockable
        // only at events.
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; AWE_trueGlobal.ProfileAbilsPrices[9] = AWE_trueGlobal.ProfileAbilsPrices2[9] = AWE_trueGlobal.ProfileAbilsPrices3[9] = 0; });
        var book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        Play.Click(book.AbilsListButtons[2]);                  // its starting charges into a slot: none left
        Play.Click(book.AbilsListButtons[2]);
        // The second pick of ability 2 finds no charges left, so the buy window opens and slot 0
        // keeps its 5.
        Assert.True(book.UI_window_buyabils.isVisible);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Play.Click(Play.Find<uiwindowbuyabils>().close);
        Assert.False(book.UI_window_buyabils.isVisible);

        // Clicking ability 9 shows a tip instead of the unlock dialog, and the tip hides by itself
        // within 2.5 s.
        Play.Click(book.AbilsListButtons[9]);
        Assert.True(book.showtips.isVisible);
        Assert.False(book.UI_window_unlockabils.isVisible);
        Play.Seconds(2.5f);
        Assert.False(book.showtips.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void UnlockingALockedAbilityPaysAndOpensItOnlyWhenAffordable()
    {
        // 3000 money; the dialog shows ability 5's price as 2250.
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; AWE_trueGlobal.Money = 3000; });
        var book = Play.Find<AbilsWindow>();
        var dialog = Play.Find<uiwindowunlockabils>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        Play.Click(book.AbilsListButtons[5]);
        Assert.True(book.UI_window_unlockabils.isVisible);
        Assert.Equal("2250", Shown(dialog.pricedes));
        Play.Click(dialog.buy);
        Play.Frames(1);
        // 3000 - 2250 = 750. The unlock is stored as Abil5 = 1, and the inventory gets
        // abilsCountPick[5] charges.
        Assert.Equal(750, AWE_trueGlobal.Money);
        Assert.True(AWE_trueGlobal.ProfileOpenedAbilities[5]);
        Assert.Equal(1, PlayerPrefs.GetInt("Abil5"));
        Assert.Equal(AWE_trueGlobal.abilsCountPick[5], PlayerPrefs.GetInt("currentskills_5"));   // the charges its tip names
        Assert.True(book.showtips.isVisible);
        Assert.False(book.UI_window_nomoney.isVisible);

        // Not enough money: nothing paid, nothing opened, the no-money dialog, which leads to the store.
        Play.Click(book.AbilsListButtons[6]);
        Play.Click(dialog.buy);
        Play.Frames(1);
        Assert.Equal(750, AWE_trueGlobal.Money);
        Assert.False(AWE_trueGlobal.ProfileOpenedAbilities[6]);
        Assert.Equal(0, PlayerPrefs.GetInt("Abil6"));
        Assert.True(book.UI_window_nomoney.isVisible);
        Play.Click(Play.Find<uiwindownomoney>().gotostore);
        Assert.False(book.UI_window_nomoney.isVisible);
        Assert.True(Play.Find<Store_Window>().myself.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void UnlockingWithDiamondsPaysThemOnlyWhenThereAreEnough()
    {
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; PlayerPrefs.SetInt("Diamondnum", 60); });
        var book = Play.Find<AbilsWindow>();
        var dialog = Play.Find<uiwindowunlockabils>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        Play.Click(book.AbilsListButtons[8]);
        Play.Click(dialog.buydiamond);
        Play.Frames(1);
        // 60 → 10, so ability 8's diamond price is 50. It is opened and given abilsCountPick[8]
        // charges.
        Assert.Equal(10, PlayerPrefs.GetInt("Diamondnum"));
        Assert.True(AWE_trueGlobal.ProfileOpenedAbilities[8]);
        Assert.Equal(1, PlayerPrefs.GetInt("Abil8"));
        Assert.Equal(AWE_trueGlobal.abilsCountPick[8], PlayerPrefs.GetInt("currentskills_8"));

        // Ability 9 is not affordable with the 10 diamonds left: the count stays at 10, nothing
        // opens, and the no-money dialog shows.
        Play.Click(book.AbilsListButtons[9]);
        Play.Click(dialog.buydiamond);
        Play.Frames(1);
        Assert.Equal(10, PlayerPrefs.GetInt("Diamondnum"));
        Assert.False(AWE_trueGlobal.ProfileOpenedAbilities[9]);
        Assert.True(book.UI_window_nomoney.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void TheBooksShopButtonsOpenTheStoreAtTheirPageOnlyAfterTheTutorial()
    {
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; PlayerPrefs.SetInt("currenttutorial", 3); });
        var book = Play.Find<AbilsWindow>();
        var store = Play.Find<Store_Window>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        // At tutorial step 3, the book's diamond button does nothing and the book stays open.
        Play.Click(book.adddiamoned);
        Assert.False(store.myself.isVisible);
        Assert.True(book.AbilListWindow.isVisible);

        // The key is read when the button is clicked. Raising it to 4 lets the same button open
        // the store on page 1 (not page 4) and close the book; closing the store hides the page
        // too.
        PlayerPrefs.SetInt("currenttutorial", 4);
        Play.Click(book.adddiamoned);
        Assert.True(store.myself.isVisible);
        Assert.True(store.pages[1].isVisible);
        Assert.False(store.pages[4].isVisible);
        Assert.False(book.AbilListWindow.isVisible);
        Play.Click(store.close);
        Assert.False(store.myself.isVisible);
        Assert.False(store.pages[1].isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void StartingIsRefusedWithSlotZeroEmptyOrAPointUnused()
    {
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; });
        var book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        // With nothing picked, starting shows the first message. With slot 0 filled but a point
        // still unused, it shows the second, and the map stays loaded.
        Play.Click(book.startgame);
        Assert.True(book.NotAllAbilsUsedWin.isVisible);
        Assert.Equal("请选择出赛技能。", Shown(book.resetabildes));
        Play.Click(book.AbilsListButtons[0]);
        Play.Click(book.startgame);
        Assert.Equal("有未使用的技能点，请添加出赛技能。", Shown(book.resetabildes));
        Play.Frames(2);
        Assert.Equal(2, Application.loadedLevel);
        // Closing the book hides the message too.
        Play.Click(book.Close);
        Play.Frames(1);
        Assert.False(book.NotAllAbilsUsedWin.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void TheAchievementsWindowMarksGainedOnesAndShowsWinsAndRank()
    {
        Play.Level(2, () =>
        {
            Campaign(1);
            // Achievement 2 is marked gained through AchGained2; 5 goes into achivescurrentlevels
            // and 30 into WinsCounter.
            PlayerPrefs.SetInt("AchGained2", 1);
            PlayerPrefs.SetInt("achivescurrentlevels", 5);
            AWE_trueGlobal.WinsCounter = 30;
        });
        var ach = Play.Find<AchiveWindow>();
        Play.Click(ach.AchivesButton);
        Assert.True(ach.AchWind.isVisible);
        Assert.Equal("30", Shown(ach.Victories));
        // 30 wins give Ranks[3]. The icons are children of the window: child 2 (gained) and child
        // 15 show the opened texture, while child 1 does not.
        Assert.Equal(AWE_trueGlobal.Ranks[3], Shown(ach.Rank));
        Assert.Same(ach.AchiveOpened, ach.transform.GetChild(2).guiTexture.texture);
        Assert.NotSame(ach.AchiveOpened, ach.transform.GetChild(1).guiTexture.texture);
        Assert.Same(ach.AchiveOpened, ach.transform.GetChild(15).guiTexture.texture);
        // Clicking child 15 shows the progress 5/60, and the 5 comes from achivescurrentlevels.
        Play.Click(ach.transform.GetChild(15).GetComponent<AWE_guiProc_button>());
        Assert.Contains("5/60", Shown(ach.Describe));
        Play.Click(ach.AchivesButton);
        Assert.False(ach.AchWind.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void ChargesInTheSlotsAreNeitherLostNorDoubledAcrossLevelsAndDirectWritesReachThem()
    {
        Play.Level(2, () => { AWE_trueGlobal.MapMenuMode = 1; AWE_trueGlobal.OpenedAbilPoints = 1; });
        var book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        // With one point, picking ability 0 moves its starting 5 charges into slot 0, leaving 0
        // owned.
        Play.Click(book.AbilsListButtons[0]);
        Assert.Equal(0, RecvAndroidMessage.CurrentSkills[0]);
        // Activity_Window pays charges straight into PlayerPrefs.
        Charges(0, PlayerPrefs.GetInt("currentskills_0") + 100);
        // One frame later the cache shows the 100 added, and slot 0 still holds 5.
        Play.Frames(1);
        Assert.Equal(100, RecvAndroidMessage.CurrentSkills[0]);
        Assert.Equal(5, AWE_trueGlobal.SelectedAbilsCount7[0]);

        // To the main menu and back: the slot's charges are back in the inventory, the loadout is empty.
        Play.Click(book.ExitButton);
        Play.Frames(2);
        Play.Click(Play.Find<A_MainMenuProc>().PlayButton);
        Play.Click(Play.Find<A_MainMenuProc>().QuickMatchButton);
        Play.Frames(2);
        // Leaving the map returns slot 0's 5 charges: 100 + 5 = 105. Slot 0 is back to 24 (empty)
        // and all points are free.
        Assert.Equal(105, RecvAndroidMessage.CurrentSkills[0]);
        Assert.Equal(24, AWE_trueGlobal.SelectedAbilsType7[0]);
        Assert.Equal(AWE_trueGlobal.OpenedAbilPoints, AWE_trueGlobal.CurrentAbilPoints);

        // Into a match with 10 (the menu gave two points) and back through its pause menu, two used: 103 owned.
        book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        Play.Click(book.AbilsListButtons[0]);
        Play.Click(book.AbilsListButtons[0]);
        // Two picks: 105 - 10 = 95 owned, 10 in slot 0.
        Assert.Equal(95, RecvAndroidMessage.CurrentSkills[0]);
        Play.Click(book.startgame);
        Play.Frames(1);
        Assert.Equal(3, Application.loadedLevel);
        // Two charges are spent by writing the slot count directly, 10 → 8.
        AWE_trueGlobal.SelectedAbilsCount7[0] -= 2;
        var proc = Play.Find<A_AbilProc>();
        Play.Click(proc.Pause_Pause);
        // Pause and then Menu go from the match back to the map. The 8 left return, 95 + 8 = 103,
        // both in PlayerPrefs and in the cache, and the slot is emptied.
        Play.Click(proc.Pause_Menu);
        Play.Frames(2);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(103, PlayerPrefs.GetInt("currentskills_0"));
        Assert.Equal(103, RecvAndroidMessage.CurrentSkills[0]);
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
    }
}
