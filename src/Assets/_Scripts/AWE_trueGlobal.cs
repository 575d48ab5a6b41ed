/*
 * Keeps all profile, match and table data in static fields with no instance state, so every scene
 * reads and writes the same values directly and they last for the whole run; within this class
 * only ChangeMoney and ChangeMoneyStars save anything to PlayerPrefs. The tables are built by
 * field initializers, several through the private helpers at the end that allocate jagged tables,
 * owned flags and per-language text. Static initializers run in declaration order, so
 * ProfileAbilsPrices_name has to stay above abilsNames, whose builder copies it.
 */
using UnityEngine;

// The game's static profile and match state, and its data tables. Per-level tables hold 61 rows: the campaign
// levels 0..59 (planets: 0..29 Earth, 30..39, 40..49, 50..59) and the tutorial level 60.
// Prices: > 0 is money (coins), < 0 is stars (MoneyStars), as A_menu_map.DecreaseModeny takes them.
public class AWE_trueGlobal
{
    // ---- profile ----
    public static int Money = 1000;
    /// <summary>
    /// Like Money, this is written back to PlayerPrefs only through its Change method; assigning it
    /// directly changes the value for this run only.
    /// </summary>
    public static int MoneyStars = 10;
    /// <summary>
    /// Black star character appended to a price shown in stars; the unlock dialog shows Mathf.Abs
    /// of the price followed by it, so -45 appears as 45 and the star.
    /// </summary>
    public static string Star = "\u2605";
    public static string Name = "Player";
    public static string RecentName1 = "";
    public static string RecentName2 = "";
    public static string RecentName3 = "";
    public static int WinsCounter = 0;
    public static bool AdsRemoved = false;
    public static bool FreemiumOptions = true;
    public static bool EveryplayOn = false;
    /// <summary>
    /// When true, CameraAlign moves to half its home offset above the ball while one exists.
    /// </summary>
    public static bool FixedCamera = false;
    public static string HCFontValue = "";

    // Social network (nobody is signed in until the SDK says so).
    public static bool FBLogin = false;
    public static bool FBPublished = false;
    public static int FBSocial = 0;
    /// <summary>
    /// Stays null until a sign-in fills it, so any code reading it must check for null first.
    /// </summary>
    public static HeroCraft.SDK.SNUser[] friends = null;
    /// <summary>
    /// Allocated up front as 100 rows of 61 zeros, one column per level including the tutorial; a
    /// friend index of 100 or more is out of range.
    /// </summary>
    public static int[][] FBFriendsLevelResult = NewTable(100, 61);   // [friend][level]: stars

    // Multiplayer.
    public static bool PhotonMaster = false;
    public static int MultiplayerMatchLimit = 3;
    public static int MultiplayerMatchPlayed = 0;
    public static bool MultiplayerUnlocked = false;
    public static int team1_MultyPoint = 0;
    public static int team2_MultyPoint = 0;

    // ---- the map ----
    // 0 campaign, 1 quick match, 2 multiplayer.
    public static int MapMenuMode = 0;
    public static int PlanetSelectedInSpace = 0;
    /// <summary>
    /// One flag per planet range listed above; only the first, levels 0..29, starts open.
    /// </summary>
    public static bool[] PlanetsOpen = new bool[] { true, false, false, false };

    // Per level (62 entries: 61 levels, and one more because A_AbilProc looks at the level after the one won):
    // 0 locked, 1 open, 2..4 won with 1..3 stars, 5 locked (special), 6 its unlocked state.
    public static int[] LevelsGRID = NewLevels();

