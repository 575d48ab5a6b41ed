/*
 * Runs one match scene. It resets shared match state, sets up both teams' looks, the clock and
 * seven ability slots, and spends the selected ability when the player taps the field. It also
 * counts the clock down, decides win or loss for each game mode and grades campaign stars. After
 * the outcome it pays rewards and plays the result screen. Static helpers such as Explosion, Sumo
 * and SetTeamsVisual can be called without an instance; they act on tagged objects at once and
 * leave static request flags, positions or queued looks, which the instance's Update turns into
 * sounds, prefabs and material offsets on a later pass. Most lasting state lives in
 * AWE_trueGlobal, so Awake and Start must run before Update reads it, and Update's fixed order
 * decides which frame sees which change.
 */
using UnityEngine;
using System;
using HeroCraft.SDK;
using HeroCraft.SDK.ForwardClasses;

/// <summary>
/// Holds both per-scene references filled in the Inspector (the public GameObject, Texture,
/// Material and GUI fields) and static match state shared with the static helpers and other
/// scripts. Static fields keep their values across scene reloads, which is why Awake and Start
/// reset the ones a fresh match depends on.
/// </summary>
public class A_AbilProc : MonoBehaviour
{

	/// <summary>
	/// Angle passed to AWE.RADsin to pulse the result-screen arrow's alpha. It grows by 15 per
	/// second while the arrow shows and is not reset anywhere in this class.
	/// </summary>
	private float Mercannja;
	
	/// <summary>
	/// Three clips; each red card plays one picked by Random.Range(0, 3), which with ints returns
	/// 0, 1 or 2, so all three entries must be filled.
	/// </summary>
	public AudioClip[] RedCard = new AudioClip[3];
	/// <summary>
	/// Set in Start from the last Gate2-tagged object found, true when its x is below zero. Read by
	/// the held gate ability when it chooses which gates to steer.
	/// </summary>
	public  static bool VerticalDivide=true;
	/// <summary>
	/// Stored LevelsGRID value for the chosen level, read in Awake before this match can raise it.
	/// Only the floating star texts on the result screen compare against it. The win and loss
	/// grading blocks declare locals of the same name, which hide this field inside those blocks.
	/// </summary>
	private int levelValue;

	 public static float RememberSlow = 1;

    /// <summary>
    /// Final score on the result screen, written as team1 points, a colon, then team2 points.
    /// </summary>
    public AWE_guiProcText FinalScore;
    /// <summary>
    /// Floating texts for the first, second and third star. Update raises and fades each one while
    /// it is enabled and hides it once its alpha reaches 0.
    /// </summary>
    public AWE_guiProcText Star_1_Add;
    public AWE_guiProcText Star_2_Add;
    public AWE_guiProcText Star_3_Add;

    /// <summary>
    /// Friends' best results for this level. Shown when the result window opens in the campaign and
    /// the player is logged in with a friends list.
    /// </summary>
    public AWE_window FBLevelResultWindow;
    public AWE_guiProcText FBFriendNullResults;
    /// <summary>
    /// Up to seven friend slots of name and star image. FBResulSeparator holds the six lines
    /// between them, which is why separators are only touched for indexes below 6.
    /// </summary>
    public AWE_guiProcText[] FBFriendNames;
    public AWE_guiProc_image[] FBFriendStars;
    public AWE_guiProc_image[] FBResulSeparator;
    /// <summary>
    /// Star images chosen by a friend's stored best result of 1, 2 or 3. Other values leave the
    /// slot's texture unchanged.
    /// </summary>
    public Texture StarsTex3;
    public Texture StarsTex2;
    public Texture StarsTex1;
    /// <summary>
    /// Set when a refill button is tapped without 10 MoneyStars while unpaused. The pause handler
    /// at the end of Update then forces the pause on once and clears this flag.
    /// </summary>
    bool Pause_abilAdd=false;
    /// <summary>
    /// Seconds before the match starts. Awake sets 7, and the pre-match part of Update counts it
    /// down. Once it reaches 0 BeginMatch turns on and the value is reloaded (5 offline, 6.1
    /// online).
    /// </summary>
    public static float BeginWaitTimer = 7;
	/// <summary>
	/// Raised when the friend board is filled, so the next result-screen frame writes the shortened
	/// names into the slots.
	/// </summary>
	bool FBchangeNames=false;
	/// <summary>
	/// BestResultsSort and SortFriends are parallel arrays. They are swapped together by the sort,
	/// so index i always pairs a friend with that friend's best star count for this level.
	/// </summary>
	int[] BestResultsSort;
    HeroCraft.SDK.SNUser[] SortFriends;
 

    public AWE_guiProc_button FBPublishButton;
    public AWE_guiProcText FBPublishButton_txt;
	public AWE_guiProcText FBPublishButton_starstxt;
	/// <summary>
	/// Set to 1, 2 or 3 from the shown star count when the result window opens; -1 until then. The
	/// publish button uses it minus 1 as a row index into the publish texts and as the image
	/// number.
	/// </summary>
	int PublishStarCount = -1;
     
    public AWE_guiProc_button ReplayPublish;
    public AWE_guiProcText ReplayText;
    public AWE_guiProc_image ReplayIcon;

    /// <summary>
    /// Cleared in Awake. While true, the blast helpers and the ability code skip applying pushes,
    /// ball moves and red cards to players locally, though sound requests and charges still go
    /// through, and a dropped ball spawns 2.2 above the cursor instead of 0.25.
    /// </summary>
    public static bool IsMultiplayer = false;

    public AWE_guiProc_button GuardModeButton;
    public AWE_guiProc_button CameraButton;

    /// <summary>
    /// When true, the next button on the result window switches to render mode 4 instead of 2.
    /// </summary>
    static bool ReqireCredits = false;

    public AWE_window MainGameUI;

    /// <summary>
    /// Warning clip for the last seconds. TimerSoundPlayed makes it play once per countdown and is
    /// cleared when an extra minute is bought, so the warning can sound again.
    /// </summary>
    public AudioClip Timer;
    private bool TimerSoundPlayed = false;
    /// <summary>
    /// Flag textures indexed by country number; Update puts the two teams' flags on the scoreboard
    /// from this array.
    /// </summary>
    public Texture[] FLAGS = new Texture[40];
    
    /// <summary>
    /// Scroll state for the rekl material. reklOfsTimer counts to 5 seconds, reklamaOffsetPhase
    /// then steps by 0.1, and reklamaOffset is passed with the phase to AWE.Fade every frame before
    /// being applied as the texture's y offset.
    /// </summary>
    private float reklamaOffset=0;
	private float reklOfsTimer=0;
	private float reklamaOffsetPhase= 0;
	public Material rekl;
    
    /// <summary>
    /// Static countdown. Update subtracts frame time from any nonzero value and snaps it to 0 once
    /// it is at or below 0, so a negative value is cleared on the next frame.
    /// </summary>
    public static float BlockWhee = 0;

    /// <summary>
    /// Eight task labels. CurrentGameTask hides all of them, then shows only Targ1 with the mission
    /// text; level 60 hides them again in Start.
    /// </summary>
    public AWE_guiProcText Targ1;
    public AWE_guiProcText Targ2;
    public AWE_guiProcText Targ3;
    public AWE_guiProcText Targ4;
    public AWE_guiProcText Targ5;
    public AWE_guiProcText Targ6;
    public AWE_guiProcText Targ7;
    public AWE_guiProcText Targ8;


    /// <summary>
    /// Shared team materials. Update moves their texture offsets to pick a country tile and a hat
    /// tile, and the FLAG materials copy the body offsets so both use the same tile.
    /// </summary>
    public Material Team1_Mtrl;
    public Material Team2_Mtrl;
    public Material Team1_MtrlFLAG;
    public Material Team2_MtrlFLAG;
    public Material Team1Hat_Mtrl;
    public Material Team2Hat_Mtrl;

    /// <summary>
    /// Body textures chosen in Awake: Space_yes_blue on planet 3, Space_yes on any other nonzero
    /// planet, and Space_no on planet 0. Both teams always get the same one; countries differ only
    /// by offset.
    /// </summary>
    public Texture Space_yes;
	public Texture Space_yes_blue;
	public Texture Space_no;
    


    /// <summary>
    /// Scoreboard flags set from FLAGS. They are hidden in modes 7 and 8 each time a team look is
    /// applied.
    /// </summary>
    public GUITexture FlagTargTeam1;
    public GUITexture FlagTargTeam2;

    /// <summary>
    /// Each prefab is spawned twice in Awake, at positions that depend on whether GameModeType is
    /// 3.
    /// </summary>
    public GameObject FlagTeam1Pref,FlagTeam2Pref;

    /// <summary>
    /// Result window. Update reaches its parts by child index (0, 1, 3, 4, 5, 6, 11 and 24), so
    /// reordering its children changes what those lines touch.
    /// </summary>
    public AWE_window WinLoseWin;

	/// <summary>
	/// Tinted grey on a win and orange on a final loss, together with the Win_next and Win_restart
	/// buttons.
	/// </summary>
	public AWE_guiProc_image WinLoseBG;
	public AWE_guiProc_image WinLoseBG1;
	public AWE_guiProc_image WinLoseBG2;
	public AWE_guiProc_image WinLoseBG3;

	/// <summary>
	/// Result-window buttons. After a final loss Win_next gets the gotomenu texture, and
	/// Win_restart is ignored until thefirstgame1 is saved.
	/// </summary>
	public AWE_guiProc_button Win_next;
	public AWE_guiProc_button Win_restart;

    /// <summary>
    /// Extra-time offer after a qualifying loss. WinLoseBuyExtra buys one more minute and
    /// WinLoseNextExtra declines; both are read only while the game is paused.
    /// </summary>
    public AWE_window WinLoseExtra;
    /// <summary>
    /// Store window. While it is visible, Update rewrites all twelve ProductCost labels every frame
    /// from product_prices.
    /// </summary>
    public AWE_window BuyMoneyStars;
    public AWE_guiProcText[] ProductCost;
    bool changePrices;
    /// <summary>
    /// Buy and decline buttons of the extra-time offer, with ExtraBuyCost showing the current
    /// price, refreshed on the frame the offer opens.
    /// </summary>
    public AWE_guiProc_button WinLoseBuyExtra;
    public AWE_guiProc_button WinLoseNextExtra;
    public AWE_guiProcText ExtraBuyCost;
    /// <summary>
    /// Price in MoneyStars of the next extra minute. After each purchase it is multiplied by
    /// extraTimeCostMul and rounded: 150, then 210, then 294.
    /// </summary>
    private int extraTimeCost = 150;
    private float extraTimeCostMul = 1.4f;
    /// <summary>
    /// Static flag set when a timed loss may be bought back. While set, the match stays on the
    /// offer until the player buys a minute or declines.
    /// </summary>
    public static bool ExtraTime = false;
    /// <summary>
    /// Number of minutes bought this match, sent with each purchase's analytics event.
    /// </summary>
    private float extraTimeCostNumber = 0.0f;

    public AudioClip StarGained;
    /// <summary>
    /// Counts the three timed star reveals on the result screen, 0 to 3. Each step advances whether
    /// or not that star was earned, so each reveal check runs once.
    /// </summary>
    private int starsShowed;
    /// <summary>
    /// Stars shown on the result screen: currentstars minus 1 after a campaign win, or one per paid
    /// award in other modes. PublishStarCount is derived from it.
    /// </summary>
    private int stars;

    /// <summary>
    /// Seven ability slots. Count label, use button, refill button and refill price label share a
    /// slot index 0..6, while InstrumentSlot holds that index plus 1.
    /// </summary>
    public AWE_guiProcText[] AbilLabel = new AWE_guiProcText[7];
    public AWE_guiProc_button[] AbilButtons=new AWE_guiProc_button[7];
    public AWE_guiProc_button[] AbilAddButtons = new AWE_guiProc_button[7];
    public AWE_guiProcText[] AbilAddLabel = new AWE_guiProcText[7];
	 /// <summary>
	 /// Button icons indexed by ability type; Start maps types 26 and 1000 to 25 before indexing.
	 /// Later the icon's name is split on '_' and its second part parsed as the type, so icon names
	 /// must keep that pattern.
	 /// </summary>
	 public Texture[] ABIL= new Texture[26];
	
    /// <summary>
    /// Clip arrays are indexed with Random.Range(0, n) using their declared sizes (4, 6 and 4), so
    /// each needs that many entries.
    /// </summary>
    public AudioClip[] ExplosionSound = new AudioClip[4];
     public AudioClip[] WheeSound = new AudioClip[6];
     public AudioClip[] KickSound = new AudioClip[4];
    
    /// <summary>
    /// Count-up state of the result screen. OutPutPhase steps from 0 to 7, Tracker times waits and
    /// counting ticks, and TempOutput is the number currently shown.
    /// </summary>
    int TempOutput=0;
	int OutPutPhase=0;
	float Tracker=0;

    /// <summary>
    /// Money reward of this match, reused as the star reward during the count-up. stars_revard
    /// holds the star reward from the first-time table.
    /// </summary>
    int calc_revard= 0;
	int stars_revard = 0;
    /// <summary>
    /// Seconds left before the held gate ability spends its next charge. The remainder carries over
    /// between charges.
    /// </summary>
    float TimerDec=1;
	public AudioClip drrr;
	
    /// <summary>
    /// Queued team look. SetTeamsVisual stores the countries and hats here and raises UpdateVisual;
    /// the next Update applies them to materials and clears the flag. Statics let the static setter
    /// hand values to the instance.
    /// </summary>
    static bool UpdateVisual=false;
    static int _team1_cntry=0;
	static int _team1_hat=0;
	static int _team2_cntry=0;
	static int _team2_hat=0;

    public static bool VisualOn = true;

    

    /// <summary>
    /// Affects every object with the listed tags whose distance from pos, as returned by
    /// AWE.FindDistance3D_opt, is below radius; radius is used as given, not squared as in Sumo and
    /// Explosion. Blocks are not destroyed but get hidingTimer 10. JustDestructable objects are
    /// destroyed, and TheTuret objects only when evenTurret is true.
    /// </summary>
    static public void DestructArea(Vector3 pos, float radius, bool evenTurret)
    {
        foreach (GameObject Block in GameObject.FindGameObjectsWithTag("Block"))
        {
            float tempDist = AWE.FindDistance3D_opt(pos, Block.transform.position);
            if (tempDist < radius)
            {
                 Block.GetComponent<A_block>().hidingTimer = 10;
            }
        }
        foreach (GameObject JustDestructable in GameObject.FindGameObjectsWithTag("JustDestructable"))
        {
            float tempDist = AWE.FindDistance3D_opt(pos, JustDestructable.transform.position);
            if (tempDist < radius)
            {
                Destroy(JustDestructable);
            }
        }
        if (evenTurret)
        {
            foreach (GameObject TheTuret in GameObject.FindGameObjectsWithTag("TheTuret"))
            {
                float tempDist = AWE.FindDistance3D_opt(pos, TheTuret.transform.position);
                if (tempDist < radius)
                {
                    Destroy(TheTuret);
                }
            }
        }
    }

    /// <summary>
    /// Ability type used this frame, 100 for a pause toggle, or -1. Update resets it to -1 early in
    /// each frame, and MultiplayerCoord holds the matching position.
    /// </summary>
    public static int SendMultiplayerInstrument = -1;

    public Material twist;

    /// <summary>
    /// Type of the selected slot, read from SelectedAbilsType7 when a button is pressed or the
    /// field is tapped; -1 when nothing is selected.
    /// </summary>
    public static int InstrumentType = -1;
    /// <summary>
    /// Selected slot, 1 to 7, or -1 for none. Every array access subtracts 1, and every use checks
    /// for -1 first.
    /// </summary>
    public static int InstrumentSlot = -1;

   

