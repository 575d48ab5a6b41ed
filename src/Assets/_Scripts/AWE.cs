using UnityEngine;
using System.Collections.Generic;

// The studio's framework core: kept across levels (one instance), it reads the input into the Input_* arrays,
// drives the AWE_guiProc_button widgets (hit-test, RemoteAction / RemoteDowned, MyUpdate), raises ResolutionChanged,
// switches levels (RenderMode: 0 logos, 1 main menu, 2 map, 3 match, 4 credits) and holds the shared helpers.
public class AWE : MonoBehaviour
{
    // Language index (0..4) into every TextLANG[] and *_LANG table.
    public static int LANG = 0;

    // Build flags (the shipped game is the freemium build, with real purchases and online play).
    public static bool Freemium = true;
    public static bool CanBuyForReal = true;
    public static bool Multiplayer = true;

    public static bool isQuitting = false;

    // Maths.
    public static float PI = Mathf.PI;
    public static float PI05 = Mathf.PI * 0.5f;
    public static float PI2 = Mathf.PI * 2f;

    // Input: index 0 = the mouse (or first finger), 1 = the second finger.
    // Positions and deltas are in pixels from the top-left corner (as GUI and WorldToScreenPos).
    public static bool[] Input_Down = new bool[2];          // pressed this frame
    public static bool[] Input_Up = new bool[2];            // released this frame
    public static bool[] Input_Downed = new bool[2];        // held
    public static bool[] Input_click = new bool[2];         // released this frame without having been dragged
    public static bool[] Input_Moving = new bool[2];        // held and dragged further than a few pixels
    public static bool[] Input_OnGui = new bool[2];         // over a visible GUI element
    public static Vector2[] Input_delta = new Vector2[2];       // movement since the press
    public static Vector2[] Input_Frame_delta = new Vector2[2]; // movement during this frame
    public static float Input_Target_Zoom = 1f;             // moved by the pinch / wheel
    public static float Input_Current_Zoom = 1f;            // the zoom the game has taken into account

    // True for the frame the screen size changes, the first frame, and the first frame of every level.
    public static bool ResolutionChanged = true;

    // Levels.
    public static int RenderMode = 0;
    public static int NewRenderMode = 0;

    // Sound.
    public static float Volume = 1f;
    public static float WasSound = 1f;

    // Slow motion (Time.timeScale).
    public static float SlowMo = 1f;

    // Achievements (15).
    public static bool[] AchivesGained = new bool[15];

    // Achievement names and short descriptions per language (placeholders; the scene may set its own).
    public string[] AchivesNames_LANG0 = (string[]) AchNames.Clone();
    public string[] AchivesNames_LANG1 = (string[]) AchNames.Clone();
    public string[] AchivesNames_LANG2 = (string[]) AchNames.Clone();
    public string[] AchivesNames_LANG3 = (string[]) AchNames.Clone();
    public string[] AchivesNames_LANG4 = (string[]) AchNames.Clone();
    public string[] AchivesDescribeShort_LANG0 = (string[]) AchDescriptions.Clone();
    public string[] AchivesDescribeShort_LANG1 = (string[]) AchDescriptions.Clone();
    public string[] AchivesDescribeShort_LANG2 = (string[]) AchDescriptions.Clone();
    public string[] AchivesDescribeShort_LANG3 = (string[]) AchDescriptions.Clone();
    public string[] AchivesDescribeShort_LANG4 = (string[]) AchDescriptions.Clone();
    public string RewardPremiumRow2 = "Reward: 1000 coins";
    public string[] RewardPremiumRow3 = new string[] {
        "Reward: one ability point", "Reward: one ability point", "Reward: one ability point",
        "Reward: one ability point", "Reward: one ability point" };

    private static readonly string[] AchNames = new string[] {
        "Abduction", "Cow Striker", "Bomber", "Meteor Man", "Portal Master",
        "Three in a Row", "Five in a Row", "Ten in a Row", "Sieve", "Unavailable",
        "Spartans", "Red Card Show", "Online Champion", "Unavailable", "Legend" };
    // What A_AbilProc (and A_PlayerAI for 10) checks; the counters of 0-4 and 8 start again every match.
    private static readonly string[] AchDescriptions = new string[] {
        "Let UFOs carry off 50 stray cows in one match.", "Score 5 goals with balls kicked by stray cows in one match.",
        "Hit players with bombs 250 times in one match.", "Hit players with meteors 250 times in one match.",
        "Send the ball through portals 10 times in a row, nothing else passing through between, in one match.",
        "Win 3 matches in a row.", "Win 5 matches in a row.", "Win 10 matches in a row.",
        "Let 10 goals in a row into the same gate in one match.", "Not awarded in this version.",
        "Have all 14 players Spartans at once.", "Win a match with every player of both teams shown a red card.",
        "Win 5 online matches.", "Not awarded in this version.",
        "Earn every other achievement and three stars on all 60 levels." };