    // Per level: { game mode (GameModeType for the level), timer (minutes: -1 = 0:45, 0 = 1:00, 1 = 1:30, n = n:00;
    // also the AI's speed bonus), unused, time code for modes 4..8 (700 + k = 1:30 + k * 0:30; 800 + 2k = 1:00 + k * 1:00) }.
    public static int[][] TournamentTypeTime = new int[][] {
        new int[] { 0, 2, 0, 0 }, // 0
        new int[] { 0, 2, 0, 0 }, // 1
        new int[] { 1, 2, 0, 0 }, // 2
        new int[] { 2, 2, 0, 0 }, // 3
        new int[] { 0, 2, 0, 0 }, // 4
        new int[] { 3, 2, 0, 0 }, // 5
        new int[] { 4, 2, 0, 701 }, // 6
        new int[] { 5, 2, 0, 701 }, // 7
        new int[] { 0, 2, 0, 0 }, // 8
        new int[] { 1, 2, 0, 0 }, // 9
        new int[] { 6, 2, 0, 701 }, // 10
        new int[] { 2, 2, 0, 0 }, // 11
        new int[] { 1, 2, 0, 0 }, // 12
        new int[] { 7, 2, 0, 701 }, // 13
        new int[] { 0, 2, 0, 0 }, // 14
        new int[] { 8, 2, 0, 802 }, // 15
        new int[] { 0, 2, 0, 0 }, // 16
        new int[] { 4, 2, 0, 701 }, // 17
        new int[] { 3, 2, 0, 0 }, // 18
        new int[] { 5, 2, 0, 701 }, // 19
        new int[] { 0, 3, 0, 0 }, // 20
        new int[] { 2, 3, 0, 0 }, // 21
        new int[] { 1, 3, 0, 0 }, // 22
        new int[] { 6, 3, 0, 701 }, // 23
        new int[] { 7, 3, 0, 701 }, // 24
        new int[] { 0, 3, 0, 0 }, // 25
        new int[] { 8, 3, 0, 802 }, // 26
        new int[] { 4, 3, 0, 701 }, // 27
        new int[] { 3, 3, 0, 0 }, // 28
        new int[] { 5, 3, 0, 701 }, // 29
        new int[] { 0, 3, 0, 0 }, // 30
        new int[] { 1, 3, 0, 0 }, // 31
        new int[] { 6, 3, 0, 701 }, // 32
        new int[] { 2, 3, 0, 0 }, // 33
        new int[] { 7, 3, 0, 701 }, // 34
        new int[] { 6, 3, 0, 701 }, // 35
        new int[] { 8, 3, 0, 802 }, // 36
        new int[] { 0, 3, 0, 0 }, // 37
        new int[] { 5, 3, 0, 701 }, // 38
        new int[] { 3, 3, 0, 0 }, // 39
        new int[] { 0, 4, 0, 0 }, // 40
        new int[] { 1, 4, 0, 0 }, // 41
        new int[] { 2, 4, 0, 0 }, // 42
        new int[] { 7, 4, 0, 701 }, // 43
        new int[] { 4, 4, 0, 701 }, // 44
        new int[] { 6, 4, 0, 701 }, // 45
        new int[] { 8, 4, 0, 802 }, // 46
        new int[] { 3, 4, 0, 0 }, // 47
        new int[] { 0, 4, 0, 0 }, // 48
        new int[] { 5, 4, 0, 701 }, // 49
        new int[] { 0, 4, 0, 0 }, // 50
        new int[] { 5, 4, 0, 701 }, // 51
        new int[] { 1, 4, 0, 0 }, // 52
        new int[] { 7, 4, 0, 701 }, // 53
        new int[] { 1, 4, 0, 0 }, // 54
        new int[] { 6, 4, 0, 701 }, // 55
        new int[] { 2, 4, 0, 0 }, // 56
        new int[] { 8, 4, 0, 802 }, // 57
        new int[] { 3, 4, 0, 0 }, // 58
        new int[] { 0, 4, 0, 0 }, // 59
        new int[] { 0, 2, 0, 0 }, // 60 (tutorial)
    };

