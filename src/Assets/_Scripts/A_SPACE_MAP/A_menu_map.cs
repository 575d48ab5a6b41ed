using UnityEngine;

// The map menu: a click on a level point selects that level and opens its mission briefing; outside the campaign a
// press on a slot of the slot bar opens the ability book. Also the profile's SAVE / LOAD through PlayerPrefs, paying
// prices and ability points, and opening the money shop.
public class A_menu_map : MonoBehaviour
{
    public static A_menu_map Singletone;
    // The level being played (set by the map when a level is clicked).
    public static int PointSelected_curr = 0;

    // The money shop windows (Monetiz_Window's and Monetiz_Window_FREEMIUM's SelfWindow).
    public AWE_window MONTEZ_WIN;
    public AWE_window MONTEZ_WIN_FREEMIUM;
    // The mission briefing (ShowMission's window) and the slot bar.
    public AWE_window showmission;
    public AbilsPanel abilsPanel;

    private AWE_guiProc_button[] PointButtons = new AWE_guiProc_button[60];

    void Awake()
    {
        Singletone = this;
        // The map starts with an empty loadout and every ability point free (after a match A_AbilProc has already
        // returned the charges left in the slots to RecvAndroidMessage.CurrentSkills and saved them).
        for (int i = 0; i < 7; i++)
        {
            AWE_trueGlobal.SelectedAbilsType7[i] = 24;
            AWE_trueGlobal.SelectedAbilsCount7[i] = 0;
        }
        AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.OpenedAbilPoints;
    }

    void Start()
    {
        for (int i = 0; i < 60; i++)
        {
            GameObject point = GameObject.Find("A_Levelpoint" + i);
            if (point != null) PointButtons[i] = point.transform.GetChild(0).GetComponent<AWE_guiProc_button>();
        }
    }

    void Update()
    {
        if (AWE_trueGlobal.MapMenuMode == 0)
        {
            for (int i = 0; i < 60; i++)
            {
                if (PointButtons[i] != null && PointButtons[i].Action) SelectLevel(i);
            }
        }
        else if (abilsPanel != null)
        {
            for (int i = 0; i < abilsPanel.AbilBtn.Length; i++)
            {
                if (abilsPanel.AbilBtn[i].Action)
                {
                    abilsPanel.opmenabil();
                    break;
                }
            }
        }
    }

    // Campaign level i: its game mode, the level the match plays, then the mission briefing.
    private void SelectLevel(int i)
    {
        A_MapPoints.PointSelected = i;
        A_MapPoints.targObj = PointButtons[i].transform.parent.gameObject;
        PointSelected_curr = i;
        AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime[i][0];
        ShowMission.refresh = true;
        showmission.SetVisible(true);
    }

    void OnDestroy()
    {
        if (Singletone == this) Singletone = null;
    }

    // Pays a price: money when price > 0, stars (-price) when price < 0. False, and nothing paid, when it can't.
    public bool DecreaseModeny(int price)
    {
        if (price > 0)
        {
            if (AWE_trueGlobal.Money < price) return false;
            AWE_trueGlobal.ChangeMoney(-price);
        }
        else if (price < 0)
        {
            if (AWE_trueGlobal.MoneyStars < -price) return false;
            AWE_trueGlobal.ChangeMoneyStars(price);
        }
        return true;
    }

    // Uses one ability point. False when none is left.
    public bool DecreaseAbil()
    {
        if (AWE_trueGlobal.CurrentAbilPoints <= 0) return false;
        AWE_trueGlobal.CurrentAbilPoints--;
        return true;
    }

    public void Show_Monetization(bool show)
    {
        AWE_window win = AWE.Freemium ? MONTEZ_WIN_FREEMIUM : MONTEZ_WIN;
        if (win != null) win.SetVisible(show);
    }

    // ---- the profile ----