    /// <summary>
    /// Called right after an ability button sets InstrumentSlot, which must be 1..7. If the slot
    /// still has charges, InstrumentType is updated. For type 6 with no slow motion running, slow
    /// motion starts straight from the button, without a tap on the field: one charge is spent,
    /// turnSlowMo becomes 7 and the use is counted. When the last charge goes, the button is dimmed
    /// in MapMenuMode 2, or under FreemiumOptions disabled and replaced by a refill button priced
    /// at 10.
    /// </summary>
    private void SlowMoCheckZrazu()
    {
        if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
        {
            InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
            // turnSlowMo must be at or below 0, so pressing again during slow motion spends
            // nothing and does not restart it.
            if (InstrumentType == 6 && turnSlowMo <= 0f)
            {
                SendMultiplayerInstrument = InstrumentType;
                turnSlowMo = 7;
                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                useshijianbianman++;
                AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();
                AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
                if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
                {
                    if (AWE_trueGlobal.MapMenuMode == 2)
                    {
                        AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
                    }
                    else if (AWE_trueGlobal.FreemiumOptions)
                    {
                        AbilButtons[InstrumentSlot - 1].Enabled = false;
                        AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
                        AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star + "10";
                        AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Pushes grounded objects with the given tag away from pos, using their A_PlayerAI. pos is
    /// lowered by 0.07 and radius squared. The push is power times radius² minus half the distance
    /// value: with radius 0.3 that is 0.09, and a distance value of 0.04 gives power × 0.07. The
    /// upward part is then raised by 1.5, and on a planet other than 0 both horizontal parts are
    /// halved.
    /// </summary>
    static public void Sumo(Vector3 pos, float radius, float power,string tag)
    {
        pos.y -= 0.07f;
        radius *= radius;
        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag(tag))
        {
            // Only objects with fly 0 are affected, so one already knocked up is neither pushed
            // again nor counted for a sound.
            if (team1.GetComponent<A_PlayerAI>().fly == 0)
            {
                float tempDist = AWE.FindDistance3D_opt(pos, team1.transform.position);
                if (tempDist < radius)
                {
                    // In multiplayer no push is applied here, but the kick sound request below is
                    // still made for each hit.
                    if (!IsMultiplayer)
                    {
                        A_PlayerAI tempGuy = team1.GetComponent<A_PlayerAI>();
                        tempGuy.fly = 1;
                        // The 0.5 here is a BlockedTime that Explosion sets to 0 instead.
                        tempGuy.BlockedTime = 0.5f;
                        tempGuy.ExplosionDir = team1.transform.position - pos;
                        Vector3.Normalize(tempGuy.ExplosionDir);
                        tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                        tempGuy.ExplosionDir.y *= 1.5f;
                        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                        {
                            tempGuy.ExplosionDir.x *= 0.5f;
                            tempGuy.ExplosionDir.z *= 0.5f;
                        }
                    }
                    // Random.Range(0, 10) returns 0..9, so only 8 and 9 pass: a 20% chance per hit
                    // object of the extra sound.
                    if (UnityEngine.Random.Range(0, 10) > 7)
                    {
                        RequreWhee = true;
                    }
                    // The static flags and KickWhere are read by Update during live play, which
                    // plays one random kick clip there and the extra clip if RequreWhee is set. A
                    // static method can't reach the instance's clip fields, so the request goes
                    // through statics, and several hits in one frame still make one kick sound at
                    // the last pos.
                    RequreKick = true;
                    KickWhere = pos;
                }
            }

        }

    }
 

    /// <summary>
    /// Same as Sumo for objects that carry A_PlayerFAN: same grounded check, offset, push formula,
    /// 20% extra-sound chance and planet rule.
    /// </summary>
    static public void SumoFAN(Vector3 pos, float radius, float power, string tag)
    {
        pos.y -= 0.07f;
        radius *= radius;
        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag(tag))
        {
            if (team1.GetComponent<A_PlayerFAN>().fly == 0)
            {
                float tempDist = AWE.FindDistance3D_opt(pos, team1.transform.position);
                if (tempDist < radius)
                {
                    if (!IsMultiplayer)
                    {
                        A_PlayerFAN tempGuy = team1.GetComponent<A_PlayerFAN>();
                        tempGuy.fly = 1;
                        tempGuy.BlockedTime = 0.5f;
                        tempGuy.ExplosionDir = team1.transform.position - pos;
                        Vector3.Normalize(tempGuy.ExplosionDir);
                        tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                        tempGuy.ExplosionDir.y *= 1.5f;
                        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                        {
                            tempGuy.ExplosionDir.x *= 0.5f;
                            tempGuy.ExplosionDir.z *= 0.5f;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 10) > 7)
                    {
                        RequreWhee = true;
                    }
                    RequreKick = true;
                    KickWhere = pos;
                }
            }

        }

    }
    
    /// <summary>
    /// Knocks back unshielded team1 and team2 players, both fan groups and balls within radius of
    /// pos, and sets cows burning. radius is squared first. Strength is power times radius² minus
    /// half the distance value, and balls get 0.75 of that. Directions start from tPos, 0.07 below
    /// pos, while distances are measured from pos. Code 1 or 2 adds one bomb or meteor hit for
    /// every player or fan hit, so one blast can add several, and Update grants those achievements
    /// at 250.
    /// </summary>
    static public void Explosion(Vector3 pos, float radius, float power, bool BurnExplosed, int Code)
    {
	Debug.Log("flay___________");
        Vector3 tPos = pos;
        tPos.y -= 0.07f;
        radius *= radius;
        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
        {
            // Shielded players are skipped entirely: no push, no burning, no sound chance and no
            // hit count.
            if (!team1.GetComponent<A_PlayerAI>().InShield)
            {
                float tempDist = AWE.FindDistance3D_opt(pos, team1.transform.position);
                if (tempDist < radius)
                {
                    if (!IsMultiplayer)
                    {
                        A_PlayerAI tempGuy = team1.GetComponent<A_PlayerAI>();
                        tempGuy.fly = 1;
                        tempGuy.BlockedTime = 0.0f;
                        if (BurnExplosed)
                        {
                            // Burning grows by 0.5 per blast, so overlapping blasts add up.
                            tempGuy.Burning += 0.5f;
                        }
                        tempGuy.ExplosionDir = team1.transform.position - tPos;
                        Vector3.Normalize(tempGuy.ExplosionDir);
                        tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                        // On a planet other than 0 the horizontal push is halved; on planet 0 the
                        // upward part is raised by 1.7 instead.
                        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                        {
                            tempGuy.ExplosionDir.x *= 0.5f;
                            tempGuy.ExplosionDir.z *= 0.5f;
                        }
                        else
                        {
                            tempGuy.ExplosionDir.y *= 1.7f;
                        }
                    }
                    // 6..9 out of 0..9 pass, a 40% chance per hit player of the extra sound.
                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        RequreWhee = true;
                    }
                    // Code 1 counts bomb hits and 2 meteor hits; any other code counts nothing.
                    switch (Code)
                    {
                        case 1:
                            AWE_trueGlobal.Ach_BombsHit++;
                            break;
                        case 2:
                            AWE_trueGlobal.Ach_MeteorHit++;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
        {
            if (!team2.GetComponent<A_PlayerAI>().InShield)
            {
                float tempDist = AWE.FindDistance3D_opt(pos, team2.transform.position);
                if (tempDist < radius)
                {
                    if (!IsMultiplayer)
                    {
                        A_PlayerAI tempGuy = team2.GetComponent<A_PlayerAI>();
                        tempGuy.fly = 1;
                        tempGuy.BlockedTime = 0.0f;
                        if (BurnExplosed)
                        {
                            tempGuy.Burning += 0.5f;
                        }
                        tempGuy.ExplosionDir = team2.transform.position - tPos;
                        Vector3.Normalize(tempGuy.ExplosionDir);
                        tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                        {
                            tempGuy.ExplosionDir.x *= 0.5f;
                            tempGuy.ExplosionDir.z *= 0.5f;
                        }
                        else
                        {
                            tempGuy.ExplosionDir.y *= 1.7f;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        RequreWhee = true;
                    }
                    switch (Code)
                    {
                        case 1:
                            AWE_trueGlobal.Ach_BombsHit++;
                            break;
                        case 2:
                            AWE_trueGlobal.Ach_MeteorHit++;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        // Fans have no shield check and are pushed even in multiplayer, unlike players above.
        foreach (GameObject fan1 in GameObject.FindGameObjectsWithTag("FAN1"))
        {

            
                float tempDist = AWE.FindDistance3D_opt(pos, fan1.transform.position);
                if (tempDist < radius)
                {
                    
                        A_PlayerFAN tempGuy = fan1.GetComponent<A_PlayerFAN>();
                        tempGuy.fly = 1;
                        tempGuy.BlockedTime = 0.0f;
                        if (BurnExplosed)
                        {
                            tempGuy.Burning += 0.5f;
                        }
                        tempGuy.ExplosionDir = fan1.transform.position - tPos;
                        Vector3.Normalize(tempGuy.ExplosionDir);
                        tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                        if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                        {
                            tempGuy.ExplosionDir.x *= 0.5f;
                            tempGuy.ExplosionDir.z *= 0.5f;
                        }
                        else
                        {
                            tempGuy.ExplosionDir.y *= 1.7f;
                        }
                    
                    // Only 9 passes, a 10% chance per hit fan.
                    if (UnityEngine.Random.Range(0, 10) > 8)
                    {
                        RequreWhee = true;
                    }
                    switch (Code)
                    {
                        case 1:
                            AWE_trueGlobal.Ach_BombsHit++;
                            break;
                        case 2:
                            AWE_trueGlobal.Ach_MeteorHit++;
                            break;
                        default:
                            break;
                    }
                }
            
        }
        foreach (GameObject fan2 in GameObject.FindGameObjectsWithTag("FAN2"))
        {


            float tempDist = AWE.FindDistance3D_opt(pos, fan2.transform.position);
            if (tempDist < radius)
            {

                A_PlayerFAN tempGuy = fan2.GetComponent<A_PlayerFAN>();
                tempGuy.fly = 1;
                tempGuy.BlockedTime = 0.0f;
                if (BurnExplosed)
                {
                    tempGuy.Burning += 0.5f;
                }
                tempGuy.ExplosionDir = fan2.transform.position - tPos;
                Vector3.Normalize(tempGuy.ExplosionDir);
                tempGuy.ExplosionDir *= power * (radius - tempDist * 0.5f);
                if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
                {
                    tempGuy.ExplosionDir.x *= 0.5f;
                    tempGuy.ExplosionDir.z *= 0.5f;
                }
                else
                {
                    tempGuy.ExplosionDir.y *= 1.7f;
                }

                if (UnityEngine.Random.Range(0, 10) > 8)
                {
                    RequreWhee = true;
                }
                switch (Code)
                {
                    case 1:
                        AWE_trueGlobal.Ach_BombsHit++;
                        break;
                    case 2:
                        AWE_trueGlobal.Ach_MeteorHit++;
                        break;
                    default:
                        break;
                }
            }

        }

        
            // Balls are moved only outside multiplayer. Their Dir starts at 1.2 times the offset
            // from tPos before the strength factor, which uses 0.75 of the players' value.
            foreach (GameObject Ball in GameObject.FindGameObjectsWithTag("Ball"))
            {
                float tempDist = AWE.FindDistance3D_opt(pos, Ball.transform.position);
            if (tempDist < radius)
            {
                if (!IsMultiplayer)
                {
                    A_Ball tempGuy = Ball.GetComponent<A_Ball>();
                    tempGuy.Dir = (Ball.transform.position - tPos)*1.2f;
                    Vector3.Normalize(tempGuy.Dir);
                    if (BurnExplosed)
                    {
                        tempGuy.Burning += 0.5f;
                    }
                    tempGuy.Dir *= power * 0.75f * (radius - tempDist * 0.5f);
                }
            }
        }
        // Cows are never pushed here; they only gain Burning, and only when BurnExplosed is set.
        foreach (GameObject Cow in GameObject.FindGameObjectsWithTag("Cow"))
        {
            float tempDist = AWE.FindDistance3D_opt(pos, Cow.transform.position);
            if (tempDist < radius)
            {
                A_Cow tempCow = Cow.GetComponent<A_Cow>();
                if (BurnExplosed)
                {
                    tempCow.Burning += 0.5f;
                }
            }
        }
        // Only one request position is kept, so several blasts before Update handles the flag
        // leave a single effect at the last pos. While paused or before the match starts the flag
        // stays set until live play resumes. The camera shake happens at once, for every call.
        RequreExplosion = true;
        ExplosionWhere = pos;
        AWE.CamShakeOnce(5);

    }

    /// <summary>
    /// Keeps the two country numbers visually apart. When they are equal or both fall in one of the
    /// listed groups, the chosen team (team1 if change_Team1, else team2) moves by one: down if
    /// above 15, up otherwise. Exactly three passes run. Example: team1 0 and team2 20 with
    /// change_Team1 false share a group, so team2 becomes 19; on the next passes 0 and 19 share no
    /// group and nothing changes.
    /// </summary>
    static public void CheckTeamVisualCompatiblity(bool change_Team1,ref int team1, ref int team2)
    {
        for (int i = 0; i < 3; i++)
        {
            if (team1 == team2 ||
                (AWE.In(team1, new int[] { 0, 20, 24, 26, 28 }) && AWE.In(team2, new int[] { 0, 20, 24, 26, 28 })) ||
                 (AWE.In(team1, new int[] { 1, 4, 6, 7, 16, 18, 25, 30 }) && AWE.In(team2, new int[] { 1, 4, 6, 7, 16, 18, 25, 30 })) ||
                (AWE.In(team1, new int[] { 8, 9, 11, 13, 19, 23, 27, 29 }) && AWE.In(team2, new int[] { 8, 9, 11, 13, 19, 23, 27, 29 })) ||
                (AWE.In(team1, new int[] { 12, 29 }) && AWE.In(team2, new int[] { 12, 29 })) ||
                (AWE.In(team1, new int[] { 36, 37 }) && AWE.In(team2, new int[] { 36, 37 }))
               )
            {
                if (change_Team1)
                {
                    if (team1 > 15) team1 = team1 - 1; else team1 = team1 + 1;
                }
                else
                {
                    if (team2 > 15) team2 = team2 - 1; else team2 = team2 + 1;
                }
            }
        }
    }

  /// <summary>
  /// Only stores the choice, and the next Update applies it. A country of -1 falls back to 0 for
  /// team1 and 2 for team2. On any planet other than 0 both hats become -1, which Update treats as
  /// no hat.
  /// </summary>
  static  public void SetTeamsVisual(int team1_cntry, int team1_hat, int team2_cntry, int team2_hat)
        {
            UpdateVisual = true;
            _team1_cntry = team1_cntry; if (_team1_cntry == -1) _team1_cntry = 0;
            _team1_hat = team1_hat;

            _team2_cntry = team2_cntry; if (_team2_cntry == -1) _team2_cntry = 2;
            _team2_hat = team2_hat;
			if (AWE_trueGlobal.PlanetSelectedInSpace!=0)
            {
                _team1_hat = -1;
                _team2_hat = -1;

            }
        }

    /// <summary>
    /// Resets per-match globals, starts replay recording when allowed, hides controls the current
    /// setup can't use, spawns the four flags and picks the body texture. Update calls it again
    /// when AwakeGame is set, so all of this runs again then, including resetting IsMultiplayer,
    /// ChWin and BeginWaitTimer and spawning four more flags.
    /// </summary>
    void Awake()
    {
        // In MapMenuMode 2 the pause button is hidden from the start; the online countdown shows
        // it again.
        if (AWE_trueGlobal.MapMenuMode == 2)
        {
            Pause_Pause.GetComponent<AWE_gui>().SetVisible(false);
        }
        // Read before play, so it holds the result stored by earlier attempts at this level, not
        // this match's grade.
        levelValue = AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected];
        ExtraTime = false;
        AWE_trueGlobal.PhotonMaster = false;

        // Recording starts only when supported, outside MapMenuMode 2 and with EveryplayOn. Replay
        // controls hide when unsupported or turned off. In MapMenuMode 2 with both on, neither
        // branch runs, and recording starts when the online countdown ends.
        if (Everyplay.IsSupported() && AWE_trueGlobal.MapMenuMode != 2 && AWE_trueGlobal.EveryplayOn)
        {
            Everyplay.SetLowMemoryDevice(true);
            Everyplay.StartRecording();
        }
        else if (!Everyplay.IsSupported() || !AWE_trueGlobal.EveryplayOn)
        {
            ReplayPublish.GetComponent<AWE_gui>().SetVisible(false);
            ReplayText.SetVisible(false);
            ReplayIcon.GetComponent<AWE_gui>().SetVisible(false);
        }
        // A negative FBSocial hides the publish button and both of its labels for the whole match.
        if (AWE_trueGlobal.FBSocial < 0)
        {
            FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
            FBPublishButton_txt.SetVisible(false);
            FBPublishButton_starstxt.SetVisible(false);
        }
        bool freemium_modes = AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8;


        // Campaign matches on freemium builds show target111 in both target icons.
        if (AWE.Freemium && AWE_trueGlobal.MapMenuMode == 0)
        {
            target1.guiTexture.texture = target111;
            target2.guiTexture.texture = target111;
        }
       
        


        Camera.mainCamera.transparencySortMode = TransparencySortMode.Orthographic;
        IsMultiplayer = false;
        AWE_trueGlobal.ChWin = false;
        BeginWaitTimer =7;
        if (AWE_trueGlobal.CurrentAbilPoints > AWE_trueGlobal.MaxAbilsSum) AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.MaxAbilsSum;
        AWE_trueGlobal.happyTeam1 = 0;
        AWE_trueGlobal.happyTeam2 = 0;
        AWE_trueGlobal.Guard_team1 = false;
        AWE_trueGlobal.Guard_team2 = false;
        
        // The kubok object exists only in GameModeType 3. That mode also gets its own flag spots
        // below and the ball spawner in Update.
        kubok.SetActive(AWE_trueGlobal.GameModeType == 3);
        if (AWE_trueGlobal.GameModeType != 3)
        {
            // Outside mode 3 the flags stand at x ±1.245 and ±0.965 on one z line; in mode 3 they
            // all sit at x -1.79, two on each side of z 0.
            Instantiate(FlagTeam1Pref, new Vector3(1.245f, 0.401f, -1.0935f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam1Pref, new Vector3(0.965f, 0.401f, -1.0935f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam2Pref, new Vector3(-1.245f, 0.401f, -1.0935f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam2Pref, new Vector3(-0.965f, 0.401f, -1.0935f),
                Quaternion.Euler(-90, 0, 0));
        }
        else
        {
            Instantiate(FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -0.7767f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -1.0033f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 0.7767f),
                Quaternion.Euler(-90, 0, 0));
            Instantiate(FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 1.0033f),
                Quaternion.Euler(-90, 0, 0));
        }
        // Both teams share one body texture chosen by planet; they differ only by the country
        // offset set in Update.
        if (AWE_trueGlobal.PlanetSelectedInSpace!=0)
        {
			if (AWE_trueGlobal.PlanetSelectedInSpace==3)
			{
			Team1_Mtrl.mainTexture=Space_yes_blue;
            Team2_Mtrl.mainTexture=Space_yes_blue;
            }
            else
            {
            Team1_Mtrl.mainTexture=Space_yes;
            Team2_Mtrl.mainTexture=Space_yes;
            }
        }
        else
        {
            Team1_Mtrl.mainTexture=Space_no;
            Team2_Mtrl.mainTexture=Space_no;
        }
    }
    
    /// <summary>
    /// Hides every task icon and label, then shows only byTime and Targ1 with
    /// AWE_trueGlobal.WinMission. Called from Start and after a re-run of Awake; on level 60 Start
    /// hides them again right after.
    /// </summary>
    private void CurrentGameTask()
    {  
        int winMission = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];
        byTime.SetVisible(false);
		Zakaz.SetVisible(false);
		ZakazText.SetVisible(false);
		Otriv.SetVisible(false);
        byTime.SetVisible(false);
        CleanSheet.SetVisible(false);
        Draw.SetVisible(false);
        Lose.SetVisible(false);
        Fireballs.SetVisible(false);
        SpeedPlayers.SetVisible(false);
		
		 Targ1.SetVisible(false);
        Targ2.SetVisible(false);
        Targ3.SetVisible(false);
        Targ4.SetVisible(false);
        Targ5.SetVisible(false);
        Targ6.SetVisible(false);
        Targ7.SetVisible(false);
        Targ8.SetVisible(false);
		
	    byTime.SetVisible(true);
		Targ1.SetVisible(true);
	    Targ1.TextLANG[AWE.LANG]= AWE_trueGlobal.WinMission;
		Targ1.Refreh_Text_Lang();

    }
	
  
   /// <summary>
   /// Runs after Awake. It clears ability-use counters, saves the chosen loadout to RestoreAbils,
   /// picks and reconciles the team looks and sets the clock from the level table. It then fills
   /// the target labels and ability slots and sets VerticalDivide. Everything here depends on
   /// A_MapPoints.PointSelected and GameModeType already being set by earlier code.
   /// </summary>
   private void Start() {

       // Static use counters graded by some levels' bonuses. Successful uses of types 8, 5, 6, 10,
       // 11, 13, 14, 15, 22, 20 and 18 increment them in the order listed here; type 6 also counts
       // when fired from its button.
       usehuoqiu = 0;
       usezhangaiwu = 0;
       useshijianbianman = 0;
       usehuoqiang = 0;
       usexiayu = 0;
       usefensi = 0;
       usesibada = 0;
       uselongzi = 0;
       uselongjuanfeng = 0;
       usekongxi = 0;
       usenaiqiu = 0;
       
       

        // Copies of the loadout taken before any charge of this match is spent.
        for (int a=0;a<7;a++)
		{
			AWE_trueGlobal.RestoreAbils[a]=AWE_trueGlobal.SelectedAbilsType7[a];
			AWE_trueGlobal.RestoreAbilsCount[a]=AWE_trueGlobal.SelectedAbilsCount7[a];
		}
        GuardModeButton.SetCheced(false);
        AWE_trueGlobal.Ach_CowsInUfoCnt = 0;
        AWE_trueGlobal.Ach_CowsGoals = 0;
        AWE_trueGlobal.Ach_BombsHit = 0;
        AWE_trueGlobal.Ach_MeteorHit = 0;
        AWE_trueGlobal.Ach_PortalBallOnly = 0;
        AWE_trueGlobal.Ach_Resheto = 0;

        // Random.Range(0, 39) with ints gives 0..38.
        AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0, 39);

        // Outside MapMenuMode 2 team2 is redrawn until it differs from team1. In MapMenuMode 2 it
        // is overwritten with team1's look further down.
        if (AWE_trueGlobal.MapMenuMode != 2)
        {
            while (AWE_trueGlobal.CountrySelectedTeam1 == AWE_trueGlobal.CountrySelectedTeam2) AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0, 39);
        }
        // Level 60 works on the CountrySelectedTeam1xxx and CountrySelectedTeam2xxx fields. The
        // currenttutorial key picks team1's country, 6 when it is 1 and 0 otherwise, and team2 is
        // shifted if it clashes.
        if (A_MapPoints.PointSelected == 60)
        {
            if (PlayerPrefs.GetInt("currenttutorial") != 1)
            {
                AWE_trueGlobal.CountrySelectedTeam1xxx = 0;
                CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1xxx, ref AWE_trueGlobal.CountrySelectedTeam2xxx);
            }
            else
            {
                AWE_trueGlobal.CountrySelectedTeam1 = 6;
                AWE_trueGlobal.CountrySelectedTeam1xxx = 6;
                CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1xxx, ref AWE_trueGlobal.CountrySelectedTeam2xxx);
            }
        }
        else
        {
            CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1, ref AWE_trueGlobal.CountrySelectedTeam2);
        }
        // Int range -7..6. About half the draws are negative and become -1 (no hat) after the
        // clamp below. 0..6 pick a hat tile, but the lines below clear some hats for listed
        // countries.
        AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
        if (AWE_trueGlobal.MapMenuMode != 2)
        {
            while (AWE_trueGlobal.hatSelectedTeam1 == AWE_trueGlobal.hatSelectedTeam2) AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
        }

        // Проверка на панамы
        if (AWE_trueGlobal.hatSelectedTeam2 == 0 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 2, 3, 4, 5, 6, 11, 14, 15, 16, 17, 20, 21, 24, 27, 28, 29, 33, 36, 37, 38, 39 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // green
        if (AWE_trueGlobal.hatSelectedTeam2 == 1 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 5, 13, 14, 15, 17, 24, 25, 37, 36 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // red
        if (AWE_trueGlobal.hatSelectedTeam2 == 2 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 2, 3, 5, 6, 7, 10, 11, 12, 13, 14, 15, 16, 17, 19, 20, 24, 25, 27, 28, 37, 36 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // blue
        if (AWE_trueGlobal.hatSelectedTeam2 == 3 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 2, 3, 5, 6, 7, 8, 9, 10, 12, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 38 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // purple
        if (AWE_trueGlobal.hatSelectedTeam2 == 4 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 0, 1, 2, 3, 5, 6, 7, 8, 9, 11, 12, 13, 15, 16, 18, 19, 20, 21, 22, 23, 24, 26, 28 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // yellow
        if (AWE_trueGlobal.hatSelectedTeam2 == 5 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] { 0, 1, 2, 3, 5, 6, 9, 11, 14, 16, 17, 18, 20, 21, 22, 23, 24, 26, 27 })) AWE_trueGlobal.hatSelectedTeam2 = -1;
        // Регулировка отрицательных флагов
        if (AWE_trueGlobal.hatSelectedTeam2 < -1) AWE_trueGlobal.hatSelectedTeam2 = -1;

        // MapMenuMode 2 gives team2 exactly team1's country, hat and eyes; other modes set team2's
        // eyes to -1.
        if (AWE_trueGlobal.MapMenuMode == 2)
        {
            AWE_trueGlobal.CountrySelectedTeam2 = AWE_trueGlobal.CountrySelectedTeam1;
            AWE_trueGlobal.hatSelectedTeam2 = AWE_trueGlobal.hatSelectedTeam1;
            AWE_trueGlobal.eyeSelectedTeam2 = AWE_trueGlobal.eyeSelectedTeam1;
        }
        else
        {
            AWE_trueGlobal.eyeSelectedTeam2 = -1;
        }
        SetTeamsVisual(AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2, AWE_trueGlobal.hatSelectedTeam2);

        // Seconds toward the next ball pair in mode 3, starting from zero.
        KubokGenBalls = 0;

            // Charges are restored from the start-of-match save, so a restart or a re-run begins
            // with the same counts.
            for (int i = 0; i < 7; i++)
        {
            AWE_trueGlobal.SelectedAbilsCount7[i] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i];
            AbilLabel[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[i].ToString();
            AbilLabel[i].Refreh_Text_Lang();
        }


        // Normal speed is set and no slow motion is pending, so a reload never starts slowed.
        AWE.SetSlowMo(1, 100);
        turnSlowMo = 0;
        AWE_trueGlobal.team1_points = 0;
        AWE_trueGlobal.team2_points = 0;
        AWE_trueGlobal.WinLose = 0;
        Bonus1 = 0;
        Bonus2 = 0;
        currentstars = 0;

        AWE_trueGlobal.BeginMatch = false;

        // Only the timed modes 0, 3, 4, 5, 6, 7 and 8 show the clock; modes 1 and 2 end on score.
        timer.SetActive(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
        TimerLabel.SetVisible(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
        // Column 1 of the level row is the minutes code for plain modes; modes 4 to 8 read a time
        // code from column 3 below.
        int minutesCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];

        if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
        {
            if (AWE_trueGlobal.MapMenuMode == 0)
            {
                if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 4)
                {
                    // Codes 700..799 give half-minute steps from 1:30: 700 → 1:30, 701 → 2:00, 702
                    // → 2:30, 703 → 3:00. The +0.1 keeps RoundToInt away from exact halves, which
                    // it rounds to even. A code outside the range leaves min and sec as they were.
                    float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
                    if (timeCode >= 700 && timeCode < 800)
                    {
                        AWE_trueGlobal.min = 1 + Mathf.RoundToInt(((timeCode - 700) / 2) + 0.1f);


                        if ((timeCode - 700) / 2 == Mathf.RoundToInt((timeCode - 700) / 2))
                        {
                            AWE_trueGlobal.sec = 30;
                        }
                        else
                        {
                            AWE_trueGlobal.sec = 0;
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 8)
                {
                    // Codes 800..899 start at 1:00: 800 → 1:00, 801 → 1:30, 802 → 2:00, here with
                    // -0.1 before rounding. Mode 8 also accepts the 700 range below.
                    float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
                    if (timeCode >= 800 && timeCode < 900)
                    {
                        AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 800) / 2 - 0.1f);


                        if ((timeCode - 800) / 2 == Mathf.RoundToInt((timeCode - 800) / 2))
                        {
                            AWE_trueGlobal.sec = 0;
                        }
                        else
                        {
                            AWE_trueGlobal.sec = 30;
                        }
                    }
                    if (timeCode >= 700 && timeCode < 800)
                    {
                        AWE_trueGlobal.min = 1 + Mathf.RoundToInt(((timeCode - 700) / 2) + 0.1f);


                        if ((timeCode - 700) / 2 == Mathf.RoundToInt((timeCode - 700) / 2))
                        {
                            AWE_trueGlobal.sec = 30;
                        }
                        else
                        {
                            AWE_trueGlobal.sec = 0;
                        }
                    }
                }
                else if (minutesCode == -1)
                {
                    AWE_trueGlobal.min = 0;
                    AWE_trueGlobal.sec = 45;
                }
                else if (minutesCode == 0)
                {
                    AWE_trueGlobal.min = 1;
                    AWE_trueGlobal.sec = 0;
                }
                else if (minutesCode == 1)
                {
                    AWE_trueGlobal.min = 1;
                    AWE_trueGlobal.sec = 30;
                }
                else
                {
                    AWE_trueGlobal.min = minutesCode;
                    AWE_trueGlobal.sec = 0;
                }

                // Level index 59 gets one minute less than its code gives.
                if (A_MapPoints.PointSelected == 59) AWE_trueGlobal.min--;
            }
            else
            {
                // Outside the campaign every timed match lasts 3:00.
                AWE_trueGlobal.min = 3;
                AWE_trueGlobal.sec = 0;
            }

            // Seconds below 10 get a leading zero. RoundToInt(sec - 0.5) drops the fraction, so
            // 9.7 shows as 09 and 0.3 as 00. The same formatting runs every live frame.
            if (AWE_trueGlobal.sec < 10) TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":0" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString(); else TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
            TimerLabel.Refreh_Text_Lang();
        }
        CurrentGameTask();
        // Level 60 hides all target and task elements; other levels show the two sub-targets and
        // both icons.
        if (A_MapPoints.PointSelected == 60)
        {
			targetsub1.SetVisible(false);
			targetsub2.SetVisible(false);
			target1.SetVisible(false);
			target2.SetVisible(false);
            
            byTime.SetVisible(false);
			Zakaz.SetVisible(false);
			ZakazText.SetVisible(false);
			Otriv.SetVisible(false);
            CleanSheet.SetVisible(false);
            Draw.SetVisible(false);
            Lose.SetVisible(false);
            Fireballs.SetVisible(false);
            SpeedPlayers.SetVisible(false);

            Targ1.SetVisible(false);
            Targ2.SetVisible(false);
            Targ3.SetVisible(false);
            Targ4.SetVisible(false);
            Targ5.SetVisible(false);
            Targ6.SetVisible(false);
            Targ7.SetVisible(false);
            Targ8.SetVisible(false);
       
        }
        else
        {
            targetsub1.SetVisible(true);
            targetsub2.SetVisible(true);
            target1.SetVisible(true);
            target2.SetVisible(true);
      
        }

        // Main target reads as team1 target, colon, team2 target, with the two award texts beside
        // it.
        targetmain.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargPoints.ToString()+":"+AWE_trueGlobal.team2_TargPoints.ToString();
		targetsub1.TextLANG[AWE.LANG] = AWE_trueGlobal.WinAward_1;
		targetsub2.TextLANG[AWE.LANG] = AWE_trueGlobal.WinAward_2;
        targetmain.Refreh_Text_Lang();
        targetsub1.Refreh_Text_Lang();
        targetsub2.Refreh_Text_Lang();
        
        // Result-screen timer and the twist texture scroll start from zero.
        WinLosTimeToExit = 0;

        textrnsX = 0;

        Pause_Pause.SetCheced(false);
		AWE_trueGlobal.Pause=false;
        // On level 60 the tutorial loadout is written inside this loop; it happens on the first
        // pass, so every slot's label and icon below already reflects it. Types 26 and 1000 become
        // 25 before ABIL is indexed.
        for (int a = 0; a < 7; a++)
        {
			if (A_MapPoints.PointSelected == 60)
        {
			if (Tutorial.isshow==true)
			{
			AWE_trueGlobal.SelectedAbilsCount7[0]=50;
			AWE_trueGlobal.SelectedAbilsCount7[1]=20;
			AWE_trueGlobal.SelectedAbilsCount7[2]=10;
			AWE_trueGlobal.SelectedAbilsCount7[3]=20;
			AWE_trueGlobal.SelectedAbilsCount7[4]=20;

			AWE_trueGlobal.SelectedAbilsType7[0]=0;
            AWE_trueGlobal.SelectedAbilsType7[1]=12;
            AWE_trueGlobal.SelectedAbilsType7[2]=16;
            AWE_trueGlobal.SelectedAbilsType7[3]=23;
            AWE_trueGlobal.SelectedAbilsType7[4]=22;
			
			
			}
			else
			{
			AWE_trueGlobal.SelectedAbilsCount7[0]=10;
			AWE_trueGlobal.SelectedAbilsCount7[1]=10;
			AWE_trueGlobal.SelectedAbilsCount7[2]=10;
            AWE_trueGlobal.SelectedAbilsType7[0]=0;
            AWE_trueGlobal.SelectedAbilsType7[1]=12;
            AWE_trueGlobal.SelectedAbilsType7[2]=16;
			}
        }
            AbilLabel[a].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[a].ToString();
            AbilLabel[a].Refreh_Text_Lang();
            if (AWE_trueGlobal.SelectedAbilsType7[a] == 26 || AWE_trueGlobal.SelectedAbilsType7[a] == 1000) AWE_trueGlobal.SelectedAbilsType7[a] = 25;
            AbilButtons[a].guiTexture.texture = ABIL[AWE_trueGlobal.SelectedAbilsType7[a]];
            
            
        }

        // When several Gate2 objects exist, the last one found decides.
        foreach (GameObject gate2 in GameObject.FindGameObjectsWithTag("Gate2"))
        {
            VerticalDivide = (gate2.transform.position.x < 0);
        }
    }
	
	
	/// <summary>
	/// Called from Update at tutorial steps. 1 sets team1's country to 6 and 2 sets it to 25; team2
	/// is shifted if it clashes and both looks are queued for the next Update. Other counts do
	/// nothing.
	/// </summary>
	public  void changecloth(int count)
    {
         if (count == 1)
         {
            AWE_trueGlobal.CountrySelectedTeam1xxx = 6;
            CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1xxx, ref AWE_trueGlobal.CountrySelectedTeam2xxx);
            SetTeamsVisual(AWE_trueGlobal.CountrySelectedTeam1xxx, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2xxx, AWE_trueGlobal.hatSelectedTeam2);
          }
         if (count == 2)
         {
            AWE_trueGlobal.CountrySelectedTeam1xxx = 25;
            CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1xxx, ref AWE_trueGlobal.CountrySelectedTeam2xxx);
          SetTeamsVisual(AWE_trueGlobal.CountrySelectedTeam1xxx, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2xxx, AWE_trueGlobal.hatSelectedTeam2);
         }
    }			
/// <summary>
/// Places one mine at every entry of players, moving PlaneIntersect.Cursor3D to each in turn, so
/// the cursor ends on the last entry's spot.
/// </summary>
public  void addmine()
    {
	for (int i = 0; i < players.Length; i++)
            {
                PlaneIntersect.Cursor3D = players[i].transform.position;
                SendMultiplayerInstrument = InstrumentType;
				MultiplayerCoord=PlaneIntersect.Cursor3D;
				Instantiate(MinePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, 0, 0));
            }
    }	
/// <summary>
/// On level 60, gives a red card to each of the first seven players entries that exists and has
/// none, playing a random card clip for each. players must hold at least seven entries.
/// </summary>
public  void addredcard()
    {
        if (A_MapPoints.PointSelected == 60)
        {
            for (int i = 0; i < 7; i++)
            {
                if (players[i] != null && players[i].GetComponent<A_PlayerAI>().RedCard == 0)
                {
                    SendMultiplayerInstrument = InstrumentType;
                    MultiplayerCoord = players[i].transform.position;
                    if (!IsMultiplayer)
                    {
                        players[i].GetComponent<A_PlayerAI>().RedCard = 20.0f;
                        players[i].transform.GetChild(5).gameObject.SetActive(true);
                    }
                    AudioSource.PlayClipAtPoint(RedCard[UnityEngine.Random.Range(0, 3)], transform.position);
                }
            }
        }
    }		

/// <summary>
/// On level 60, places five cannons in a row near gates1. The offset (-1, 0, -0.2) plus 0.2 × i in
/// z gives z steps of -0.2, 0, 0.2, 0.4 and 0.6 from the gate; height is fixed at 1.1.
/// </summary>
public  void addcanon()
    {
		if (A_MapPoints.PointSelected == 60)
        {
			int count=5;
			for (int i = 0; i < count; i++)
            {
				PlaneIntersect.Cursor3D = gates1.transform.position+ new Vector3(-1.0f, 0.0f, -0.2f)+ new Vector3(0.0f, 0.0f, 0.2f*i);
                SendMultiplayerInstrument = InstrumentType;
				MultiplayerCoord = PlaneIntersect.Cursor3D;
				MultiplayerCoord.y = 1.1f;
				Instantiate(CanonPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0));
			
			}
		  
        }
    }
	
	
	
	
	 /// <summary>
	 /// Runs the whole match each frame in a fixed order. Tutorial hooks and re-init come first,
	 /// then store prices, ad scroll, achievements, timers and queued looks. Live play follows when
	 /// BeginMatch is set and not paused: refills, input, abilities, outcome checks and the result
	 /// screen. Otherwise the extra-time offer and start countdown run. Last come the buttons, some
	 /// of which return early.
	 /// </summary>
	 private void Update()
    {
        if (A_MapPoints.PointSelected == 60)
        {
			
			// On level 60 the tutorial step decides pausing: steps below 5 keep the game paused
			// every frame, whatever the pause button says.
			if(Tutorial.memory<5)
			{
			Pause_Pause.SetCheced(true);
			AWE_trueGlobal.Pause=true;
			}
			else
			{
			Pause_Pause.SetCheced(false);
			AWE_trueGlobal.Pause=false;
			}
			
			
			// memory1 remembers the last handled step, so each scripted action runs once, on the
			// frame memory changes.
			if (Tutorial.memory != Tutorial.memory1)
			{
			Tutorial.memory1=Tutorial.memory;
			if (Tutorial.memory == 2) changecloth(1);
			if (Tutorial.memory == 4) changecloth(2);
			if (Tutorial.memory == 6) addmine();
			if (Tutorial.memory == 8) addredcard();
			if (Tutorial.memory == 10) addcanon();
			}
			
			
        }

        // AwakeGame asks for a re-init. It is cleared first so the request runs once, then clock
        // visibility and task labels are refreshed as Start would.
        if (AWE_trueGlobal.AwakeGame)
		{
			AWE_trueGlobal.AwakeGame = false;
			
			Awake();   
   timer.SetActive(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
			TimerLabel.SetVisible(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
			CurrentGameTask();
		}
		  // Rewritten every frame while the store shows. Labels 0..4 take prices 4..0 and labels
		  // 5..9 take 10..6, so each row is reversed. Labels 10 and 11 take prices 5 and 11 and
		  // are hidden without FreemiumOptions.
		  if (BuyMoneyStars.isVisible)
        {
                for (int i = 0; i < 5; i++)
                {
                    ProductCost[i].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[4 - i];
                    for (int j = 0; j < AWE.LANG; j++) { ProductCost[i].TextLANG[j] = AWE_trueGlobal.product_prices[4 - i]; }
                }
                for (int i = 0; i < 5; i++)
                {
                    ProductCost[i + 5].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[5 + 5 - i];
                    for (int j = 0; j < AWE.LANG; j++) { ProductCost[i + 5].TextLANG[j] = AWE_trueGlobal.product_prices[5 + 5 - i]; }
                }
                ProductCost[10].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[5];
                for (int j = 0; j < AWE.LANG; j++) { ProductCost[10].TextLANG[j] = AWE_trueGlobal.product_prices[5]; }

                ProductCost[11].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[11];
                for (int j = 0; j < AWE.LANG; j++) { ProductCost[11].TextLANG[j] = AWE_trueGlobal.product_prices[11]; }
                 changePrices = true;
            
            if (!AWE_trueGlobal.FreemiumOptions)
            {
                ProductCost[10].SetVisible(false);
                ProductCost[11].SetVisible(false);
            }
        }
		
		
		
        // Ad material scroll. Every 5 seconds the phase grows by 0.1; once it passes 1 it restarts
        // at 0 and the offset drops by one whole unit. AWE.Fade then works the offset against the
        // phase with 0.1.
        rekl.mainTextureOffset = new Vector2(0, reklamaOffset);
		reklOfsTimer+=Time.deltaTime;
		if (reklOfsTimer>5)
		{
		reklOfsTimer=0;
		reklamaOffsetPhase+=0.1f;
		if (reklamaOffsetPhase>1)
		{
		reklamaOffsetPhase=0;
		reklamaOffset-=1;
		}
		
		}
		AWE.Fade(ref reklamaOffset, reklamaOffsetPhase, 0.1f);

        // Achievement checks run every frame outside level 60. Each is guarded by AchivesGained,
        // so it pays once. Victory achievements use ==, so they fire only while Ach_Victories is
        // exactly 3, 5 or 10.
        if (A_MapPoints.PointSelected != 60)
        {
            
            Debug.Log("________________ Ach_PortalBallOnly=" + AWE_trueGlobal.Ach_PortalBallOnly);
            if (AWE_trueGlobal.Ach_CowsInUfoCnt >= 50 && !AWE.AchivesGained[0])
            { AWE.GainAhive(0); }
            if (AWE_trueGlobal.Ach_CowsGoals >= 5 && !AWE.AchivesGained[1])
            { AWE.GainAhive(1); }
            if (AWE_trueGlobal.Ach_BombsHit >= 250 && !AWE.AchivesGained[2])
            { AWE.GainAhive(2); }
            if (AWE_trueGlobal.Ach_MeteorHit >= 250 && !AWE.AchivesGained[3])
            { AWE.GainAhive(3); }
            if (AWE_trueGlobal.Ach_PortalBallOnly >= 10 && !AWE.AchivesGained[4])
            { AWE.GainAhive(4); }
            // Victory and Ach_Resheto achievements grant 1000 money and, on freemium builds, the
            // absolute value of the matching AchiveBringStars entry.
            if (AWE_trueGlobal.Ach_Victories == 3 && !AWE.AchivesGained[5])
			{
				AWE.GainAhive(5); if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[0])); AWE_trueGlobal.ChangeMoney(1000);
			}
            if (AWE_trueGlobal.Ach_Victories == 5 && !AWE.AchivesGained[6])
            {
                AWE.GainAhive(6); if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[1])); AWE_trueGlobal.ChangeMoney(1000);
            }
            if (AWE_trueGlobal.Ach_Victories == 10 && !AWE.AchivesGained[7])
            {
                AWE.GainAhive(7); if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[2])); AWE_trueGlobal.ChangeMoney(1000);
            }
            if (AWE_trueGlobal.Ach_Resheto >= 10 && !AWE.AchivesGained[8])
            { 
				AWE.GainAhive(8); if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[3])); AWE_trueGlobal.ChangeMoney(1000);
			}
            // Five web wins also open one more ability point and save the progress.
            if (!AWE.AchivesGained[12] && AWE_trueGlobal.Ach_WebWins == 5)
            {
                AWE.GainAhive(12); if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[7]));
                AWE_trueGlobal.OpenedAbilPoints += 1;
                A_menu_map.SAVE();
            }
            // Achievement 14 needs all of 0..13 and a stored achivescurrentlevels of at least 60.
            if (!AWE.AchivesGained[14])
            {
                var doneAtAll = true;
                for (var i = 0; i < 14;i++ ) { if (!AWE.AchivesGained[i]) { doneAtAll = false; } }
                if (doneAtAll && !AWE.AchivesGained[14] && PlayerPrefs.GetInt("achivescurrentlevels")>= 60)
                {
                    
                        if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[9]));
                    AWE_trueGlobal.OpenedAbilPoints += 1;
                    AWE.GainAhive(14);
                    
                }
            }
        }
        if (BlockWhee !=0)
        {
            BlockWhee -= Time.deltaTime;
            if (BlockWhee <= 0)
            {
                BlockWhee = 0;
            }

        }
        // Both values count down in seconds. A win sets each to 20, and they run down here whether
        // paused or not.
        if (AWE_trueGlobal.happyTeam1 > 0)
        {
            AWE_trueGlobal.happyTeam1 -= Time.deltaTime;
            if (AWE_trueGlobal.happyTeam1 <= 0)
            {
                AWE_trueGlobal.happyTeam1 = 0;
            }
        }

        if (AWE_trueGlobal.happyTeam2 > 0)
        {
            AWE_trueGlobal.happyTeam2 -= Time.deltaTime;
            if (AWE_trueGlobal.happyTeam2 <= 0)
            {
                AWE_trueGlobal.happyTeam2 = 0;
            }
        }

        // twist scrolls 3.2 texture lengths per second; subtracting 1 after passing 1 keeps the
        // offset in 0..1.
        textrnsX += Time.deltaTime * 3.2f;
        if (textrnsX > 1) textrnsX--;
        twist.mainTextureOffset = new Vector2(0, textrnsX);
        // Cleared before any input is read below. A value set later in this frame lasts until this
        // line runs next frame; one set earlier this frame, as by the tutorial helpers, is cleared
        // here.
        SendMultiplayerInstrument = -1;
        // Applies the look queued by SetTeamsVisual once, then lowers the flag.
        if (UpdateVisual)
        {
            UpdateVisual = false;
            
                float offsetX = 0; float offsetY = 0;
                // Country tiles are 15 per row and rows are 0.25 high, counted down from the top.
                // Country 17: column 17 % 15 = 2, so x is 2/15 × 0.99609375 ≈ 0.1328; row 17/15 =
                // 1 by integer division, so y is 0.75.
                offsetX = (float)(_team1_cntry % 15) / 15;
                offsetX *= 0.99609375f;
                offsetY = 1 - (_team1_cntry / 15) * 0.25f;
                Team1_Mtrl.mainTextureOffset = new Vector2(offsetX, offsetY);
				foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
				{
				// Child 4 of each team1 object is shown only when team1 has a hat.
				team1.transform.GetChild(4).gameObject.SetActive(_team1_hat!=-1);
				}
				// Hats 0..7 map to fixed x offsets of Team1Hat_Mtrl; any other value leaves the
				// material as it was.
				if (_team1_hat!=-1)
				{
				if (_team1_hat==0) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.002f, 0);
				if (_team1_hat==1) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.117f, 0);
				if (_team1_hat==2) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.2275f, 0);
				if (_team1_hat==3) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.35f, 0);
				if (_team1_hat==4) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.48f, 0);
				if (_team1_hat==5) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.61f, 0);
				if (_team1_hat==6) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.741f, 0);
				if (_team1_hat==7) Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.875f, 0);
				}

                // Team2 uses the same tile rule as team1.
                offsetX = (float)(_team2_cntry % 15) / 15;
                offsetX *= 0.99609375f;
                offsetY = 1 - (_team2_cntry / 15) * 0.25f;
                Team2_Mtrl.mainTextureOffset = new Vector2(offsetX, offsetY);
			foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
			{
			team2.transform.GetChild(4).gameObject.SetActive(_team2_hat!=-1);
			}
			if (_team2_hat>-1)
				{
				if (_team2_hat==0) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.002f, 0);
				if (_team2_hat==1) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.117f, 0);
				if (_team2_hat==2) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.2275f, 0);
				if (_team2_hat==3) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.35f, 0);
				if (_team2_hat==4) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.48f, 0);
				if (_team2_hat==5) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.61f, 0);
				if (_team2_hat==6) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.741f, 0);
				if (_team2_hat==7) Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.875f, 0);
				}
				// Flag materials copy the body offsets, so a flag always matches its team's body
				// tile.
				Team1_MtrlFLAG.mainTextureOffset = Team1_Mtrl.mainTextureOffset;   
				Team2_MtrlFLAG.mainTextureOffset = Team2_Mtrl.mainTextureOffset;
				FlagTargTeam1.texture = FLAGS[_team1_cntry];
                FlagTargTeam2.texture = FLAGS[_team2_cntry];
                if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
                {
                    FlagTargTeam1.GetComponent<AWE_gui>().SetVisible(false);
                    FlagTargTeam2.GetComponent<AWE_gui>().SetVisible(false);
                }


    }

        // A refill button shows only for a slot that ran out under FreemiumOptions. Tapping it
        // costs 10 MoneyStars and restores that slot to its start-of-match count. With fewer than
        // 10 stars it opens the store and, if unpaused, asks the pause handler to pause.
        if (AbilAddButtons[0].Action || AbilAddButtons[1].Action || AbilAddButtons[2].Action ||
            AbilAddButtons[3].Action || AbilAddButtons[4].Action || AbilAddButtons[5].Action ||
            AbilAddButtons[6].Action)
        {
            if (AWE_trueGlobal.FreemiumOptions)
            {
                for (int abilidx = 0; abilidx < 7; abilidx++)
                {
                    if (AbilAddButtons[abilidx].Action)
                    {
                        if (AWE_trueGlobal.MoneyStars >= 10)
                        {
                            AWE_trueGlobal.SelectedAbilsCount7[abilidx] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[abilidx];
                            AbilLabel[abilidx].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[abilidx].ToString();
                            AbilLabel[abilidx].Refreh_Text_Lang();
                            AbilButtons[abilidx].GetComponent<AWE_gui>().OriginalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                            AbilAddButtons[abilidx].SetVisible(false);
                            AbilAddLabel[abilidx].TextLANG[AWE.LANG] = string.Empty;
                            AbilAddLabel[abilidx].Refreh_Text_Lang();
                            AbilButtons[abilidx].Enabled = true;
                            AWE_trueGlobal.ChangeMoneyStars(-10);
                        }
                        else
                        {
                            if (!AWE_trueGlobal.Pause)
                            {
                                Pause_abilAdd = true;
                            }
                            if (!BuyMoneyStars.isVisible)
                            {
                                BuyMoneyStars.SetVisible(true);
                            }

                        }
                    }

                }

            }
        }

        // Live play: runs only after the start countdown and while not paused.
        if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause)
        {
            // Outside mode 3 and MapMenuMode 2, team2 guards while team1 leads by more than 6. At
            // 10:3, 10 > 9 turns it on; at 9:3 it turns off again.
            if (AWE_trueGlobal.MapMenuMode != 2 && AWE_trueGlobal.GameModeType != 3) AWE_trueGlobal.Guard_team2 = (AWE_trueGlobal.team1_points) > (AWE_trueGlobal.team2_points) + 6;
            // Mode 3 spawns two balls every 5 seconds while fewer than 9 exist, each with a random
            // throw toward -x. Subtracting 5 instead of zeroing keeps the leftover time. Spawning
            // stops once an outcome is set.
            if (AWE_trueGlobal.GameModeType == 3 && AWE_trueGlobal.WinLose == 0)
            {
                KubokGenBalls += Time.deltaTime;
                
                if (KubokGenBalls>5)
                    {
                    int ballCount = GameObject.FindGameObjectsWithTag("Ball").Length;
                    if (ballCount<9)
					{
					for (int i=0;i<2;i++)
					{
					GameObject Ballb = Instantiate(BallPref, new Vector3(0.814f, 0.284f, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
                    Ballb.GetComponent<A_Ball>().Dir = new Vector3( UnityEngine.Random.Range(-1.0f, -0.6f), UnityEngine.Random.Range(0.25f, 0.4f), UnityEngine.Random.Range(-0.2f, 0.2f));
					}
					}
                    

                        KubokGenBalls -= 5;
                    }
                
            }
            // The clock stops once min + sec is at or below 0.5; the timed outcome checks below
            // use the same test.
            if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
            {
            }
            else
            {
                if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
                {
                   // On level 60, before tutorial stage 2 and while no tutorial text shows, the
                   // time added here cancels the subtraction, which holds the clock still.
                   if(A_MapPoints.PointSelected == 60 && PlayerPrefs.GetInt("currenttutorial") < 2 && !Tutorial.isshow ) AWE_trueGlobal.sec += Time.deltaTime;
					AWE_trueGlobal.sec -= Time.deltaTime;
                   
                    // Borrowing a minute: 1:00.01 less 0.02 gives sec -0.01, which becomes 59.99
                    // with min 0.
                    if (AWE_trueGlobal.sec < 0)
                    {
                        AWE_trueGlobal.sec += 60;
                        AWE_trueGlobal.min -= 1;
                    }
                    // The warning clip plays once, in the last minute, below 10.5 seconds.
                    if (AWE_trueGlobal.min == 0 && !TimerSoundPlayed && AWE_trueGlobal.sec < 10.5f)
                    {
                        TimerSoundPlayed = true;
                        AudioSource.PlayClipAtPoint(Timer, new Vector3(0, 0, 0));
                    }
                   
                }
                
            }

            if (AWE_trueGlobal.sec < 10) TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":0" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString(); else TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
            TimerLabel.Refreh_Text_Lang();


            // The first live frame shows the in-game UI. Slots with type 24 or higher stay hidden
            // and refill buttons start hidden. In the campaign the guard button shows from level
            // index 10; in other menu modes it always shows.
            if (!MainGameUI.isVisible)
            {
                MainGameUI.SetVisible(true);
                for (int i = 0; i < 7; i++)
                {
                    AbilButtons[i].SetVisible(AWE_trueGlobal.SelectedAbilsType7[i] < 24);
                    AbilAddButtons[i].SetVisible(false);
                    AbilAddLabel[i].TextLANG[AWE.LANG] = string.Empty;
                    AbilAddLabel[i].Refreh_Text_Lang();
                    AbilLabel[i].SetVisible(AWE_trueGlobal.SelectedAbilsType7[i] < 24);
                }
                if (AWE_trueGlobal.MapMenuMode == 0)
                {
                    GuardModeButton.SetVisible(A_MapPoints.PointSelected >= 10);
                }
                else
                {
                    GuardModeButton.SetVisible(true);
                }
            }

            
			// The block material scrolls one texture length per second. ofstexBlock is static, so
			// a reload continues from where it was.
			ofstexBlock += Time.deltaTime; if (ofstexBlock > 1) ofstexBlock--;
			BlockMtrlAnimate.SetTextureOffset("_MainTex", new Vector2(0, ofstexBlock));
			// turnSlowMo is spent at frame time divided by AWE.SlowMo; while SlowMo is 0.35, a
			// 0.035 frame takes 0.1 off.
			if (turnSlowMo > 0)
            {
       
                AWE.SetSlowMo(0.35f, 0.5f);
                turnSlowMo -= Time.deltaTime / AWE.SlowMo;
			}
            else
            {
                AWE.SetSlowMo(1.0f, 0.5f);
			}

            // Plays requests left by Sumo, SumoFAN and Explosion. The kick clip gets a random
            // volume of 0.65..1.1, and a pending extra sound plays at the kick spot.
            if (RequreKick)
            {
                RequreKick = false;
                AudioSource.PlayClipAtPoint(KickSound[UnityEngine.Random.Range(0, 4)], KickWhere, UnityEngine.Random.Range(0.65f, 1.1f));
                if (RequreWhee)
                {
                    RequreWhee = false;
                    AudioSource.PlayClipAtPoint(WheeSound[UnityEngine.Random.Range(0, 6)], KickWhere);
                }
            }

            // One explosion prefab and clip per frame, at the last requested spot.
            if (RequreExplosion)
            {
                RequreExplosion = false;

                GameObject ExplosionHere = Instantiate(ExplosionPref, ExplosionWhere, Quaternion.Euler(-90, 0, 0)) as GameObject;
                AudioSource.PlayClipAtPoint(ExplosionSound[UnityEngine.Random.Range(0, 4)], ExplosionWhere, 1.1f);
            }

            // An extra sound requested without a kick, as from Explosion, plays at ExplosionWhere.
            if (RequreWhee)
            {
                RequreWhee = false;
                AudioSource.PlayClipAtPoint(WheeSound[UnityEngine.Random.Range(0, 6)], ExplosionWhere);
            }

            if (!AWE_trueGlobal.Pause)
            {
                // In MapMenuMode 2 a joined client that is not master sets team2's guard; everyone
                // else sets team1's.
                if (GuardModeButton.Action)
                {
                    if (AWE_trueGlobal.MapMenuMode == 2 && !PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                    {
                        AWE_trueGlobal.Guard_team2 = GuardModeButton.State;
                    }
                    else
                    {
                        AWE_trueGlobal.Guard_team1 = GuardModeButton.State;
                    }

                }
                // An else-if chain, so when several ability buttons fire in one frame only the
                // lowest slot is taken. Selecting a slot moves the Selector and may fire slow
                // motion straight away.
                if (AbilButtons[0].Action)
                {
                    InstrumentSlot = 1;
                    Selector.alignHorizontal = AbilButtons[0].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[1].Action)
                {
                    InstrumentSlot = 2;
                    Selector.alignHorizontal = AbilButtons[1].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[2].Action)
                {
                    InstrumentSlot = 3;
                    Selector.alignHorizontal = AbilButtons[2].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[3].Action)
                {
                    InstrumentSlot = 4;
                    Selector.alignHorizontal = AbilButtons[3].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[4].Action)
                {
                    InstrumentSlot = 5;
                    Selector.alignHorizontal = AbilButtons[4].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[5].Action)
                {
                    InstrumentSlot = 6;
                    Selector.alignHorizontal = AbilButtons[5].alignHorizontal;
                    SlowMoCheckZrazu();
                }
                else
                if (AbilButtons[6].Action)
                {
                    InstrumentSlot = 7;
                    Selector.alignHorizontal = AbilButtons[6].alignHorizontal;
                    SlowMoCheckZrazu();
                }

                // Spends a charge on a field tap. Input_Down[0] must be set while Input_Down[1],
                // Input_Downed[1] and both Input_OnGui flags are clear, a slot must be selected
                // and it must have charges. Task0 in PlayerPrefs counts every such tap, even when
                // the ability finds no valid target and spends nothing.
                if (!AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] && AWE.Input_Down[0] && !AWE.Input_Down[1] && !AWE.Input_Downed[1] && InstrumentSlot != -1 && AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
                {
                    InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
					
					int task0Count=0;
					task0Count=PlayerPrefs.GetInt("Task0",0);
					task0Count+=1;
					PlayerPrefs.SetInt("Task0",task0Count);
					
                    // Types are handled by an else-if chain; most spend one charge and set
                    // SendMultiplayerInstrument and MultiplayerCoord. Type 17 is absent because it
                    // works through the held-pointer block below, and an unlisted type spends
                    // nothing.
                    if (InstrumentType == 0)
                    {
					
					Tutorz_inGame.currentok=0;
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        Instantiate(MinePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                    }
                    else
                    if (InstrumentType == 1)
                    {
                        // Finds the nearest player on the ground plane (x and z) across both
                        // teams, starting from a distance value of 100. Ties keep the one found
                        // first, team1 before team2. A player already shielded gets nothing and no
                        // charge is spent.
                        float tempDist = 100;
                        GameObject tempGuy = null;

                        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team1.transform.position.x, team1.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team1;
                            }
                        }
                        foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team2.transform.position.x, team2.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team2;
                            }
                        }
                        if (tempGuy != null)
                        {
                            if (!tempGuy.GetComponent<A_PlayerAI>().InShield)
                            {
                                SendMultiplayerInstrument = InstrumentType;
                                MultiplayerCoord = tempGuy.transform.position;
                                MultiplayerCoord.y += 0.04f;
                                MultiplayerCoord.z += 0.02f;
                                GameObject ShldNew = Instantiate(ShldPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0)) as GameObject;
                                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;

                                // The shield is bound to the player, and InShield is set;
                                // Explosion and this check both read it.
                                ShldNew.GetComponent<A_Shield>().MeAttachedTo = tempGuy;
                                tempGuy.GetComponent<A_PlayerAI>().InShield = true;
                            }
                        }
                    }
                    else
                    if (InstrumentType == 2)
                    {
                        // Same nearest-player search as the shield; a player with InSpeed already
                        // gets nothing. Each success also adds to addspeed_count, which several
                        // bonus checks read.
                        float tempDist = 100;
                        GameObject tempGuy = null;

                        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team1.transform.position.x, team1.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team1;
                            }
                        }
                        foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team2.transform.position.x, team2.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team2;
                            }
                        }
                        if (tempGuy != null)
                        {
                            if (!tempGuy.GetComponent<A_PlayerAI>().InSpeed)
                            {
                                SendMultiplayerInstrument = InstrumentType;
                                MultiplayerCoord = tempGuy.transform.position;
                                MultiplayerCoord.y += 0.04f;
                                MultiplayerCoord.z += 0.02f;
                                GameObject SpeedFx = Instantiate(SpeedPrefFX, MultiplayerCoord, Quaternion.Euler(0, 0, 0)) as GameObject;
                                GameObject SpeedNew = Instantiate(SpeedPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0)) as GameObject;
                                SpeedNew.GetComponent<A_SpeedUp>().MeAttachedTo = tempGuy;
                                tempGuy.GetComponent<A_PlayerAI>().InSpeed = true;
                                AWE_trueGlobal.addspeed_count++;
                                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            }
                        }
                    }
                    else
                    if (InstrumentType == 3)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        // Glue and blocks get a random turn of 0..360 degrees on the second Euler
                        // axis.
                        Instantiate(GluePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, UnityEngine.Random.Range(0, 360), 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                    }
                    else
                    if (InstrumentType == 4)
                    {
                        // Dropped ball: x is clamped to ±1.35, and it appears 0.25 above the
                        // cursor, or 2.2 in multiplayer.
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        if (MultiplayerCoord.x > 1.35f) MultiplayerCoord.x = 1.35f;
                        if (MultiplayerCoord.x < -1.35f) MultiplayerCoord.x = -1.35f;
                        if (!IsMultiplayer)
                        {
                            Instantiate(BallPref, MultiplayerCoord + new Vector3(0, 0.25f, 0), Quaternion.Euler(-90, 0, 0));
                        }
                        else
                        {
                            Instantiate(BallPref, MultiplayerCoord + new Vector3(0, 2.2f, 0), Quaternion.Euler(-90, 0, 0));
                        }
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                    }
                    else
                    if (InstrumentType == 5)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        Instantiate(BlockPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, UnityEngine.Random.Range(0, 360), 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        usezhangaiwu++;
                    }
                    else
                    if (InstrumentType == 6)
                    {

                        // Slow motion can't be restacked: while turnSlowMo is above 0 a tap spends
                        // nothing. 7 is where the live-play countdown starts.
                        if (turnSlowMo <= 0)
                        {
                            SendMultiplayerInstrument = InstrumentType;
                            turnSlowMo = 7;
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            useshijianbianman++;
                        }
                    }
                    else
                    if (InstrumentType == 7)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        // The meteor starts offset (1, 1.5, 0.5) from the cursor with a random
                        // rotation, with a smoke object at the same spot.
                        MultiplayerCoord = PlaneIntersect.Cursor3D + new Vector3(1.0f, 1.5f, 0.5f);
                        Instantiate(MeteorPref, MultiplayerCoord, Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
                        Instantiate(MeteorSmokePref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                    }
                    else
                    if (InstrumentType == 8)
                    {
                        // Nearest Ball on the ground plane, within a distance value below 100; it
                        // must not be burning already. Burning is set to 5 and the use counted.
                        float tempDist = 100;
                        GameObject tempGuy = null;
                        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("Ball"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team1.transform.position.x, team1.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team1;
                            }
                        }

                        if (tempGuy != null)
                        {
                            if (tempGuy.GetComponent<A_Ball>().Burning <= 0)
                            {
                                SendMultiplayerInstrument = InstrumentType;
                                MultiplayerCoord = tempGuy.transform.position;
                                MultiplayerCoord.y += 0.04f;
                                MultiplayerCoord.z += 0.02f;
                                tempGuy.GetComponent<A_Ball>().Burning = 5;
                                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                                usehuoqiu++;
                            }
                        }
                    }
                    else
                    if (InstrumentType == 9)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        Instantiate(PortalPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                    }
                    else
                    if (InstrumentType == 10)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        Instantiate(FirewallPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        usehuoqiang++;
                    }
                    else
                    if (InstrumentType == 11)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        Instantiate(RainPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        usexiayu++;
                    }
                    else
                    if (InstrumentType == 12)
                    {
                        // Nearest player with no red card. Outside multiplayer they get RedCard 20
                        // and child 5 is shown. The clip plays and a charge is spent in either
                        // case.
                        float tempDist = 100;
                        GameObject tempGuy = null;
                        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team1.transform.position.x, team1.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team1;
                            }
                        }
                        foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team2.transform.position.x, team2.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team2;
                            }
                        }
                        if (tempGuy != null)
                        {
                            if (tempGuy.GetComponent<A_PlayerAI>().RedCard == 0)
                            {
                                SendMultiplayerInstrument = InstrumentType;
                                MultiplayerCoord = tempGuy.transform.position;
                                if (!IsMultiplayer)
                                {
                                    tempGuy.GetComponent<A_PlayerAI>().RedCard = 20.0f;
                                    tempGuy.transform.GetChild(5).gameObject.SetActive(true);
                                }
                                AudioSource.PlayClipAtPoint(RedCard[UnityEngine.Random.Range(0, 3)], transform.position);
                                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            }
                        }
                    }
                    else
                    if (InstrumentType == 13)
                    {
                        // Fans are placed at a fixed height of 0.05348875 above the cursor's x and
                        // z.
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
						MultiplayerCoord.y=0.05348875f;
                        Instantiate(FansPrefab, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        usefensi++;
                    }
                    else
                    if (InstrumentType == 14)
                    {
                        // Nearest player with Sparta 0 gets 15 and shows children 6, 7 and 8. The
                        // spawned object is bound to that player.
                        float tempDist = 100;
                        GameObject tempGuy = null;
                        foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team1.transform.position.x, team1.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team1;
                            }
                        }
                        foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
                        {
                            float dist = AWE.FindDistance2D_opt(new Vector2(team2.transform.position.x, team2.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
                            if (tempDist > dist)
                            {
                                tempDist = dist;
                                tempGuy = team2;
                            }
                        }
                        if (tempGuy != null)
                        {
                            if (tempGuy.GetComponent<A_PlayerAI>().Sparta == 0)
                            {
                                SendMultiplayerInstrument = InstrumentType;
                                MultiplayerCoord = tempGuy.transform.position;
                                tempGuy.GetComponent<A_PlayerAI>().Sparta = 15;
                                tempGuy.transform.GetChild(6).gameObject.SetActive(true);
                                tempGuy.transform.GetChild(7).gameObject.SetActive(true);
                                tempGuy.transform.GetChild(8).gameObject.SetActive(true);
                                GameObject SpartaNew = Instantiate(SpartaPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0)) as GameObject;
                                SpartaNew.GetComponent<_A_sparta>().MeAttachedTo = tempGuy;
                                AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                                usesibada++;
                            }
                        }
                    }
                    else
                    if (InstrumentType == 15)
                    {
                        // Cage, cannon, cow, rocket, tornado and turret all spawn at height 1.1
                        // over the cursor's x and z.
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
                        MultiplayerCoord.y = 1.1f;
                        Instantiate(CagePref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        uselongzi++;
                    }
                    else
                    if (InstrumentType == 16)
                    {

                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;
						MultiplayerCoord.y = 1.1f;
                        Instantiate(CanonPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0));
                        AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;

                    }
    
                    else
                    if (InstrumentType == 18)
                    {
                        
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
                            MultiplayerCoord.y = 1.1f;
                            Instantiate(CowPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            usenaiqiu++;
                        
                    }
                    else
                    if (InstrumentType == 19)
                    {
                        
                            // UFO and plane start from fixed offsets from the cursor. The UFO is
                            // 3.5 toward -x at height 0.709; the plane is -2.968 in x and +1.85465
                            // in z at height 0.8603432, turned 32 degrees.
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
                            MultiplayerCoord.y = 0.709f;
                            MultiplayerCoord.x -= 3.5f;
                            Instantiate(UfoPref, MultiplayerCoord, Quaternion.Euler(-90, 0, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        
                    }
                    else
                    if (InstrumentType == 20)
                    {
                        
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
                            MultiplayerCoord.y = 0.8603432f;
                            MultiplayerCoord.x -= 2.968f;
                            MultiplayerCoord.z +=1.85465f;
                            Instantiate(PlanePref, MultiplayerCoord, Quaternion.Euler(0, 32, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            usekongxi++;
                        
                    }
                    else
                    if (InstrumentType == 21)
                    {
                        
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
                            Instantiate(RocketPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        
                    }
                    else
                    if (InstrumentType == 22)
                    {
                        
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
                            MultiplayerCoord.y = 1.1f;
                            Instantiate(TornadoPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                            uselongjuanfeng++;
  					
                        
                    }
                    else
                    if (InstrumentType == 23)
                    {
                        
                            SendMultiplayerInstrument = InstrumentType;
                            MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
                            Instantiate(TurretPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        
                    }

                    // Label refresh and out-of-charge handling, as in SlowMoCheckZrazu.
                    AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();
                    AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
                    if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
                    {
                        if (AWE_trueGlobal.MapMenuMode == 2)
                        {
                            AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
                        }
                        else if (AWE_trueGlobal.FreemiumOptions)
						{
                            
							AbilButtons[InstrumentSlot - 1].Enabled = false;
                            AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
							AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star+"10";
							AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
						}
							
                    }
                }

                // Held-pointer block: runs every frame while AWE.Input_Downed[0] is set over the
                // field with a selected slot that has charges. Only type 17 acts, steering gates
                // and spending one charge per second. The label and out-of-charge handling below
                // run for any selected type.
                if (AWE.Input_Downed[0] && !AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] && InstrumentSlot != -1 && AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
                {
                    InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
                    if (InstrumentType == 17)
                    {
                        SendMultiplayerInstrument = InstrumentType;
                        MultiplayerCoord = PlaneIntersect.Cursor3D;

                        // In both VerticalDivide branches, a cursor x below 0 moves Gate1-tagged
                        // gates and an x at or above 0 moves Gate2-tagged ones. The target is the
                        // cursor z clamped to -0.9..0.9.
                        if (!VerticalDivide)
                        {
                            if (PlaneIntersect.Cursor3D.x < 0.0f)
                            {
                                foreach (GameObject Gate in GameObject.FindGameObjectsWithTag("Gate1"))
                                {
                                    float gZ = PlaneIntersect.Cursor3D.z;
                                    if (gZ > 0.9f) gZ = 0.9f; else if (gZ < -0.9f) gZ = -0.9f;
                                    Gate.GetComponent<A_Gates>().Target = gZ;
                                }
                            }
                            else
                            {
                                foreach (GameObject Gate in GameObject.FindGameObjectsWithTag("Gate2"))
                                {
                                    float gZ = PlaneIntersect.Cursor3D.z;
                                    if (gZ > 0.9f) gZ = 0.9f; else if (gZ < -0.9f) gZ = -0.9f;
                                    Gate.GetComponent<A_Gates>().Target = gZ;
                                }
                            }
                        }
                        else
                        {
                            if (PlaneIntersect.Cursor3D.x >= 0.0f)
                            {
                                foreach (GameObject Gate in GameObject.FindGameObjectsWithTag("Gate2"))
                                {
                                    float gZ = PlaneIntersect.Cursor3D.z;
                                    if (gZ > 0.9f) gZ = 0.9f; else if (gZ < -0.9f) gZ = -0.9f;
                                    Gate.GetComponent<A_Gates>().Target = gZ;
                                }
                            }
                            else
                            {
                                foreach (GameObject Gate in GameObject.FindGameObjectsWithTag("Gate1"))
                                {
                                    float gZ = PlaneIntersect.Cursor3D.z;
                                    if (gZ > 0.9f) gZ = 0.9f; else if (gZ < -0.9f) gZ = -0.9f;
                                    Gate.GetComponent<A_Gates>().Target = gZ;
                                }
                            }
                        }
                        // TimerDec carries the fraction over, so at 60 frames per second about 60
                        // held frames use one charge.
                        TimerDec -= Time.deltaTime;
                        if (TimerDec <= 0)
                        {
                            TimerDec += 1;
                            AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
                        }
                    }
                    AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();
                    AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
                    if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
                    {
                        if (AWE_trueGlobal.MapMenuMode == 2)
                        {
                            AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
                        }
                        else if (AWE_trueGlobal.FreemiumOptions)
                        {
                            AbilButtons[InstrumentSlot - 1].Enabled = false;
                            AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
                            AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star + "10";
                            AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
                        }
                    }
                }
            }


        

            // Outcome checks run only while WinLose is 0. The win or loss handling below runs in
            // the same frame the outcome is set; later frames go to the extra-time or
            // result-screen branches.
            if (AWE_trueGlobal.WinLose == 0)
            {
                // Modes 0 and 3 decide at time-out only, and a draw counts as a loss. For a joined
                // client that is not master the result is flipped, since scores are kept from
                // team1's side. With FreemiumOptions outside MapMenuMode 2, a loss offers extra
                // time.
                if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_points)
                        {
                            AWE_trueGlobal.WinLose = 1;
                            if (AWE_trueGlobal.MapMenuMode == 2 && !AWE_trueGlobal.PhotonMaster && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                        else if (AWE_trueGlobal.team1_points < AWE_trueGlobal.team2_points)
                        {
                            AWE_trueGlobal.WinLose = -1;
                            if (AWE_trueGlobal.FreemiumOptions && AWE_trueGlobal.MapMenuMode != 2) ExtraTime = true;
                            if (AWE_trueGlobal.MapMenuMode == 2 && !AWE_trueGlobal.PhotonMaster && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                            {
                                AWE_trueGlobal.WinLose = 1;
                            }
                        }
                        else
                        {
                            AWE_trueGlobal.WinLose = -1;
                            if (AWE_trueGlobal.FreemiumOptions && AWE_trueGlobal.MapMenuMode != 2) ExtraTime = true;
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 1)
                {

                    if (AWE_trueGlobal.MapMenuMode != 2)
                    {
                        if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargPoints)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargPoints)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.PhotonMaster)
                    {
                        if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargPoints)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargPoints)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                    else
                    {
                        if (AWE_trueGlobal.team2_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_TargPoints)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team2_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_TargPoints)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 2)
                {
                    if (AWE_trueGlobal.MapMenuMode != 2)
                    {
                        if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points + AWE_trueGlobal.gamemode2)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points + 5 == AWE_trueGlobal.team2_points)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.PhotonMaster)
                    {
                        if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points + 5)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points + 5 == AWE_trueGlobal.team2_points)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                    else
                    {
                        if (AWE_trueGlobal.team2_points == AWE_trueGlobal.team1_points + 5)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            if (AWE_trueGlobal.team2_points + 5 == AWE_trueGlobal.team1_points)
                            {
                                AWE_trueGlobal.WinLose = -1;
                            }
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 4)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.gamemode4 && AWE_trueGlobal.team2_points == 0)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            AWE_trueGlobal.WinLose = -1;
                            if (AWE_trueGlobal.FreemiumOptions) ExtraTime = true;
                           
                        }
                    }
                    else
                    {
                        if (AWE_trueGlobal.team2_points > 0)
                        {
                            AWE_trueGlobal.WinLose = -1;
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 5)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            AWE_trueGlobal.WinLose = -1;
                            if (AWE_trueGlobal.FreemiumOptions) ExtraTime = true;
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 6)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        if (AWE_trueGlobal.team2_points - AWE_trueGlobal.team1_points >= AWE_trueGlobal.lose_diff)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                        else
                        {
                            AWE_trueGlobal.WinLose = -1;
                            if (AWE_trueGlobal.FreemiumOptions) ExtraTime = true;
                        }
                    }
                }
                else if (AWE_trueGlobal.GameModeType == 7)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        AWE_trueGlobal.WinLose = -1;
                        if (AWE_trueGlobal.FreemiumOptions) ExtraTime = true;
                    }
                    else
                    {
                        if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.fireball_need)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }

                    }

                }
                else if (AWE_trueGlobal.GameModeType == 8)
                {
                    if (AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f) // Time is out
                    {
                        AWE_trueGlobal.WinLose = -1;
                        if (AWE_trueGlobal.FreemiumOptions) ExtraTime = true;
                    }
                    else
                    {
                        if (AWE_trueGlobal.speedPl_count >= AWE_trueGlobal.speedPl_need)
                        {
                            AWE_trueGlobal.WinLose = 1;
                        }
                    }
                }
                
                // A campaign loss still grades both bonus targets so the result screen can tick
                // them. Nothing is saved in this branch.
                if (AWE_trueGlobal.WinLose == -1 && AWE_trueGlobal.MapMenuMode == 0)
                {
                    bool freemium_modes = AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8;
                    // Stars start at 2 and each met bonus adds 1, giving 2 to 4; the result screen
                    // shows this minus 1. A met bonus sets Bonus1 or Bonus2 to 1, a missed one -1.
                    int stars = 2;
                    int levelValue = AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected];
                    // thefirstreward is true when the stored LevelsGRID value is below 2; on a win
                    // it picks the first-time reward tables over the replay one.
                    if (levelValue >= 2)
                    {
                        thefirstreward = false;
                    }
                    else
                    {
                        thefirstreward = true;
                    }
                    // The counters that grade the two bonuses depend on the mode and on a few
                    // level indexes; every other level in a mode uses that mode's default pair.
                    // The same table is repeated in the win branch, so a change must be made in
                    // both.
                    if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
                    {
                        if (A_MapPoints.PointSelected == 16)
                        {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (useshijianbianman >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            // A <= test: this bonus is met by keeping team2 at or under
                            // team2_Targstar.
                            if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.GameModeType == 1 || AWE_trueGlobal.GameModeType == 4)
                    {
                        if (A_MapPoints.PointSelected == 12)
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usezhangaiwu >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 27)
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usexiayu >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 44)
                        {
                            if (usekongxi >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 54)
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.GameModeType == 2)
                    {
                        if (A_MapPoints.PointSelected == 21)
                        {
                            if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usehuoqiang >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 56)
                        {
                            if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usenaiqiu >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else
                        {
                            if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.GameModeType == 5)
                    {
                        if (A_MapPoints.PointSelected == 7)
                        {
                            if (usehuoqiu >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 38)
                        {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (uselongzi >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 51)
                        {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (uselongjuanfeng >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else
                        {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                    }
                    else if (AWE_trueGlobal.GameModeType == 6)
                    {
                        if (A_MapPoints.PointSelected == 32)
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usefensi >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else if (A_MapPoints.PointSelected == 35)
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (usesibada >= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                        else
                        {
                            if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                            {
                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.team1_points <= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                        }
                    }
                    
                    currentstars = stars;
                    
                }
                // Win handling, also forced by ChWin. It stops the clock and recording, tints the
                // result window grey, then grades and saves campaign progress or pays MoneyStars
                // in other modes. It also updates achievement counters, starts the celebration and
                // saves.
                if (AWE_trueGlobal.WinLose == 1 || AWE_trueGlobal.ChWin)
                {
                    timer.SetActive(false);
                    TimerLabel.SetVisible(false);
                    if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
                    {
                        Everyplay.StopRecording();
                    }


                    // Rate prompt after a win with PointSelected_curr 4, when the SDK is
                    // initialized and a rate link is set.
                    if (A_menu_map.PointSelected_curr == 4 && Core.Initialized() && A_MainMenuProc.RATMEURL.Length > 0)
                    {
                        Natives.showRateMe();
                    }


                    if (AWE_trueGlobal.ChWin)
                    {
                        AWE_trueGlobal.WinLose = 1;
                    }
                    AWE_trueGlobal.ChWin = false;
                    WinLoseBG.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					Win_next.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					Win_restart.GetComponent<AWE_gui>().OriginalColor = Color.grey;
					
					
					
                    // Campaign grading, the same table as the loss branch; only an improvement is
                    // stored.
                    if (AWE_trueGlobal.MapMenuMode == 0)
                    {
                        bool freemium_modes = AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8;
                        int stars = 2;
                        int levelValue = AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected];
                        if (levelValue >= 2)
						{
							thefirstreward=false;
							} else 
							{
                            thefirstreward=true;
							}
                        if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
                        {
                            if (A_MapPoints.PointSelected == 16)
                            {
                                if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (useshijianbianman >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else {
                            if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                            {

                                stars++; Bonus1 = 1;
                            }
                            else
                            {
                                Bonus1 = -1;
                            }
                            if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team2_Targstar)
                            {
                                stars++; Bonus2 = 1;
                            }
                            else
                            {
                                Bonus2 = -1;
                            }
                            }
                        }
                        else if (AWE_trueGlobal.GameModeType == 1 || AWE_trueGlobal.GameModeType == 4)
                        {
                            if (A_MapPoints.PointSelected == 12)
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usezhangaiwu >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 27)
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usexiayu >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 44)
                            {
                                if (usekongxi >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 54)
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                        }
                        else if (AWE_trueGlobal.GameModeType == 2)
                        {
                            if (A_MapPoints.PointSelected == 21)
                            {
                                if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usehuoqiang >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 56)
                            {
                                if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usenaiqiu >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else
                            {
                                if (AWE_trueGlobal.team2_points <= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.addspeed_count >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                        }
                        else if (AWE_trueGlobal.GameModeType == 5)
                        {
                            if (A_MapPoints.PointSelected == 7)
                            {
                                if (usehuoqiu >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 38)
                            {
                                if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (uselongzi >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 51)
                            {
                                if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (uselongjuanfeng >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else
                            {
                                if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                        }
                        else if (AWE_trueGlobal.GameModeType == 6)
                        {
                            if (A_MapPoints.PointSelected == 32)
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usefensi >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else if (A_MapPoints.PointSelected == 35)
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (usesibada >= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                            else
                            {
                                if (AWE_trueGlobal.speedPl_countxxx >= AWE_trueGlobal.team1_Targstar)
                                {
                                    stars++; Bonus1 = 1;
                                }
                                else
                                {
                                    Bonus1 = -1;
                                }
                                if (AWE_trueGlobal.team1_points <= AWE_trueGlobal.team2_Targstar)
                                {
                                    stars++; Bonus2 = 1;
                                }
                                else
                                {
                                    Bonus2 = -1;
                                }
                            }
                        }
                        currentstars = stars;
                        // Only a better grade is written, capped at 4. Task1 in PlayerPrefs gains
                        // the improvement while it is below 15: a stored 2 raised to 4 adds 2.
                        if (levelValue < stars)
                        {
                            int task1Count = 0;
                            task1Count = PlayerPrefs.GetInt("Task1", 0);
                            if (task1Count < 15)
                            {
                                task1Count += currentstars - levelValue;
                                PlayerPrefs.SetInt("Task1", task1Count);
                            }

                            AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] = stars;
                            if (AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] > 4) AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] = 4;
                        }
                        // The next level's value goes from 0 to 1, or from 5 to 6, unless its
                        // index is 30, 40, 50 or 60.
                        if (A_MapPoints.PointSelected + 1 != 30 && A_MapPoints.PointSelected + 1 != 40 && A_MapPoints.PointSelected + 1 != 50 && A_MapPoints.PointSelected + 1 != 60)
                        {
                            if (AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1] == 0 || AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1] == 5)
                            {
                                AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1]++;
                                A_menu_map.SAVE();
                            }
                        }
                    }
                    else
                    {
                        // Даём деньги за каждый бонус

                        AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 2 : 40);
                        // Outside the campaign a win pays 2 MoneyStars with FreemiumOptions and 40
                        // otherwise, once for the win and once per met bonus. Bonus1 and Bonus2
                        // are set only by campaign grading, so here they keep Start's 0 and only
                        // the win is paid.
                        if (Bonus1 == 1)
                        {

                            AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 2 : 40);
                        }
                        if (Bonus2 == 1)
                        {

                            AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 2 : 40);
                        }

                    }
                    // Online, a win while joined counts toward Ach_WebWins. Offline it counts only
                    // when every usable slot (type below 24) has no charges left.
                    if (AWE.Multiplayer)
                    {
                        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                        {
                            AWE_trueGlobal.Ach_WebWins++;
							AWE.SAVE_int("Ach_2", AWE_trueGlobal.Ach_WebWins);
                        }
                    }
                    else
                    {
                        bool canIdoIt = true;
                        for (int i = 0; i < 7; i++)
                        {
                            if (AWE_trueGlobal.SelectedAbilsType7[i] < 24 && AWE_trueGlobal.SelectedAbilsCount7[i] != 0)
                            {
                                canIdoIt = false;
                            }
                        }
                        if (canIdoIt)
                        {
                            AWE_trueGlobal.Ach_WebWins++;
							AWE.SAVE_int("Ach_2", AWE_trueGlobal.Ach_WebWins);
                        }
                    }
                    
                    // Ach_Victories counts consecutive wins; a final loss sets it back to 0.
                    AWE_trueGlobal.Ach_Victories++;

                    
                    Instantiate(Winner, Vector3.zero, Quaternion.Euler(0, 0, 0));
                    AudioSource.PlayClipAtPoint(Wheeener, Vector3.zero);
                    AudioSource.PlayClipAtPoint(Whizz, Vector3.zero);
                    // Both teams cheer for 20 seconds; Update runs these down.
                    AWE_trueGlobal.happyTeam1 = 4 * 5;
                    AWE_trueGlobal.happyTeam2 = 4 * 5;
                    AWE_trueGlobal.WinsCounter++;
                    // Achievement 11 goes to a win in which every player on both teams has a red
                    // card.
                    bool anyWithoutRedCard = false;
                    foreach (GameObject team1 in GameObject.FindGameObjectsWithTag("team1"))
                    {
                        if (team1.GetComponent<A_PlayerAI>().RedCard == 0)
                        {
                            anyWithoutRedCard = true;
                            break;
                        }
                    }
                    foreach (GameObject team2 in GameObject.FindGameObjectsWithTag("team2"))
                    {
                        if (team2.GetComponent<A_PlayerAI>().RedCard == 0)
                        {
                            anyWithoutRedCard = true;
                            break;
                        }
                    }
                    if (!anyWithoutRedCard && !AWE.AchivesGained[11])
                    {
                        if (AWE.Freemium) AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[6]));
                        AWE_trueGlobal.OpenedAbilPoints += 1;
                        AWE.GainAhive(11);
                    }
                    A_menu_map.SAVE();



                }
                else if (AWE_trueGlobal.WinLose == -1)
                {
                    timer.SetActive(false);
                    TimerLabel.SetVisible(false);
                    // No extra-time offer online or on level 60.
                    if (AWE_trueGlobal.MapMenuMode == 2 || A_MapPoints.PointSelected == 60)
                    {
                        ExtraTime = false;
                    }
                    // The offer pauses recording and leaves WinLose at -1; buying later resets it
                    // to 0.
                    if (ExtraTime && AWE_trueGlobal.MapMenuMode!=2)
                    {
                        if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
                        {
                            Everyplay.PauseRecording();
                        }
                        WinLoseExtra.SetVisible(true);
                    }
                    else
                    {
                        if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
                        {
                            Everyplay.StopRecording();
                        }

                        if (AWE_trueGlobal.MapMenuMode == 0)
                        {
                            Analytics.Track("Level_failed", "Level=" + A_MapPoints.PointSelected);
                        }

                        Color orange = new Color(0.6f, 0.25f, 0.1f);
                        WinLoseBG.GetComponent<AWE_gui>().OriginalColor = orange;
                        WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = orange;
                        WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = orange;
                        WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = orange;
                        Win_next.GetComponent<AWE_gui>().OriginalColor = orange;
                        Win_restart.GetComponent<AWE_gui>().OriginalColor = orange;
                        

                        // A final loss ends the win streak and turns the next button into a
                        // go-to-menu button.
                        AWE_trueGlobal.Ach_Victories=0;
                        AudioSource.PlayClipAtPoint(looooser, Vector3.zero);
                        Win_next.guiTexture.texture = gotomenu;
                    }
                }
            }
            else if (ExtraTime)
            {
                Pause_Pause.GetComponent<AWE_gui>().SetVisible(false);
                AWE_trueGlobal.Pause = true;
                ExtraBuyCost.GetComponent<GUIText>().text = "" + extraTimeCost;
                for (int i = 0; i < AWE.LANG; i++) { ExtraBuyCost.TextLANG[i] = "" + extraTimeCost; }
            }
            else
            {
                // Result screen, reached on the frames after a win or final loss. It hides the
                // match UI and fills friend names. After 2.5 seconds it opens the result window
                // once, then animates rewards and stars over the next frames.
                MainGameUI.SetVisible(false);
                if (!AWE_trueGlobal.FBLogin || AWE_trueGlobal.WinLose == -1 || AWE_trueGlobal.MapMenuMode != 0)
                {
                    FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
                    FBPublishButton_txt.SetVisible(false);
                    if (AWE_trueGlobal.WinLose == -1)
                    {
                        WinLoseWin.transform.GetChild(11).GetComponent<AWE_guiProcText>().SetVisible(false);
                    }
                }
                if (!Everyplay.IsSupported() || !AWE_trueGlobal.EveryplayOn)
                {
                    ReplayPublish.GetComponent<AWE_gui>().SetVisible(false);
                    ReplayText.SetVisible(false);
                    ReplayIcon.GetComponent<AWE_gui>().SetVisible(false);
                }
                // Friend names are written the frame after sorting, cut to 10 characters plus '.'
                // when longer. Slots past the seventh are ignored.
                if (FBchangeNames)
                {
                    string friendName = string.Empty;
                    for (int i = 0; i < SortFriends.Length; i++)
                    {
                        if (i < 7)
                        {
                            friendName = SortFriends[i].name;
                            if (SortFriends[i].name.Length > 10) friendName = SortFriends[i].name.Substring(0, 10) + ".";
                            FBFriendNames[i].guiText.text = friendName;
                            for (int j = 0; j < AWE.LANG; j++) { FBFriendNames[i].TextLANG[j] = friendName; }
                        }
                    }
                    FBchangeNames = false;
                }
                // WinLosTimeToExit stops growing at 10. The window opens after 2.5 seconds, and
                // the star reveals follow at 3, 3.25 and 3.5.
                if (WinLosTimeToExit < 10) WinLosTimeToExit += Time.deltaTime;
                if (WinLosTimeToExit > 2.5f)
                {
                    // On level 0, until thefirstgame1 is saved, a hint arrow pulses: its alpha is
                    // 0.4 ± 0.25 following the sine of Mercannja.
                    if (A_MapPoints.PointSelected == 0 && PlayerPrefs.GetInt("thefirstgame1") != 1)
                    {
                        Debug.Log("______________________ thefirstgame1  1111");
                        arrowgameover.SetVisible(true);
                        Mercannja += Time.deltaTime * 15;
                        Color arrowColor = arrowgameover.guiTexture.color;
                        arrowColor.a = AWE.RADsin(Mercannja) * 0.25f + 0.4f;
                        arrowgameover.guiTexture.color = arrowColor;
                    }
                    else
                    {
                        arrowgameover.SetVisible(false);
                    }
                    // Opening happens once, since WinLoseWin stays visible afterwards; the
                    // count-up phases take over on later frames.
                    if (!WinLoseWin.isVisible)
                    {
                        Debug.Log("___________ gameover");
                        // Level 60 leaves straight away: it marks tutorial stage 2 and counts an
                        // online match toward the free limit. It then goes to render mode 1 when
                        // that limit is reached, or mode 2 otherwise, leaving the room.
                        if (A_MapPoints.PointSelected == 60)
                        {
                            PlayerPrefs.SetInt("currenttutorial", 2);
                            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                            {
                                AWE_multiplayer.PlayersCount = 0;
                                if (AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
                                {
                                    AWE_trueGlobal.MultiplayerMatchPlayed++;
                                    AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
                                }

                                // MultiplayerMatchLimit minus MultiplayerMatchPlayed must be
                                // exactly 0 for render mode 1.
                                if (AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed == 0)
                                {
                                    AWE.SetRenderMode(1);
                                    return;
                                }
                            }
                            if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
                            {
                                Everyplay.StopRecording();
                            }
                            AWE.SetRenderMode(2);
                            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
                            {
                                PhotonNetwork.LeaveRoom();
                                PhotonNetwork.Disconnect();
                            }
                            return;
                        }
                        // The first win on level 0 saves firstgame1 and sets tutorial stage 3.
                        if (AWE_trueGlobal.WinLose == 1 && A_MapPoints.PointSelected == 0 && PlayerPrefs.GetInt("firstgame1") != 1)
                        {
                            PlayerPrefs.SetInt("firstgame1", 1);
                            PlayerPrefs.SetInt("currenttutorial", 3);
                        }
                        // Unspent charges go back to RecvAndroidMessage.CurrentSkills before the
                        // result shows. The type comes from the icon's name, the part after the
                        // first '_', so a name like 'x_7' adds that slot's charges to entry 7.
                        // Types 24 and above are skipped.
                        for (int i = 0; i < AbilButtons.Length; i++)
                        {
                            string textureName = AbilButtons[i].GetComponent<UnityEngine.GUITexture>().texture.name;
                            string[] nameParts = textureName.Split('_');

                            if (int.Parse(nameParts[1]) < 24)
                            {
                                RecvAndroidMessage.CurrentSkills[int.Parse(nameParts[1])] = RecvAndroidMessage.CurrentSkills[int.Parse(nameParts[1])] + AWE_trueGlobal.SelectedAbilsCount7[i];
                            }
                        }
                        RecvAndroidMessage.saveskills();
                        levelnum.TextLANG[AWE.LANG] = (A_MapPoints.PointSelected + 1).ToString();
                        levelnum.Refreh_Text_Lang();
                        Pause_Sound.SetVisible(false);
                        Pause_Menu.SetVisible(false);
                        Pause_Restart.SetVisible(false);
                        Pause_Pause.SetVisible(false);
                        Pause_Settings.SetVisible(false);
                        // Clearing the selection makes the tap and held-pointer checks above fail
                        // from now on.
                        InstrumentType = -1;
                        InstrumentSlot = -1;
                        WinLoseWin.SetVisible(true);
                        Star_1_Add.SetVisible(false);
                        Star_2_Add.SetVisible(false);
                        Star_3_Add.SetVisible(false);
                        WinLoseWin.transform.GetChild(4).GetComponent<AWE_guiProc_image>().SetVisible(false);
                        WinLoseWin.transform.GetChild(5).GetComponent<AWE_guiProc_image>().SetVisible(false);
                        WinLoseWin.transform.GetChild(6).GetComponent<AWE_guiProc_image>().SetVisible(false);
                        calc_revard = 0;
                        stars_revard = 0;
                        if (AWE_trueGlobal.WinLose == -1)
                        {
                            starnum.SetVisible(false);
                            starxxx.SetVisible(false);
                            moneynum.SetVisible(false);
                            moneyxxx.SetVisible(false);
                            skillnum.SetVisible(false);
                            skillxxx.SetVisible(false);
                        }
                        // Campaign result rows: the mission and both bonuses each get a tick or a
                        // cross, and texts of unmet ones turn grey.
                        if (AWE_trueGlobal.MapMenuMode == 0)
                        {
                            gameovertitle_text.TextLANG[AWE.LANG] = AWE_trueGlobal.WinMission;
                            gameovertitle_text.Refreh_Text_Lang();
                            if (AWE_trueGlobal.WinLose == 1)
                            {
                                ok1.guiTexture.texture = ok_ok;
                            }
                            else
                            {
                                gameovertitle_text.guiText.color = Color.gray;
                                ok1.guiTexture.texture = ok_XX;
                            }
                            gameoverbonus1_text.TextLANG[AWE.LANG] = AWE_trueGlobal.WinAward_1;
                            gameoverbonus1_text.Refreh_Text_Lang();
                            if (Bonus1 == 1)
                            {
                                ok2.guiTexture.texture = ok_ok;
                            }
                            else
                            {
                                gameoverbonus1_text.guiText.color = Color.gray;
                                ok2.guiTexture.texture = ok_XX;
                            }
                            gameoverbonus2_text.TextLANG[AWE.LANG] = AWE_trueGlobal.WinAward_2;
                            gameoverbonus2_text.Refreh_Text_Lang();
                            if (Bonus2 == 1)
                            {
                                ok3.guiTexture.texture = ok_ok;
                            }
                            else
                            {
                                gameoverbonus2_text.guiText.color = Color.gray;
                                ok3.guiTexture.texture = ok_XX;
                            }
                        }
                        // A campaign win pays the first-time money and star tables plus 400 per
                        // GradesCur[2] step, or only the replay money table. Other modes add 250
                        // and a star per met bonus and 500 and a star for the win to calc_revard,
                        // paying grade-scaled sums that differ on freemium builds.
                        if (AWE_trueGlobal.WinLose == 1)
                        {
                            if (AWE_trueGlobal.MapMenuMode == 0)
                            {
                                // A 4-star grade shows as 3 stars.
                                stars = currentstars - 1;
                                if (thefirstreward)
                                {
                                    calc_revard = AWE_trueGlobal.gamerewards_money[A_MapPoints.PointSelected];
                                    stars_revard = AWE_trueGlobal.gamerewards_stars[A_MapPoints.PointSelected];
                                    AWE_trueGlobal.ChangeMoney(calc_revard + AWE_trueGlobal.GradesCur[2] * 400);
                                    AWE_trueGlobal.ChangeMoneyStars(stars_revard);
                                }
                                else
                                {
                                    firsticon1.SetVisible(false);
                                    firsticon2.SetVisible(false);
                                    unlockskill.SetVisible(false);
                                    unlockskillname.SetVisible(false);
                                    addstarsimage.SetVisible(false);
                                    addstarstext.SetVisible(false);
                                    stars_revard = 0;
                                    calc_revard = AWE_trueGlobal.gamerewards_money_2[A_MapPoints.PointSelected];
                                    AWE_trueGlobal.ChangeMoney(calc_revard);
                                }
                            }
                            else if (AWE.Freemium)
                            {
                                if (Bonus1 == 1)
                                {
                                    calc_revard += 250;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 50);
                                }
                                if (Bonus2 == 1)
                                {
                                    calc_revard += 250;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 100);
                                }
                                if (AWE_trueGlobal.WinLose == 1)
                                {
                                    calc_revard += 500;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 50);
                                }
                            }
                            else
                            {
                                if (Bonus1 == 1)
                                {
                                    calc_revard += 250;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
                                }
                                if (Bonus2 == 1)
                                {
                                    calc_revard += 250;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
                                }
                                if (AWE_trueGlobal.WinLose == 1)
                                {
                                    calc_revard += 500;
                                    stars++;
                                    AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25);
                                }
                            }
                        }
                        else
                        {
                            firsticon1.SetVisible(false);
                            firsticon2.SetVisible(false);
                            unlockskill.SetVisible(false);
                            unlockskillname.SetVisible(false);
                            addstarsimage.SetVisible(false);
                            addstarstext.SetVisible(false);
                            addmoneyimage.SetVisible(false);
                            addmoneytext.SetVisible(false);
                        }
                        // Child 0 gets its label plus '0', and children 1 and 11 start blank. The
                        // count-up later fills child 11 with money and child 24 with stars.
                        FinalScore.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_points + ":" + AWE_trueGlobal.team2_points;
                        FinalScore.GetComponent<GUIText>().text = AWE_trueGlobal.team1_points + ":" + AWE_trueGlobal.team2_points;
                        WinLoseWin.transform.GetChild(0).guiText.text = WinLoseWin.transform.GetChild(0).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + "0";
                        WinLoseWin.transform.GetChild(1).guiText.text = " ";
                        WinLoseWin.transform.GetChild(11).guiText.text = " ";
                        // MapMenuMode 2 hides child 3 of the result window.
                        if (AWE_trueGlobal.MapMenuMode == 2)
                        {
                            WinLoseWin.transform.GetChild(3).GetComponent<AWE_gui>().SetVisible(false);
                        }
                        // Shown stars of 1 to 3 set PublishStarCount; 0 or less leaves it as it
                        // was.
                        if (stars >= 1) PublishStarCount = 1;
                        if (stars >= 2) PublishStarCount = 2;
                        if (stars >= 3) PublishStarCount = 3;
                        // A campaign win while logged in to Facebook stores the star count as the
                        // int's bytes under 'level_' plus PointSelected_curr + 1.
                        if (Core.Initialized() && AWE_trueGlobal.FBLogin && AWE_trueGlobal.WinLose == 1 && AWE_trueGlobal.MapMenuMode == 0)
                        {
                            ProfileManager.SubmitData(ProfileManager.SocialNetworkProfiler.Facebook, "level_" + (A_menu_map.PointSelected_curr + 1), BitConverter.GetBytes(PublishStarCount), false, false);
                        }
                        // Friend board: all slots start hidden with the no-results text. Friends
                        // are sorted by best stars for this level, and the first seven with a
                        // result above 0 are shown; any such result hides the no-results text.
                        if (Core.Initialized() && AWE_trueGlobal.FBLogin && AWE_trueGlobal.friends != null && AWE_trueGlobal.MapMenuMode == 0)
                        {
                            FBLevelResultWindow.SetVisible(true);
                            FBFriendNullResults.SetVisible(true);
                            for (int i = 0; i < 7; i++)
                            {
                                FBFriendNames[i].SetVisible(false);
                                FBFriendStars[i].SetVisible(false);
                                if (i < 6) FBResulSeparator[i].SetVisible(false);
                            }
                            // A bubble sort with sortDir -1 compares negated values, so higher
                            // results move first: [1, 3, 2] becomes [3, 2, 1]. SortFriends is a
                            // clone, so the global friend list keeps its order.
                            int sortDir = -1;
                            BestResultsSort = new int[AWE_trueGlobal.friends.Length];
                            SortFriends = (HeroCraft.SDK.SNUser[])AWE_trueGlobal.friends.Clone();
                            for (int i = 0; i < AWE_trueGlobal.friends.Length; i++)
                            {
                                BestResultsSort[i] = AWE_trueGlobal.FBFriendsLevelResult[i][A_menu_map.PointSelected_curr];
                            }
                            for (int i = 0; i < AWE_trueGlobal.friends.Length; i++)
                            {
                                for (int j = 0; j < AWE_trueGlobal.friends.Length - 1; j++)
                                {
                                    if (BestResultsSort[j] * sortDir > BestResultsSort[j + 1] * sortDir)
                                    {
                                        int swapResult = BestResultsSort[j];
                                        BestResultsSort[j] = BestResultsSort[j + 1];
                                        BestResultsSort[j + 1] = swapResult;
                                        HeroCraft.SDK.SNUser swapFriend = SortFriends[j];
                                        SortFriends[j] = SortFriends[j + 1];
                                        SortFriends[j + 1] = swapFriend;
                                    }
                                }
                            }
                            for (int i = 0; i < SortFriends.Length; i++)
                            {
                                if (i < 7)
                                {
                                    FBchangeNames = true;
                                    if (BestResultsSort[i] == 1) FBFriendStars[i].guiTexture.texture = StarsTex1;
                                    else if (BestResultsSort[i] == 2) FBFriendStars[i].guiTexture.texture = StarsTex2;
                                    else if (BestResultsSort[i] == 3) FBFriendStars[i].guiTexture.texture = StarsTex3;
                                    if (BestResultsSort[i] > 0)
                                    {
                                        FBFriendNullResults.SetVisible(false);
                                        if (i < 6) FBResulSeparator[i].SetVisible(true);
                                        FBFriendStars[i].SetVisible(true);
                                        FBFriendNames[i].SetVisible(true);
                                    }
                                }
                            }
                        }
                    }
                    else if (OutPutPhase == 0)
                    {
                        Tracker += Time.deltaTime;
                        if (Tracker > 0.5f)
                        {
                            Tracker = 0;
                            OutPutPhase = 1;
                            TempOutput = 0;
                        }
                    }
                    else if (OutPutPhase == 1)
                    {
                        OutPutPhase = 2;
                        WinLoseWin.transform.GetChild(0).guiText.text = WinLoseWin.transform.GetChild(0).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + TempOutput.ToString() + "$";
                    }
                    else if (OutPutPhase == 2)
                    {
                        Tracker += Time.deltaTime;
                        if (Tracker > 0.5f)
                        {
                            Tracker = 0;
                            OutPutPhase = 3;
                            TempOutput = 0;
                        }
                    }
                    else if (OutPutPhase == 3)
                    {
                        OutPutPhase = 4;
                    }
                    else if (OutPutPhase == 4)
                    {
                        Tracker += Time.deltaTime;
                        if (Tracker > 0.5f)
                        {
                            Tracker = 0;
                            OutPutPhase = 5;
                            TempOutput = 0;
                        }
                    }
                    else if (OutPutPhase == 5)
                    {
                        // The money target adds GradesCur[2] × 10 per full 250 of reward, or × 50
                        // on freemium, using integer division. 500 with GradesCur[2] at 2 gives
                        // 500 + 2 × 20 = 540.
                        int moneyTarget = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 10);
                        if (AWE.Freemium) moneyTarget = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 50);
                        if (TempOutput < moneyTarget)
                        {
                            Tracker += Time.deltaTime;
                            // Every 0.01 seconds the shown value grows by 5, then by up to four
                            // more steps of 15 while under the target. The exact target is written
                            // once reached, so a step past it, such as 535 + 15 = 550 against 540,
                            // is corrected on the next frame.
                            if (Tracker > 0.01f)
                            {
                                Tracker -= 0.01f;
                                TempOutput += 5;
                                if (TempOutput < moneyTarget) TempOutput += 15;
                                if (TempOutput < moneyTarget) TempOutput += 15;
                                if (TempOutput < moneyTarget) TempOutput += 15;
                                if (TempOutput < moneyTarget) TempOutput += 15;
                                if (TempOutput % 10 == 0) AudioSource.PlayClipAtPoint(drrr, transform.position);
                                WinLoseWin.transform.GetChild(11).guiText.text = WinLoseWin.transform.GetChild(11).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + TempOutput.ToString();
                            }
                        }
                        else
                        {
                            WinLoseWin.transform.GetChild(11).guiText.text = WinLoseWin.transform.GetChild(11).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + moneyTarget.ToString();
                            TempOutput = 0;
                            OutPutPhase = 6;
                        }
                    }
                    else if (OutPutPhase == 6)
                    {
                        // Stars use the same formula with stars_revard, counting up to 10 per
                        // frame in steps of 2 with no timer.
                        calc_revard = stars_revard;
                        int starsTarget = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 10);
                        if (AWE.Freemium) starsTarget = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 50);
                        if (TempOutput < starsTarget)
                        {
                            TempOutput += 2;
                            if (TempOutput < starsTarget) TempOutput += 2;
                            if (TempOutput < starsTarget) TempOutput += 2;
                            if (TempOutput < starsTarget) TempOutput += 2;
                            if (TempOutput < starsTarget) TempOutput += 2;
                            if (TempOutput % 10 == 0) AudioSource.PlayClipAtPoint(drrr, transform.position);
                            WinLoseWin.transform.GetChild(24).guiText.text = WinLoseWin.transform.GetChild(24).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + TempOutput.ToString();
                        }
                        else
                        {
                            WinLoseWin.transform.GetChild(24).guiText.text = WinLoseWin.transform.GetChild(24).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + starsTarget.ToString();
                            TempOutput = 0;
                            OutPutPhase = 7;
                        }
                    }

                    // Each floating star text rises by 0.001 per frame, fades in until its offset
                    // reaches 0.15, then fades out and hides when its alpha reaches 0. In the
                    // campaign it is skipped when levelValue, read in Awake, is one of the listed
                    // values.
                    if (Star_1_Add.enabled)
                    {
                        if (AWE_trueGlobal.MapMenuMode != 0 || AWE_trueGlobal.MapMenuMode == 0 && levelValue != 2 && levelValue != 7 && levelValue != 3 && levelValue != 8 && levelValue != 4 && levelValue != 9)
                        {
                            Star_1_Add.YPercentOffset += 0.001f;
                            GUIText starText = Star_1_Add.GetComponent<GUIText>();
                            Color starColor = starText.color;
                            if (Star_1_Add.YPercentOffset < 0.15f) starColor.a += 0.05f; else starColor.a -= 0.05f;
                            starText.color = starColor;
                            if (starText.color.a == 0) Star_1_Add.SetVisible(false);
                        }
                    }
                    if (Star_2_Add.enabled)
                    {
                        if (AWE_trueGlobal.MapMenuMode != 0 || AWE_trueGlobal.MapMenuMode == 0 && levelValue != 3 && levelValue != 8 && levelValue != 4 && levelValue != 9)
                        {
                            Star_2_Add.YPercentOffset += 0.001f;
                            GUIText starText = Star_2_Add.GetComponent<GUIText>();
                            Color starColor = starText.color;
                            if (Star_2_Add.YPercentOffset < 0.15f) starColor.a += 0.05f; else starColor.a -= 0.05f;
                            starText.color = starColor;
                            if (starText.color.a == 0) Star_2_Add.SetVisible(false);
                        }
                    }
                    if (Star_3_Add.enabled)
                    {
                        if (AWE_trueGlobal.MapMenuMode != 0 || AWE_trueGlobal.MapMenuMode == 0 && levelValue != 4 && levelValue != 9)
                        {
                            Star_3_Add.YPercentOffset += 0.001f;
                            GUIText starText = Star_3_Add.GetComponent<GUIText>();
                            Color starColor = starText.color;
                            if (Star_3_Add.YPercentOffset < 0.15f) starColor.a += 0.05f; else starColor.a -= 0.05f;
                            starText.color = starColor;
                            if (starText.color.a == 0) Star_3_Add.SetVisible(false);
                        }
                    }

                    // Timed reveals: at 3, 3.25 and 3.5 seconds the first, second and third star
                    // show after a win when currentstars is at least 2, 3 and 4. Without
                    // FreemiumOptions the floating text shows too.
                    if (WinLosTimeToExit > 3 && starsShowed == 0)
                    {
                        if (currentstars >= 2 && AWE_trueGlobal.WinLose == 1)
                        {
                            if (!AWE_trueGlobal.FreemiumOptions) Star_1_Add.SetVisible(true);
                            WinLoseWin.transform.GetChild(4).GetComponent<AWE_gui>().SetVisible(true);
                            AudioSource.PlayClipAtPoint(StarGained, new Vector3(0, 0, 0));
                        }
                        starsShowed++;
                    }
                    if (WinLosTimeToExit > 3.25f && starsShowed == 1)
                    {
                        if (currentstars >= 3 && AWE_trueGlobal.WinLose == 1)
                        {
                            if (!AWE_trueGlobal.FreemiumOptions) Star_2_Add.SetVisible(true);
                            WinLoseWin.transform.GetChild(5).GetComponent<AWE_gui>().SetVisible(true);
                            AudioSource.PlayClipAtPoint(StarGained, new Vector3(0, 0, 0));
                        }
                        starsShowed++;
                    }
                    if (WinLosTimeToExit > 3.5f && starsShowed == 2)
                    {
                        if (currentstars >= 4 && AWE_trueGlobal.WinLose == 1)
                        {
                            if (!AWE_trueGlobal.FreemiumOptions) Star_3_Add.SetVisible(true);
                            WinLoseWin.transform.GetChild(6).GetComponent<AWE_gui>().SetVisible(true);
                            AudioSource.PlayClipAtPoint(StarGained, new Vector3(0, 0, 0));
                        }
                        starsShowed++;
                    }
                }
            }
        }
        else
        {
            // Not in live play: the extra-time offer's buttons and the start countdown.
            if (ExtraTime)
            {
                // Declining ends the match as a final loss with the same effects as that branch.
                // It also unpauses, so the next frame runs the result screen.
                if (WinLoseNextExtra.Downed)
                {
                    Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
                    AWE_trueGlobal.Pause = false;
                    ExtraTime = false;
                    WinLoseExtra.SetVisible(false);
                    
                    Analytics.Track("Level_failed", "Level=" + A_MapPoints.PointSelected);
                    Color orange = new Color(0.6f, 0.25f, 0.1f);
                    WinLoseBG.GetComponent<AWE_gui>().OriginalColor = orange;
                    WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = orange;
                    WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = orange;
                    WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = orange;
                    Win_next.GetComponent<AWE_gui>().OriginalColor = orange;
                    Win_restart.GetComponent<AWE_gui>().OriginalColor = orange;
					
                    AWE_trueGlobal.Ach_Victories = 0;
                    AudioSource.PlayClipAtPoint(looooser, Vector3.zero);
                    Win_next.guiTexture.texture = gotomenu;
                    if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
                    {
                        Everyplay.StopRecording();
                    }
                }
                // Buying needs extraTimeCost MoneyStars, or the store opens. Paying resets WinLose
                // to 0 and sets min to 1 with sec as left, so play resumes with the outcome checks
                // live again. The next minute costs 1.4 times as much, rounded.
                if (WinLoseBuyExtra.Downed)
                {
                    if (extraTimeCost > AWE_trueGlobal.MoneyStars)
                    {
                        BuyMoneyStars.SetVisible(true);
                    }
                    else
                    {
                        extraTimeCostNumber += 1;
                        Analytics.Track("Add_minute", "num=" + extraTimeCostNumber);
                        Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
                        AWE_trueGlobal.ChangeMoneyStars(-extraTimeCost);
                        ExtraTime = false;
                        AWE_trueGlobal.WinLose = 0;
                        AWE_trueGlobal.min = 1;
                        timer.SetActive(true);
                        TimerLabel.SetVisible(true);
                        TimerSoundPlayed = false;
                        WinLoseExtra.SetVisible(false);
                        AWE_trueGlobal.Pause = false;
                        extraTimeCost = Mathf.RoundToInt(extraTimeCost * extraTimeCostMul);
                        if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
                        {
                            Everyplay.ResumeRecording();
                        }
                    }
                }
            }
            if (!AWE_trueGlobal.Pause)
            {
                // Online, the countdown runs for a joined client, or for the master once two
                // players are in. It only counts while BeginWaitTimer is at or below 3, and when
                // it ends the match and recording start.
                if (AWE_trueGlobal.MapMenuMode == 2)
                {
                    if ((!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined) || (AWE_multiplayer.PlayersCount == 2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined))
                    {
                        Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
                        if (BeginWaitTimer <= 3)
                        {
                            BeginWaitTimer -= Time.deltaTime;
                            if (BeginWaitTimer <= 0)
                            {
                                BeginWaitTimer = 6.1f;
                                AWE_trueGlobal.BeginMatch = true;
                                if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
                                {
                                    Everyplay.SetLowMemoryDevice(true);
                                    Everyplay.StartRecording();
                                }
                                AudioSource.PlayClipAtPoint(StartMatch, Camera.mainCamera.transform.position);
                            }
                        }
                    }
                }
                else
                {
                   
                    // Offline, the countdown starts from Awake's 7 seconds. On level 60 it is
                    // skipped while tutorial texts remain.
                    if (A_MapPoints.PointSelected == 60 && Tutorial.memory <= Tutorial.Tutorialtext.Length) BeginWaitTimer = 0;
                    BeginWaitTimer -= Time.deltaTime;
                    if (BeginWaitTimer <= 0)
                    {
                        AWE_trueGlobal.BeginMatch = true;
                        BeginWaitTimer = 5;
                        AudioSource.PlayClipAtPoint(StartMatch, Camera.mainCamera.transform.position);
                       
                       
                    }
                }
                // Before the match starts, the in-game UI stays hidden.
                if (MainGameUI.isVisible && !AWE_trueGlobal.BeginMatch)
                {
                    MainGameUI.SetVisible(false);
                }

            }
        }
        // Clock hand angle is -73.1 + sec/60 × 360 degrees, so 15 seconds gives 16.9.
        if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
            TimerArrow.transform.localRotation = Quaternion.Euler(0, 180, -73.1f + AWE_trueGlobal.sec / 60 * 360);

    
        // After a finished publish the button and its labels hide and the flag is cleared, so this
        // runs once.
        if (AWE_trueGlobal.FBPublished && FBPublishButton.GetComponent<AWE_gui>().Visible)
        {
            FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
            FBPublishButton_txt.SetVisible(false);
            FBPublishButton_starstxt.SetVisible(false);
            AWE_trueGlobal.FBPublished = false;
        }

        // Replay sharing sets the mode name and, in the campaign, the level index plus 1 as
        // metadata before the sharing dialog opens.
        if (ReplayPublish.Action)
        {
            if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
            {
                Everyplay.SetMetadata("Game Mode", AWE_trueGlobal.ModeLang[AWE_trueGlobal.MapMenuMode, 1]);
                if (AWE_trueGlobal.MapMenuMode == 0)
                {
                    Everyplay.SetMetadata("Level", A_MapPoints.PointSelected + 1);
                }

                Everyplay.ShowSharingModal();
            }
        }

        // Uses PublishStarCount minus 1 as the text row and its value in the image name, so the
        // button must only be reachable once the result screen has set it to 1..3. %levelnum%
        // becomes the level index plus 1.
        if (FBPublishButton.Action)
        {
			string linktxt=AWE_trueGlobal.PublishText_star[PublishStarCount-1,AWE.LANG];
			linktxt=linktxt.Replace("%levelnum%",""+(A_MapPoints.PointSelected+1));
			HeroCraft.SDK.Natives.profileSocialNetworkPublish(ProfileManager.SocialNetworkProfiler.Facebook,"http://www.game.example", "FootLOL: Epic Fail League", "", linktxt, "http://res.game.example/res/game_files/game/"+PublishStarCount+"z.png",false,false);
        }
        else if (Pause_Pause.Action || Pause_abilAdd)
        {
            if (A_MapPoints.PointSelected == 60) return;
            if (Pause_abilAdd)
            {
                AWE_trueGlobal.Pause= Pause_Pause.State = Pause_abilAdd;
                Pause_Pause.SetCheced(AWE_trueGlobal.Pause);
                Pause_abilAdd = false;
            }
            else
            {
                AWE_trueGlobal.Pause = Pause_Pause.State;
            }
            SendMultiplayerInstrument = 100;
            // While paused, sound, menu and (outside MapMenuMode 2) restart buttons show,
            // recording pauses and the pause button grows to 0.12 × 0.06. Unpausing restores 0.1 ×
            // 0.05 and resumes recording.
            Pause_Sound.SetCheced(AWE.Volume == 0 ? false : true);
            Pause_Sound.SetVisible(AWE_trueGlobal.Pause);
            Pause_Menu.SetVisible(AWE_trueGlobal.Pause);
            Pause_Settings.SetVisible(false);
            if (AWE_trueGlobal.MapMenuMode != 2)
            {
                Pause_Restart.SetVisible(AWE_trueGlobal.Pause);
            }
            if (AWE_trueGlobal.Pause)
            {
                if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
                {
                    Everyplay.PauseRecording();
                }
                Pause_Pause.PercentWidth = 0.12f;
                Pause_Pause.PercentHeight = 0.06f;
            }
            else
            {
                if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
                {
                    Everyplay.ResumeRecording();
                }
                Pause_Pause.PercentWidth = 0.1f;
                Pause_Pause.PercentHeight = 0.05f;
            }
        }
        else if (Pause_Sound.Action)
        {
            if (AWE.Volume == 0)
            {
                AWE.SetGlobalVolume(AWE.WasSound);
            }
            else
            {
                AWE.WasSound = AWE.Volume;
                AWE.SetGlobalVolume(0.0f);
            }
        }
        else if (Pause_Menu.Action)
        {
            if (A_MapPoints.PointSelected != 60)
            {
                for (int a = 0; a < AbilButtons.Length; a++)
                {
                    string textureName = AbilButtons[a].GetComponent<UnityEngine.GUITexture>().texture.name;
                    string[] nameParts = textureName.Split('_');

                    if (int.Parse(nameParts[1]) < 24)
                    {
                        RecvAndroidMessage.CurrentSkills[int.Parse(nameParts[1])] = RecvAndroidMessage.CurrentSkills[int.Parse(nameParts[1])] + AWE_trueGlobal.SelectedAbilsCount7[a];
                    }
                }
                RecvAndroidMessage.saveskills();
            }
            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
            {
                AWE_multiplayer.PlayersCount = 0;
                if (AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
                {
                    AWE_trueGlobal.MultiplayerMatchPlayed++;
                    AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
                }

                if (AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed == 0)
                {
                    AWE.SetRenderMode(1);
                    return;
                }
            }
            if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
            {
                Everyplay.StopRecording();
            }
            AWE.SetRenderMode(2);
            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
            {
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.Disconnect();
            }
        }
        else if (Pause_Restart.Action || Tutorial2.gotonextscreen)
        {
            Tutorial2.gotonextscreen = false;
            if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
            {
                Everyplay.StopRecording();
            }
            AWE.ReloadScene();
            Analytics.Track("Level_replay", "Level=" + A_MapPoints.PointSelected);
        }
        else if (Win_next.Action)
        {
			Debug.Log("______________________ thefirstgame1  2222");
			PlayerPrefs.SetInt("thefirstgame1",1);
            FBLevelResultWindow.SetVisible(false);
            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined) // Была онлайновая игра
            {
                if (AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
                {
                    AWE_trueGlobal.MultiplayerMatchPlayed++;
                    AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
                }

                if (AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed == 0)
                {
                    AWE.SetRenderMode(1);
                    return;
                }
            }
            if (ReqireCredits)
            {
                AWE.SetRenderMode(4);
            }
            else
            {
                AWE.SetRenderMode(2);
            }
            if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
            {
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.Disconnect();
            }
        }
        else if (Win_restart.Action)
        {
			// Restart from the result window is ignored, and Update returns early, until
			// thefirstgame1 is saved.
			if (PlayerPrefs.GetInt("thefirstgame1")!=1)   return;
            FBLevelResultWindow.SetVisible(false);
            AWE.ReloadScene();
        }

        // The camera button flips FixedCamera and syncs the current zoom to the target, so the
        // pinch check below sees no change this frame.
        if (CameraButton.Action)
        {
            AWE_trueGlobal.FixedCamera = !AWE_trueGlobal.FixedCamera;
            AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
            A_menu_map.SAVE();
        }

        // Zooming toward a larger target fixes the camera, and a smaller one frees it. The zoom is
        // synced and saved only when the mode actually changes.
        if (AWE.Input_Target_Zoom != AWE.Input_Current_Zoom) // игрок тянет 
        {
            bool last = AWE_trueGlobal.FixedCamera;
            if (AWE.Input_Target_Zoom > AWE.Input_Current_Zoom)
            {
                AWE_trueGlobal.FixedCamera = true;
            }
            else if (AWE.Input_Target_Zoom < AWE.Input_Current_Zoom)
            {
                AWE_trueGlobal.FixedCamera = false;
            }
            if (last != AWE_trueGlobal.FixedCamera)
            {
                AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
                A_menu_map.SAVE();
            }
        }

    }
    

     public AWE_guiProc_image Zakaz;
     public AWE_guiProcText ZakazText;
     public AWE_guiProc_image Otriv;
     public AWE_guiProc_image byTime;
     public AWE_guiProc_image CleanSheet;
     public AWE_guiProc_image Draw;
     public AWE_guiProc_image Lose;
     public AWE_guiProc_image Fireballs;
     public AWE_guiProc_image SpeedPlayers;
     /// <summary>
     /// Seconds toward the next mode 3 ball pair; 5 is subtracted per pair.
     /// </summary>
     public float KubokGenBalls=0;
     public GameObject kubok;
    
     public GameObject timer;
     public AWE_guiProcText TimerLabel;
     public GameObject TimerArrow;
     public GameObject Winner;
     public AudioClip looooser;
     public AudioClip Wheeener;
     public AudioClip Whizz;
     
    public AWE_guiProcText targetmain;
    public AWE_guiProcText targetsub1;
    public AWE_guiProcText targetsub2;
    /// <summary>
    /// Seconds since the outcome, capped at 10; times the result window and star reveals. Start
    /// resets it because the field is static.
    /// </summary>
    public static float WinLosTimeToExit=0;
    /// <summary>
    /// 1 when the bonus was met, -1 when missed, and 0 when not graded, which is always the case
    /// outside the campaign.
    /// </summary>
    private int Bonus1=0;
    private int Bonus2=0;
    
    public AWE_guiProc_image target1;
    public AWE_guiProc_image target2;
    public Texture Done;
    public Texture Done500;
    public Texture UnDone500;
    public Texture Target500;
    public Texture Done1000;
    public Texture UnDone1000;
    public Texture Target1000;
    public Texture Fail;
    

    /// <summary>
    /// Requests from the static helpers, read by Update during live play only; while paused or
    /// before the start they stay set.
    /// </summary>
    static private bool RequreExplosion = false;
    static public bool RequreWhee = false;
    static public  Vector3 ExplosionWhere = new Vector3(0, 0, 0);

    /// <summary>
    /// Spot of the last requested kick; the extra sound after a kick plays here too.
    /// </summary>
    static private bool RequreKick = false;
    static private Vector3 KickWhere;
    public static bool Pause = false;
    public AWE_guiProc_button Pause_Sound;
    public AWE_guiProc_button Pause_Menu;
    public AWE_guiProc_button Pause_Restart;
    public AWE_guiProc_button Pause_Pause;
	
	
    public AWE_window Pause_Settings;
    public AudioClip StartMatch;
    /// <summary>
    /// Position of the last ability use, paired with SendMultiplayerInstrument.
    /// </summary>
    public  static Vector3 MultiplayerCoord = new Vector3(0, 0, 0);
    /// <summary>
    /// Remaining slow motion. 7 when started, spent during live play and set to 0 in Start.
    /// </summary>
    public static float turnSlowMo=0;
    public AWE_guiProc_image Selector;
	
	public Material BlockMtrlAnimate;
	private static float ofstexBlock=0;
	
    public AWE_guiProcText levelnum;
    public AWE_guiProcText starnum;
    public AWE_guiProc_image starxxx;
    public AWE_guiProc_image moneynum;
    public AWE_guiProcText moneyxxx;
    public AWE_guiProc_image skillnum;
    public AWE_guiProcText skillxxx;
    public Texture gotomenu;
    
    public AWE_guiProcText gameovertitle_text;
    public AWE_guiProc_image gameoverbonus1_bg;
    public AWE_guiProcText gameoverbonus1_text;
    public AWE_guiProc_image gameoverbonus2_bg;
    public AWE_guiProcText gameoverbonus2_text;
    public AWE_guiProc_image ok1;
    public AWE_guiProc_image ok2;
    public AWE_guiProc_image ok3;
    public Texture ok_ok;
    public Texture ok_XX;
    public AWE_guiProc_image[] enemyskills;
    /// <summary>
    /// Picks first-time or replay rewards on a campaign win; set during grading from the stored
    /// level value.
    /// </summary>
    public  bool thefirstreward=false;
    
    public Texture target111;
    public AWE_guiProc_image addmoneyimage;
    public AWE_guiProcText addmoneytext;
    public AWE_guiProc_image addstarsimage;
    public AWE_guiProcText addstarstext;
    public AWE_guiProc_image unlockskill;
    public AWE_guiProcText unlockskillname;
    public AWE_guiProc_image firsticon1;
    public AWE_guiProc_image firsticon2;
    int startsnum;
    float textrnsX=0;
	
	/// <summary>
	/// Used by the tutorial helpers. addredcard reads the first seven entries, and addmine every
	/// entry.
	/// </summary>
	public GameObject[] players;
	public GameObject MinePref;
	
	
	public	GameObject gates1;
	public	GameObject gates2;
	
    public GameObject GluePref;
    public GameObject BallPref;
    public GameObject ShldPref;
    public GameObject SpeedPref;
    public GameObject SpeedPrefFX;
    public GameObject BlockPref;
    public GameObject MeteorPref;
    public GameObject MeteorSmokePref;
    public GameObject PortalPref;
    public GameObject FirewallPref;
    public GameObject RainPref;
    public GameObject SpartaPref;
    public GameObject CagePref;
    public GameObject CanonPref;
    public GameObject CowPref;
    public GameObject UfoPref;
    public GameObject PlanePref;
    public GameObject RocketPref;
    public GameObject TornadoPref;
    public GameObject TurretPref;
    public GameObject FansPrefab;

    public GameObject ExplosionPref;

    /// <summary>
    /// Grade of the last graded campaign match, 2 to 4, or 0 from Start; the star reveals compare
    /// against it.
    /// </summary>
    public static int currentstars = 0;
    public static int usehuoqiu = 0;
    public static int usezhangaiwu = 0;
    public static int useshijianbianman = 0;
    public static int usehuoqiang = 0;
    public static int usexiayu = 0;
    public static int usefensi = 0;
    public static int usesibada = 0;
    public static int uselongzi = 0;
    public static int uselongjuanfeng = 0;
    public static int usekongxi = 0;
    public static int usenaiqiu = 0;
    public AWE_guiProc_image arrowgameover;
}