    // Per level, the mission goal: mode 1 { team1 score, team2 score }; mode 2 { lead by }; mode 4 { goals, clean sheet };
    // mode 6 { lose by }; mode 7 { fireball goals }; mode 8 { speeding players knocked }; other modes { 0, 0 }.
    public static int[][] GameOvermission = new int[][] {
        new int[] { 0, 0 }, // 0
        new int[] { 0, 0 }, // 1
        new int[] { 2, 1 }, // 2
        new int[] { 2, 0 }, // 3
        new int[] { 0, 0 }, // 4
        new int[] { 0, 0 }, // 5
        new int[] { 2, 0 }, // 6
        new int[] { 0, 0 }, // 7
        new int[] { 0, 0 }, // 8
        new int[] { 2, 1 }, // 9
        new int[] { 2, 0 }, // 10
        new int[] { 2, 0 }, // 11
        new int[] { 2, 1 }, // 12
        new int[] { 3, 0 }, // 13
        new int[] { 0, 0 }, // 14
        new int[] { 10, 0 }, // 15
        new int[] { 0, 0 }, // 16
        new int[] { 2, 0 }, // 17
        new int[] { 0, 0 }, // 18
        new int[] { 0, 0 }, // 19
        new int[] { 0, 0 }, // 20
        new int[] { 3, 0 }, // 21
        new int[] { 3, 1 }, // 22
        new int[] { 3, 0 }, // 23
        new int[] { 4, 0 }, // 24
        new int[] { 0, 0 }, // 25
        new int[] { 15, 0 }, // 26
        new int[] { 3, 0 }, // 27
        new int[] { 0, 0 }, // 28
        new int[] { 0, 0 }, // 29
        new int[] { 0, 0 }, // 30
        new int[] { 3, 1 }, // 31
        new int[] { 3, 0 }, // 32
        new int[] { 3, 0 }, // 33
        new int[] { 4, 0 }, // 34
        new int[] { 3, 0 }, // 35
        new int[] { 15, 0 }, // 36
        new int[] { 0, 0 }, // 37
        new int[] { 0, 0 }, // 38
        new int[] { 0, 0 }, // 39
        new int[] { 0, 0 }, // 40
        new int[] { 4, 2 }, // 41
        new int[] { 4, 0 }, // 42
        new int[] { 5, 0 }, // 43
        new int[] { 4, 0 }, // 44
        new int[] { 3, 0 }, // 45
        new int[] { 20, 0 }, // 46
        new int[] { 0, 0 }, // 47
        new int[] { 0, 0 }, // 48
        new int[] { 0, 0 }, // 49
        new int[] { 0, 0 }, // 50
        new int[] { 0, 0 }, // 51
        new int[] { 4, 2 }, // 52
        new int[] { 5, 0 }, // 53
        new int[] { 4, 2 }, // 54
        new int[] { 3, 0 }, // 55
        new int[] { 4, 0 }, // 56
        new int[] { 20, 0 }, // 57
        new int[] { 0, 0 }, // 58
        new int[] { 0, 0 }, // 59
        new int[] { 0, 0 }, // 60 (tutorial)
    };

    // Per level, the two star conditions (team1_Targstar, team2_Targstar; ShowMission and A_AbilProc say what they count).
    public static int[] GameOvermission2 = new int[] {
        3, 3, 3, 2, 3, 3, 3, 1, 3, 3, // 0-9
        3, 2, 3, 3, 3, 3, 3, 3, 3, 2, // 10-19
        4, 1, 4, 4, 4, 4, 4, 4, 4, 3, // 20-29
        4, 4, 4, 1, 4, 4, 4, 4, 3, 4, // 30-39
        5, 5, 1, 5, 1, 5, 5, 5, 5, 3, // 40-49
        5, 3, 5, 5, 5, 5, 1, 5, 5, 5, // 50-59
        5, // 60 (tutorial)
    };
    /// <summary>
    /// Second star value per level, read in parallel with GameOvermission2 by level index; e.g.
    /// level 7 gives 1 there and 3 here.
    /// </summary>
    public static int[] GameOvermission3 = new int[] {
        2, 2, 1, 1, 2, 2, 1, 3, 2, 1, // 0-9
        2, 1, 1, 2, 2, 2, 1, 1, 2, 3, // 10-19
        1, 1, 2, 1, 1, 1, 1, 1, 1, 4, // 20-29
        1, 2, 1, 2, 1, 1, 1, 1, 1, 1, // 30-39
        1, 2, 2, 1, 2, 1, 1, 1, 1, 5, // 40-49
        1, 1, 2, 1, 4, 1, 1, 1, 1, 1, // 50-59
        1, // 60 (tutorial)
    };