    public static void SAVE()
    {
        PlayerPrefs.SetInt("Money", AWE_trueGlobal.Money);
        PlayerPrefs.SetInt("MoneyStars", AWE_trueGlobal.MoneyStars);
        PlayerPrefs.SetInt("WinsCounter", AWE_trueGlobal.WinsCounter);
        SaveInts("Level", AWE_trueGlobal.LevelsGRID);
        SaveBools("Planet", AWE_trueGlobal.PlanetsOpen);

        SaveBools("Abil", AWE_trueGlobal.ProfileOpenedAbilities);
        PlayerPrefs.SetInt("OpenedAbilPoints", AWE_trueGlobal.OpenedAbilPoints);
        PlayerPrefs.SetInt("SlotsOpened", AWE_trueGlobal.SlotsOpened);
        SaveInts("Grade", AWE_trueGlobal.GradesCur);

        PlayerPrefs.SetInt("Flag", AWE_trueGlobal.CountrySelectedTeam1);
        PlayerPrefs.SetInt("Hat", AWE_trueGlobal.hatSelectedTeam1);
        PlayerPrefs.SetInt("Eye", AWE_trueGlobal.eyeSelectedTeam1);
        SaveBools("FlagF", AWE_trueGlobal.FlagStoreFreemium);
        SaveBools("FlagP", AWE_trueGlobal.FlagStorePremium);
        SaveBools("HatStore", AWE_trueGlobal.HatStore);
        SaveBools("EyeStore", AWE_trueGlobal.EyeStore);

        PlayerPrefs.SetString("Name", AWE_trueGlobal.Name);
        PlayerPrefs.SetString("RecentName1", AWE_trueGlobal.RecentName1);
        PlayerPrefs.SetString("RecentName2", AWE_trueGlobal.RecentName2);
        PlayerPrefs.SetString("RecentName3", AWE_trueGlobal.RecentName3);
        PlayerPrefs.SetInt("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
        PlayerPrefs.SetInt("MultiplayerUnlocked", AWE_trueGlobal.MultiplayerUnlocked ? 1 : 0);

        PlayerPrefs.SetInt("RemAds", AWE_trueGlobal.AdsRemoved ? 1 : 0);
        PlayerPrefs.SetInt("FixedCamera", AWE_trueGlobal.FixedCamera ? 1 : 0);
        PlayerPrefs.SetFloat("Volume", AWE.Volume);
        PlayerPrefs.SetFloat("WasSound", AWE.WasSound);
        PlayerPrefs.SetInt("LANG", AWE.LANG);

        SaveBools("AchGained", AWE.AchivesGained);
        PlayerPrefs.SetInt("Ach_2", AWE_trueGlobal.Ach_WebWins);
        PlayerPrefs.SetInt("Ach_Victories", AWE_trueGlobal.Ach_Victories);
        PlayerPrefs.Save();
    }

    // Restores what SAVE stored (and the keys the scripts save themselves); a key never saved keeps the current value.
    public static void LOAD()
    {
        AWE_trueGlobal.Money = PlayerPrefs.GetInt("Money", AWE_trueGlobal.Money);
        AWE_trueGlobal.MoneyStars = PlayerPrefs.GetInt("MoneyStars", AWE_trueGlobal.MoneyStars);
        AWE_trueGlobal.WinsCounter = PlayerPrefs.GetInt("WinsCounter", AWE_trueGlobal.WinsCounter);
        LoadInts("Level", AWE_trueGlobal.LevelsGRID);
        LoadBools("Planet", AWE_trueGlobal.PlanetsOpen);

        LoadBools("Abil", AWE_trueGlobal.ProfileOpenedAbilities);
        AWE_trueGlobal.OpenedAbilPoints = PlayerPrefs.GetInt("OpenedAbilPoints", AWE_trueGlobal.OpenedAbilPoints);
        AWE_trueGlobal.SlotsOpened = PlayerPrefs.GetInt("SlotsOpened", AWE_trueGlobal.SlotsOpened);
        LoadInts("Grade", AWE_trueGlobal.GradesCur);

        AWE_trueGlobal.CountrySelectedTeam1 = PlayerPrefs.GetInt("Flag", AWE_trueGlobal.CountrySelectedTeam1);
        AWE_trueGlobal.hatSelectedTeam1 = PlayerPrefs.GetInt("Hat", AWE_trueGlobal.hatSelectedTeam1);
        AWE_trueGlobal.eyeSelectedTeam1 = PlayerPrefs.GetInt("Eye", AWE_trueGlobal.eyeSelectedTeam1);
        LoadBools("FlagF", AWE_trueGlobal.FlagStoreFreemium);
        LoadBools("FlagP", AWE_trueGlobal.FlagStorePremium);
        LoadBools("HatStore", AWE_trueGlobal.HatStore);
        LoadBools("EyeStore", AWE_trueGlobal.EyeStore);

        AWE_trueGlobal.Name = PlayerPrefs.GetString("Name", AWE_trueGlobal.Name);
        AWE_trueGlobal.RecentName1 = PlayerPrefs.GetString("RecentName1", AWE_trueGlobal.RecentName1);
        AWE_trueGlobal.RecentName2 = PlayerPrefs.GetString("RecentName2", AWE_trueGlobal.RecentName2);
        AWE_trueGlobal.RecentName3 = PlayerPrefs.GetString("RecentName3", AWE_trueGlobal.RecentName3);
        AWE_trueGlobal.MultiplayerMatchPlayed = PlayerPrefs.GetInt("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
        AWE_trueGlobal.MultiplayerUnlocked = PlayerPrefs.GetInt("MultiplayerUnlocked", AWE_trueGlobal.MultiplayerUnlocked ? 1 : 0) != 0;

        AWE_trueGlobal.AdsRemoved = PlayerPrefs.GetInt("RemAds", AWE_trueGlobal.AdsRemoved ? 1 : 0) != 0;
        AWE_trueGlobal.FixedCamera = PlayerPrefs.GetInt("FixedCamera", AWE_trueGlobal.FixedCamera ? 1 : 0) != 0;
        AWE.WasSound = PlayerPrefs.GetFloat("WasSound", AWE.WasSound);
        AWE.SetGlobalVolume(PlayerPrefs.GetFloat("Volume", AWE.Volume));
        AWE.LANG = PlayerPrefs.GetInt("LANG", AWE.LANG);

        LoadBools("AchGained", AWE.AchivesGained);
        AWE_trueGlobal.Ach_WebWins = PlayerPrefs.GetInt("Ach_2", AWE_trueGlobal.Ach_WebWins);
        AWE_trueGlobal.Ach_Victories = PlayerPrefs.GetInt("Ach_Victories", AWE_trueGlobal.Ach_Victories);

        if (AWE_trueGlobal.CurrentAbilPoints > AWE_trueGlobal.OpenedAbilPoints)
            AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.OpenedAbilPoints;
    }

    private static void SaveInts(string key, int[] values)
    {
        for (int i = 0; i < values.Length; i++) PlayerPrefs.SetInt(key + i, values[i]);
    }

    private static void LoadInts(string key, int[] values)
    {
        for (int i = 0; i < values.Length; i++) values[i] = PlayerPrefs.GetInt(key + i, values[i]);
    }

    private static void SaveBools(string key, bool[] values)
    {
        for (int i = 0; i < values.Length; i++) PlayerPrefs.SetInt(key + i, values[i] ? 1 : 0);
    }

    private static void LoadBools(string key, bool[] values)
    {
        for (int i = 0; i < values.Length; i++) values[i] = PlayerPrefs.GetInt(key + i, values[i] ? 1 : 0) != 0;
    }
}
