/*
 * Drives level 3, the match, through the Play harness and checks its flow against the static
 * fields of AWE_trueGlobal: the kick-off countdown, goals, the result rule of each game mode,
 * rewards, extra time, pause, camera input, the tutorial and star submission. Most tests begin
 * with KickedOff, which loads the level, runs an optional setup action through Play.Level and
 * waits until BeginMatch turns true. EndWith then forces a score and an almost spent clock, so the
 * match's own end-of-time check decides WinLose. Modes that can end before time skip EndWith: the
 * test sets the score and plays two frames.
 */
using System;
using System.Linq;
using HeroCraft.SDK;
using UnityEngine;
using Xunit;

// Level 3, the match, as the example builds it.
public class MatchTests
{
    /// <summary>
    /// Evaluated on every access, so after KickedOff reloads the level it returns the A_AbilProc of
    /// the current load rather than the one found earlier.
    /// </summary>
    static A_AbilProc Proc => Play.Find<A_AbilProc>();

    // Loads the match and plays through the kick-off countdown.
    static void KickedOff(Action setup = null)
    {
        Play.Level(3, setup);
        // 7.5 seconds clears the countdown: KickOffPlayAndGoal shows BeginMatch still false at 5
        // seconds and true by 7.5.
        Play.Seconds(7.5f);
        Assert.True(AWE_trueGlobal.BeginMatch);
    }

    // Runs the clock out with the given score, then lets the results screen open.
    static void EndWith(int t1, int t2)
    {
        AWE_trueGlobal.team1_points = t1; AWE_trueGlobal.team2_points = t2;
        // With min at 0 and sec at 0.1, about a tenth of a second is left, so the clock runs out
        // within the frames played next and the scores set just above decide the result.
        AWE_trueGlobal.min = 0; AWE_trueGlobal.sec = 0.1f;
        Play.Frames(5);
    }

    [Fact]
    public void KickOffPlayAndGoal()
    {
        Play.Level(3);
        Play.Seconds(5);
        // At 5 seconds the countdown is still running.
        Assert.False(AWE_trueGlobal.BeginMatch);
        Play.Seconds(2.5f);
        Assert.True(AWE_trueGlobal.BeginMatch);
        var ball = GameObject.FindGameObjectWithTag("Ball");
        Play.Seconds(5);
        Assert.NotEqual(0f, ball.transform.position.x);   // dropped, chased and kicked
        // The scores are zeroed after five seconds of open play, which may already have produced a
        // goal, so the staged goal below is counted from 0:0.
        AWE_trueGlobal.team1_points = 0; AWE_trueGlobal.team2_points = 0;
        // a ball resting in Gate1's mouth scores for team 1 and comes back to the centre
        ball.transform.position = new Vector3(-1.65f, 0.0235f, 0);
        // With Dir cleared the ball doesn't roll away from the placed spot before the next frame's
        // goal check.
        ball.GetComponent<A_Ball>().Dir = Vector3.zero;
        Play.Frames(1);
        Assert.Equal(1, AWE_trueGlobal.team1_points);
        // The ball is back at x = 0, to two decimals, in the same frame the goal is counted.
        Assert.Equal(0f, ball.transform.position.x, 2);
        Play.Frames(2);
        // The score label lags the counters, so it is read two frames later in team1:team2 form.
        Assert.Equal("1:0", Play.Find<AWE_coreCalc>().pointsOut.text);
        Play.NoErrors();
    }

