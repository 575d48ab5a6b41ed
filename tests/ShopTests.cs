// Level 2's wardrobe, shops, gift packs, daily activity and fortune wheel, as the example builds them, through AWE.
using System;
using System.Reflection;
using HeroCraft.SDK;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Stored before a level load, so level 2 starts with the tutorial key at 4; the gift, activity
    /// and wheel tests use it as their setup.
    /// </summary>
    static void AfterTutorial() => PlayerPrefs.SetInt("currenttutorial", 4);

    static Garderobe_Window OpenWardrobe()
    {
        // Opens the wardrobe with its main button and asserts it is visible, so a later failure
        // cannot come from a closed window.
        var g = Play.Find<Garderobe_Window>();
        Play.Click(g.CallGarderobeMain);
        Assert.True(g.MySelf.isVisible);
        return g;
    }

    static Activity_Window OpenActivity()
    {
        // The same for the activity window, which also opens through a field named
        // CallGarderobeMain.
        var a = Play.Find<Activity_Window>();
        Play.Click(a.CallGarderobeMain);
        Assert.True(a.MySelf.isVisible);
        return a;
    }

    /// <summary>
    /// The tip line is the last element of DailyActivity.
    /// </summary>
    static string Tip(Activity_Window a) => a.DailyActivity[a.DailyActivity.Length - 1].GetComponent<GUIText>().text;

    // Days go by: the day the window last counted moves n days back, and it counts each new day, one a frame.
    static void DaysPass(int n)
    {
        // The date is written as separate year, month and day keys. DaysPass(8) runs 9 frames, one
        // for each day counted and one more.
        var d = DateTime.Now.AddDays(-n);
        PlayerPrefs.SetInt("SaveTimeYear", d.Year);
        PlayerPrefs.SetInt("SaveTimeMonth", d.Month);
        PlayerPrefs.SetInt("SaveTimeDay", d.Day);
        Play.Frames(n + 1);
    }

    [Fact]
    public void SelectingAnOwnedKitSavesItAndALockedOneOpensTheUnlockDialog()
    {
        // Country 5 is owned, and the 10000 money is there to buy kit 30 later.
        Play.Level(2, () => { AWE_trueGlobal.FlagStoreFreemium[5] = true; AWE_trueGlobal.Money = 10000; });
        var g = OpenWardrobe();
        Play.Click(g.flag_xx[1]);                       // button 1 is country 1 % 8 * 5 + 1 / 8 = 5
        Assert.Equal(5, AWE_trueGlobal.CountrySelectedTeam1);
        Assert.Equal(5, PlayerPrefs.GetInt("Flag"));
        Assert.False(g.showuigarderobe.isVisible);

        // 2 % 8 * 5 + 2 / 8 = 10, so the unlock dialog opens and the selection stays 5.
        Play.Click(g.flag_xx[2]);                       // country 10, not owned
        Assert.True(g.showuigarderobe.isVisible);
        Assert.Equal(5, AWE_trueGlobal.CountrySelectedTeam1);

        // Kits 30-39: the dialog shows the price the wardrobe charges.
        var dialog = Play.Find<uiwindowunlockgarderpbe>();
        // The open dialog is closed before the next kit is clicked.
        Play.Click(dialog.close);
        // 6 % 8 * 5 + 6 / 8 = 30.
        Play.Click(g.flag_xx[6]);                       // country 30
        Assert.Equal("10000", dialog.moneydes.guiText.text);
        // Paying 10000 leaves 0 money and selects country 30.
        Play.Click(dialog.buymoney);
        Play.Frames(1);
        Assert.Equal(0, AWE_trueGlobal.Money);
        Assert.Equal(30, AWE_trueGlobal.CountrySelectedTeam1);
        Play.NoErrors();
    }

    [Fact]
    public void BuyingALockedHatPaysItsPriceOrShowsTheNoMoneyDialog()
    {
        // 5000 money covers hat 2 at 3000 and leaves 2000.
        Play.Level(2, () => AWE_trueGlobal.Money = 5000);
        var g = OpenWardrobe();
        var dialog = Play.Find<uiwindowunlockgarderpbe>();
        // hint_action switches the wardrobe to the hats.
        Play.Click(g.hint_action);
        Play.Click(g.hint_xx[2]);
        Assert.True(g.showuigarderobe.isVisible);
        Assert.Equal("3000", dialog.moneydes.guiText.text);
        Play.Click(dialog.buymoney);
        Play.Frames(1);
        Assert.Equal(2000, AWE_trueGlobal.Money);
        Assert.True(AWE_trueGlobal.HatStore[2]);
        Assert.Equal(2, AWE_trueGlobal.hatSelectedTeam1);
        Assert.Equal(1, PlayerPrefs.GetInt("HatStore2"));
        Assert.False(g.nomoney.isVisible);

        // With 2000 left, hat 3 is refused: the money, HatStore[3] and the selection stay, and the
        // no-money dialog opens.
        Play.Click(g.hint_xx[3]);
        Play.Click(dialog.buymoney);
        Play.Frames(1);
        Assert.Equal(2000, AWE_trueGlobal.Money);
        Assert.False(AWE_trueGlobal.HatStore[3]);
        Assert.Equal(2, AWE_trueGlobal.hatSelectedTeam1);
        Assert.True(g.nomoney.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void UnlockDialogShowsTheEyePriceTheWardrobeCharges()
    {
        Play.Level(2, () =>
        {
            AWE_trueGlobal.Money = 5000;
            // Eye prices are 1000 + 100 * i money and -10 - i stars, so eye index 2 costs 1200
            // money and -12 stars.
            for (int i = 0; i < 13; i++) { AWE_trueGlobal.EyesCost[i] = 1000 + 100 * i; AWE_trueGlobal.EyesCost_stars[i] = -10 - i; }
        });
        var g = OpenWardrobe();
        var dialog = Play.Find<uiwindowunlockgarderpbe>();
        Play.Click(g.eye_action);
        Play.Click(g.eye_xx[3]);                        // eye button 3 is eyeSelectedTeam1 2, priced EyesCost[2]
        Assert.Equal("1200", dialog.moneydes.guiText.text);
        // The stars price is shown without its sign, -12 as 12.
        Assert.Equal("12", dialog.starsdes.guiText.text);
        Play.Click(dialog.buymoney);
        Play.Frames(1);
        // 5000 - 1200 = 3800, and eye 2 is selected.
        Assert.Equal(3800, AWE_trueGlobal.Money);
        Assert.Equal(2, AWE_trueGlobal.eyeSelectedTeam1);
        Play.NoErrors();
    }

    [Fact]
    public void FreeMoneyWindowAddsItsAmount()
    {
        // With Freemium off, the free window adds 80000 to the 1000 a fresh level 2 starts with.
        Play.Level(2, () => AWE.Freemium = false);
        var w = Play.Find<Monetiz_Window>();
        Play.Click(w.BaksButton);
        Assert.True(w.SelfWindow.isVisible);
        Play.Click(w.MonBut[1]);
        Assert.Equal(1000 + 80000, AWE_trueGlobal.Money);
        Play.Click(w.CloseMonetiz);
        Assert.False(w.SelfWindow.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void ShopPurchaseIsRefusedUnpaidAndGrantedOnlyWhenPaid()
    {
        Play.Level(2);
        var shop = Play.Find<Monetiz_Window_FREEMIUM>();
        Play.Click(shop.BaksButton);
        Assert.True(shop.SelfWindow.isVisible);
        // The request goes to ProfileManager, but nothing is granted until it answers paid.
        Play.Click(shop.MonBut[9]);                     // product 1: 13000 money
        Assert.Equal(1, ProfileManager.Purchases[0].product);
        Assert.Equal(1000, AWE_trueGlobal.Money);
        Assert.False(AWE_trueGlobal.AdsRemoved);

        // From here purchases are answered paid, so the same button adds 13000: 1000 + 13000 =
        // 14000, also saved under Money.
        ProfileManager.AnswerPaid = true;
        Play.Click(shop.MonBut[9]);
        Play.Frames(1);
        Assert.Equal(1000 + 13000, AWE_trueGlobal.Money);
        Assert.Equal(14000, PlayerPrefs.GetInt("Money"));
        Assert.False(shop.SelfWindow.isVisible);        // a finished purchase closes the shop
        Play.NoErrors();
    }

    [Fact]
    public void GiftPackCountsItsDaysFromTheFirstStartAndIsBoughtOnlyWhenPaid()
    {
        Play.Level(2, AfterTutorial);                   // the first start writes the day it began
        // Picks the gift object whose whatgift is gift1 out of all gift objects.
        var g = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(gift)), o => ((gift) o).whatgift == gift.gitfouer.gift1) as gift;
        Assert.Equal("7天", g.currenttimes.guiText.text);

        // The second load backdates the first start by three days, so 7 - 3 = 4 days remain.
        Play.Level(2, () => { AfterTutorial(); PlayerPrefs.SetString("userstartgamefirstuser", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss")); });
        g = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(gift)), o => ((gift) o).whatgift == gift.gitfouer.gift1) as gift;
        Play.Click(g.actionnow);
        Assert.True(g.mysely.isVisible);
        Assert.Equal("4天", g.currenttimes.guiText.text);
        // Buying asks for product 13. Unpaid, the window closes, gift1 stays 0 and the offer
        // button stays.
        Play.Click(g.buynow);
        Assert.False(g.mysely.isVisible);
        Assert.Equal(13, ProfileManager.Purchases[0].product);
        Assert.Equal(0, PlayerPrefs.GetInt("gift1"));
        Assert.True(g.actionnow.GetComponent<AWE_gui>().Visible);

        // Once paid, the pack is marked bought and its button hides.
        ProfileManager.AnswerPaid = true;
        Play.Click(g.actionnow);
        Play.Click(g.buynow);
        Play.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("gift1"));
        Assert.False(g.actionnow.GetComponent<AWE_gui>().Visible);
        Assert.Equal(1000, AWE_trueGlobal.Money);      // the shop's handler grants nothing for a pack
        Play.NoErrors();
    }

    [Fact]
    public void ClaimingAFinishedTaskAddsItsPointsOnce()
    {
        // Task 2 is finished and week 2 already holds 100 points.
        Play.Level(2, () => { AfterTutorial(); PlayerPrefs.SetInt("Task2", 1); PlayerPrefs.SetInt("Week2GongXian", 100); });
        var a = OpenActivity();
        // Claiming adds 20 to the day's points, to week 1 and to week 2 (100 to 120).
        Play.Click(a.ForwardButton2);
        Assert.Equal(20, PlayerPrefs.GetInt("GongXian"));
        Assert.Equal(20, PlayerPrefs.GetInt("Week1GongXian"));
        Assert.Equal(120, PlayerPrefs.GetInt("Week2GongXian"));
        Assert.Equal("您已经成功领取了20贡献", Tip(a));

        Play.Click(a.ForwardButton2);                   // already claimed: no more points, the window closes
        Assert.Equal(20, PlayerPrefs.GetInt("GongXian"));
        Assert.False(a.MySelf.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void ChestPaysOnceWhenItsThresholdIsReached()
    {
        // 25 points is 5 short of chest 0's 30, and task 4 is already at 500, so it can be
        // claimed.
        Play.Level(2, () => { AfterTutorial(); PlayerPrefs.SetInt("GongXian", 25); PlayerPrefs.SetInt("Task4", 500); });
        var a = OpenActivity();
        // Below the threshold the chest pays nothing and stays unclaimed.
        Play.Click(a.DailyGoldButton0);                 // 25 of 30
        Assert.Equal(1000, AWE_trueGlobal.Money);
        Assert.Equal(0, PlayerPrefs.GetInt("goldBox0"));

        // Task 4's 15 points bring the total to 40.
        Play.Click(a.ForwardButton4);                   // +15
        Play.Frames(45);
        // Now past 30, chest 0 pays 20000 and goldBox0 is set to 1.
        Play.Click(a.DailyGoldButton0);
        Assert.Equal(1000 + 20000, AWE_trueGlobal.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("goldBox0"));

        Play.Frames(45);
        // A second claim pays nothing and the tip reports it.
        Play.Click(a.DailyGoldButton0);
        Assert.Equal(1000 + 20000, AWE_trueGlobal.Money);
        Assert.Equal("今天的奖励已领取过了!", Tip(a));
        Play.NoErrors();
    }

    [Fact]
    public void DateChangeResetsTheDayAndAfterTheFirstWeekTheWeeklyChests()
    {
        var yesterday = DateTime.Now.AddDays(-1);
        Play.Level(2, () =>
        {
            // State as left yesterday: a finished task, points and chest for the day, day 3 of 30,
            // day 7 of the week, and week 1's points and chest.
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("SaveTimeYear", yesterday.Year);
            PlayerPrefs.SetInt("SaveTimeMonth", yesterday.Month);
            PlayerPrefs.SetInt("SaveTimeDay", yesterday.Day);
            PlayerPrefs.SetInt("Task0", 200);
            PlayerPrefs.SetInt("TotalTaskGotState0", 1);
            PlayerPrefs.SetInt("GongXian", 40);
            PlayerPrefs.SetInt("goldBox0", 1);
            PlayerPrefs.SetInt("Report30DaysCounter", 3);
            PlayerPrefs.SetInt("WeekDaysCounter", 7);
            PlayerPrefs.SetInt("Week1GongXian", 600);
            PlayerPrefs.SetInt("goldBox3", 1);
        });
        // Loading on a new day clears the day's task, its state, its points and chest 0, and
        // counts the day: 3 to 4 and 7 to 8.
        Assert.Equal(0, PlayerPrefs.GetInt("Task0"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalTaskGotState0"));
        Assert.Equal(0, PlayerPrefs.GetInt("GongXian"));
        Assert.Equal(0, PlayerPrefs.GetInt("goldBox0"));
        Assert.Equal(4, PlayerPrefs.GetInt("Report30DaysCounter"));
        Assert.Equal(8, PlayerPrefs.GetInt("WeekDaysCounter"));
        // Past day 7 of the week the first-weeks flag is set, and week 1's points and chest 3 are
        // cleared.
        Assert.Equal(1, PlayerPrefs.GetInt("isPassedFirstWeeks"));
        Assert.Equal(0, PlayerPrefs.GetInt("Week1GongXian"));
        Assert.Equal(0, PlayerPrefs.GetInt("goldBox3"));

        Play.Frames(2);                                 // the same day: nothing more
        Assert.Equal(4, PlayerPrefs.GetInt("Report30DaysCounter"));
        Play.NoErrors();
    }

    [Fact]
    public void WeeklyPointsLastPastTheFirstWeekAndPastTheSecond()
    {
        Play.Level(2, AfterTutorial);
        var a = OpenActivity();
        DaysPass(8);                                    // the first week is over
        PlayerPrefs.SetInt("Task2", 1);
        // The claim after eight days adds 20 to week 1's points, and they are still 20 a day
        // later.
        Play.Click(a.ForwardButton2);                   // +20
        DaysPass(1);
        Assert.Equal(20, PlayerPrefs.GetInt("Week1GongXian"));

        DaysPass(6);                                    // the second is over
        PlayerPrefs.SetInt("Task2", 1);
        Play.Click(a.ForwardButton2);
        DaysPass(1);
        // After the second week and another claim, the weekly label, seventh element from the end,
        // reads 20.
        Assert.Equal("本周活跃度20", a.DailyActivity[a.DailyActivity.Length - 7].GetComponent<GUIText>().text);
        Play.NoErrors();
    }

    [Fact]
    public void SignInPaysEachReachedDayOnce()
    {
        Play.Level(2, AfterTutorial);
        var a = OpenActivity();
        Play.Click(a.TabDailyReportButton);
        // The sign-in tab shows DailyReport[2] and hides ForwardButton0.
        Assert.True(a.DailyReport[2].activeSelf);
        Assert.False(a.ForwardButton0.gameObject.activeSelf);
        Play.Click(a.DailyReportMenuButton[0]);          // day 1
        // Day 1 pays 10000 money and 50 stars on top of the 1000 money and 10 stars a fresh level
        // starts with.
        Assert.Equal(1000 + 10000, AWE_trueGlobal.Money);
        Assert.Equal(10 + 50, AWE_trueGlobal.MoneyStars);
        Play.Frames(45);
        Play.Click(a.DailyReportMenuButton[0]);
        Play.Click(a.DailyReportMenuButton[1]);          // day 2 is not reached yet
        // Neither a second claim of day 1 nor day 2 pays anything.
        Assert.Equal(1000 + 10000, AWE_trueGlobal.Money);
        Play.NoErrors();
    }

    [Fact]
    public void TheFifthDaysBonusGivesItsKitAndTheStarsItNames()
    {
        Play.Level(2, AfterTutorial);
        var a = OpenActivity();
        DaysPass(4);
        Play.Click(a.TabDailyReportButton);
        // Four days on, the fifth day is reached, and button 30 followed by button 34 claims its
        // bonus.
        Play.Click(a.DailyReportMenuButton[30]);
        Play.Click(a.DailyReportMenuButton[34]);
        Assert.Equal("获得英格兰队服和100球币", Tip(a));
        // The bonus owns kit 8 and adds 100 stars.
        Assert.True(AWE_trueGlobal.FlagStoreFreemium[8]);
        Assert.Equal(10 + 100, AWE_trueGlobal.MoneyStars);
        Play.NoErrors();
    }

    [Fact]
    public void AfterAllThirtyDaysTheNextMonthStartsAtDayOneWithItsBonusesAgain()
    {
        Play.Level(2, AfterTutorial);
        var a = OpenActivity();
        DaysPass(29);
        Play.Click(a.TabDailyReportButton);
        // After 29 days all 30 days are reached. Each day is claimed, and each of buttons 30 to 33
        // is followed by 34, which leaves country 12 selected.
        for (int i = 0; i < 30; i++) Play.Click(a.DailyReportMenuButton[i]);
        for (int i = 30; i < 34; i++) { Play.Click(a.DailyReportMenuButton[i]); Play.Click(a.DailyReportMenuButton[34]); }
        Assert.Equal(12, AWE_trueGlobal.CountrySelectedTeam1);

        int money = AWE_trueGlobal.Money;
        DaysPass(1);
        Play.Click(a.DailyReportMenuButton[0]);          // day 1 of the next month
        // One more day starts the next month at day 1, which pays 10000 again; four days later the
        // fifth day's bonus selects country 8 once more.
        Assert.Equal(money + 10000, AWE_trueGlobal.Money);
        DaysPass(4);
        Play.Click(a.DailyReportMenuButton[30]);
        Play.Click(a.DailyReportMenuButton[34]);         // its fifth day's bonus again
        Assert.Equal(8, AWE_trueGlobal.CountrySelectedTeam1);
        Play.NoErrors();
    }

    static RotatableGuiItem OpenWheel()
    {
        var a = OpenActivity();
        Play.Click(a.TabDailyFortuneButton);
        Play.Frames(1);                                 // the wheel starts
        return Play.Find<RotatableGuiItem>();
    }

    // The wheel's start button (GUI.Button at startrect, GUI y down).
    static void Spin(RotatableGuiItem r) => Play.ClickAt(r.startrect.center.x, Screen.height - r.startrect.center.y);

    /// <summary>
    /// The needle's private angle, read and set through reflection.
    /// </summary>
    static readonly FieldInfo Angle = typeof(RotatableGuiItem).GetField("angle", BindingFlags.NonPublic | BindingFlags.Instance);

    // Skips the needle's first turns (some 300 frames) to its last 30 degrees, then runs frames until it stops.
    static void UntilStopped(RotatableGuiItem r)
    {
        // angless is moved to 30 degrees short of the current angle. The loop stops after 900
        // frames, so a needle that never stops fails the assertion instead of hanging.
        r.angless = (float) Angle.GetValue(r) - 30;
        for (int i = 0; i < 900 && RotatableGuiItem.turnstart; i++) Play.Frames(1);
        Assert.False(RotatableGuiItem.turnstart);
    }

    [Fact]
    public void SpinUsesTheLastSpinAndPaysThePrizeItShowsAndWithNoneLeftPaysNothing()
    {
        Play.Level(2, AfterTutorial);
        Engine.Run(5 * 60, 1f);                         // online to the first mark (one-second frames): one spin
        Assert.Equal(1, PlayerPrefs.GetInt("turntimes"));
        Play.Click(Play.Find<AbilsWindow>().ExitButton); Play.Frames(2);    // to the main menu and back: the same session, no more
        Play.Click(Play.Find<A_MainMenuProc>().PlayButton); Play.Click(Play.Find<A_MainMenuProc>().CampaignButton); Play.Frames(2);
        var r = OpenWheel();
        Assert.Equal(1, PlayerPrefs.GetInt("turntimes"));
        // The spin count shows through turntime: for one spin element 1 is visible and element 2
        // hidden.
        Assert.True(r.turntime[1].GetComponent<AWE_gui>().Visible);
        Assert.False(r.turntime[2].GetComponent<AWE_gui>().Visible);
        // Spinning uses the spin at once, 1 to 0, and starts the needle.
        Spin(r);
        Assert.True(RotatableGuiItem.turnstart);
        Assert.Equal(0, PlayerPrefs.GetInt("turntimes"));
        UntilStopped(r);
        string prize = r.turndes.guiText.text;
        // The text shown is the drawn entry's name, and each case checks that prize's payout on
        // the starting 1000 money and 10 stars.
        Assert.Equal(r.data.name, prize);
        switch (prize)
        {
            case "获得5球币": Assert.Equal(10 + 5, AWE_trueGlobal.MoneyStars); break;
            case "再来一次": Assert.Equal(1, PlayerPrefs.GetInt("turntimes")); break;
            case "获得技能炮*10": Assert.Equal(10, PlayerPrefs.GetInt("currentskills_16")); break;
            case "获得1万金币": Assert.Equal(1000 + 10000, AWE_trueGlobal.Money); break;
            default: Assert.Fail("a prize the table never draws: " + prize); break;
        }

        PlayerPrefs.SetInt("turntimes", 0);
        int money = AWE_trueGlobal.Money, stars = AWE_trueGlobal.MoneyStars;
        Spin(r);
        // With no spins left a press neither starts the needle nor pays anything; it only shows
        // the no-spin text.
        Assert.False(RotatableGuiItem.turnstart);
        Assert.Equal("没有抽奖机会", r.turndes.guiText.text);
        Assert.Equal(money, AWE_trueGlobal.Money);
        Assert.Equal(stars, AWE_trueGlobal.MoneyStars);
        Play.NoErrors();
    }

    // Where the needle stops decides the payout: every angle of a prize's sector pays that prize.
    [Fact]
    public void NeedleStoppingAnywhereInASectorPaysItsPrize()
    {
        Play.Level(2, AfterTutorial);
        Engine.Run(10 * 60, 1f);                        // online to the second mark: two spins
        var r = OpenWheel();

        Spin(r);
        r.data = XmlMgr.GetInstance().GetTopInfo(4);    // 1万金币, sector -85..-50
        // Entry and angle are set after the spin starts, so stopping at -53 pays this prize: 1000
        // + 10000.
        Angle.SetValue(r, -53f);
        UntilStopped(r);
        Assert.Equal(1000 + 10000, AWE_trueGlobal.Money);

        Spin(r);
        r.data = XmlMgr.GetInstance().GetTopInfo(3);    // 10 cannons, sector -130..-95
        // Stopping inside this sector opens ability 16 and puts its 10 uses into PlayerPrefs and
        // into RecvAndroidMessage.CurrentSkills.
        Angle.SetValue(r, -110f);
        UntilStopped(r);
        Play.Frames(1);
        Assert.True(AWE_trueGlobal.ProfileOpenedAbilities[16]);
        Assert.Equal(10, PlayerPrefs.GetInt("currentskills_16"));
        Assert.Equal(10, RecvAndroidMessage.CurrentSkills[16]);
        Play.NoErrors();
    }

    // The draw follows XmlMgr's table: only prizes with a probability above 0, each about as often as its share.
    [Fact]
    public void PrizeDrawReturnsOnlyPrizesOfTheTableInTheirShares()
    {
        Play.Level(2);
        // The table's probabilities need not sum to 1; each prize's share is its p over their sum.
        float[] p = XmlMgr.GetInstance().GetProbabilityAll();
        float sum = 0;
        foreach (float x in p) sum += x;
        // GetRanking returns 1-based prize numbers, so counts has one more slot and index 0 stays
        // unused.
        var counts = new int[p.Length + 1];
        const int draws = 4000;
        for (int i = 0; i < draws; i++)
        {
            int k = RandomController.GetInstance().GetRanking(p);
            // A draw out of range, or of a prize with probability 0, fails at once.
            Assert.True(k >= 1 && k <= p.Length && p[k - 1] > 0, "drew prize " + k);
            counts[k]++;
        }
        // Each prize's share of the 4000 draws must lie within 0.05 of its probability share. For
        // p = {2, 1, 1}, prize 1's count must fall between 1800 and 2200.
        for (int k = 1; k <= p.Length; k++)
            Assert.InRange(counts[k] / (float) draws, p[k - 1] / sum - 0.05f, p[k - 1] / sum + 0.05f);
    }
}
