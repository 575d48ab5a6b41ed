// Level 2's wardrobe, shops, gift packs, daily activity and fortune wheel. Built after the rest of the map
// (MapLevel.cs), whose objects they reference (the map menu, the store, the no-money dialog, the mission window)
// and whose map controls hide while these windows are open.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Creates the wardrobe, money windows, gift windows and activity window, then assigns them
    /// into the map objects Map built.
    /// </summary>
    static void MapShops()
    {
        // FindObjectOfType returns the first active object of that type, or null if there is none.
        // map, nomoney and mission are dereferenced without a check, and store.myself is used
        // inside ShopWardrobe, so all four must already exist.
        var map = (A_menu_map) Object.FindObjectOfType(typeof(A_menu_map));
        var store = (Store_Window) Object.FindObjectOfType(typeof(Store_Window));
        var nomoney = (uiwindownomoney) Object.FindObjectOfType(typeof(uiwindownomoney));
        var mission = (ShowMission) Object.FindObjectOfType(typeof(ShowMission));

        // The wardrobe receives the window objects of the no-money dialog and the mission window,
        // not their components.
        var garder = ShopWardrobe(map, store, nomoney.myself, mission.showmission);

        // The money button on the map opens the free money window (premium build) or the shop (freemium build).
        var baks = Button("Baks", null, 0.2f, 0.92f, true, true, 0.06f, 0.06f);
        // This is the premium money window. Its four buttons sit 0.4 apart at x = -0.6, -0.2, 0.2
        // and 0.6.
        var free = Window("Monetiz");
        var money = free.gameObject.AddComponent<Monetiz_Window>();
        money.link = map;
        money.SelfWindow = free;
        money.BaksButton = baks;
        money.MonBut = Fill(4, i => Button("Money" + i, free.transform, -0.6f + i * 0.4f, 0, true, true, 0.08f, 0.08f));
        money.CloseMonetiz = Button("Close", free.transform, 0.75f, 0.85f, true, true, 0.06f, 0.06f);

        var paid = Window("MonetizFreemium");
        // FreemiumShop does not set link or BaksButton, so they are assigned here.
        var shop = FreemiumShop(paid);
        shop.link = map;
        // Both money components hold the same Baks button object.
        shop.BaksButton = baks;
        // The map menu gets both money windows. A_MapPoints also gets them below, but PlanetRotor
        // does not.
        map.MONTEZ_WIN = free;
        map.MONTEZ_WIN_FREEMIUM = paid;

        // The gift packs: gift windows 0..4, each opened by its own button on the map.
        var packs = new[] { gift.gitfouer.gift0, gift.gitfouer.gift1, gift.gitfouer.gift2, gift.gitfouer.gift3, gift.gitfouer.gift4 };
        // Five gift windows are created, with k = 0..4 choosing the pack from packs.
        var gifts = Fill(5, k =>
        {
            var w = Window("GiftWindow" + k);
            var g = w.gameObject.AddComponent<gift>();
            g.whatgift = packs[k];
            g.mysely = w;
            // The gift buttons are root-level and run down the right edge at y = 0.7, 0.5, 0.3,
            // 0.1 and -0.1 for k = 0..4.
            g.actionnow = Button("Gift" + k, null, 0.93f, 0.7f - k * 0.2f, true, true, 0.06f, 0.06f);
            // The background is created before the window's other children and set to 0.6
            // PercentWidth.
            Image("Background", w.transform, 0, 0).PercentWidth = 0.6f;
            g.currenttimes = Text("DaysLeft", w.transform, " ", 0, 0.3f);
            g.buynow = Button("Buy", w.transform, 0, -0.4f, true, true, 0.12f, 0.06f);
            g.closemyself = Button("Close", w.transform, 0.5f, 0.5f, true, true, 0.06f, 0.06f);
            return w;
        });

        var activity = ShopActivity(map, store);

        // Unlike the four lookups above, these two are null-checked, so the method still finishes
        // if either is absent.
        var rotor = (PlanetRotor) Object.FindObjectOfType(typeof(PlanetRotor));
        var points = (A_MapPoints) Object.FindObjectOfType(typeof(A_MapPoints));
        if (rotor != null)
        {
            rotor.GARDER = garder;
            // Gift window k goes into field giftwindows{k}.
            rotor.giftwindows0 = gifts[0]; rotor.giftwindows1 = gifts[1]; rotor.giftwindows2 = gifts[2]; rotor.giftwindows3 = gifts[3]; rotor.giftwindows4 = gifts[4];
            rotor.activity_windows_show = activity;
        }
        if (points != null)
        {
            points.GARDER_WIN = garder;
            points.MONTEZ_WIN = free;
            points.MONTEZ_WIN_FREEMIUM = paid;
            points.giftwindows0 = gifts[0]; points.giftwindows1 = gifts[1]; points.giftwindows2 = gifts[2]; points.giftwindows3 = gifts[3]; points.giftwindows4 = gifts[4];
            points.activity_windows_show = activity;
        }
    }

    // The wardrobe (its first 61 children: 40 kits, 8 hats, 13 eyes) and its unlock dialog.
    static AWE_window ShopWardrobe(A_menu_map map, Store_Window store, AWE_window nomoney, AWE_window mission)
    {
        // The window object is what the method returns; the component is only configured here.
        var win = Window("Garderobe");
        var g = win.gameObject.AddComponent<Garderobe_Window>();
        var t = win.transform;
        // Eight cells per row are placed 0.2 apart across and 0.25 apart down. For i = 13 the cell
        // is (0.2, 0.25); for i = 39 it is (0.6, -0.5).
        System.Func<int, float> col = i => -0.8f + (i % 8) * 0.2f;
        System.Func<int, float> row = i => 0.5f - (i / 8) * 0.25f;
        // The kit, hat and eye grids each restart at index 0, so Kit0, Hat0 and Eye0 all sit at
        // (-0.8, 0.5).
        g.flag_xx = Fill(40, i => Button("Kit" + i, t, col(i), row(i), true, true, 0.05f, 0.05f));
        g.hint_xx = Fill(8, i => Button("Hat" + i, t, col(i), row(i), true, true, 0.05f, 0.05f));
        g.eye_xx = Fill(13, i => Button("Eye" + i, t, col(i), row(i), true, true, 0.05f, 0.05f));
        g.flag_xxx = Fill(40, i => Image("KitPicture" + i, t, col(i), row(i)));
        g.hint_xx_xx_xx = Fill(8, i => Image("HatPicture" + i, t, col(i), row(i)));
        // These are the GameObjects of the hat images created on the previous line, so this array
        // must be filled after that one. The same applies to the eye arrays below.
        g.hint_xx_xx = Fill(8, i => g.hint_xx_xx_xx[i].gameObject);
        g.eye_xx_xx_xx = Fill(13, i => Image("EyePicture" + i, t, col(i), row(i)));
        g.eye_xx_xx = Fill(13, i => g.eye_xx_xx_xx[i].gameObject);
        g.MySelf = win;
        g.StoreLink = store;
        g.MapMenuLink = map;
        g.showmission = mission;
        g.nomoney = nomoney;
        // The top row at y = 0.92 holds the wardrobe button at -0.2, the activity button at 0 and
        // Baks at 0.2.
        g.CallGarderobeMain = Button("GarderobeButton", null, -0.2f, 0.92f, true, true, 0.06f, 0.06f);
        // This button is a child of the store window, so store must be non-null here.
        g.CallGarderobeFromStore = Button("GarderobeFromStore", store.myself.transform, -0.9f, -0.7f, true, true, 0.06f, 0.06f);
        g.Close = Button("Close", t, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        g.CloseText = Text("CloseText", t, "OK", 0.75f, 0.75f);
        g.flag_action = Button("KitsTab", t, -0.6f, 0.8f, true, true, 0.1f, 0.05f);
        g.hint_action = Button("HatsTab", t, -0.3f, 0.8f, true, true, 0.1f, 0.05f);
        g.eye_action = Button("EyesTab", t, 0f, 0.8f, true, true, 0.1f, 0.05f);
        g.BuyBtn = Button("Buy", t, 0.3f, -0.7f, true, true, 0.1f, 0.06f);
        g.BuyTxt = Text("BuyText", t, " ", 0.3f, -0.8f);
        g.BuyBtn_money = Button("BuyStars", t, 0.6f, -0.7f, true, true, 0.1f, 0.06f);
        g.BuyTxt_money = Text("BuyStarsText", t, " ", 0.6f, -0.8f);
        // Describe occupies the same spot as the Buy button.
        g.BuyDescribe = Text("Describe", t, " ", 0.3f, -0.7f);
        g.Selector = Image("Selector", t);
        g.Selector.SelfUpdateEveryFrame = true;
        // FormChanged sits at the same point as PlayerForm.
        g.FormChanged = Image("FormChanged", t, 0.7f, 0.3f).GetComponent<AWE_gui>();
        g.PlayerFlag = Image("PlayerFlag", t, 0.7f, 0.5f).guiTexture;
        g.PlayerForm = Image("PlayerForm", t, 0.7f, 0.3f).guiTexture;
        g.PlayerHat = Image("PlayerHat", t, 0.7f, 0.4f).guiTexture;
        g.PlayerEye = Image("PlayerEye", t, 0.7f, 0.35f).guiTexture;
        g.PlayerCountry = Text("Country", t, " ", 0.7f, 0.1f);
        g.OpenedFlag = Blank; g.ClosedFlag = Blank; g.OpenedDecor = Blank; g.ClosedDecor = Blank;
        // Each of these arrays gets two blank textures.
        g.duifu = Blanks(2); g.toushi = Blanks(2); g.yanshi = Blanks(2);

        var dw = Window("UnlockGarderobe");
        var d = dw.gameObject.AddComponent<uiwindowunlockgarderpbe>();
        var u = dw.transform;
        d.myself = dw;
        // The dialog and the wardrobe are linked both ways; the reverse link is set just before
        // the return.
        d.garder = g;
        Image("Background", u).PercentWidth = 0.5f;
        d.titledes = Text("Title", u, " ", 0, 0.6f);
        d.productimage_flags = Image("Kit", u, 0, 0.2f);
        d.product_hiet_syes = Image("Decor", u, 0, 0.2f);
        d.productname = Text("Name", u, " ", 0, -0.1f);
        d.moneydes = Text("MoneyPrice", u, " ", -0.3f, -0.6f);
        d.starsdes = Text("StarsPrice", u, " ", 0.3f, -0.6f);
        d.buymoney = Button("BuyMoney", u, -0.3f, -0.7f, true, true, 0.1f, 0.06f);
        d.buystars = Button("BuyStars", u, 0.3f, -0.7f, true, true, 0.1f, 0.06f);
        d.close = Button("Close", u, 0.6f, 0.6f, true, true, 0.06f, 0.06f);
        // These use the same 40, 8 and 13 counts as the kit, hat and eye grids.
        d.flags = Blanks(40); d.heats = Blanks(8); d.eyes = Blanks(13);
        g.showuigarderobe = dw;
        return win;
    }

    // The daily activity window: task tab (DailyActivity), 30-day sign-in tab (DailyReport, DailyReportBar) and the
    // fortune-wheel tab (DailyTurn, which holds the wheel). Children in the order the window indexes them.
    static AWE_window ShopActivity(A_menu_map map, Store_Window store)
    {
        var win = Window("Activity");
        // The component is added before its children are created, and the arrays below are filled
        // in index order.
        var a = win.gameObject.AddComponent<Activity_Window>();
        var t = win.transform;
        a.MySelf = win;
        a.MapMenuLink = map;
        a.StoreLink = store;
        // Despite the field name, this field holds the activity button on the map's top row.
        a.CallGarderobeMain = Button("ActivityButton", null, 0f, 0.92f, true, true, 0.06f, 0.06f);
        a.Close = Button("Close", t, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        a.TabDailyTaskButton = Button("TasksTab", t, -0.6f, 0.8f, true, true, 0.1f, 0.05f);
        a.TabDailyReportButton = Button("SignInTab", t, -0.3f, 0.8f, true, true, 0.1f, 0.05f);
        a.TabDailyFortuneButton = Button("WheelTab", t, 0f, 0.8f, true, true, 0.1f, 0.05f);

        // DailyActivity: 0..3 header, today's points and bar; 4..8 chests; 11 + 6i .. 16 + 6i task i (progress at +3,
        // claim button at +4); Length-7 the week's points; Length-2 / Length-1 the tip.
        var act = new GameObject[54];
        // Each entry is tagged by kind ("image", "label" or "button") through Tagged.
        act[0] = Tagged(Image("TasksBackground", t), "image");
        act[1] = Tagged(Image("TasksHeader", t, 0, 0.65f), "image");
        act[2] = Tagged(Text("Today", t, " ", -0.9f, 0.6f), "label");
        act[3] = Tagged(Image("TodayBar", t, -0.5f, 0.6f), "image");
        a.DailyGoldButton0 = Button("DailyChest0", t, -0.2f, 0.6f, true, true, 0.05f, 0.05f);
        a.DailyGoldButton1 = Button("DailyChest1", t, 0.1f, 0.6f, true, true, 0.05f, 0.05f);
        a.DailyGoldButton2 = Button("DailyChest2", t, 0.4f, 0.6f, true, true, 0.05f, 0.05f);
        a.WeeklyGoldButton0 = Button("WeeklyChest0", t, 0.3f, -0.7f, true, true, 0.05f, 0.05f);
        a.WeeklyGoldButton1 = Button("WeeklyChest1", t, 0.6f, -0.7f, true, true, 0.05f, 0.05f);
        // The chest buttons take indices 4..8: three daily chests, then two weekly chests.
        act[4] = Tagged(a.DailyGoldButton0, "button"); act[5] = Tagged(a.DailyGoldButton1, "button"); act[6] = Tagged(a.DailyGoldButton2, "button");
        act[7] = Tagged(a.WeeklyGoldButton0, "button"); act[8] = Tagged(a.WeeklyGoldButton1, "button");
        act[9] = Tagged(Text("DailyChests", t, " ", -0.2f, 0.5f), "label");
        act[10] = Tagged(Text("WeeklyChests", t, " ", 0.3f, -0.75f), "label");
        var forward = new AWE_guiProc_button[6];
        for (int i = 0; i < 6; i++)
        {
            float y = 0.4f - i * 0.2f;
            // Task i starts at index 11 + 6i. For task 2, b = 23, so its progress label is at 26
            // and its claim button at 27, all at y = 0.
            int b = 11 + 6 * i;
            act[b] = Tagged(Image("TaskIcon" + i, t, -0.9f, y), "image");
            act[b + 1] = Tagged(Text("TaskName" + i, t, "Task " + i, -0.7f, y), "label");
            act[b + 2] = Tagged(Text("TaskPoints" + i, t, " ", -0.2f, y), "label");
            act[b + 3] = Tagged(Text("TaskProgress" + i, t, " ", 0.2f, y), "label");
            // The claim buttons are also collected so they can be assigned to the six
            // ForwardButton fields.
            forward[i] = Button("TaskClaim" + i, t, 0.6f, y, true, true, 0.08f, 0.05f);
            act[b + 4] = Tagged(forward[i], "button");
            act[b + 5] = Tagged(Image("TaskFrame" + i, t, 0, y), "image");
        }
        a.ForwardButton0 = forward[0]; a.ForwardButton1 = forward[1]; a.ForwardButton2 = forward[2];
        a.ForwardButton3 = forward[3]; a.ForwardButton4 = forward[4]; a.ForwardButton5 = forward[5];
        act[47] = Tagged(Text("Week", t, " ", -0.9f, -0.7f), "label");
        // These names come out as WeekNote48..WeekNote51, and all four sit at (-0.9, -0.8).
        for (int i = 48; i < 52; i++) act[i] = Tagged(Text("WeekNote" + i, t, " ", -0.9f, -0.8f), "label");
        act[52] = Tagged(Image("TipBackground", t, 0, -0.5f), "image");
        act[53] = Tagged(Text("Tip", t, " ", -0.3f, -0.5f), "label");
        a.DailyActivity = act;

        // DailyReport: 0..1 header, 2..31 the 30 days (rows of 6, laid out by the window from the first row),
        // 33..36 the four cumulative bonuses, 37 claim, 38..39 bonus pictures, 40..41 bonus labels.
        var rep = new GameObject[42];
        rep[0] = Tagged(Image("SignInBackground", t), "image");
        rep[1] = Tagged(Text("SignInTitle", t, " ", 0, 0.65f), "label");
        // Button indices 0..29 are the days, 30..33 the bonuses and 34 the claim button.
        var menu = new AWE_guiProc_button[35];
        for (int i = 0; i < 30; i++)
        {
            // Day names count from 1, so index i is named Day(i + 1). Every day starts at y = 0.5,
            // with only its column set.
            menu[i] = Button("Day" + (i + 1), t, -0.75f + (i % 6) * 0.3f, 0.5f, true, true, 0.05f, 0.05f);
            rep[2 + i] = Tagged(menu[i], "button");
        }
        rep[32] = Tagged(Text("Bonuses", t, " ", -0.9f, -0.6f), "label");
        for (int i = 0; i < 4; i++)
        {
            menu[30 + i] = Button("Bonus" + i, t, -0.75f + i * 0.3f, -0.7f, true, true, 0.05f, 0.05f);
            rep[33 + i] = Tagged(menu[30 + i], "button");
        }
        // The claim button is both menu[34] and rep[37].
        menu[34] = Button("ClaimBonus", t, 0.6f, -0.7f, true, true, 0.08f, 0.05f);
        rep[37] = Tagged(menu[34], "button");
        rep[38] = Tagged(Image("BonusPicture", t, 0.8f, -0.6f), "image");
        rep[39] = Tagged(Image("BonusStar", t, 0.8f, -0.7f), "image");
        rep[40] = Tagged(Text("BonusName", t, " ", 0.7f, -0.5f), "label");
        rep[41] = Tagged(Text("BonusStars", t, " ", 0.7f, -0.75f), "label");
        a.DailyReport = rep;
        a.DailyReportMenuButton = menu;
        // Bars form a 6-column grid 0.16 apart. Bar index 7 (DayBar8) is at (-0.45, 0.29); index
        // 29 is at (0.75, -0.19).
        a.DailyReportBar = Fill(30, i => Image("DayBar" + (i + 1), t, -0.75f + (i % 6) * 0.3f, 0.45f - (i / 6) * 0.16f).gameObject);

        // DailyTurn: 0 background, 1 the wheel, 2 the dish, 3 the frame.
        var wheel = Obj("Wheel", t);
        // The wheel is a plain child object of the window that carries RotatableGuiItem.
        var r = wheel.AddComponent<RotatableGuiItem>();
        var w = wheel.transform;
        // The point and start textures are 4x4 textures made at runtime.
        r.texturepoint = new Texture2D(4, 4);
        r.texturestart = new Texture2D(4, 4);
        // The prize image and texts are children of the wheel object.
        r.turnbg = Image("PrizeBackground", w, 0, -0.6f, false);
        r.turndes = Text("Prize", w, " ", 0, -0.6f);
        // Five online-time images run down from y = 0.4 to -0.2 in steps of 0.15.
        r.turntime = Fill(5, i => Image("OnlineTime" + i, w, 0.7f, 0.4f - i * 0.15f));
        r.showtime = Text("Online", w, " ", 0.7f, 0.6f);
        r.showtimesxx = Text("Spins", w, " ", -0.8f, 0.6f);
        // This is an empty array, not null.
        r.callbutton = new AWE_guiProc_button[0];
        // The wheel object itself is index 1, between the background and the dish.
        a.DailyTurn = new[] { Image("WheelBackground", t).gameObject, wheel, Image("WheelDish", t).gameObject, Image("WheelFrame", t, 0, 0.65f).gameObject };
        a.zhuanoanimage = new[] { Image("WheelLights", t) };
        a.showzhuanandes = new[] { Text("WheelRules", t, " ", -0.8f, -0.8f) };

        a.TabDailyTaskImage = Blanks(2); a.TabDailyReportImage = Blanks(2); a.TabDailyTurnImage = Blanks(2);
        a.DailyTaskGoldBtn = Blanks(5); a.DailyReportGoldBtn = Blanks(2); a.Days30ExtraBonusImage = Blanks(4);
        a.ReportBottomTabImage = Blanks(10); a.TurnMenuAllImage = Blanks(8);
        // This is an empty array rather than null.
        a.TurnMenuButton = new AWE_guiProc_button[0];
        return win;
    }

    /// <summary>
    /// Tags the component's GameObject and returns that GameObject for array entries. Unity throws
    /// if the tag is not defined in the project's tag list.
    /// </summary>
    static GameObject Tagged(Component c, string tag)
    {
        c.gameObject.tag = tag;
        return c.gameObject;
    }

    // The real-money shop in window w (the map's, and the match's star shop): its products, Close, labels and sales.
    static Monetiz_Window_FREEMIUM FreemiumShop(AWE_window w)
    {
        var shop = w.gameObject.AddComponent<Monetiz_Window_FREEMIUM>();
        shop.SelfWindow = w;
        // Products: buttons 9, 7, 6, 5, 4 the money packs 1..5; 8, 3, 2, 1, 0 the star packs 6..10; 10 no ads; 11 all abilities.
        shop.MonBut = Fill(12, i => Button("Product" + i, w.transform, i < 10 ? -0.8f + (i % 5) * 0.4f : (i == 10 ? -0.4f : 0.4f), i < 5 ? 0.4f : (i < 10 ? 0 : -0.5f), true, true, 0.08f, 0.08f));
        shop.CloseMonetiz = Button("Close", w.transform, 0.75f, 0.85f, true, true, 0.06f, 0.06f);
        // Only the GUIText of each label is stored.
        shop.label_AdsRem = Text("NoAdsLabel", w.transform, "No ads", -0.4f, -0.65f).guiText;
        shop.label_InlAbi = Text("AllAbilsLabel", w.transform, "All abilities", 0.4f, -0.65f).guiText;
        // Two new materials are created here and distinguished only by name.
        shop.Normal = new Material { name = "Normal" };
        shop.Buyed = new Material { name = "Buyed" };
        // Sale label i sits 0.15 above product button i at the same x.
        shop.Sales = Fill(10, i => Text("Sale" + i, w.transform, "-20%", -0.8f + (i % 5) * 0.4f, i < 5 ? 0.55f : 0.15f));
        // The component is returned so that each caller can set its own links.
        return shop;
    }
}