    [Fact]
    public void CampaignWinPaysOpensNextAndReturnsToMap()
    {
        KickedOff();
        int money = AWE_trueGlobal.Money, stars = AWE_trueGlobal.MoneyStars;
        EndWith(3, 0);
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        Assert.Equal(4, AWE_trueGlobal.LevelsGRID[0]);      // both bonuses: 3 stars
        // The next level's entry becomes 1, which is the opened state this test expects.
        Assert.Equal(1, AWE_trueGlobal.LevelsGRID[1]);
        // The win window and the rewards only appear after a delay, so they are checked three
        // seconds on.
        Play.Seconds(3);
        Assert.True(Proc.WinLoseWin.isVisible);
        // The rewards come from entry 0 of each reward table, the same index as LevelsGRID[0] for
        // the level just won.
        Assert.Equal(money + AWE_trueGlobal.gamerewards_money[0], AWE_trueGlobal.Money);
        Assert.Equal(stars + AWE_trueGlobal.gamerewards_stars[0], AWE_trueGlobal.MoneyStars);
        Play.Seconds(4);
        // Child 6 of the WinLoseWin panel is the third star, and the stars appear one after
        // another, hence the four more seconds.
        Assert.True(Proc.transform.Find("WinLoseWin").GetChild(6).GetComponent<AWE_gui>().Visible);   // third star revealed
        Play.Click(Proc.Win_next);
        Play.Frames(2);
        // Level 2 is the map.
        Assert.Equal(2, Application.loadedLevel);
        Play.NoErrors();
    }

    [Fact]
    public void ResultRulesOfTheModes()
    {
        // Each case calls KickedOff again, so the mode set in its setup action is in place before
        // that match begins.
        KickedOff(); EndWith(1, 1);                                   // timed: a draw loses
        Assert.Equal(-1, AWE_trueGlobal.WinLose);
        KickedOff(() => AWE_trueGlobal.GameModeType = 5); EndWith(2, 2);   // draw mode: a draw wins
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        KickedOff(() => { AWE_trueGlobal.GameModeType = 4; AWE_trueGlobal.gamemode4 = 2; });
        // No EndWith here: a single goal conceded is enough for the per-frame rule to end the
        // match with time left.
        AWE_trueGlobal.team2_points = 1; Play.Frames(2);             // clean sheet: a goal against loses at once
        Assert.Equal(-1, AWE_trueGlobal.WinLose);
        KickedOff(() => { AWE_trueGlobal.GameModeType = 2; AWE_trueGlobal.gamemode2 = 3; });
        // gamemode2 = 3 is the lead required, and a 3:0 score meets it.
        AWE_trueGlobal.team1_points = 3; Play.Frames(2);             // lead by N wins before time
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        KickedOff(() => { AWE_trueGlobal.GameModeType = 1; AWE_trueGlobal.team1_TargPoints = 2; AWE_trueGlobal.team2_TargPoints = 1; });
        // Worked case: the targets are 2 and 1, so 2:2 passes team 2's target by one and loses.
        AWE_trueGlobal.team1_points = 2; AWE_trueGlobal.team2_points = 2; Play.Frames(2);   // exact score: passing it loses
        Assert.Equal(-1, AWE_trueGlobal.WinLose);
        KickedOff(() => { AWE_trueGlobal.GameModeType = 1; AWE_trueGlobal.team1_TargPoints = 2; AWE_trueGlobal.team2_TargPoints = 1; });
        AWE_trueGlobal.team1_points = 2; AWE_trueGlobal.team2_points = 1; Play.Frames(2);   // ... and hitting it wins
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        // lose_diff is read from the global so the 0:N score matches whatever margin mode 6 asks
        // for.
        KickedOff(() => AWE_trueGlobal.GameModeType = 6); EndWith(0, AWE_trueGlobal.lose_diff);  // lose by N wins
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        KickedOff(() => AWE_trueGlobal.GameModeType = 7);
        // fireball_need is read the same way, so team 1's count exactly meets the requirement.
        AWE_trueGlobal.team1_points = AWE_trueGlobal.fireball_need; Play.Frames(2);        // fireball goals win before time
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        KickedOff(() => AWE_trueGlobal.GameModeType = 8); EndWith(0, 0);                   // knock-downs not reached by time
        Assert.Equal(-1, AWE_trueGlobal.WinLose);
        KickedOff(() => AWE_trueGlobal.GameModeType = 8);
        // Mode 8 is decided by speedPl_count reaching speedPl_need, not by the score.
        AWE_trueGlobal.speedPl_count = AWE_trueGlobal.speedPl_need; Play.Frames(2);        // ... reached: a win
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        Play.NoErrors();
    }