    // Per level, the opponent's abilities in the campaign (ability ids; 100+ / 200+ / 300+ are the AI's variants; -1 none).
    public static int[][] AITournamentAbils = new int[][] {
        new int[] { -1 }, // 0
        new int[] { -1 }, // 1
        new int[] { 0 }, // 2
        new int[] { 0 }, // 3
        new int[] { 1 }, // 4
        new int[] { 1 }, // 5
        new int[] { 3 }, // 6
        new int[] { 3 }, // 7
        new int[] { 2 }, // 8
        new int[] { 2 }, // 9
        new int[] { 2, 5 }, // 10
        new int[] { 2, 5 }, // 11
        new int[] { 5, 7 }, // 12
        new int[] { 5, 7 }, // 13
        new int[] { 7, 8 }, // 14
        new int[] { 8, 18 }, // 15
        new int[] { 8, 18 }, // 16
        new int[] { 18, 11 }, // 17
        new int[] { 18, 11 }, // 18
        new int[] { 11, 12 }, // 19
        new int[] { 18, 11, 12 }, // 20
        new int[] { 11, 12, 10 }, // 21
        new int[] { 11, 12, 10 }, // 22
        new int[] { 12, 10, 13 }, // 23
        new int[] { 12, 10, 13 }, // 24
        new int[] { 10, 13, 15 }, // 25
        new int[] { 13, 15, 16 }, // 26
        new int[] { 13, 15, 16 }, // 27
        new int[] { 15, 16, 9 }, // 28
        new int[] { 15, 16, 9 }, // 29
        new int[] { 15, 16, 9, 19 }, // 30
        new int[] { 15, 16, 9, 19 }, // 31
        new int[] { 16, 9, 19, 20 }, // 32
        new int[] { 16, 9, 19, 20 }, // 33
        new int[] { 9, 19, 20, 14 }, // 34
        new int[] { 9, 19, 20, 14 }, // 35
        new int[] { 19, 20, 14, 21 }, // 36
        new int[] { 20, 14, 21, 23 }, // 37
        new int[] { 20, 14, 21, 23 }, // 38
        new int[] { 14, 21, 23, 100 }, // 39
        new int[] { 14, 21, 23, 100 }, // 40
        new int[] { 21, 23, 100, 103 }, // 41
        new int[] { 21, 23, 100, 103 }, // 42
        new int[] { 23, 100, 103, 107 }, // 43
        new int[] { 23, 100, 103, 107 }, // 44
        new int[] { 100, 103, 107, 105 }, // 45
        new int[] { 100, 103, 107, 105 }, // 46
        new int[] { 103, 107, 105, 110 }, // 47
        new int[] { 107, 105, 110, 112 }, // 48
        new int[] { 107, 105, 110, 112 }, // 49
        new int[] { 105, 110, 112, 115 }, // 50
        new int[] { 105, 110, 112, 115 }, // 51
        new int[] { 110, 112, 115, 118 }, // 52
        new int[] { 110, 112, 115, 118 }, // 53
        new int[] { 112, 115, 118, 203 }, // 54
        new int[] { 112, 115, 118, 203 }, // 55
        new int[] { 115, 118, 203, 212 }, // 56
        new int[] { 115, 118, 203, 212 }, // 57
        new int[] { 118, 203, 212, 101 }, // 58
        new int[] { 203, 212, 101, 312 }, // 59
        new int[] { -1 }, // 60 (tutorial)
    };

    // Per level, the rewards: first win (money and stars) and a replay (money).
    public static int[] gamerewards_money = new int[] {
        500, 550, 600, 650, 700, 750, 800, 850, 900, 950, // 0-9
        1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, // 10-19
        1500, 1550, 1600, 1650, 1700, 1750, 1800, 1850, 1900, 1950, // 20-29
        2000, 2050, 2100, 2150, 2200, 2250, 2300, 2350, 2400, 2450, // 30-39
        2500, 2550, 2600, 2650, 2700, 2750, 2800, 2850, 2900, 2950, // 40-49
        3000, 3050, 3100, 3150, 3200, 3250, 3300, 3350, 3400, 3450, // 50-59
        3500, // 60 (tutorial)
    };
    /// <summary>
    /// Replay money is 100 + 10 * level: level 0 pays 100, level 59 pays 690, the tutorial 700; the
    /// first-win table above follows 500 + 50 * level.
    /// </summary>
    public static int[] gamerewards_money_2 = new int[] {
        100, 110, 120, 130, 140, 150, 160, 170, 180, 190, // 0-9
        200, 210, 220, 230, 240, 250, 260, 270, 280, 290, // 10-19
        300, 310, 320, 330, 340, 350, 360, 370, 380, 390, // 20-29
        400, 410, 420, 430, 440, 450, 460, 470, 480, 490, // 30-39
        500, 510, 520, 530, 540, 550, 560, 570, 580, 590, // 40-49
        600, 610, 620, 630, 640, 650, 660, 670, 680, 690, // 50-59
        700, // 60 (tutorial)
    };
    /// <summary>
    /// First-win stars are 2 + level / 10 in integer division: level 25 gives 4, level 59 gives 7,
    /// the tutorial 8.
    /// </summary>
    public static int[] gamerewards_stars = new int[] {
        2, 2, 2, 2, 2, 2, 2, 2, 2, 2, // 0-9
        3, 3, 3, 3, 3, 3, 3, 3, 3, 3, // 10-19
        4, 4, 4, 4, 4, 4, 4, 4, 4, 4, // 20-29
        5, 5, 5, 5, 5, 5, 5, 5, 5, 5, // 30-39
        6, 6, 6, 6, 6, 6, 6, 6, 6, 6, // 40-49
        7, 7, 7, 7, 7, 7, 7, 7, 7, 7, // 50-59
        8, // 60 (tutorial)
    };

