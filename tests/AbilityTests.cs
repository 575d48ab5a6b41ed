// Level 3's abilities, placed as a player does (a slot button, then a tap on the pitch), and the computer
// opponents that cast them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests share the static proc field and the AWE_trueGlobal statics, which each Start or Play.Level
/// call rewrites. A test that places abilities must load its level through Start, or set proc
/// itself, before it calls Use.
/// </summary>
public class AbilityTests
{
    /// <summary>
    /// The level's A_AbilProc, looked up again after every level load, since Use clicks the slot
    /// buttons it holds.
    /// </summary>
    static A_AbilProc proc;

    // A campaign match on level 0 (the opponent casts nothing) with these slots, past the kick-off countdown.
    static void Start(int charges, params int[] types) => Start(null, charges, types);
    /// <summary>
    /// Slot i gets ability types[i], and both the live count and the on-start copy get the same
    /// charges. The setup runs after the slots are written, so it can override anything set here.
    /// </summary>
    static void Start(Action setup, int charges, params int[] types)
    {
        Play.Level(3, () =>
        {
            for (int i = 0; i < types.Length; i++)
            {
                AWE_trueGlobal.SelectedAbilsType7[i] = types[i];
                AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = charges;
            }
            setup?.Invoke();
        });
        // 7.5 s of play clears the countdown; if the countdown were longer, the BeginMatch assert
        // below would fail first.
        Play.Seconds(7.5f);
        proc = Play.Find<A_AbilProc>();
        Assert.True(AWE_trueGlobal.BeginMatch);
    }

    /// <summary>
    /// Arming a slot and then tapping the pitch places once. Later Taps without a new button press
    /// place again from the same slot while it has charges, as the refill, shield, block and
    /// firewall tests rely on.
    /// </summary>
    static void Use(int slot, Vector3 at)
    {
        Play.Click(proc.AbilButtons[slot]);
        Tap(at);
    }

    static void Tap(Vector3 at)
    {
        // Screen pixels of the world point; the depth in z is dropped because the click takes only
        // x and y.
        var p = Camera.main.WorldToScreenPoint(at);
        Play.ClickAt(p.x, p.y);
    }

    /// <summary>
    /// Picks from the tagged cows in the order FindGameObjectsWithTag returns them, so the tests
    /// depend on that order staying the same from run to run.
    /// </summary>
    static GameObject Cow(string team, int i) => GameObject.FindGameObjectsWithTag(team)[i];
    static A_PlayerAI AI(GameObject cow) => cow.GetComponent<A_PlayerAI>();
    static int Count<T>() => Object.FindObjectsOfType(typeof(T)).Length;
    static T[] All<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    /// <summary>
    /// Distance on the pitch plane, ignoring height: (1, 5, 0) and (0, 0, 0) are 1 apart.
    /// </summary>
    static float Flat(Vector3 a, Vector3 b) => new Vector2(a.x - b.x, a.z - b.z).magnitude;