    private static AWE Me;
    /// <summary>
    /// The list keeps the order in which buttons were first found. The set only stops the same
    /// button being added twice.
    /// </summary>
    private static readonly List<AWE_guiProc_button> Buttons = new List<AWE_guiProc_button>();
    private static readonly HashSet<AWE_guiProc_button> KnownButtons = new HashSet<AWE_guiProc_button>();
    private static int LastWidth = -1;
    private static int LastHeight = -1;
    private static bool LevelLoaded;
    private static bool ReloadRequested;
    private static readonly Vector2[] PointerPos = new Vector2[2];
    private static readonly Vector2[] PressPos = new Vector2[2];
    private static readonly bool[] Dragged = new bool[2];
    /// <summary>
    /// -1 means no pinch is under way.
    /// </summary>
    private static float PinchDistance = -1f;
    private static float Shake;
    private static Vector3 ShakeOffset;
    private static Vector3 ShakenPosition;
    private static Camera ShakenCamera;

    /// <summary>
    /// Only the first AWE is kept. A later one removes just its own component and leaves its
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (Me != null && Me != this)
        {
            Destroy(this);
            return;
        }
        Me = this;
        DontDestroyOnLoad(gameObject);
        HeroCraft.SDK.ProfileManager.OnPurchase = Monetiz_Window_FREEMIUM.Purchase;
        // The day of the first start (the gift packs count their 7 days from it).
        if (PlayerPrefs.GetString("userstartgamefirstuser") == "")
            SAVE_string("userstartgamefirstuser", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        // The statics outlive any instance, so a new keeper clears what a destroyed one left
        // behind.
        Buttons.Clear();
        KnownButtons.Clear();
        for (int p = 0; p < 2; p++)
        {
            Input_Down[p] = Input_Up[p] = Input_Downed[p] = Input_click[p] = Input_Moving[p] = Input_OnGui[p] = false;
            Input_delta[p] = Input_Frame_delta[p] = Vector2.zero;
            Dragged[p] = false;
        }
        PinchDistance = -1f;
        ReloadRequested = false;
        Shake = 0;
        ShakenCamera = null;
        isQuitting = false;
        // RenderMode values are build indices of the levels.
        RenderMode = Application.loadedLevel;
        NewRenderMode = RenderMode;
        ResolutionChanged = true;
        // -1 makes the first Update see a size change.
        LastWidth = -1;
        LastHeight = -1;
        Volume = PlayerPrefs.GetFloat("Volume", 1f);
        WasSound = PlayerPrefs.GetFloat("WasSound", 1f);
        // Volume may exceed 1, but the listener never gets more than 1.
        AudioListener.volume = Mathf.Clamp01(Volume);
        for (int i = 0; i < AchivesGained.Length; i++)
            AchivesGained[i] = PlayerPrefs.GetInt("AchGained" + i, 0) != 0;
        SlowMo = 1f;
        Time.timeScale = 1f;
    }