    // ---- the match ----
    // 0 timed, 1 exact score, 2 lead by N, 3 cup, 4 score N with a clean sheet, 5 draw, 6 lose by N, 7 fireballs, 8 speed players.
    public static int GameModeType = 0;
    /// <summary>
    /// Tutorz_inGame shows its window only while this is true.
    /// </summary>
    public static bool BeginMatch = false;
    /// <summary>
    /// While true, _A_sparta neither follows its target nor checks whether to remove itself.
    /// </summary>
    public static bool Pause = false;
    public static bool AwakeGame = false;
    public static bool AwakeGates1 = false;
    public static bool AwakeGates2 = false;
    public static bool ChWin = false;
    /// <summary>
    /// Tutorial2 shows its replay window only while this is 0.
    /// </summary>
    public static int WinLose = 0;
    public static int min = 3;
    public static float sec = 0;
    public static int team1_points = 0;
    public static int team2_points = 0;
    public static int team1_TargPoints = 0;
    public static int team2_TargPoints = 0;
    public static int team1_TargSmall1 = 0;
    public static int team1_TargSmall2 = 0;
    public static int team2_TargSmall1 = 0;
    public static int team2_TargSmall2 = 0;
    public static int team1_Targstar = 0;
    public static int team2_Targstar = 0;
    public static int gamemode2 = 3;
    public static int gamemode4 = 3;
    public static int lose_diff = 3;
    public static int fireball_need = 3;
    public static int speedPl_need = 10;
    public static int speedPl_count = 0;
    public static int speedPl_countxxx = 0;
    public static int addspeed_count = 0;
    public static string WinMission = "";
    public static string WinAward_1 = "";
    public static string WinAward_2 = "";
    public static bool Guard_team1 = false;
    public static bool Guard_team2 = false;
    public static float happyTeam1 = 0;
    public static float happyTeam2 = 0;

    // ---- teams' looks ----
    // Country 0..39 (kit and flag), hat 0..7 or -1 none, eyes 0..11 or -1 none.
    public static int CountrySelectedTeam1 = 0;
    /// <summary>
    /// Team 2 defaults to country 1, so the two teams start in different kits.
    /// </summary>
    public static int CountrySelectedTeam2 = 1;
    public static int CountrySelectedTeam1xxx = 0;    // the tutorial's copies
    public static int CountrySelectedTeam2xxx = 1;
    public static int CountryFormView = -1;           // kit previewed in the wardrobe, -1 none
    public static int hatSelectedTeam1 = -1;
    public static int hatSelectedTeam2 = -1;
    public static int eyeSelectedTeam1 = -1;
    public static int eyeSelectedTeam2 = -1;

    /// <summary>
    /// 40 names indexed by the country values 0..39; the freemium owned flags and all three kit
    /// cost tables also hold 40 entries, so adding a country means extending each of them.
    /// </summary>
    public static string[] Countries = new string[] {
        "Russia", "Brazil", "Italy", "France", "Argentina", "Portugal", "Netherlands", "Ukraine", "England", "USA",
        "Japan", "Mexico", "Germany", "Cameroon", "Nigeria", "Ghana", "Croatia", "Ireland", "Sweden", "Denmark",
        "Belgium", "Uruguay", "Chile", "Colombia", "Ivory Coast", "Spain", "Greece", "Turkey", "Poland", "Switzerland",
        "China", "Korea", "Australia", "Canada", "Norway", "Czech Republic", "Serbia", "Algeria", "Scotland", "Wales" };

