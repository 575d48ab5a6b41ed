// Level 2: the map (campaign level points on four planets, mode picker, ability book, store, achievements).
// Objects by name, for MapShops: "A_menu_map", "A_MapPoints", "PlanetRotor", "ShowMission" (the mission window),
// "AbilsWindow" (the ability book), "AbilsPanel" (the slot bar), "Store_Window", "AchiveWindow", "UI_window_nomoney",
// "SelectMatchMode", "RecvAndroidMessage". MapShops wires the shop windows (GARDER_WIN / GARDER, CONFIRM_WIN / CONFIRM,
// MONTEZ_WIN(_FREEMIUM), giftwindows0..4, activity_windows_show) into A_MapPoints, PlanetRotor and A_menu_map; what it
// leaves unset gets an empty hidden window, as a scene without that window would hold.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the map objects in one pass and links them through public fields. The order matters:
    /// later objects are assigned into earlier ones, and MapShops, called near the end, looks
    /// several of them up by type.
    /// </summary>
    static void Map()
    {
        // Kept for the achievements window, which receives it further down.
        var awe = Awe();
        // The MainCamera tag is what Unity's Camera.main looks for.
        var cam = Obj("Map Camera", new Vector3(0, 10, 0.1f), null, "MainCamera");
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);   // looks down on the selected planet
        cam.AddComponent<Camera>();
        cam.AddComponent<SortMode>();

        // Four planets on the carousel (PlanetRotor moves them), 30 + 10 + 10 + 10 level points on rings round them.
        var planets = Fill(4, p => Obj("Planet" + p, new Vector3(Mathf.Sin(p * 0.5f * Mathf.PI) * 2.53f, (Mathf.Cos(p * 0.5f * Mathf.PI) - 1) * 6f, 0.1f)));
        // Each planet gets a PlanetTrack. The positions computed above put planet 0 at (0, 0),
        // planet 1 at (2.53, -6), planet 2 at about (0, -12) and planet 3 at (-2.53, -6).
        foreach (var planet in planets) planet.AddComponent<PlanetTrack>();
        // There are 60 points in total: indices 0..29 belong to planet 0 and each other planet
        // takes the next ten.
        for (int i = 0; i < 60; i++)
        {
            // Integer division picks the planet. For i = 35, p = (35 - 20) / 10 = 1, first = 30
            // and count = 10. For i = 59, p = 39 / 10 = 3 and first = 50. first is the global
            // index of that planet's first point and count is how many points share its ring.
            int p = i < 30 ? 0 : (i - 20) / 10, first = p == 0 ? 0 : 20 + p * 10, count = p == 0 ? 30 : 10;
            // This is the point's angle on its ring. For i = 35 it is (35 - 30) * 2π / 10 = π,
            // which the next step places at local (0, -3) on a ring of radius 3.
            float a = (i - first) * 2f * Mathf.PI / count;
            // The point is named by its global index and parented to its planet, so its local
            // position follows the planet wherever the carousel puts it.
            var point = Obj("A_Levelpoint" + i, planets[p].transform, "MapPoint");
            point.transform.localPosition = new Vector3(Mathf.Sin(a) * 3f, Mathf.Cos(a) * 3f, 0);
            // The point's button sits at its centre and plays the silent clip on click.
            Button("Button", point.transform, 0, 0, true, true, 0.03f, 0.04f).ClickSound = Silence;
            Obj("Marker", point.transform);
        }

        // The slot bar (the down panel) and the map's own buttons.
        var panelWin = Window("AbilsPanel", null, true);
        var panel = panelWin.gameObject.AddComponent<AbilsPanel>();
        // There are 24 blank entries, one per ability. This matches the book's 24 ability buttons
        // and the mission window's 24 skill textures.
        panel.ABIL = Blanks(24);
        panel.EmptySlot = Blank;
        // Seven slots are spaced 0.2 apart from x = -0.6 to 0.6. For example, slot 3 lands at x =
        // 0.
        panel.AbilBtn = Fill(7, i => Button("Slot" + i, panelWin.transform, -0.6f + i * 0.2f, -0.95f, true, true, 0.07f, 0.08f));
        // Each count text sits exactly on its slot, so index i of AbilCount belongs to index i of
        // AbilBtn.
        panel.AbilCount = Fill(7, i => Text("SlotCount" + i, panelWin.transform, " ", -0.6f + i * 0.2f, -0.95f));
        var exit = Button("Exit", panelWin.transform, -0.95f, -0.95f, true, true, 0.05f, 0.06f);
        // The previous and next buttons are root-level; they are handed to PlanetRotor below.
        var prev = Button("PlanetPrev", null, -0.95f, -0.6f, true, true, 0.05f, 0.08f);
        var next = Button("PlanetNext", null, 0.95f, -0.6f, true, true, 0.05f, 0.08f);
        // This root-level button is given to AchiveWindow further down.
        var achivesButton = Button("AchivesButton", null, 0.9f, 0.9f, true, true, 0.06f, 0.06f);

        // The ability book: 24 ability buttons (6 x 4) with their counts, the hint, the flying stacks, start.
        var bookWin = Window("AbilsWindow");
        var book = bookWin.gameObject.AddComponent<AbilsWindow>();
        var b = bookWin.transform;
        book.AbilListWindow = bookWin;
        // The panel and the book refer to the same window object. The next line adds the reverse
        // link from book to panel.
        panel.AbilListWindow = bookWin;
        book.abilpanelLink = panel;
        book.UnlockButton = Blank;
        book.PickButton = Blank;
        book.PickedButton = Blank;
        book.BuySound = Silence;
        // This lays out a 6-column grid; i / 6 is integer division. For i = 7 the button is at
        // column 1, row 1, giving (-0.45, 0.3). For i = 23 it is at (0.75, -0.3).
        book.AbilsListButtons = Fill(24, i => Button("Abil" + i, b, -0.75f + i % 6 * 0.3f, 0.6f - i / 6 * 0.3f, true, true, 0.07f, 0.08f));
        // Each count text shares its ability button's position, index for index.
        book.AbilsCostOrCount = Fill(24, i => Text("AbilCount" + i, b, " ", -0.75f + i % 6 * 0.3f, 0.6f - i / 6 * 0.3f));
        book.SelectedAbil = Image("SelectedAbil", b, 0, 0, false);
        book.SelectedAbil.SelfUpdateEveryFrame = true;
        // Twelve stack images all start at (0, 0).
        book.Stack = Fill(12, i => Image("Stack" + i, b, 0, 0, false));
        foreach (var s in book.Stack) s.SelfUpdateEveryFrame = true;
        // This is a fresh array of 12 null entries, sized to match Stack; nothing in this method
        // fills it.
        book.StackTarget = new AWE_guiProc_button[12];
        book.Close = Button("Close", b, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        book._UNLOCK = Button("Unlock", b, 0.3f, -0.6f, false);
        book._UnlockLabel = Text("UnlockLabel", b);
        book.HintAbilName = Text("HintAbilName", b, " ", 0, -0.45f);
        book.HintAbilDesc = Text("HintAbilDesc", b, " ", 0, -0.55f);
        book.startgame = Button("Start", b, 0.6f, -0.6f, true, true, 0.1f, 0.08f);
        // The three add buttons run down the left edge 0.18 apart, at y = 0.1, -0.08 and -0.26.
        book.addmoney = Button("AddMoney", b, -0.95f, 0.1f, true, true, 0.06f, 0.06f);
        book.addstars = Button("AddStars", b, -0.95f, -0.08f, true, true, 0.06f, 0.06f);
        book.adddiamoned = Button("AddDiamonds", b, -0.95f, -0.26f, true, true, 0.06f, 0.06f);
        book.closearrawe = Image("CloseArrow", b, 0.9f, 0.5f, false);
        // The book also holds the slot bar's window and its Exit button.
        book.Win_AbilDownPanel = panelWin;
        book.ExitButton = exit;

        // The book's dialogs (root windows, so that each keeps its own isVisible).
        book.NoAbils = Window("NoAbils");
        book.NoFreeSlots = Window("NoFreeSlots");
        // The close button is created as a child of the NoFreeSlots window.
        book.CloseNoFrPlace = Button("CloseNoFreeSlots", book.NoFreeSlots.transform, 0.3f, -0.7f);
        book.NotAllAbilsUsedWin = Window("NotAllAbilsUsedWin");
        // The same NotAllAbilsUsedWin window is handed to A_MapPoints and PlanetRotor below.
        book.resetabildes = Text("Message", book.NotAllAbilsUsedWin.transform, " ", 0, -0.7f);
        book.Tutorialshow = Window("Tutorialshow");
        book.closetutorial = Window("closetutorial");

        book.UI_window_buyabils = Window("UI_window_buyabils");
        // Each dialog component gets a myself link to the window it is attached to.
        var buyAbils = book.UI_window_buyabils.gameObject.AddComponent<uiwindowbuyabils>();
        buyAbils.myself = book.UI_window_buyabils;
        buyAbils.close = Button("Close", book.UI_window_buyabils.transform, 0.3f, -0.7f);

        book.UI_window_unlockabils = Window("UI_window_unlockabils");
        var unlock = book.UI_window_unlockabils.gameObject.AddComponent<uiwindowunlockabils>();
        var u = book.UI_window_unlockabils.transform;
        unlock.myself = book.UI_window_unlockabils;
        unlock.abilname = Text("AbilName", u, " ", 0, -0.5f);
        // The price texts sit at x = -0.3 and 0, directly above the Buy and BuyDiamonds buttons
        // that share those x values.
        unlock.pricedes = Text("Price", u, " ", -0.3f, -0.6f);
        unlock.pricediamond = Text("PriceDiamonds", u, " ", 0, -0.6f);
        unlock.buy = Button("Buy", u, -0.3f, -0.7f);
        unlock.buydiamond = Button("BuyDiamonds", u, 0, -0.7f);
        unlock.close = Button("Close", u, 0.3f, -0.7f);

        // The store (its pages are root windows; the shop windows of MapShops live beside it).
        var storeWin = Window("Store_Window");
        var store = storeWin.gameObject.AddComponent<Store_Window>();
        store.myself = storeWin;
        store.pages = Fill(5, i => Window("StorePage" + i));
        store.close = Button("Close", storeWin.transform, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        // These are 40, 40, 8 and 13 blanks. They are the same counts as the wardrobe's 40 kits, 8
        // hats and 13 eyes built in MapShops.
        store.FLAGS = Blanks(40);
        store.FORMS = Blanks(40);
        store.HATS = Blanks(8);
        store.EYES = Blanks(13);
        book.stor = storeWin;

        // MapShops finds this dialog through its uiwindownomoney component and passes its window
        // to the wardrobe, so it must exist before MapShops runs.
        var noMoney = Window("UI_window_nomoney");
        var nm = noMoney.gameObject.AddComponent<uiwindownomoney>();
        nm.myself = noMoney;
        nm.gotostore = Button("GoToStore", noMoney.transform, -0.3f, -0.7f);
        nm.close = Button("Close", noMoney.transform, 0.3f, -0.7f);
        // The no-money dialog, the unlock-slot dialog and the book all hold the same store window.
        nm.stor = storeWin;
        book.UI_window_nomoney = noMoney;

        var unlockSlotWin = Window("unlockslot");
        var unlockSlot = unlockSlotWin.gameObject.AddComponent<unlockslot>();
        unlockSlot.myself = unlockSlotWin;
        unlockSlot.moneybuy = Button("ToStore", unlockSlotWin.transform, 0, -0.7f);
        // The unlock-slot dialog links to both the book window and the store window.
        unlockSlot.abils = bookWin;
        unlockSlot.stor = storeWin;

        book.showtips = Window("tips");
        var tip = book.showtips.gameObject.AddComponent<tips>();
        tip.myself = book.showtips;
        // This tips window is also given to the achievements window below.
        tip.tiptext = Text("Text", book.showtips.transform, " ", 0, 0.8f);

        var buyRecv = Add<buyRecvAndroidMessage>("buyRecvAndroidMessage");
        buyRecv.AbilsListlink = bookWin;
        // The three gold buttons are children of the receiver object itself.
        buyRecv.Addgoldstars = Button("AddGoldStars", buyRecv.transform, 0, 0, false);
        buyRecv.Addgoldmoney = Button("AddGoldMoney", buyRecv.transform, 0, 0, false);
        buyRecv.AddgoldDiamoned = Button("AddGoldDiamonds", buyRecv.transform, 0, 0, false);
        // No fields are set on this receiver here.
        Add<RecvAndroidMessage>("RecvAndroidMessage");

        // The mission briefing.
        var missionWin = Window("ShowMission");
        var mission = missionWin.gameObject.AddComponent<ShowMission>();
        var m = missionWin.transform;
        mission.showmission = missionWin;
        mission.levels = Text("Level", m, " ", 0, 0.8f);
        mission.des1 = Text("Goal", m, " ", 0, 0.5f);
        mission.des2 = Text("Star2", m, " ", 0, 0.3f);
        mission.des3 = Text("Star3", m, " ", 0, 0.1f);
        // Only the AWE_gui component of each star background is kept.
        mission.desbg2 = Image("Star2Back", m, 0, 0.3f).GetComponent<AWE_gui>();
        mission.desbg3 = Image("Star3Back", m, 0, 0.1f).GetComponent<AWE_gui>();
        // The three star images sit at x = -0.2, 0 and 0.2; only their guiTexture is stored.
        mission.stars = Fill(3, i => Image("StarImage" + i, m, -0.2f + i * 0.2f, 0.65f).guiTexture);
        mission.texturestar = Blanks(2);
        mission.skills_bg = Image("AIAbilsBack", m, 0, -0.2f);
        // Five AI ability images run from x = -0.4 to 0.4 in steps of 0.2.
        mission.skills = Fill(5, i => Image("AIAbil" + i, m, -0.4f + i * 0.2f, -0.2f));
        mission.texturesskills = Blanks(24);
        mission.openskill = Button("Abilities", m, 0.3f, -0.6f, true, true, 0.1f, 0.08f);
        mission.close = Button("Close", m, 0.6f, 0.6f, true, true, 0.06f, 0.06f);
        // CloseBack occupies the same spot as Close.
        mission.closebtn = Button("CloseBack", m, 0.6f, 0.6f, false);
        mission.closetext = Text("CloseText", m);
        // This is the book's Start button object itself, not a copy, so both components refer to
        // one button.
        mission.startgame = book.startgame;
        mission.opmenabils = panel;

        // The achievements: the component's own 16 tiles first (15 achievements and the three-star reward).
        var achWin = Window("AchiveWindow");
        var ach = achWin.gameObject.AddComponent<AchiveWindow>();
        // Tiles are laid out 4 per row and are not stored in any field. For example, tile 15 is at
        // column 3, row 3, which gives (0.3, -0.3).
        for (int i = 0; i < 16; i++) Button("Achive" + i, achWin.transform, -0.6f + i % 4 * 0.3f, 0.6f - i / 4 * 0.3f, true, true, 0.06f, 0.08f);
        ach.AchWind = achWin;
        // The opened-achievement texture is a 4x4 texture made at runtime.
        ach.AchiveOpened = new Texture2D(4, 4);
        ach.awe = awe;
        ach.AchivesButton = achivesButton;
        ach.Close = Button("Close", achWin.transform, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        ach.Victories = Text("Victories", achWin.transform, " ", 0.6f, 0.3f);
        ach.Rank = Text("Rank", achWin.transform, " ", 0.6f, 0.1f);
        ach.Describe = Text("Describe", achWin.transform, " ", 0, -0.6f);
        ach.showmission = missionWin;
        ach.showtips = book.showtips;

        // The mode picker (quick match and multiplayer): buttons 0..3, then their labels.
        var modes = Window("SelectMatchMode", null, true);
        for (int i = 0; i < 4; i++)
        {
            var mb = Button("Mode" + i, modes.transform, -0.95f, 0.9f - i * 0.2f, true, true, 0.05f, 0.06f);
            mb.CheckStateON = Blank;
            mb.CheckStateOFF = Blank;
        }
        for (int i = 0; i < 4; i++) Text("ModeLabel" + i, modes.transform, "Mode " + i, -0.8f, 0.9f - i * 0.2f);
        // Unity runs Awake as soon as AddComponent is called. By then the four buttons and four
        // labels already exist as children.
        modes.gameObject.AddComponent<SelectMatchMode>();

        var menu = Add<A_menu_map>("A_menu_map");
        menu.showmission = missionWin;
        menu.abilsPanel = panel;
        // The book links back to the map menu, which itself holds the mission window and the slot
        // bar.
        book.menuMapLink = menu;

        var points = Add<A_MapPoints>("A_MapPoints");
        points.Planets = planets;
        // Ten blank state textures are assigned.
        points.states = Blanks(10);
        points.STORE_WIN = storeWin;
        points.ACHIVE_WIN = achWin;
        points.ABIL_WIN = bookWin;
        points.NotAllAbilsUsedWin = book.NotAllAbilsUsedWin;
        points.showmission = missionWin;

        var rotor = Add<PlanetRotor>("PlanetRotor");
        rotor.Planets = planets;
        rotor.PlanetPrev = prev;
        rotor.PlanetNext = next;
        rotor.STORE = storeWin;
        rotor.Achives = achWin;
        rotor.AbilsList = bookWin;
        rotor.NotAllAbilsUsedWin = book.NotAllAbilsUsedWin;
        rotor.showmission = missionWin;

        // This call must follow the creation of A_menu_map, Store_Window, uiwindownomoney,
        // ShowMission, PlanetRotor and A_MapPoints, because MapShops finds them by type. It must
        // also run before the loop below, which only fills AWE_window fields that are still null
        // and so leaves MapShops' windows untouched.
        MapShops();

        // The shop windows MapShops did not wire: empty hidden windows.
        foreach (var c in new Component[] { points, rotor, menu })
            foreach (var f in c.GetType().GetFields())
                if (f.FieldType == typeof(AWE_window) && f.GetValue(c) == null)
                    f.SetValue(c, Window(f.Name + " (none)"));
    }
}
