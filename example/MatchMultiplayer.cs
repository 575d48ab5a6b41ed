// Level 3's multiplayer part: AWE_multiplayer with its PhotonView, windows, buttons and name fields.
// Buttona: 0 leave (main), 1 random match (main), 2 private rooms (main), 3 cancel (random wait), 4 join friend,
// 5 back, 6 create own room, 8-10 recent rooms (private), 7 cancel (private wait), 11 leave (lost).
// Labella: 0 random wait text, 1-3 recent names and 4-6 their captions (private), 7 private wait text.
// MultText: 0 own name / own room, 1 friend's room (private). The prefabs, cows and pause buttons are the match's.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Copies the prefab references that proc holds at call time, which is why Match calls this
    /// after MatchAbilities.
    /// </summary>
    static void MatchMultiplayer(A_AbilProc proc)
    {
        var go = Obj("AWE_multiplayer");
        var mp = go.AddComponent<AWE_multiplayer>();
        // The PhotonView observes the AWE_multiplayer component, so that component is what Photon
        // serializes for this view.
        go.AddComponent<PhotonView>().observed = mp;
        var t = go.transform;

        mp.MinePref = proc.MinePref; mp.ShldPref = proc.ShldPref; mp.SpedPref = proc.SpeedPref; mp.SpeedPrefFX = proc.SpeedPrefFX;
        mp.GluePref = proc.GluePref; mp.BallPref = proc.BallPref; mp.BlokPref = proc.BlockPref; mp.MeteorPref = proc.MeteorPref;
        mp.MeteorSmokePref = proc.MeteorSmokePref; mp.PortalPref = proc.PortalPref; mp.FirewallPref = proc.FirewallPref;
        mp.RainPref = proc.RainPref; mp.FansPrefab = proc.FansPrefab; mp.SpartaPref = proc.SpartaPref; mp.CagePref = proc.CagePref;
        mp.CanonPref = proc.CanonPref; mp.CowPref = proc.CowPref; mp.UfoPref = proc.UfoPref; mp.PlanePref = proc.PlanePref;
        mp.RocketPref = proc.RocketPref; mp.TornadoPref = proc.TornadoPref; mp.TurretPref = proc.TurretPref;

        // These take the GUIText and GUITexture components off the controller's widgets. Both
        // scripts therefore drive the same on-screen elements.
        mp.targetsub1 = proc.targetsub1.guiText;
        mp.targetsub2 = proc.targetsub2.guiText;
        mp.Pause_Menu = proc.Pause_Menu.guiTexture;
        mp.Pause_Pause = proc.Pause_Pause.guiTexture;
        mp.Pause_Sound = proc.Pause_Sound.guiTexture;
        // The multiplayer script gets its own RedCard array, separate from the controller's.
        mp.RedCard = Fill(3, i => Silence);
        mp.EyesHappy = new Material();
        mp.CastomEyes1 = new Material();
        mp.CastomEyes2 = new Material();

        // This is the same player array instance the controller holds.
        mp.playersTeams = proc.players;

        // The group root is the AWE_multiplayer object itself, and every window below is its
        // child.
        mp.AllMultiplayerGroup = go;
        // The background starts hidden and covers the full screen width and height.
        mp.MultBG = Image("MultBG", t, 0, 0, false);
        mp.MultBG.PercentWidth = 1;
        mp.MultBG.PercentHeight = 1;
        mp.w_Main = Window("w_Main", t);
        mp.w_Random = Window("w_Random", t);
        mp.w_Privat = Window("w_Privat", t);
        mp.w_WaitPrivat = Window("w_WaitPrivat", t);
        mp.w_Lost = Window("w_Lost", t);

        var main = mp.w_Main.transform;
        var random = mp.w_Random.transform;
        var privat = mp.w_Privat.transform;
        var wait = mp.w_WaitPrivat.transform;
        var lost = mp.w_Lost.transform;
        // The order of this array fixes the Buttona indices. The captions array below is matched
        // to it by index.
        mp.Buttona = new AWE_guiProc_button[]
        {
            Button("Leave", main, -0.9f, 0.9f),
            Button("RandomMatch", main, 0, 0.3f, true, true, 0.3f, 0.1f),
            Button("PrivateRooms", main, 0, -0.3f, true, true, 0.3f, 0.1f),
            Button("CancelRandom", random, 0, -0.4f),
            Button("JoinFriend", privat, 0.5f, 0.1f),
            Button("Back", privat, -0.9f, 0.9f),
            Button("CreateRoom", privat, 0.5f, 0.5f),
            Button("CancelWait", wait, 0, -0.4f),
            Button("Recent1", privat, 0.5f, -0.15f),
            Button("Recent2", privat, 0.5f, -0.35f),
            Button("Recent3", privat, 0.5f, -0.55f),
            Button("LeaveLost", lost, 0, -0.4f),
        };
        // There are 12 captions, one per button. The loop copies each caption into every language
        // slot of its button, so all languages show the same text.
        string[] captions = { "Menu", "Random match", "Play with a friend", " left", "Friend's room", "Back",
            "is taken, choose another name", "No such room", "Join", "Join", "No room named", "Menu" };
        for (int i = 0; i < captions.Length; i++)
            for (int l = 0; l < mp.Buttona[i].TextLANG.Length; l++) mp.Buttona[i].TextLANG[l] = captions[i];

        // The order of this array fixes the Labella indices.
        mp.Labella = new AWE_guiProcText[]
        {
            Text("WaitRandom", random, "Looking for a player", 0, 0.3f),
            Text("RecentName1", privat, " ", -0.3f, -0.15f),
            Text("RecentName2", privat, " ", -0.3f, -0.35f),
            Text("RecentName3", privat, " ", -0.3f, -0.55f),
            Text("Recent1Caption", privat, "Recent room", -0.7f, -0.15f),
            Text("Recent2Caption", privat, "Recent room", -0.7f, -0.35f),
            Text("Recent3Caption", privat, "Recent room", -0.7f, -0.55f),
            Text("WaitPrivate", wait, "Waiting for your friend", 0, 0.3f),
        };
        // The lost text is kept only by its window.
        Text("LostText", lost, "Connection lost", 0, 0.3f);

        // MultText holds GameObjects, so the loop below fetches each bar back with GetComponent.
        mp.MultText = new GameObject[] { TextBar("MyName", privat).gameObject, TextBar("FriendRoom", privat).gameObject };
        for (int i = 0; i < 2; i++)
        {
            var bar = mp.MultText[i].GetComponent<AWE_guiProcTextBar>();
            // MyName sits at y 0.5, level with CreateRoom. FriendRoom sits at 0.1, level with
            // JoinFriend. Both are at x -0.3.
            bar.alignHorizontal = -0.3f; bar.alignVertical = i == 0 ? 0.5f : 0.1f;
            bar.PercentWidth = 0.4f; bar.PercentHeight = 0.08f; bar.PercentFontSizeX = bar.PercentFontSizeY = 0.1f;
            // Enter is turned off and input is capped at 16 characters.
            bar.AllowEnter = false; bar.LimitLenght = 16;
        }
    }
}