    // Owned kits: freemium build, by country (40); premium build, countries 30..39 (the first 30 are free there).
    public static bool[] FlagStoreFreemium = NewOwned(40, 1);
    /// <summary>
    /// Ten flags, one per premium country 30..39, all unowned at start.
    /// </summary>
    public static bool[] FlagStorePremium = new bool[10];
    /// <summary>
    /// Money prices by country: 5000 for countries 0..29 and 10000 for 30..39.
    /// </summary>
    public static int[] FlagsCostFreemium = new int[] {
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };
    /// <summary>
    /// Same money prices as the freemium table, country by country.
    /// </summary>
    public static int[] FlagsCostPremium_money = new int[] {
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000,
        10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };
    /// <summary>
    /// Star prices for the same kits: 50 stars for countries 0..29, 100 for 30..39.
    /// </summary>
    public static int[] FlagsCostPremium_stars = new int[] {
        -50, -50, -50, -50, -50, -50, -50, -50, -50, -50,
        -50, -50, -50, -50, -50, -50, -50, -50, -50, -50,
        -50, -50, -50, -50, -50, -50, -50, -50, -50, -50,
        -100, -100, -100, -100, -100, -100, -100, -100, -100, -100 };

    // Hats (8).
    public static bool[] HatStore = new bool[8];
    /// <summary>
    /// One money price per hat, 8 entries matching HatStore, where every hat starts unowned.
    /// </summary>
    public static int[] HatsCost = new int[] { 3000, 3000, 3000, 3000, 3000, 3000, 3000, 3000 };
    /// <summary>
    /// Each hat also sells for 30 stars.
    /// </summary>
    public static int[] HatsCost_stars = new int[] { -30, -30, -30, -30, -30, -30, -30, -30 };

    // Eyes (13 wardrobe buttons: 0 is "no eyes", owned; button k is eyeSelectedTeam1 = k - 1).
    public static bool[] EyeStore = NewOwned(13, 1);
    /// <summary>
    /// Indexed by wardrobe button like EyeStore, so entry 0 belongs to the already owned no-eyes
    /// button; eyes 0..11 sit at entries 1..12, 2000 money each.
    /// </summary>
    public static int[] EyesCost = new int[] { 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000, 2000 };
    /// <summary>
    /// Each eye button is also priced at 20 stars.
    /// </summary>
    public static int[] EyesCost_stars = new int[] { -20, -20, -20, -20, -20, -20, -20, -20, -20, -20, -20, -20, -20 };

    // ---- abilities ----
    // Ability ids: 0 mine, 1 shield, 2 speed-up, 3 glue, 4 extra ball, 5 block, 6 slow motion, 7 meteor, 8 fireball,
    // 9 portal, 10 fire wall, 11 rain, 12 red card, 13 fans, 14 Sparta, 15 cage, 16 cannon, 17 move gates, 18 cow,
    // 19 UFO, 20 air strike, 21 rocket, 22 tornado, 23 turret; 24 (and 25) an empty slot.
    public static bool[] ProfileOpenedAbilities = NewOwned(24, 3);
    // Unlock prices per ability: money (> 0), stars (< 0), diamonds.
    public static int[] ProfileAbilsPrices = new int[] {
        1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3250, 3500, 3750,
        4000, 4250, 4500, 4750, 5000, 5250, 5500, 5750, 6000, 6250, 6500, 6750 };
    /// <summary>
    /// Star prices per ability id follow -(10 + 5 * id): e.g. Meteor (7) costs 45 stars and Turret
    /// (23) 125.
    /// </summary>
    public static int[] ProfileAbilsPrices2 = new int[] {
        -10, -15, -20, -25, -30, -35, -40, -45, -50, -55, -60, -65,
        -70, -75, -80, -85, -90, -95, -100, -105, -110, -115, -120, -125 };
    /// <summary>
    /// Diamond prices per ability id follow 10 + 5 * id: e.g. Cannon (16) costs 90 diamonds; the
    /// unlock dialog shows this value and hands it on with tobuy1.
    /// </summary>
    public static int[] ProfileAbilsPrices3 = new int[] {
        10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65,
        70, 75, 80, 85, 90, 95, 100, 105, 110, 115, 120, 125 };
    /// <summary>
    /// English names by ability id, 24 entries; the unlock dialog shows the name from here, and
    /// every language block of abilsNames repeats them.
    /// </summary>
    public static string[] ProfileAbilsPrices_name = new string[] {
        "Mine", "Shield", "Speed-up", "Glue", "Extra ball", "Block", "Slow motion", "Meteor", "Fireball", "Portal",
        "Fire wall", "Rain", "Red card", "Fans", "Sparta", "Cage", "Cannon", "Move gates", "Cow", "UFO",
        "Air strike", "Rocket", "Tornado", "Turret" };
    // Charges one ability point puts into a slot (25: the abilities and the empty slot).
    public static int[] abilsCountPick = new int[] {
        5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5,
        3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 1 };
    // [ability + LANG * 25] = { name, description } (25 per language: 24 abilities and the empty slot; 5 languages).
    public static string[][] abilsNames = NewAbilsNames();