    [Fact]
    public void RestartReloadsTheLevel()
    {
        KickedOff();
        Play.Click(Proc.CameraButton);                                // the closer view, until the balls go
        EndWith(2, 0);
        Play.Seconds(3);
        PlayerPrefs.SetInt("thefirstgame1", 1);
        Play.Click(Proc.Win_restart);
        Play.Frames(2);
        Assert.Equal(3, Application.loadedLevel);
        // WinLose back at 0 shows the reload cleared the earlier result.
        Assert.Equal(0, AWE_trueGlobal.WinLose);
        Play.NoErrors();
    }

    [Fact]
    public void ExtraTimeBoughtWithStarsResumesWithClock()
    {
        // 400 stars pays for the first extra minute, and slot 0 holds one mine charge, so placing
        // that mine empties the slot.
        KickedOff(() => { AWE_trueGlobal.MoneyStars = 400; AWE_trueGlobal.SelectedAbilsType7[0] = 0; AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0] = 1; });
        Play.Click(Proc.AbilButtons[0]);                             // the slot's one mine placed: its refill button shows
        // WorldToScreenPoint turns a pitch position in world space into the pixel coordinates that
        // ClickAt expects.
        var spot = Camera.main.WorldToScreenPoint(new Vector3(-1.3f, 0, -1f));
        Play.ClickAt(spot.x, spot.y);
        // A loss with enough stars pauses the game and offers extra time instead of closing the
        // match.
        EndWith(0, 1);
        Assert.True(Proc.WinLoseExtra.isVisible);
        Assert.True(AWE_trueGlobal.Pause);
        Play.Click(Proc.WinLoseBuyExtra);
        // The first extra minute costs 150 stars: 400 - 150 = 250.
        Assert.Equal(250, AWE_trueGlobal.MoneyStars);
        Assert.Equal(0, AWE_trueGlobal.WinLose);
        Assert.False(AWE_trueGlobal.Pause);
        Assert.True(Proc.timer.activeSelf);                          // the clock is back
        Assert.True(Proc.TimerLabel.gameObject.activeSelf);
        Assert.True(Proc.MainGameUI.isVisible);
        Assert.True(Proc.AbilAddButtons[0].GetComponent<AWE_gui>().Visible);   // and still does
        Play.Seconds(2);
        Assert.Equal(0, AWE_trueGlobal.min);
        EndWith(0, 1);
        // The second offer costs 210, more than the first offer's 150.
        Assert.Equal("210", Proc.ExtraBuyCost.guiText.text);       // the next minute costs more
        Play.NoErrors();
    }

    [Fact]
    public void ExtraTimeWithoutStarsOpensShopAndDeclineShowsMenuIcon()
    {
        // 20 stars is short of the 150 the extra minute costs.
        KickedOff(() => AWE_trueGlobal.MoneyStars = 20);
        EndWith(0, 1);
        Play.Click(Proc.WinLoseBuyExtra);
        Assert.True(Proc.BuyMoneyStars.isVisible);
        // Nothing is spent, and the loss stands.
        Assert.Equal(20, AWE_trueGlobal.MoneyStars);
        Assert.Equal(-1, AWE_trueGlobal.WinLose);
        Play.Click(Proc.WinLoseNextExtra);
        Assert.False(AWE_trueGlobal.Pause);
        // Assert.Same compares references: the next button now shows the gotomenu texture.
        Assert.Same(Proc.gotomenu, Proc.Win_next.guiTexture.texture);
        Play.NoErrors();
    }

    [Fact]
    public void PauseSoundGuardCameraAndMenu()
    {
        KickedOff(() => { AWE_trueGlobal.SelectedAbilsType7[0] = 0; AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0] = 3; });
        // Read after kick-off with three charges loaded in slot 0, so the exit through the menu
        // can be checked to return exactly those three.
        int mines = RecvAndroidMessage.CurrentSkills[0];
        Play.Click(Proc.Pause_Pause);
        Assert.True(AWE_trueGlobal.Pause);
        Assert.True(Proc.Pause_Menu.GetComponent<AWE_gui>().Visible);
        float min = AWE_trueGlobal.min, sec = AWE_trueGlobal.sec;
        Play.Seconds(1);
        // The seconds counter doesn't move during a full second of pause.
        Assert.Equal(sec, AWE_trueGlobal.sec);
        Play.Click(Proc.Pause_Sound);
        Assert.Equal(0f, AWE.Volume);
        Play.Click(Proc.Pause_Sound);
        Assert.NotEqual(0f, AWE.Volume);
        Play.Click(Proc.Pause_Pause);
        Assert.False(AWE_trueGlobal.Pause);
        // The check is made relative to the starting value, since the match may start in either
        // camera mode.
        bool fixedCam = AWE_trueGlobal.FixedCamera;
        var view = Camera.main.transform.position;
        Play.Click(Proc.CameraButton);
        Assert.NotEqual(fixedCam, AWE_trueGlobal.FixedCamera);
        Play.Seconds(1);
        // More than one unit lower than before the click, which is the close view.
        Assert.True(Camera.main.transform.position.y < view.y - 1);   // the closer view, over the ball
        // Two pointers 200 px apart, then 100 px apart: the gap halves, which reads as a pinch in.
        Input.SetPointer(400, 300, true); Input.SetSecondPointer(600, 300, true); Play.Frames(2);
        Input.SetSecondPointer(500, 300, true); Play.Frames(1);                 // two fingers pinch in: the whole pitch
        Input.SetPointer(400, 300, false); Input.SetSecondPointer(500, 300, false); Play.Frames(1);
        Assert.False(AWE_trueGlobal.FixedCamera);
        Input.SetScrollWheel(0.1f); Play.Frames(1);                             // the wheel turned up: the closer view
        Assert.True(AWE_trueGlobal.FixedCamera);
        // Pause again first, because Pause_Menu is the button shown in the pause menu.
        Play.Click(Proc.Pause_Pause);
        Play.Click(Proc.Pause_Menu);
        Play.Frames(2);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(mines + 3, RecvAndroidMessage.CurrentSkills[0]);   // unused charges back in the inventory
        Play.NoErrors();
    }

    [Fact]
    public void GuardModeKeepsTeamOneNearItsGate()
    {
        KickedOff(() => A_MapPoints.PointSelected = 12);
        Play.Click(Proc.GuardModeButton);
        Assert.True(AWE_trueGlobal.Guard_team1);
        Play.Seconds(6);
        // the cows the ball has not chosen stay in their own half (one may still be on its way back)
        var free = GameObject.FindGameObjectsWithTag("team1").Where(c => !c.GetComponent<A_PlayerAI>().ImChosenByBall).ToArray();
        // Team 1's own half is x > 0: KickOffPlayAndGoal scores for team 1 at Gate1's mouth at x =
        // -1.65, so team 1's own gate is on the positive side.
        Assert.True(free.Count(c => c.transform.position.x > 0) >= free.Length - 1);
        Play.NoErrors();
    }

    [Fact]
    public void TutorialStepsThenMap()
    {
        // Point 60 is the tutorial match; FirstCampaignStartPlaysTutorialAndGuidedLoadoutSetsStep4
        // shows the first campaign start selecting it.
        Play.Level(3, () => A_MapPoints.PointSelected = 60);
        var tut = Play.Find<Tutorial>();
        Assert.True(Tutorial.isshow);
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsType7[0]);     // the tutorial's loadout
        Assert.Equal(50, AWE_trueGlobal.SelectedAbilsCount7[0]);
        // Starts at 1 because step 0's text is already on screen when the level loads, and each
        // click moves memory on by one.
        for (int i = 1; i < Tutorial.Tutorialtext.Length; i++)
        {
            Play.Click(tut.next);
            Play.Frames(1);
            Assert.Equal(i, Tutorial.memory);
            Assert.Equal(Tutorial.Tutorialtext[i], tut.text.guiText.text);
            // Steps 0 to 4 keep the game paused, and from step 5 on it runs.
            Assert.Equal(i < 5, AWE_trueGlobal.Pause);
        }
        Assert.Equal(7, GameObject.FindGameObjectsWithTag("team1").Concat(GameObject.FindGameObjectsWithTag("team2")).Count(c => c.GetComponent<A_PlayerAI>().RedCard > 0));
        Assert.True(Play.Find<Tutorial2>().myself.isVisible);
        AWE_trueGlobal.team2_points = 99;                            // a lost tutorial offers no extra time
        // Time enough for the tutorial match to finish by itself and leave for the map.
        Play.Seconds(125);
        Assert.Equal(2, PlayerPrefs.GetInt("currenttutorial"));
        Assert.Equal(2, Application.loadedLevel);
        Play.NoErrors();
    }

    [Fact]
    public void FirstCampaignStartPlaysTutorialAndGuidedLoadoutSetsStep4()
    {
        Play.Level(1);
        Play.Click(Play.Find<A_MainMenuProc>().PlayButton);
        Play.Click(Play.Find<A_MainMenuProc>().CampaignButton);
        Play.Frames(2);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(60, A_MapPoints.PointSelected);
        Play.Level(3, () => PlayerPrefs.SetInt("currenttutorial", 3));
        // Loading level 3 with step 3 stored moves the stored step to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("currenttutorial"));
        Play.NoErrors();
    }

    [Fact]
    public void WinWithoutSignInSkipsSubmissionSignedInSubmitsStars()
    {
        KickedOff();
        EndWith(1, 0);
        Play.Seconds(3);
        // Not signed in, the win submits nothing.
        Assert.Empty(ProfileManager.Submitted);
        KickedOff(() => { Core.SignedIn = true; AWE_trueGlobal.FBLogin = true; });
        AWE_trueGlobal.team1_Targstar = 5;
        EndWith(1, 0);                                                // bonus 2 only: 2 stars shown
        Play.Seconds(3);
        var s = Assert.Single(ProfileManager.Submitted);
        Assert.Equal("level_1", s.key);
        // The payload's first four bytes, read as an Int32, are the stars earned.
        Assert.Equal(2, BitConverter.ToInt32(s.data, 0));             // the stars earned, not 3
        Play.NoErrors();
    }

    [Fact]
    public void NonCampaignWinShowsNoStaleStars()
    {
        KickedOff(() => { AWE_trueGlobal.SelectedAbilsType7[0] = 0; AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0] = 10; });
        EndWith(3, 0); Play.Seconds(7);                               // a 3-star campaign win; the mines go back to the inventory
        Play.Click(Proc.Win_next); Play.Frames(2);                    // the map
        Play.Click(Play.Find<AbilsWindow>().ExitButton); Play.Frames(2);   // the main menu
        var menu = Play.Find<A_MainMenuProc>();
        Play.Click(menu.PlayButton); Play.Click(menu.QuickMatchButton); Play.Frames(2);
        var book = Play.Find<AbilsWindow>();
        Play.Click(Play.Find<AbilsPanel>().AbilBtn[0]);
        Play.Click(book.AbilsListButtons[0]); Play.Click(book.AbilsListButtons[0]);
        Play.Click(book.startgame); Play.Frames(1);                  // a quick match
        // Level 3 with MapMenuMode 1 is the quick match that QuickMatchButton selects.
        Assert.Equal((3, 1), (Application.loadedLevel, AWE_trueGlobal.MapMenuMode));
        Play.Seconds(7.5f); EndWith(3, 0); Play.Seconds(7);
        Assert.Equal(1, AWE_trueGlobal.WinLose);
        // Child 4 of the win panel stays hidden in a non-campaign win, even though the earlier
        // campaign win showed its stars.
        Assert.False(Proc.transform.Find("WinLoseWin").GetChild(4).GetComponent<AWE_gui>().Visible);
        Play.NoErrors();
    }
}
