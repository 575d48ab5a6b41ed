using UnityEngine;

// The main menu: Play opens the choose-mode screen (campaign, quick match, multiplayer), whose buttons set
// AWE_trueGlobal.MapMenuMode and go to the map; Credits goes to the credits; Options shows the options window.
public class A_MainMenuProc : MonoBehaviour
{
    // True while the choose-mode screen is showing (the TV plays its channels then).
    public static bool PlayChosemode = false;
    // The store page the rate-me prompt sends to (A_AbilProc shows the prompt only when it is set).
    public static string RATMEURL = "http://www.game.example/rate";

    public AWE_window MainWindow;            // the play / credits / options buttons (optional)
    public AWE_guiProc_button PlayButton;
    public AWE_guiProc_button CreditsButton;
    public AWE_guiProc_button OptionsButton; // optional
    public AWE_window OptionsWindow;         // optional: INGAME_OPTIONS' window

    public AWE_window ChooseModeWindow;
    public AWE_guiProc_button CampaignButton;
    public AWE_guiProc_button QuickMatchButton;
    public AWE_guiProc_button MultiplayerButton;
    public AWE_guiProc_button BackButton;    // optional: leaves the choose-mode screen

    void Start()
    {
        PlayChosemode = false;
        if (ChooseModeWindow != null) ChooseModeWindow.SetVisible(false);
        if (MultiplayerButton != null && !AWE.Multiplayer) MultiplayerButton.SetVisible(false);
    }

    void Update()
    {
        if (PlayChosemode)
        {
            if (CampaignButton != null && CampaignButton.Action) ChooseMode(0);
            else if (QuickMatchButton != null && QuickMatchButton.Action) ChooseMode(1);
            else if (MultiplayerButton != null && MultiplayerButton.Action && AWE.Multiplayer) ChooseMode(2);
            else if (BackButton != null && BackButton.Action) ShowChooseMode(false);
            return;
        }
        if (PlayButton != null && PlayButton.Action)
        {
            ShowChooseMode(true);
        }
        else if (CreditsButton != null && CreditsButton.Action)
        {
            AWE.SetRenderMode(4);
        }
        else if (OptionsButton != null && OptionsButton.Action && OptionsWindow != null)
        {
            OptionsWindow.SetVisible(!OptionsWindow.isVisible);
        }
    }

    private void ShowChooseMode(bool show)
    {
        PlayChosemode = show;
        if (ChooseModeWindow != null) ChooseModeWindow.SetVisible(show);
        if (MainWindow != null) MainWindow.SetVisible(!show);
        if (show && OptionsWindow != null) OptionsWindow.SetVisible(false);
    }

    private void ChooseMode(int mode)
    {
        AWE_trueGlobal.MapMenuMode = mode;
        PlayChosemode = false;
        if (mode == 0 && PlayerPrefs.GetInt("currenttutorial") < 2)
        {
            // a new profile's first campaign start plays the tutorial level; its end sets currenttutorial 2 and goes to the map
            A_MapPoints.PointSelected = 60;
            AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime[60][0];
            AWE.SetRenderMode(3);
            return;
        }
        AWE.SetRenderMode(2);
    }
}