    // The match loadout: 7 slots, type (24 = empty) and charges; the copy taken when the match starts; a backup.
    public static int[] SelectedAbilsType7 = new int[] { 24, 24, 24, 24, 24, 24, 24 };
    /// <summary>
    /// Charges of the slot at the same index in SelectedAbilsType7; all 0 at start, matching the
    /// seven empty slots.
    /// </summary>
    public static int[] SelectedAbilsCount7 = new int[7];
    public static int[] SelectedAbilsCountSaveOnStart7 = new int[7];
    public static int[] RestoreAbils = new int[7];
    public static int[] RestoreAbilsCount = new int[7];
    public static int OpenedAbilPoints = 2;
    /// <summary>
    /// Starts equal to OpenedAbilPoints; with abilsCountPick, one point on a mine gives 5 charges
    /// and one on a cannon 3.
    /// </summary>
    public static int CurrentAbilPoints = 2;
    public static int MaxAbilsSum = 7;
    /// <summary>
    /// All seven slots start open, matching the 7 entries of each slot array above.
    /// </summary>
    public static int SlotsOpened = 7;
    // Upgrade grades: [1] charges per pick, [2] money rewards, [4] speed, [5] accuracy and power.
    public static int[] GradesCur = new int[6];

    // ---- achievements ----
    public static int Ach_CowsInUfoCnt = 0;
    public static int Ach_CowsGoals = 0;
    public static int Ach_BombsHit = 0;
    public static int Ach_MeteorHit = 0;
    public static int Ach_PortalBallOnly = 0;
    public static int Ach_Resheto = 0;
    public static int Ach_ReshetoGatesIndex = 0;
    public static int Ach_Victories = 0;
    public static int Ach_WebWins = 0;
    // Stars brought by achievements 5..14 (negative = stars; the callers take Mathf.Abs).
    public static int[] AchiveBringStars = new int[] { -10, -20, -40, -20, -20, -30, -30, -50, -50, -100 };
    // Ranks by victories (9 per language, 5 languages).
    public static string[] Ranks = NewRanks();

    // ---- texts ----
    // Store prices as the star shop reads them: 0..4 money packs, 5 no ads, 6..10 star packs, 11 all abilities.
    public static string[] product_prices = new string[] {
        "$0.99", "$2.99", "$4.99", "$9.99", "$19.99", "$1.99",
        "$0.99", "$2.99", "$4.99", "$9.99", "$19.99", "$4.99" };
    // [mode (MapMenuMode), 0 short / 1 long]
    public static string[,] ModeLang = new string[,] {
        { "Campaign", "Campaign" }, { "Quick", "Quick match" }, { "Online", "Multiplayer" } };
    // [stars - 1, LANG], with %levelnum%
    public static string[,] PublishText_star = NewPublishTexts();

    /// <summary>
    /// Adds delta, negative to spend, and saves the new total under the PlayerPrefs key Money at
    /// once; the total is not clamped, so 100 with delta -300 saves -200.
    /// </summary>
    public static void ChangeMoney(int delta)
    {
        Money += delta;
        // PlayerPrefs.Save is not called here, so Unity keeps the value in memory until it writes
        // prefs on its own, such as on a normal quit.
        PlayerPrefs.SetInt("Money", Money);
    }

