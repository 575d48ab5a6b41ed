// Levels 0 (logos), 1 (main menu) and 4 (credits).
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] CreditsLines =
    {
        "_FootLOL", " ", "_Game design", "Game designer", " ", "_Programming", "Lead programmer", "Programmer",
        " ", "_Art", "Lead artist", "Artist", "Animator", " ", "_Sound", "Composer", "Sound designer", " ",
        "_Testing", "QA lead", "Tester", " ", "_Thanks", "Every cow on the pitch",
    };

    /// <summary>
    /// Every menu level calls this with (0, 1, -10) and leaves the rotation at its default.
    /// </summary>
    static GameObject MainCamera(Vector3 position)
    {
        var cam = Obj("Main Camera", position, null, "MainCamera");
        cam.AddComponent<Camera>();
        return cam;
    }

    // The splash: AWE_Logos finds Logo1..Logo4 (1 and 2 show only the publisher's splash files, when present).
    static void Logos()
    {
        Awe();
        MainCamera(new Vector3(0, 1, -10));
        for (int i = 1; i <= 4; i++)
        {
            // The four logos start hidden, each at full width and 0.75 height, centred.
            var logo = Image("Logo" + i, null, 0, 0, false);
            logo.PercentWidth = 1f;
            logo.PercentHeight = 0.75f;
        }
        Add<AWE_Logos>("Logos");
    }

    // The main menu: Play opens the choose-mode screen, Credits, Options (INGAME_OPTIONS), and the TV.
    static void MainMenu()
    {
        Awe();
        MainCamera(new Vector3(0, 1, -10));

        var tv = Obj("TV", new Vector3(0, 1, 0));
        // The TV's screen material shows Blank. TVcolor is a separate material given to A_menu_TV.
        tv.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "TVscreen", mainTexture = Blank };
        tv.AddComponent<A_menu_TV>().TVcolor = new Material { name = "TVcolor" };
        tv.AddComponent<A_menu_tv_screen>();

        var menu = Add<A_MainMenuProc>("MainMenu");
        // MainWindow starts visible, while ChooseModeWindow and OptionsWindow start hidden.
        menu.MainWindow = Window("MainWindow", null, true);
        // The three main buttons form a column at x -0.8, y 0.4, 0 and -0.4.
        menu.PlayButton = Button("Play", menu.MainWindow.transform, -0.8f, 0.4f, true, true, 0.25f, 0.1f);
        menu.CreditsButton = Button("Credits", menu.MainWindow.transform, -0.8f, 0f, true, true, 0.25f, 0.1f);
        menu.OptionsButton = Button("Options", menu.MainWindow.transform, -0.8f, -0.4f, true, true, 0.25f, 0.1f);

        menu.ChooseModeWindow = Window("ChooseModeWindow");
        // The three mode buttons sit in a row at x 0, 0.45 and 0.9.
        menu.CampaignButton = Button("Campaign", menu.ChooseModeWindow.transform, 0, 0, true, true, 0.15f, 0.15f);
        menu.QuickMatchButton = Button("QuickMatch", menu.ChooseModeWindow.transform, 0.45f, 0, true, true, 0.15f, 0.15f);
        menu.MultiplayerButton = Button("Multiplayer", menu.ChooseModeWindow.transform, 0.9f, 0, true, true, 0.15f, 0.15f);
        menu.BackButton = Button("Back", menu.ChooseModeWindow.transform, -0.9f, -0.9f);

        menu.OptionsWindow = Window("OptionsWindow");
        var options = menu.OptionsWindow.gameObject.AddComponent<INGAME_OPTIONS>();
        options.MySelf = menu.OptionsWindow;
        options._Opt_Mute = Button("Mute", menu.OptionsWindow.transform, 0.3f, 0.7f);
        options._Opt_AA = Button("AA", menu.OptionsWindow.transform, 0.8f, 0.7f);
        // The eight volume buttons run along x = 0.1 + 0.12i, from 0.1 to 0.94, at y -0.6.
        options.Vol = Fill(8, i => Button("Vol" + i, menu.OptionsWindow.transform, 0.1f + i * 0.12f, -0.6f, true, true, 0.05f, 0.1f));
        foreach (var b in options.Vol)
        {
            b.CheckStateON = Blank;
            b.CheckStateOFF = Blank;
        }
        options._Opt_Mute.CheckStateON = Blank;
        options._Opt_Mute.CheckStateOFF = Blank;
        // Only these seven buttons get a click sound; the options buttons are not in the list.
        foreach (var b in new[] { menu.PlayButton, menu.CreditsButton, menu.OptionsButton, menu.CampaignButton, menu.QuickMatchButton, menu.MultiplayerButton, menu.BackButton })
            b.ClickSound = Silence;
    }

    // The credits: AWE_cast scrolls its 15 text lines through the Credits list, then returns to the menu.
    static void Credits()
    {
        Awe();
        MainCamera(new Vector3(0, 1, -10));
        var cast = Add<AWE_cast>("Credits");
        cast.Title = new Material { name = "CreditsTitle" };
        cast.Text = new Material { name = "CreditsText" };
        cast.Credits = CreditsLines;
        // Fifteen text lines under the credits object are each set to update themselves every
        // frame.
        for (int i = 0; i < 15; i++) Text("Line" + i, cast.transform).SelfUpdateEveryFrame = true;
    }
}