    void OnDestroy()
    {
        if (Me == this) Me = null;
    }

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    /// <summary>
    /// Unity calls this on every instance, hence the check. LevelLoaded carries the change into the
    /// next Update, which would otherwise recompute ResolutionChanged from the size alone.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (Me != this) return;
        RenderMode = level;
        NewRenderMode = level;
        ResolutionChanged = true;
        LevelLoaded = true;
    }

    void Update()
    {
        if (Me != this) return;
        // The shake offset added in the last LateUpdate comes off before anything reads the camera
        // this frame. It goes on again after all of this frame's updates.
        RemoveShake();

        bool sizeChanged = Screen.width != LastWidth || Screen.height != LastHeight;
        LastWidth = Screen.width;
        LastHeight = Screen.height;
        // Holds for one frame only. The next Update clears it unless the size changes again.
        ResolutionChanged = sizeChanged || LevelLoaded;
        LevelLoaded = false;

        // Input.mousePosition counts from the bottom, and ReadPointer turns it to top-left. The
        // second pointer only ever comes from a second touch.
        ReadPointer(0, Input.GetMouseButton(0), Input.mousePosition);
        Vector2 second = Input.touchCount > 1 ? Input.GetTouch(1).position : Vector2.zero;
        ReadPointer(1, Input.touchCount > 1, new Vector3(second.x, second.y, 0));
        ReadZoom();
        UpdateButtons();
    }

    void LateUpdate()
    {
        if (Me != this) return;
        // ReloadRequested is needed because a reload keeps NewRenderMode equal to RenderMode.
        if (ReloadRequested || RenderMode != NewRenderMode)
        {
            ReloadRequested = false;
            // No shake is applied on the frame a level starts loading.
            LoadLevelNow(NewRenderMode);
            return;
        }
        ApplyShake();
    }

    // ---- input ----

    private static void ReadPointer(int p, bool held, Vector3 screenPos)
    {
        bool wasHeld = Input_Downed[p];
        // A released second finger keeps its last position, so the release frame and its deltas
        // use the spot where it lifted. The mouse is tracked while up too, for hovering.
        Vector2 pos = held || p == 0 ? new Vector2(screenPos.x, Screen.height - screenPos.y) : PointerPos[p];
        Input_Down[p] = held && !wasHeld;
        Input_Up[p] = !held && wasHeld;
        // Zero on the press frame, but counted on the release frame.
        Input_Frame_delta[p] = (wasHeld && (held || Input_Up[p])) ? pos - PointerPos[p] : Vector2.zero;
        if (Input_Down[p])
        {
            PressPos[p] = pos;
            Dragged[p] = false;
            Input_delta[p] = Vector2.zero;
        }
        if (held || Input_Up[p])
        {
            Input_delta[p] = pos - PressPos[p];
            // The drag threshold is 2% of the screen width and at least 8 px: 38.4 px at 1920
            // wide, 8 px at 320. Once passed, the pointer stays dragged until the next press.
            if (Input_delta[p].magnitude > Mathf.Max(8f, Screen.width * 0.02f))
                Dragged[p] = true;
        }
        Input_Moving[p] = held && Dragged[p];
        Input_click[p] = Input_Up[p] && !Dragged[p];
        Input_Downed[p] = held;
        PointerPos[p] = pos;
        // GUITexture.HitTest takes bottom-left coordinates, so y is flipped back. A released
        // second finger is never over GUI.
        Input_OnGui[p] = (held || Input_Up[p] || p == 0) && OverGui(new Vector3(pos.x, Screen.height - pos.y, 0));
    }

    private static void ReadZoom()
    {
        // Wheel and pinch add up, and nothing here clamps the target.
        Input_Target_Zoom += Input.GetAxis("Mouse ScrollWheel");
        if (Input_Downed[0] && Input_Downed[1])
        {
            float d = (PointerPos[0] - PointerPos[1]).magnitude;
            // The first two-finger frame only records the distance, so the zoom does not jump.
            // Fingers spreading 192 px further apart on a 1920 px wide screen add 0.1.
            if (PinchDistance > 0 && Screen.width > 0)
                Input_Target_Zoom += (d - PinchDistance) / Screen.width;
            PinchDistance = d;
        }
        else
            PinchDistance = -1f;
    }

    /// <summary>
    /// Hidden AWE_gui objects are ignored, even while they are still fading out.
    /// </summary>
    private static bool OverGui(Vector3 screenPos)
    {
        Object[] guis = FindObjectsOfType(typeof(AWE_gui));
        for (int i = 0; i < guis.Length; i++)
        {
            AWE_gui g = (AWE_gui) guis[i];
            if (!g.Visible) continue;
            GUITexture t = g.guiTexture;
            if (t != null && t.enabled && t.HitTest(screenPos)) return true;
        }
        return false;
    }

    private static void UpdateButtons()
    {
        // FindObjectsOfType returns only active objects. Buttons seen once stay in the list while
        // inactive, so MyUpdate still clears their Action and Downed.
        Object[] found = FindObjectsOfType(typeof(AWE_guiProc_button));
        for (int i = 0; i < found.Length; i++)
        {
            AWE_guiProc_button b = (AWE_guiProc_button) found[i];
            if (KnownButtons.Add(b)) Buttons.Add(b);
        }
        // Runs backwards so RemoveAt does not skip the next entry. A destroyed button compares
        // equal to null.
        for (int i = Buttons.Count - 1; i >= 0; i--)
        {
            if (Buttons[i] == null)
            {
                KnownButtons.Remove(Buttons[i]);
                Buttons.RemoveAt(i);
            }
        }
        for (int i = 0; i < Buttons.Count; i++)
        {
            AWE_guiProc_button b = Buttons[i];
            // MyUpdate reads the AWE_gui, so buttons without one are left out.
            AWE_gui g = b.GetComponent<AWE_gui>();
            if (g == null) continue;
            GUITexture t = b.guiTexture;
            if (b.Enabled && g.Visible && b.gameObject.activeInHierarchy && t != null && t.enabled)
            {
                for (int p = 0; p < 2; p++)
                {
                    // Both pointers may hit the same button. The remote flags set here are
                    // consumed by MyUpdate just below.
                    if (!Input_Up[p] && !Input_Downed[p]) continue;
                    Vector3 sp = new Vector3(PointerPos[p].x, Screen.height - PointerPos[p].y, 0);
                    if (!t.HitTest(sp)) continue;
                    if (Input_click[p]) b.RemoteAction = true;      // a release after a drag presses nothing
                    else if (Input_Downed[p]) b.RemoteDowned = true;
                }
            }
            // Runs for hidden and disabled buttons too, so no stale Action or Downed survives into
            // a later frame.
            b.MyUpdate();
        }
    }

    // ---- levels ----

    public static void SetRenderMode(int mode)
    {
        // With a running AWE the load waits for LateUpdate, letting the rest of the frame finish.
        // A later call in the same frame wins.
        NewRenderMode = mode;
        if (Me == null) LoadLevelNow(mode);
    }

    public static void ReloadScene()
    {
        NewRenderMode = RenderMode;
        ReloadRequested = true;
        if (Me == null)
        {
            ReloadRequested = false;
            LoadLevelNow(RenderMode);
        }
    }

    /// <summary>
    /// timeScale and the shake would otherwise carry into the next level. The shaken camera belongs
    /// to the old level.
    /// </summary>
    private static void LoadLevelNow(int mode)
    {
        RenderMode = mode;
        NewRenderMode = mode;
        ResolutionChanged = true;
        LevelLoaded = true;
        SlowMo = 1f;
        Time.timeScale = 1f;
        ShakenCamera = null;
        Shake = 0;
        Application.LoadLevel(mode);
    }

    // ---- saving ----

    public static void SAVE_int(string key, int value)
    {
        // Every call writes the prefs to disk at once.
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static void SAVE_string(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    // ---- sound ----

    public static void SetGlobalVolume(float volume)
    {
        Volume = volume;                                   // the options' value (their top bar is 1.008)
        AudioListener.volume = Mathf.Clamp01(Volume);
        PlayerPrefs.SetFloat("Volume", Volume);
        PlayerPrefs.SetFloat("WasSound", WasSound);
        PlayerPrefs.Save();
    }

    // ---- achievements ----

    public static void GainAhive(int index)
    {
        // index must be 0..14. Calling again for a gained achievement just saves the same 1.
        AchivesGained[index] = true;
        SAVE_int("AchGained" + index, 1);
    }

    // ---- time ----

    // Moves the time scale towards timeScale at speed per real second.
    public static void SetSlowMo(float timeScale, float speed)
    {
        // Unscaled time keeps this moving even at timeScale 0. Call it once a frame: going from 1
        // towards 0.2 at speed 2, it arrives after 0.4 s of real time.
        float realDelta = Time.unscaledDeltaTime;
        float step = Mathf.Abs(speed) * realDelta;
        if (Mathf.Abs(timeScale - SlowMo) <= step) SlowMo = timeScale;
        else SlowMo += SlowMo < timeScale ? step : -step;
        Time.timeScale = SlowMo;
    }

    // ---- camera ----

    public static void CamShakeOnce(int power)
    {
        // The strongest request wins, and repeated calls do not stack. CamShakeOnce(10) allows up
        // to 0.03 units on each axis.
        Shake = Mathf.Max(Shake, power * 0.003f);
    }

    public static void CamShakeRegular(float power)
    {
        Shake = Mathf.Max(Shake, power * 0.002f);
    }

    private static void RemoveShake()
    {
        // If something else moved the camera since, that move is kept and the offset stays on.
        if (ShakenCamera != null && ShakenCamera.transform.position == ShakenPosition)
            ShakenCamera.transform.position = ShakenPosition - ShakeOffset;
        ShakenCamera = null;
        ShakeOffset = Vector3.zero;
    }

    private static void ApplyShake()
    {
        if (Shake <= 0) return;
        Camera cam = Camera.main;
        if (cam != null)
        {
            ShakeOffset = new Vector3(Random.Range(-Shake, Shake), Random.Range(-Shake, Shake), Random.Range(-Shake, Shake));
            cam.transform.position = cam.transform.position + ShakeOffset;
            ShakenPosition = cam.transform.position;
            ShakenCamera = cam;
        }
        // Keeps 1 - 6*dt of the shake per frame, about 0.9 at 60 fps. At timeScale 0 it holds.
        Shake -= Shake * Mathf.Min(1f, 6f * Time.deltaTime);
        if (Shake < 0.0005f) Shake = 0;
    }

    /// <summary>
    /// Pixels from the top-left, or zero without a main camera.
    /// </summary>
    public static Vector2 WorldToScreenPos(Vector3 worldPos)
    {
        Camera cam = Camera.main;
        if (cam == null) return Vector2.zero;
        Vector3 p = cam.WorldToScreenPoint(worldPos);
        return new Vector2(p.x, Screen.height - p.y);
    }

    // ---- maths ----

    public static float RADsin(float rad)
    {
        return Mathf.Sin(rad);
    }

    public static float RADcos(float rad)
    {
        return Mathf.Cos(rad);
    }

    public static float FindDistance2D(Vector2 a, Vector2 b)
    {
        return (a - b).magnitude;
    }

    // Squared distance (compare with radius * radius).
    public static float FindDistance2D_opt(Vector2 a, Vector2 b)
    {
        return (a - b).sqrMagnitude;
    }

    public static float FindDistance3D(Vector3 a, Vector3 b)
    {
        return (a - b).magnitude;
    }

    // Squared distance (compare with radius * radius).
    public static float FindDistance3D_opt(Vector3 a, Vector3 b)
    {
        return (a - b).sqrMagnitude;
    }

    // Direction from (x2, y2) towards (x1, y1), in radians, such that (sin, cos) of it is that direction.
    public static float GetAngle2D(float x1, float y1, float x2, float y2)
    {
        // Angle from +y towards +x: a target at (1, 0) seen from the origin gives PI/2.
        return Mathf.Atan2(x1 - x2, y1 - y2);
    }

    public static bool In(int value, int[] set)
    {
        // set must not be null.
        for (int i = 0; i < set.Length; i++)
            if (set[i] == value) return true;
        return false;
    }

    // Keeps speed/damping of the distance to target each 1/60 s (Flow(ref v, t, 3, 4): v keeps 3/4 of it, moves 1/4).
    public static void Flow(ref float value, float target, float speed, float damping)
    {
        value = target + (value - target) * FlowKeep(speed, damping);
    }

    // Moves value towards target at speed per second and lands exactly on it.
    public static void Fade(ref float value, float target, float speed)
    {
        float step = Mathf.Abs(speed) * Time.deltaTime;
        if (Mathf.Abs(target - value) <= step) value = target;
        else if (value < target) value += step;
        else value -= step;
    }

    // Flow for angles in radians, the short way round.
    public static void AngularFlow_RAD(ref float angle, float target, float speed, float damping)
    {
        // The result stays near target's value, so angle can jump by whole turns while its sine
        // and cosine do not.
        float diff = AngleDiff(angle, target);
        angle = target - diff * FlowKeep(speed, damping);
    }

    // Turns angle towards target the short way round, covering speed * deltaTime of the remaining way (at most all of it).
    public static void AngularInterpol_RAD(ref float angle, float target, float speed)
    {
        float diff = AngleDiff(angle, target);
        // A speed * deltaTime of 1 or more snaps to target.
        angle = target - diff * (1f - Mathf.Clamp01(speed * Time.deltaTime));
    }

    public static void log_out(string message)
    {
        Debug.Log("AWE: " + message);
    }

    /// <summary>
    /// Raising keep to the power 60*dt makes the pull frame-rate independent: 3/4 per 1/60 s
    /// becomes 0.5625 per 1/30 s. A damping of 0 or less snaps to target, and a speed at least
    /// equal to damping never moves.
    /// </summary>
    private static float FlowKeep(float speed, float damping)
    {
        if (damping <= 0) return 0;
        float keep = Mathf.Clamp01(speed / damping);
        return Mathf.Pow(keep, Time.deltaTime * 60f);
    }

    // target - angle mapped into [-PI, PI], returned as angle's offset from target (angle = target - result).
    private static float AngleDiff(float angle, float target)
    {
        // C#'s % keeps the sign, so d lies in (-PI2, PI2) before the folding. With angle 0.1 and
        // target 6.2, d = 6.1, folded to about -0.18.
        float d = (target - angle) % PI2;
        if (d > PI) d -= PI2;
        if (d < -PI) d += PI2;
        return d;
    }
}