    /// <summary>
    /// Same pattern for the star balance under the key MoneyStars; e.g. 10 stars with delta 8 saves
    /// 18.
    /// </summary>
    public static void ChangeMoneyStars(int delta)
    {
        MoneyStars += delta;
        PlayerPrefs.SetInt("MoneyStars", MoneyStars);
    }

    /// <summary>
    /// Allocates every row as well as the outer array, so table[r][c] can be read or written at
    /// once without null rows; e.g. (100, 61) gives 100 rows of 61 zeros.
    /// </summary>
    private static int[][] NewTable(int rows, int columns)
    {
        int[][] t = new int[rows][];
        for (int i = 0; i < rows; i++) t[i] = new int[columns];
        return t;
    }

    /// <summary>
    /// Every level starts locked (0) except the first campaign level and the tutorial, which are
    /// set to 1 (open); entry 61 stays 0.
    /// </summary>
    private static int[] NewLevels()
    {
        int[] grid = new int[62];
        grid[0] = 1;
        grid[60] = 1;
        return grid;
    }

    /// <summary>
    /// Returns size flags with indices 0..firstOwned-1 set true and the rest false; e.g. (24, 3)
    /// owns mine, shield and speed-up, and (40, 1) owns only country 0. A firstOwned above size
    /// throws IndexOutOfRangeException.
    /// </summary>
    private static bool[] NewOwned(int size, int firstOwned)
    {
        bool[] owned = new bool[size];
        for (int i = 0; i < firstOwned; i++) owned[i] = true;
        return owned;
    }

    /// <summary>
    /// Builds 125 rows in five blocks of 25, block lang starting at lang * 25; each block gets the
    /// same English names and descriptions, so e.g. Rain (11) in language 2 is row 61 and equals
    /// row 11.
    /// </summary>
    private static string[][] NewAbilsNames()
    {
        // Descriptions by ability id, parallel to ProfileAbilsPrices_name; the loop below reads 24
        // of each, so both must keep at least 24 entries or it throws.
        string[] descriptions = new string[] {
            "Tap the pitch to lay a mine.", "Protects the nearest cow from blasts.", "The nearest cow runs faster.",
            "Tap to spill glue that holds the ball.", "Drops one more ball on the pitch.", "Puts a block on the pitch.",
            "Slows the time down.", "Calls a meteor where you tap.", "Sets the nearest ball on fire.",
            "Opens a portal.", "Raises a wall of fire.", "Makes it rain.", "Sends the nearest cow off for a while.",
            "Fans run onto the pitch.", "Turns the nearest cow into a Spartan.", "Drops a cage.", "Drops a cannon.",
            "Hold to move your gates.", "Drops a cow from the sky.", "Calls a UFO.", "Calls an air strike.",
            "Drops a rocket launcher.", "Calls a tornado.", "Drops a turret." };
        string[][] names = new string[125][];
        for (int lang = 0; lang < 5; lang++)
        {
            for (int i = 0; i < 24; i++)
                names[lang * 25 + i] = new string[] { ProfileAbilsPrices_name[i], descriptions[i] };
            // Row 24 of each block is filled after the 24 abilities, so none of the 125 rows is
            // left null.
            names[lang * 25 + 24] = new string[] { "Empty", "An empty slot." };
        }
        return names;
    }

    /// <summary>
    /// Repeats the nine rank names five times, so all[lang * 9 + r] is the same English rank in
    /// every language; e.g. index 23 is 23 % 9 = 5, Star.
    /// </summary>
    private static string[] NewRanks()
    {
        string[] ranks = new string[] {
            "Rookie", "Amateur", "Player", "Regular", "Veteran", "Star", "Captain", "Champion", "Legend" };
        string[] all = new string[45];
        for (int i = 0; i < 45; i++) all[i] = ranks[i % 9];
        return all;
    }

    /// <summary>
    /// Fills the [stars - 1, LANG] grid with the same sentence in every language, varying only the
    /// star count: s = 0 gives 1 star!, the others 2 stars! or 3 stars!; the %levelnum% placeholder
    /// is left in the text.
    /// </summary>
    private static string[,] NewPublishTexts()
    {
        string[,] texts = new string[3, 5];
        for (int s = 0; s < 3; s++)
            for (int lang = 0; lang < 5; lang++)
                texts[s, lang] = "I won level %levelnum% of FootLOL with " + (s + 1) + (s == 0 ? " star!" : " stars!");
        return texts;
    }
}
