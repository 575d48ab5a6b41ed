// Level 3: the match. The main camera, the gates, 14 cows, the kick-off ball, the stadium (AWE_coreCalc) and the
// in-match controller A_AbilProc with its HUD, results, extra-time and pause windows; the ability prefabs and the
// multiplayer part are built by MatchAbilities / MatchMultiplayer.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds level 3's scene in a fixed order: framework object, camera, gates, cows, ball,
    /// stadium, decor, then the controller. MatchAbilities and MatchMultiplayer take the controller
    /// that MatchProc returns, so they must come after it.
    /// </summary>
    static void Match()
    {
        Awe();
        // The camera sits 3.2 above the centre. The 90° turn about x points it straight down, so
        // the pitch in the x/z plane is seen from above.
        var cam = Obj("Main Camera", new Vector3(0, 3.2f, 0), null, "MainCamera");
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<CameraAlign>();

        // The gates sit symmetrically at x = ±1.674581 on the centre line. MatchGate gives each
        // one its name as its tag too.
        var gate1 = MatchGate("Gate1", -1.674581f);
        var gate2 = MatchGate("Gate2", 1.674581f);

        // One fire particle prefab is shared by all 14 cows.
        var fire = Prefab(Obj("CowFire")).AddComponent<ParticleSystem>();
        // There are five eye materials, and each cow gets them in the same order: fall, happy,
        // normal, playing, custom.
        var eyes = Fill(5, i => new Material { name = "Eyes" + i });
        var players = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            // Indices 0–6 are team 1 and 7–13 team 2, while k is the place within the team. For
            // example, i = 9 gives t1 false and k = 2, so x = -(0.3 + 0.25·2) = -0.8 and z = -0.75
            // + 0.5 = -0.25. k = 0 puts the keeper at x = ±1.5, z = 0.
            bool t1 = i < 7; int k = i % 7;
            // team 1 defends Gate2 (x > 0) and attacks Gate1; index 0 of each team keeps goal
            var pos = k == 0 ? new Vector3(t1 ? 1.5f : -1.5f, 0.0531f, 0) : new Vector3((t1 ? 1 : -1) * (0.3f + 0.25f * (k % 3)), 0.0531f, -0.75f + 0.25f * k);
            // Each cow's name is Team1_k or Team2_k, and its tag is team1 or team2.
            var cow = Obj((t1 ? "Team1_" : "Team2_") + k, pos, null, t1 ? "team1" : "team2");
            cow.AddComponent<MeshRenderer>();
            // The parts are added in array order, so each child's index equals its place here.
            // GetChild(5) below depends on that.
            string[] parts = { "Eyes", "ArmL", "ArmR", "Body", "Hat", "RedCard", "SpartaShield", "SpartaSpearL", "SpartaSpearR", "Greenlight" };
            foreach (var p in parts) Obj(p, cow.transform).AddComponent<MeshRenderer>().sharedMaterial = new Material();
            // Child 5 is RedCard, which starts hidden.
            cow.transform.GetChild(5).gameObject.SetActive(false);
            var ai = cow.AddComponent<A_PlayerAI>();
            var own = t1 ? gate2 : gate1; var other = t1 ? gate1 : gate2;
            // The keeper (k = 0) aims at its own gate and every other cow at the opposing one.
            // GatesAllay is always the own gate, which is gate2 (x > 0) for team 1.
            ai.Gates = k == 0 ? own : other;
            ai.GatesAllay = own;
            ai.EyesFall = eyes[0]; ai.EyesHappy = eyes[1]; ai.EyesNormal = eyes[2]; ai.EyesPlaying = eyes[3]; ai.CastomEyes = eyes[4];
            ai.MyFirePrefab = fire;
            ai.Speed = 0.25f; ai.Accuracy = 0.1f; ai.Power = 0.9f;   // the inspector's values; Awake sets team 1's from its grades
            players[i] = cow;
        }

        // The ball starts above the centre spot at height 0.818 and is tagged Ball.
        var ball = Obj("Ball", new Vector3(0, 0.818f, 0), null, "Ball");
        ball.AddComponent<MeshRenderer>();
        var b = ball.AddComponent<A_Ball>();
        b.mainBall = true;
        // Prefab returns the same object it was given. The A_FakeBall added on the next line
        // therefore lands on the prefab itself.
        b.FakeBallPrefab = Prefab(Obj("FakeBall"));
        b.FakeBallPrefab.AddComponent<A_FakeBall>();
        b.MyFirePrefab = Prefab(Obj("BallFire")).AddComponent<ParticleSystem>();
        b.NewBallInGame = Silence; b.GOAL_Sound = Silence;
        // The in/out portal prefabs are made once here. The loop below hands the same two objects
        // to every cow's A_Portal_Me.
        var portal = ball.AddComponent<A_Portal_Me>();
        portal.portIN = Prefab(Obj("PortIn")); portal.portOUT = Prefab(Obj("PortOut"));
        foreach (var cow in players)
        {
            var cowPortal = cow.AddComponent<A_Portal_Me>();
            cowPortal.portIN = portal.portIN; cowPortal.portOUT = portal.portOUT;
        }

        MatchStadium();
        MatchDecor();
        var proc = MatchProc(players, gate1, gate2);
        MatchAbilities(proc);
        MatchMultiplayer(proc);
    }

    /// <summary>
    /// Puts a gate on the x axis at height 0, using the same string for both its name and its tag.
    /// The drrr clip is Silence.
    /// </summary>
    static GameObject MatchGate(string tag, float x)
    {
        var g = Obj(tag, new Vector3(x, 0, 0), null, tag);
        g.AddComponent<MeshRenderer>();
        g.AddComponent<A_Gates>().drrr = Silence;
        return g;
    }

    static void MatchStadium()
    {
        // AWE_coreCalc gets its own CoreCalc object. The six stadium variants are its children,
        // and all of them start inactive.
        var core = Add<AWE_coreCalc>("CoreCalc");
        core.StadionChange = Fill(6, i => { var s = Obj("Stadium" + i, core.transform); s.SetActive(false); return s; });
        core.SkyDom = Obj("SkyDome");
        core.SkyDomSpace = Obj("SkyDomeSpace");
        // Stars and Planet are children of the space sky dome, not of CoreCalc.
        Obj("Stars", core.SkyDomSpace.transform); Obj("Planet", core.SkyDomSpace.transform);
        core.SkyDomMat = new Material();
        // The points display is a GUIText on a separate Points object.
        core.pointsOut = Obj("Points").AddComponent<GUIText>();
        core.GrassChange = new Material();
        core.PoleTex = Blanks(5);
        core.PunchSound = Fill(4, i => Silence);
        core.Publica = Fill(4, i => Silence);
        core.TRONstyle = new Material();
    }

    /// <summary>
    /// Creates A_AbilProc and fills its fields. Most windows and widgets are parented under the
    /// controller's own transform. The controller is returned so abilities and multiplayer can use
    /// it.
    /// </summary>
    static A_AbilProc MatchProc(GameObject[] players, GameObject gate1, GameObject gate2)
    {
        var proc = Obj("AbilProc").AddComponent<A_AbilProc>();
        var t = proc.transform;
        proc.players = players;
        proc.gates1 = gate1; proc.gates2 = gate2;

        // sounds, materials and textures (placeholders)
        proc.RedCard = Fill(3, i => Silence);
        // Each clip array holds the same Silence instance in every slot. Only the counts differ.
        proc.ExplosionSound = Fill(4, i => Silence); proc.WheeSound = Fill(6, i => Silence); proc.KickSound = Fill(4, i => Silence);
        // The chained assignment gives all seven fields the one Silence clip.
        proc.Timer = proc.StarGained = proc.drrr = proc.looooser = proc.Wheeener = proc.Whizz = proc.StartMatch = Silence;
        proc.rekl = new Material(); proc.twist = new Material(); proc.BlockMtrlAnimate = new Material();
        proc.Team1_Mtrl = new Material(); proc.Team2_Mtrl = new Material(); proc.Team1_MtrlFLAG = new Material();
        proc.Team2_MtrlFLAG = new Material(); proc.Team1Hat_Mtrl = new Material(); proc.Team2Hat_Mtrl = new Material();
        proc.FLAGS = Blanks(40);
        // Unlike Blank, these are 26 distinct textures, named abil_0 to abil_25.
        proc.ABIL = Fill(26, i => (Texture)new Texture2D(4, 4) { name = "abil_" + i });
        proc.StarsTex1 = Blank; proc.StarsTex2 = Blank; proc.StarsTex3 = Blank;
        proc.Space_yes = Blank; proc.Space_yes_blue = Blank; proc.Space_no = Blank;
        // gotomenu gets its own named texture, while the fields around it share Blank.
        proc.target111 = Blank; proc.gotomenu = new Texture2D(4, 4) { name = "gotomenu" }; proc.ok_ok = Blank; proc.ok_XX = Blank;
        proc.FlagTeam1Pref = Prefab(Obj("FlagTeam1")); proc.FlagTeam2Pref = Prefab(Obj("FlagTeam2"));
        proc.Winner = Prefab(Obj("Winner"));
        proc.ExplosionPref = Prefab(Obj("Explosion"));
        // The cup object is placed in the scene at x = -1.5; it is not a prefab.
        proc.kubok = Obj("Kubok", new Vector3(-1.5f, 0, 0));
        proc.timer = Obj("Timer", t);
        proc.TimerArrow = Obj("TimerArrow", proc.timer.transform);

        // in-match HUD
        var ui = Window("MainGameUI", t, true);
        // MainGameUI is the only window here created visible. Every other Window call keeps the
        // hidden default.
        proc.MainGameUI = ui;
        // The timer label starts with the text 3:00 at the top centre.
        proc.TimerLabel = Text("TimerLabel", ui.transform, "3:00", 0, 0.9f);
        // Seven ability slots form a row at x = -0.9 + 0.3i, so slot 6 is at 0.9. The buttons sit
        // at y -0.9 and the counts at -0.75. The add buttons, created hidden, share y -0.6 with
        // their labels.
        proc.AbilButtons = Fill(7, i => Button("Abil" + i, ui.transform, -0.9f + i * 0.3f, -0.9f));
        proc.AbilLabel = Fill(7, i => Text("AbilLabel" + i, ui.transform, "0", -0.9f + i * 0.3f, -0.75f));
        proc.AbilAddButtons = Fill(7, i => Button("AbilAdd" + i, ui.transform, -0.9f + i * 0.3f, -0.6f, false));
        proc.AbilAddLabel = Fill(7, i => Text("AbilAddLabel" + i, ui.transform, " ", -0.9f + i * 0.3f, -0.6f));
        // The selector starts over slot 0.
        proc.Selector = Image("Selector", ui.transform, -0.9f, -0.9f);
        proc.GuardModeButton = Button("Guard", ui.transform, 0.9f, -0.3f, false);
        proc.GuardModeButton.CheckStateON = Blank; proc.GuardModeButton.CheckStateOFF = Blank;
        proc.CameraButton = Button("CameraBtn", ui.transform, 0.9f, -0.1f);
        // .guiTexture returns the GUITexture that Gui attached to the flag images.
        proc.FlagTargTeam1 = Image("FlagTeam1", ui.transform, -0.2f, 0.9f).guiTexture;
        proc.FlagTargTeam2 = Image("FlagTeam2", ui.transform, 0.2f, 0.9f).guiTexture;

        // mission panel (top left, off the pitch)
        proc.Zakaz = Image("Zakaz", t, -0.9f, 0.7f); proc.ZakazText = Text("ZakazText", t);
        // All mission images are stacked on the same point (-0.9, 0.7).
        proc.Otriv = Image("Otriv", t, -0.9f, 0.7f); proc.byTime = Image("ByTime", t, -0.9f, 0.7f); proc.CleanSheet = Image("CleanSheet", t, -0.9f, 0.7f);
        proc.Draw = Image("Draw", t, -0.9f, 0.7f); proc.Lose = Image("Lose", t, -0.9f, 0.7f); proc.Fireballs = Image("Fireballs", t, -0.9f, 0.7f);
        proc.SpeedPlayers = Image("SpeedPlayers", t, -0.9f, 0.7f);
        // The eight target texts, like the other Text calls without a position, sit at (0, 0) with
        // text " ".
        proc.Targ1 = Text("Targ1", t); proc.Targ2 = Text("Targ2", t); proc.Targ3 = Text("Targ3", t); proc.Targ4 = Text("Targ4", t);
        proc.Targ5 = Text("Targ5", t); proc.Targ6 = Text("Targ6", t); proc.Targ7 = Text("Targ7", t); proc.Targ8 = Text("Targ8", t);
        proc.targetmain = Text("TargetMain", t); proc.targetsub1 = Text("TargetSub1", t); proc.targetsub2 = Text("TargetSub2", t);
        proc.target1 = Image("Target1", t, -0.7f, 0.7f); proc.target2 = Image("Target2", t, -0.5f, 0.7f);

        // pause
        proc.Pause_Pause = Button("Pause", t, 0.9f, 0.9f);
        proc.Pause_Pause.CheckStateON = Blank; proc.Pause_Pause.CheckStateOFF = Blank;
        // The pause settings window starts hidden. The sound, menu and restart buttons below hang
        // on the controller's transform, not on this window. They are created hidden in a column
        // at x 0.9.
        var ps = Window("PauseSettings", t);
        proc.Pause_Settings = ps;
        proc.Pause_Sound = Button("PauseSound", t, 0.9f, 0.6f, false);
        proc.Pause_Sound.CheckStateON = Blank; proc.Pause_Sound.CheckStateOFF = Blank;
        proc.Pause_Menu = Button("PauseMenu", t, 0.9f, 0.4f, false);
        proc.Pause_Restart = Button("PauseRestart", t, 0.9f, 0.2f, false);

        // results: the script indexes children 0, 1, 3, 4-6, 11 and 24
        var w = Window("WinLoseWin", t);
        // Children get their indices in creation order, as the trailing comments count. A new
        // element must go after StarCounter (24), or the children the script reads shift.
        proc.WinLoseWin = w;
        var wt = w.transform;
        Text("Money", wt, "", 0, 0.5f);                                     // 0
        Text("Score", wt, "0:0", 0, 0.4f);                                  // 1
        proc.WinLoseBG = Image("WinLoseBG", wt);                            // 2
        Image("MultHidden", wt);                                            // 3
        // Fill makes the stars in order, so they are children 4, 5 and 6 at x = -0.2, 0 and 0.2.
        var stars = Fill(3, i => Image("Star" + i, wt, -0.2f + 0.2f * i, 0.2f)); // 4, 5, 6
        proc.Win_next = Button("WinNext", wt, 0.4f, -0.6f);                 // 7
        proc.Win_restart = Button("WinRestart", wt, -0.4f, -0.6f);          // 8
        proc.WinLoseBG1 = Image("WinLoseBG1", wt);                          // 9
        proc.WinLoseBG2 = Image("WinLoseBG2", wt);                          // 10
        Text("MoneyCounter", wt, "Money: ", 0, 0.1f);                       // 11
        proc.levelnum = Text("LevelNum", wt);                               // 12
        proc.starnum = Text("StarNum", wt);                                 // 13
        proc.starxxx = Image("StarXXX", wt);                                // 14
        proc.moneynum = Image("MoneyNum", wt);                              // 15
        proc.moneyxxx = Text("MoneyXXX", wt);                               // 16
        proc.skillnum = Image("SkillNum", wt);                              // 17
        proc.skillxxx = Text("SkillXXX", wt);                               // 18
        proc.ok1 = Image("Ok1", wt); proc.ok2 = Image("Ok2", wt); proc.ok3 = Image("Ok3", wt); // 19-21
        proc.gameovertitle_text = Text("GameOverTitle", wt);                // 22
        proc.WinLoseBG3 = Image("WinLoseBG3", wt);                          // 23
        Text("StarCounter", wt, "Stars: ", 0, 0);                           // 24
        proc.gameoverbonus1_text = Text("Bonus1Text", wt); proc.gameoverbonus2_text = Text("Bonus2Text", wt);
        proc.FinalScore = Text("FinalScore", wt);
        proc.Star_1_Add = Text("Star1Add", wt); proc.Star_2_Add = Text("Star2Add", wt); proc.Star_3_Add = Text("Star3Add", wt);
        proc.addmoneyimage = Image("AddMoneyImage", wt); proc.addmoneytext = Text("AddMoneyText", wt);
        proc.addstarsimage = Image("AddStarsImage", wt); proc.addstarstext = Text("AddStarsText", wt);
        proc.unlockskill = Image("UnlockSkill", wt); proc.unlockskillname = Text("UnlockSkillName", wt);
        proc.firsticon1 = Image("FirstIcon1", wt); proc.firsticon2 = Image("FirstIcon2", wt);
        // The arrow starts hidden.
        proc.arrowgameover = Image("ArrowGameOver", wt, 0.4f, -0.4f, false);
        proc.FBPublishButton = Button("FBPublish", wt, 0, -0.8f);
        proc.FBPublishButton_txt = Text("FBPublishText", wt); proc.FBPublishButton_starstxt = Text("FBPublishStars", wt);
        proc.ReplayPublish = Button("Replay", wt, -0.8f, -0.8f);
        proc.ReplayText = Text("ReplayText", wt); proc.ReplayIcon = Image("ReplayIcon", wt);
        // The friends' result window is a sibling of WinLoseWin, not a child. It has seven
        // name/star rows and six separators.
        var fb = Window("FBLevelResult", t);
        proc.FBLevelResultWindow = fb;
        proc.FBFriendNullResults = Text("FBNull", fb.transform);
        proc.FBFriendNames = Fill(7, i => Text("FBName" + i, fb.transform));
        proc.FBFriendStars = Fill(7, i => Image("FBStars" + i, fb.transform));
        proc.FBResulSeparator = Fill(6, i => Image("FBSep" + i, fb.transform));

        // extra time and the stars shop
        var ex = Window("WinLoseExtra", t);
        proc.WinLoseExtra = ex;
        proc.WinLoseBuyExtra = Button("BuyExtra", ex.transform, -0.3f, -0.3f);
        proc.WinLoseNextExtra = Button("NextExtra", ex.transform, 0.3f, -0.3f);
        // The extra-time cost text starts at 150.
        proc.ExtraBuyCost = Text("ExtraCost", ex.transform, "150");
        // the tutorial level's steps (level 60), its replay screen, and the "place a mine" prompt of the guided match
        var tw = Window("TutorialWindow", t);
        // Each tutorial window carries its own script, whose myself field points back at that
        // window.
        var tut = tw.gameObject.AddComponent<Tutorial>();
        tut.myself = tw;
        tut.text = Text("TutorialText", tw.transform, " ", 0, 0.3f);
        tut.next = Button("TutorialNext", tw.transform, 0, -0.2f);
        var rw = Window("TutorialReplay", t);
        var t2 = rw.gameObject.AddComponent<Tutorial2>();
        t2.myself = rw;
        t2.replay = Button("TutorialReplayBtn", rw.transform, 0.6f, 0.6f);
        var mw = Window("TutorialMine", t);
        var tm = mw.gameObject.AddComponent<Tutorz_inGame>();
        tm.myself = mw;
        // The prompt text is reachable only through its window; no field keeps it.
        Text("TutorialMineText", mw.transform, "点击球场放置地雷", 0, 0.5f);

        // the star shop, opened when stars run short: the map's real-money shop (MapShops.cs), with no map to go
        // back to (Close hides it), and the prices A_AbilProc writes under its products
        var shop = Window("BuyMoneyStars", t);
        proc.BuyMoneyStars = shop;
        // FreemiumShop builds the shop's buttons inside the window. ProductCost below is placed
        // using the MonBut array of the object it returns.
        var buy = FreemiumShop(shop);
        // ProductCost 0..4: money packs 5..1 (buttons 4, 5, 6, 7, 9); 5..9: star packs 10..6 (buttons 0, 1, 2, 3, 8);
        // 10: no ads, 11: all abilities (hidden with their buttons without FreemiumOptions)
        int[] under = { 4, 5, 6, 7, 9, 0, 1, 2, 3, 8, 10, 11 };
        // Each price label goes under button under[i]. For example, i = 0 uses MonBut[4], 0.12
        // below its vertical align, and i = 10 uses MonBut[10], 0.27 below.
        proc.ProductCost = Fill(12, i => Text("ProductCost" + i, shop.transform, " ", buy.MonBut[under[i]].alignHorizontal, buy.MonBut[under[i]].alignVertical - (i < 10 ? 0.12f : 0.27f)));
        return proc;
    }
}