    // Runs frames until the condition holds (at most the given seconds); true if it did.
    static bool Within(float seconds, Func<bool> done)
    {
        // Time is counted as 1/30 s per frame, so Within(1.5f, ...) checks about 45 times, then
        // once more after the last frame. A condition that is already true returns without running
        // any frame.
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            if (done()) return true;
            Engine.Frame();
        }
        return done();
    }

    [Fact]
    public void APlacementSpendsAChargeAndAnEmptySlotPlacesNothing()
    {
        // Slot 0 gets type 0 (a mine) and slot 1 gets type 6 (slow motion), one charge each. The
        // single placement empties slot 0, disables its button, sets its label to "0" and shows
        // its refill button.
        Start(1, 0, 6);
        var spot = new Vector3(-1.3f, 0, -1f);
        Use(0, spot);
        Assert.Equal(1, Count<A_MineProc>());
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal("0", proc.AbilLabel[0].TextLANG[AWE.LANG]);
        Assert.False(proc.AbilButtons[0].Enabled);
        Assert.True(proc.AbilAddButtons[0].GetComponent<AWE_gui>().Visible);
        // With the slot empty, a tap must place nothing, even right beside the first mine.
        Tap(spot + new Vector3(0.3f, 0, 0));
        Assert.Equal(1, Count<A_MineProc>());
        Play.Click(proc.AbilButtons[1]);                              // slow motion is spent on the press, and counted
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[1]);
        Assert.Equal(1, A_AbilProc.useshijianbianman);
        Play.NoErrors();
    }

    [Fact]
    public void ARefillForTenStarsRestoresTheSlotAndPaysAndWithoutStarsOpensTheShop()
    {
        // The setup gives 25 stars, and slot 0 gets two charges of type 5. Use plus one Tap spends
        // both. A refill then costs 10 stars (25 → 15) and brings back 2 charges.
        Start(() => AWE_trueGlobal.MoneyStars = 25, 2, 5);
        Use(0, new Vector3(-1, 0, 0.8f));
        Tap(new Vector3(-1, 0, -0.8f));
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Play.Click(proc.AbilAddButtons[0]);
        Assert.Equal(2, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal(15, AWE_trueGlobal.MoneyStars);
        Assert.True(proc.AbilButtons[0].Enabled);
        Assert.False(proc.AbilAddButtons[0].GetComponent<AWE_gui>().Visible);

        Use(0, new Vector3(1, 0, 0.8f));
        Tap(new Vector3(1, 0, -0.8f));
        // At 5 stars, fewer than the 10 a refill costs, the refill is refused. The slot stays at
        // 0, nothing is paid, and the star shop opens with the game paused.
        AWE_trueGlobal.MoneyStars = 5;
        Play.Click(proc.AbilAddButtons[0]);
        Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Assert.Equal(5, AWE_trueGlobal.MoneyStars);
        Assert.True(proc.BuyMoneyStars.isVisible);
        Assert.True(AWE_trueGlobal.Pause);
        Play.Click(proc.BuyMoneyStars.GetComponent<Monetiz_Window_FREEMIUM>().CloseMonetiz);
        Assert.False(proc.BuyMoneyStars.isVisible);
        Play.NoErrors();
    }

    [Fact]
    public void AMineExplodesUnderACowAndKnocksItDownButAShieldProtectsItsCow()
    {
        // Three charges each of mine (0) and shield (1). The shield goes on a team1 cow. The mine
        // goes under a team2 cow, where it goes off at once and knocks the cow down (fly
        // non-zero).
        Start(3, 0, 1);
        GameObject shielded = Cow("team1", 2), other = Cow("team2", 4);
        Use(1, shielded.transform.position);
        Assert.True(AI(shielded).InShield);
        Assert.Equal(1, Count<A_Shield>());

        Use(0, other.transform.position);
        Assert.Equal(0, Count<A_MineProc>());
        Assert.NotEqual(0, AI(other).fly);

        // This Tap reuses slot 0, the last one armed. The mine still goes off under the shielded
        // cow, but fly stays 0 and the shield stays within 0.06 of its cow.
        Tap(shielded.transform.position);
        Assert.Equal(0, Count<A_MineProc>());
        Assert.Equal(0, AI(shielded).fly);
        Assert.True(Vector3.Distance(All<A_Shield>()[0].transform.position, shielded.transform.position) < 0.06f);

        // 15 s is taken as longer than a shield lasts; afterwards neither the InShield flag nor
        // the shield object remains.
        Play.Seconds(15);
        Assert.False(AI(shielded).InShield);
        Assert.Equal(0, Count<A_Shield>());
        Play.NoErrors();
    }

    [Fact]
    public void SpeedUpAndGlueChangeACowsSpeedWhileTheyLast()
    {
        // Speed-up (2) goes in slot 0 on a team1 cow and glue (3) in slot 1 on a team2 cow.
        // Speed-up adds 0.3 to the cow's working speed, which is checked to three decimals.
        Start(1, 2, 3);
        var fast = AI(Cow("team1", 1));
        Use(0, fast.transform.position);
        Assert.True(fast.InSpeed);
        Assert.Equal(fast.Speed + 0.3f, fast.SpeedInCalc, 3);

        var slow = AI(Cow("team2", 5));
        Use(1, slow.transform.position);
        Assert.True(slow.SpeedInCalc < slow.Speed);

        // After 12 s both effects are gone, and the working speed equals the base speed exactly,
        // not merely close to it.
        Play.Seconds(12);
        Assert.False(fast.InSpeed);
        Assert.Equal(0, Count<A_SpeedUp>());
        Assert.Equal(0, Count<A_Glue>());
        Assert.Equal(fast.Speed, fast.SpeedInCalc);
        Play.NoErrors();
    }

    [Fact]
    public void ABlockPushesTheBallOutAndGoesAway()
    {
        Start(1, 5);
        var ball = GameObject.FindGameObjectWithTag("Ball");
        // the pitch's middle is under the mission panel: wait for the kick-off ball to leave it
        Assert.True(Within(15, () => ball.transform.position.y < 0.05f && Flat(ball.transform.position, Vector3.zero) > 0.5f));
        // The block is placed on the ball itself. Half a second later the ball must be more than
        // 0.18 from the block, and 7 s after that the block has removed itself.
        Use(0, ball.transform.position);
        var block = All<A_block>()[0];
        Play.Seconds(0.5f);
        Assert.True(Flat(ball.transform.position, block.transform.position) > 0.18f);
        Play.Seconds(7);
        Assert.Equal(0, Count<A_block>());
        Play.NoErrors();
    }

    [Fact]
    public void AMeteorABombAndATornadoDestroyTheBlocksInTheirRadius()
    {
        // Slot 0 (type 5) places a block at each of the four spots, which are at least 1.2 apart
        // on the plane. Slots 1 to 3 then hit the meteor, bomb and tornado spots in turn.
        Start(4, 5, 7, 20, 22);
        Vector3 meteor = new Vector3(-0.8f, 0, 0.6f), bomb = new Vector3(0.8f, 0, -0.6f), tornado = new Vector3(0.8f, 0, 0.6f), spare = new Vector3(-0.8f, 0, -0.6f);
        Use(0, meteor); Tap(bomb); Tap(tornado); Tap(spare);
        // A block counts as being at a spot when it is within 0.1 of it on the plane.
        Func<Vector3, bool> blockAt = p => All<A_block>().Any(b => Flat(b.transform.position, p) < 0.1f);
        Assert.Equal(4, Count<A_block>());

        Use(1, meteor);
        Assert.True(Within(1, () => !blockAt(meteor)));
        Use(2, bomb);
        Assert.True(Within(2.5f, () => !blockAt(bomb)));
        Use(3, tornado);
        Assert.Equal(1, A_AbilProc.uselongjuanfeng);
        Assert.True(Within(3, () => !blockAt(tornado)));
        // The spare block is 1.2 from the meteor spot and farther from the other two, and it must
        // survive: none of the three blasts reaches it.
        Assert.True(blockAt(spare));
        Play.NoErrors();
    }

    [Fact]
    public void APortalSendsTheBallToTheMirroredPoint()
    {
        // Three charges cover the three portal placements below; slot 1's ability (type 4) is used
        // once, at the portal.
        Start(3, 9, 4);
        var at = new Vector3(0.6f, 0, 0.5f);
        Use(0, at);
        // The exit mirrors the portal across x = 0: x 0.6 becomes -0.6, and z is unchanged.
        Assert.Equal(-0.6f, Play.Find("PortalOut(Clone)").transform.position.x, 3);
        Use(1, at);
        // Ach_PortalBallOnly must reach 1 within 1.5 s. A ball must then be within 0.15 of the
        // mirrored point (-0.6, 0, 0.5).
        Assert.True(Within(1.5f, () => AWE_trueGlobal.Ach_PortalBallOnly == 1));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Ball"), b => Flat(b.transform.position, new Vector3(-0.6f, 0, 0.5f)) < 0.15f);
        // a cow goes through a portal too, which ends the ball's run alone
        Use(0, Cow("team1", 2).transform.position);
        Assert.True(Within(1.5f, () => AWE_trueGlobal.Ach_PortalBallOnly == 0));

        // a portal too near the middle line is pushed off it, and its exit with it
        Use(0, new Vector3(0.05f, 0, -0.5f));
        // Placed at x 0.05, the portal is moved out to x 0.125, and its exit FromTo goes to
        // -0.125. The 0.001 tolerance only allows for float error.
        Assert.Contains(All<A_Portal>(), p => Mathf.Abs(p.transform.position.x - 0.125f) < 0.001f && p.FromTo.x == -0.125f);
        Play.NoErrors();
    }

    [Fact]
    public void AFirewallSetsACowBurningAndRainPutsItOutAndTheFireWallDown()
    {
        // Five charges each of type 10 (firewall) and type 11 (rain). Burning is read one frame
        // after each placement.
        Start(5, 10, 11);
        var cow = AI(Cow("team1", 5));
        Use(0, cow.transform.position);
        Engine.Frame();
        Assert.True(cow.Burning > 0);
        Use(1, cow.transform.position);
        Engine.Frame();
        Assert.True(cow.Burning <= 0);
        Assert.True(Within(1.5f, () => Count<A_Firewall>() == 0));

        // the lightning shows any quarter of its texture
        var offsets = new System.Collections.Generic.HashSet<Vector2>();
        // These Taps reuse slot 1, the rain. They spend its last four charges at x = -1, -0.4, 0.2
        // and 0.8.
        for (int i = 0; i < 4; i++) Tap(new Vector3(-1 + 0.6f * i, 0, -0.7f));
        // The lambda always returns false, so the full 10 s run, collecting the offset of the rain
        // prefab's flash texture every frame. One non-zero offset is enough to pass.
        Within(10, () => { offsets.Add(proc.RainPref.GetComponent<A_Raining>().FlashTex.mainTextureOffset); return false; });
        Assert.Contains(offsets, v => v != Vector2.zero);
        Play.NoErrors();
    }

    [Fact]
    public void ARedCardSendsACowOff()
    {
        Start(1, 12);
        var cow = Cow("team1", 2);
        Use(0, cow.transform.position);
        // One red card (12) on a team1 cow sets RedCard and shows the cow's sixth child. Within 6
        // s the cow must walk past z = -1.05.
        Assert.True(AI(cow).RedCard > 0);
        Assert.True(cow.transform.GetChild(5).gameObject.activeSelf);
        Assert.True(Within(6, () => cow.transform.position.z < -1.05f));
        Play.NoErrors();
    }

    [Fact]
    public void FansTakeTheSideOfTheNearerGateAndLeaveAfterAWhile()
    {
        Start(2, 13);
        // Two fan placements, one at each end (x = -1 and x = 1), must give one FAN1 and one FAN2,
        // both standing at z 1.2 to one decimal. 30 s is allowed for both to leave.
        Use(0, new Vector3(-1, 0, 0));
        Tap(new Vector3(1, 0, 0));
        var fans = All<A_PlayerFAN>();
        Assert.Equal(new[] { "FAN1", "FAN2" }, fans.Select(f => f.tag).OrderBy(t => t));
        Assert.All(fans, f => Assert.Equal(1.2f, f.transform.position.z, 1));
        Assert.True(Within(30, () => Count<A_PlayerFAN>() == 0));
        Play.NoErrors();
    }

    [Fact]
    public void AStrayCowFallsAndKnocksOverTheCowsItMeets()
    {
        Start(1, 18);
        var victim = Cow("team2", 6);
        Use(0, victim.transform.position);
        // The stray is the only A_Cow in play. It must knock the victim down within 1 s and keep
        // moving toward +x afterwards.
        var stray = All<A_Cow>()[0];
        Assert.True(Within(1, () => AI(victim).fly != 0));
        float x = stray.transform.position.x;
        Play.Seconds(0.5f);
        Assert.True(stray.transform.position.x > x);
        Play.NoErrors();
    }

    [Fact]
    public void AUfoLiftsACowAndDropsItOffThePitch()
    {
        Start(1, 0, 19);
        var cow = Cow("team1", 6);
        // Slot 0's mine goes off under the cow before slot 1's UFO is placed on it. The cow must
        // end below z = -1.9 within 8 s, and the UFO must be gone within 10 s more.
        Use(0, cow.transform.position);
        Use(1, cow.transform.position);
        Assert.True(Within(8, () => cow.transform.position.z < -1.9f));
        Assert.True(Within(10, () => Count<A_UFO>() == 0));
        Play.NoErrors();
    }

    [Fact]
    public void ACannonShootsBallsTowardTheFarGate()
    {
        Start(1, 16);
        // Counts the balls before the shot, so a new ball shows up as a higher count. The newest
        // ball is taken to be the last one the tag search returns; a Dir.x above 1 means it points
        // along +x.
        int balls = GameObject.FindGameObjectsWithTag("Ball").Length;
        Use(0, new Vector3(-0.6f, 0, 0.8f));
        Assert.True(Within(4, () => GameObject.FindGameObjectsWithTag("Ball").Length > balls));
        Assert.True(GameObject.FindGameObjectsWithTag("Ball").Last().GetComponent<A_Ball>().Dir.x > 1);
        Play.NoErrors();
    }

    [Fact]
    public void ACageLandsOnACowAndHoldsItThenGoes()
    {
        Start(1, 15);
        var cow = Cow("team2", 3);
        Use(0, cow.transform.position);
        var cage = All<A_Cage>()[0];
        Assert.True(Within(1, () => cage.transform.position.y == 0));
        var held = cow.transform.position;
        Play.Seconds(2);
        Assert.True(Flat(cow.transform.position, held) < 0.01f);
        Assert.True(Within(6, () => Count<A_Cage>() == 0));
        Play.NoErrors();
    }

    [Fact]
    public void ARocketLauncherShootsDownAUfo()
    {
        Start(1, 21, 19);
        // The launcher is placed first and gets half a second before the UFO is placed 0.3 away in
        // z. TimeToGoAway reaching 10 is taken as the hit, and exactly one A_MilitaryFireing must
        // exist.
        Use(0, new Vector3(0.3f, 0, 0.5f));
        Play.Seconds(0.5f);
        Use(1, new Vector3(0.3f, 0, 0.2f));
        var ufo = All<A_UFO>()[0];
        Assert.True(Within(4, () => ufo.TimeToGoAway >= 10));
        Assert.Equal(1, Count<A_MilitaryFireing>());
        Play.NoErrors();
    }

    [Fact]
    public void ATurretKnocksDownTheOpponentsOnItsSideOnly()
    {
        Start(1, 23);
        // ownHit uses |= to remember any team1 cow knocked down on any checked frame. The loop
        // stops as soon as a team2 cow is down, and any team1 hit up to then fails the test.
        Use(0, new Vector3(0.4f, 0, 0));
        bool ownHit = false;
        Assert.True(Within(6, () =>
        {
            ownHit |= GameObject.FindGameObjectsWithTag("team1").Any(c => AI(c).fly != 0);
            return GameObject.FindGameObjectsWithTag("team2").Any(c => AI(c).fly != 0);
        }));
        Assert.False(ownHit);
        Play.NoErrors();
    }

    [Fact]
    public void SpartaFollowsItsCowAndEndsWithIt()
    {
        Start(1, 14);
        var cow = Cow("team1", 4);
        Use(0, cow.transform.position);
        // Sparta starts at 15, compared in whole units, and the cow's seventh child is shown.
        // After one frame the effect must sit exactly 0.04 above the cow and 0.02 further along z.
        Assert.Equal(15, AI(cow).Sparta, 0);
        Assert.True(cow.transform.GetChild(6).gameObject.activeSelf);
        Engine.Frame();
        Assert.Equal(cow.transform.position + new Vector3(0, 0.04f, 0.02f), All<_A_sparta>()[0].transform.position);
        // 17 s leaves 2 s beyond the starting 15. Once the effect is gone, the counter must be 0
        // and the child hidden again.
        Assert.True(Within(17, () => Count<_A_sparta>() == 0));
        Assert.Equal(0, AI(cow).Sparta);
        Assert.False(cow.transform.GetChild(6).gameObject.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void HoldingTheFingerMovesTheGateOnThatSideAndSpendsAChargeASecond()
    {
        Start(3, 17);
        // Only the slot button is clicked; then the pointer is held down at (-1, 0, 0.6) for 1.5 s
        // instead of tapped. Gate1 must follow to z 0.6 while Gate2 stays at 0. Charges drop from
        // 3 to 2, so 1.5 s of holding spends one.
        Play.Click(proc.AbilButtons[0]);
        var p = Camera.main.WorldToScreenPoint(new Vector3(-1, 0, 0.6f));
        Input.SetPointer(p.x, p.y, true);
        Play.Seconds(1.5f);
        Input.SetPointer(p.x, p.y, false);
        Engine.Frame();
        Assert.Equal(0.6f, GameObject.FindGameObjectWithTag("Gate1").transform.position.z, 2);
        Assert.Equal(0, GameObject.FindGameObjectWithTag("Gate2").transform.position.z, 2);
        Assert.Equal(2, AWE_trueGlobal.SelectedAbilsCount7[0]);
        Play.NoErrors();
    }

    // Which abilities are in play, looked at every frame.
    static readonly Type[] Casts = { typeof(A_MineProc), typeof(A_Shield), typeof(A_SpeedUp), typeof(A_Glue), typeof(A_block),
        typeof(A_Meteor), typeof(A_Portal), typeof(A_Firewall), typeof(A_Raining), typeof(A_PlayerFAN), typeof(_A_sparta),
        typeof(A_Canon), typeof(A_Cow), typeof(A_UFO), typeof(A_Plane), typeof(A_RocketGun), typeof(A_Tornado), typeof(A_Turret) };

    /// <summary>
    /// Polls every frame for the whole time, because the lambda returns false, and records each
    /// type in Casts that has a live instance. The ordinal sort puts "_A_sparta" after every "A_"
    /// name, because '_' sorts after the capital letters.
    /// </summary>
    static string[] Seen(float seconds)
    {
        var seen = new System.Collections.Generic.HashSet<string>();
        Within(seconds, () => { foreach (var t in Casts) if (Object.FindObjectOfType(t) != null) seen.Add(t.Name); return false; });
        return seen.OrderBy(s => s, StringComparer.Ordinal).ToArray();
    }

    [Fact]
    public void TheTournamentAICastsTheAbilitiesOfTheLevelsListAndNothingElse()
    {
        // MapMenuMode 0 with point 35 gives a match with no quick-match AI. The two Seen windows
        // run back to back: nothing may appear in the first 7 s, then exactly these four types in
        // the next 12.
        Play.Level(3, () => { AWE_trueGlobal.MapMenuMode = 0; A_MapPoints.PointSelected = 35; });   // 9, 19, 20, 14
        Assert.Null(Play.Find<A_QuickMatchAI>());
        Assert.Equal(new string[0], Seen(7));
        Assert.Equal(new[] { "A_Plane", "A_Portal", "A_UFO", "_A_sparta" }, Seen(12));
        // The sparta cast must have landed on a team2 cow.
        Assert.Contains(GameObject.FindGameObjectsWithTag("team2"), c => AI(c).Sparta > 0);
        // A fresh level load; this time only the turret has to appear, within 9 s.
        Play.Level(3, () => A_MapPoints.PointSelected = 41);   // 21, 23, ...: the rockets come before the turret
        Assert.Contains("A_Turret", Seen(9));
        Play.NoErrors();
    }

    [Fact]
    public void InHockeyTheTournamentAISpeedsItsCowsUpEveryTwoSecondsInsteadOfNine()
    {
        // Each pass reloads level 3 at point 8, first with mode 8 and then mode 0. It counts live
        // speed-ups 5 s after the 7.5 s countdown: 3 are expected in mode 8 and 1 in mode 0.
        foreach (var (mode, casts) in new[] { (8, 3), (0, 1) })
        {
            Play.Level(3, () => { A_MapPoints.PointSelected = 8; AWE_trueGlobal.GameModeType = mode; });   // 2
            Play.Seconds(7.5f + 5);
            Assert.Equal(casts, Count<A_SpeedUp>());
        }
        Play.NoErrors();
    }

    // A quick match whose computer opponent picked the abilities (only those are open); the seed is tried until it does.
    static void QuickMatchPicking(params int[] abilities)
    {
        // Tries seeds 1 to 79 in order. Each try reloads level 3 in mode 1 with only the given
        // abilities open out of 24, and seeds Random inside the setup. RandomAbils is private and
        // read by reflection, so if that field were renamed, GetField would return null and the
        // helper would throw.
        for (int seed = 1; seed < 80; seed++)
        {
            Play.Level(3, () =>
            {
                AWE_trueGlobal.MapMenuMode = 1;
                for (int i = 0; i < 24; i++) AWE_trueGlobal.ProfileOpenedAbilities[i] = abilities.Contains(i);
                UnityEngine.Random.seed = seed;
            });
            var ai = Play.Find<A_QuickMatchAI>();
            var picks = (int[])typeof(A_QuickMatchAI).GetField("RandomAbils", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai);
            // Stops at the first seed whose picks contain every requested ability.
            if (abilities.All(picks.Contains)) return;
        }
        Assert.Fail("never picked " + string.Join(", ", abilities));
    }

    [Fact]
    public void TheQuickMatchAICastsItsPicksDuringTheMatchAndNothingWhilePaused()
    {
        QuickMatchPicking(3, 14);
        Assert.Null(Play.Find<A_tournamentAI>());
        Assert.True(Within(8, () => AWE_trueGlobal.BeginMatch));   // paused at the kick-off, before its first casts
        // Set here because this test loads its level through QuickMatchPicking, not Start.
        proc = Play.Find<A_AbilProc>();
        // Pause is clicked right after BeginMatch. 4 s of pause must show no cast; after
        // unpausing, 8 s must show exactly the glue and sparta types.
        Play.Click(proc.Pause_Pause);
        Assert.True(AWE_trueGlobal.Pause);
        Assert.Equal(new string[0], Seen(4));
        Play.Click(proc.Pause_Pause);
        Assert.False(AWE_trueGlobal.Pause);
        Assert.Equal(new[] { "A_Glue", "_A_sparta" }, Seen(8));   // the slots it never fills cast nothing
        Assert.Contains(GameObject.FindGameObjectsWithTag("team2"), c => AI(c).Sparta > 0);
        Play.NoErrors();
    }

    [Fact]
    public void TheQuickMatchAICanPickTheTurret()
    {
        // Only the turret is open. 8 s after the load, exactly one turret must be in play.
        QuickMatchPicking(23);
        Play.Seconds(8);
        Assert.Equal(1, Count<A_Turret>());
        Play.NoErrors();
    }
}
