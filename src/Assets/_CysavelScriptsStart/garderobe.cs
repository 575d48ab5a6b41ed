/*
 * Runs the wardrobe window, where the player picks a country flag, a hat and an eye for team 1, or
 * buys locked ones. Awake caches 61 child buttons into static slot arrays. Update polls those
 * buttons while the window is open: an owned choice is copied into the AWE_trueGlobal selection
 * and saved, and a locked one is recorded in CntryOpen, HatsOpen or EyesOpen. A later buy press,
 * from BuyBtn, BuyBtn_money or the flags set by uiwindowunlockgarderpbe, charges for that pending
 * item through MapMenuLink.DecreaseModeny. RefillStore redraws the player preview and the lock
 * markers from global state after each change.
 */
using System;
using UnityEngine;

public class Garderobe_Window : MonoBehaviour
{
    /// <summary>
    /// Last country, hat and eye selections seen by Awake or RefillStore. When one differs from the
    /// current global value, RefillStore treats the outfit as changed.
    /// </summary>
    private static int WasCntry;
    private static int WasHats;
    private static int WasEyes;
    public Store_Window StoreLink;
    public A_menu_map MapMenuLink;
    public AWE_gui FormChanged;
    public AWE_window MySelf;
    public AWE_guiProc_button CallGarderobeMain;
    public AWE_guiProc_button CallGarderobeFromStore;
    public AWE_guiProc_button Close;
    public AWE_guiProcText CloseText;
    public AWE_guiProc_button BuyBtn;
    public AWE_guiProcText BuyTxt;
    public AWE_guiProc_button BuyBtn_money;
    public AWE_guiProcText BuyTxt_money;
    public AWE_guiProcText BuyDescribe;
    public AWE_guiProc_image Selector;
    public Texture Garderob_MacDemo;
    public Texture OpenedFlag;
    public Texture ClosedFlag;
    public Texture OpenedDecor;
    public Texture ClosedDecor;
    public GUITexture PlayerFlag;
    public GUITexture PlayerForm;
    public GUITexture PlayerHat;
    public GUITexture PlayerEye;
    public AWE_guiProcText PlayerCountry;
    public AWE_window showmission;
    public AWE_guiProc_button[] flag_xx;
    public AWE_guiProc_image[] flag_xxx;
    public AWE_guiProc_button[] hint_xx;
    public GameObject[] hint_xx_xx;
    public AWE_guiProc_image[] hint_xx_xx_xx;
    public AWE_guiProc_image[] eye_xx_xx_xx;
    public AWE_guiProc_button[] eye_xx;
    public GameObject[] eye_xx_xx;
    public AWE_guiProc_button flag_action;
    public AWE_guiProc_button hint_action;
    public AWE_guiProc_button eye_action;
    public AWE_window showuigarderobe;
    public AWE_window nomoney;
    public Texture[] duifu;
    public Texture[] toushi;
    public Texture[] yanshi;
    /// <summary>
    /// The item clicked but not yet owned, waiting for a buy press; -1 means none. Selecting one
    /// kind resets the other two, so at most one is pending and a buy press charges for a single
    /// item.
    /// </summary>
    public static int CntryOpen = -1;
    public static int HatsOpen = -1;
    public static int EyesOpen = -1;
    /// <summary>
    /// Slot buttons found by child position in Awake. The arrays are static, so every instance
    /// shares the same 40 flag, 8 hat and 13 eye buttons, and the last Awake to run fills them.
    /// </summary>
    private static AWE_guiProc_button[] FlagsSelectBuy = new AWE_guiProc_button[40];
    private static AWE_guiProc_button[] HatsSelectBuy = new AWE_guiProc_button[8];
    private static AWE_guiProc_button[] EyesSelectBuy = new AWE_guiProc_button[13];

    /// <summary>
    /// Opens the window only if it is closed, so a repeated call while it is open does nothing. It
    /// redraws the store, clears any pending purchase and the buy panel, hides every item group,
    /// and then reveals the flag tab.
    /// </summary>
    public void ShowGarderobe()
    {
        if (!this.MySelf.isVisible)
        {
            this.MySelf.SetVisible(true);
            this.RefillStore();
            this.Selector.SetVisible(false);
            Garderobe_Window.CntryOpen = -1;
            Garderobe_Window.EyesOpen = -1;
            Garderobe_Window.HatsOpen = -1;
            this.BuyBtn.SetVisible(false);
            this.BuyTxt.SetVisible(false);
            this.BuyBtn_money.SetVisible(false);
            this.BuyTxt_money.SetVisible(false);
            this.BuyDescribe.SetVisible(false);
            // All groups are hidden first so that showcurrentint(0) is what decides which ones
            // appear.
            for (int index = 0; index < this.flag_xx.Length; ++index)
                this.flag_xx[index].SetVisible(false);
            for (int index = 0; index < this.flag_xxx.Length; ++index)
                this.flag_xxx[index].SetVisible(false);
            for (int index = 0; index < this.hint_xx.Length; ++index)
                this.hint_xx[index].SetVisible(false);
            for (int index = 0; index < this.hint_xx_xx.Length; ++index)
                this.hint_xx_xx[index].SetActive(false);
            for (int index = 0; index < this.eye_xx_xx.Length; ++index)
                this.eye_xx_xx[index].SetActive(false);
            for (int index = 0; index < this.eye_xx.Length; ++index)
                this.eye_xx[index].SetVisible(false);
            this.showcurrentint(0);
        }
    }

    /// <summary>
    /// Switches tabs: 0 shows the flag buttons, 1 shows the hint_xx groups, and 2 shows the eye
    /// groups. Every call hides the selector, because it marks an item on the previous tab. Any
    /// other value only hides the selector.
    /// </summary>
    public void showcurrentint(int currentint)
    {
        this.Selector.SetVisible(false);
        if (currentint == 0)
        {
            // In each tab texture pair, index 1 marks the active tab and index 0 marks an inactive
            // one.
            this.flag_action.guiTexture.texture = this.duifu[1];
            this.hint_action.guiTexture.texture = this.toushi[0];
            this.eye_action.guiTexture.texture = this.yanshi[0];
            for (int index = 0; index < this.flag_xx.Length; ++index)
                this.flag_xx[index].SetVisible(true);
            for (int index = 0; index < this.flag_xxx.Length; ++index)
                this.flag_xxx[index].SetVisible(true);
            for (int index = 0; index < this.hint_xx.Length; ++index)
                this.hint_xx[index].SetVisible(false);
            for (int index = 0; index < this.eye_xx.Length; ++index)
                this.eye_xx[index].SetVisible(false);
            // hint_xx_xx and eye_xx_xx are GameObjects, so they are switched with SetActive
            // instead of SetVisible.
            for (int index = 0; index < this.hint_xx_xx.Length; ++index)
                this.hint_xx_xx[index].SetActive(false);
            for (int index = 0; index < this.eye_xx_xx.Length; ++index)
                this.eye_xx_xx[index].SetActive(false);
        }
        if (currentint == 1)
        {
            this.flag_action.guiTexture.texture = this.duifu[0];
            this.hint_action.guiTexture.texture = this.toushi[1];
            this.eye_action.guiTexture.texture = this.yanshi[0];
            for (int index = 0; index < this.flag_xx.Length; ++index)
                this.flag_xx[index].SetVisible(false);
            for (int index = 0; index < this.flag_xxx.Length; ++index)
                this.flag_xxx[index].SetVisible(false);
            for (int index = 0; index < this.hint_xx.Length; ++index)
                this.hint_xx[index].SetVisible(true);
            for (int index = 0; index < this.eye_xx.Length; ++index)
                this.eye_xx[index].SetVisible(false);
            for (int index = 0; index < this.hint_xx_xx.Length; ++index)
                this.hint_xx_xx[index].SetActive(true);
            for (int index = 0; index < this.eye_xx_xx.Length; ++index)
                this.eye_xx_xx[index].SetActive(false);
        }
        if (currentint != 2)
            return;
        this.flag_action.guiTexture.texture = this.duifu[0];
        this.hint_action.guiTexture.texture = this.toushi[0];
        this.eye_action.guiTexture.texture = this.yanshi[1];
        for (int index = 0; index < this.flag_xx.Length; ++index)
            this.flag_xx[index].SetVisible(false);
        for (int index = 0; index < this.flag_xxx.Length; ++index)
            this.flag_xxx[index].SetVisible(false);
        for (int index = 0; index < this.hint_xx.Length; ++index)
            this.hint_xx[index].SetVisible(false);
        for (int index = 0; index < this.eye_xx.Length; ++index)
            this.eye_xx[index].SetVisible(true);
        for (int index = 0; index < this.hint_xx_xx.Length; ++index)
            this.hint_xx_xx[index].SetActive(false);
        for (int index = 0; index < this.eye_xx_xx.Length; ++index)
            this.eye_xx_xx[index].SetActive(true);
    }

    /// <summary>
    /// Redraws the player preview from the selected country, hat and eye, then overlays any country
    /// being previewed. It then sets each slot button's texture to an opened or closed marker
    /// according to the ownership arrays. It is called after every click and purchase so the
    /// display follows the global state.
    /// </summary>
    public void RefillStore()
    {
        // When any selection has changed since the last call, the cached values are updated and
        // FormChanged is reset.
        if (Garderobe_Window.WasCntry != AWE_trueGlobal.CountrySelectedTeam1 || Garderobe_Window.WasHats != AWE_trueGlobal.hatSelectedTeam1 || Garderobe_Window.WasEyes != AWE_trueGlobal.eyeSelectedTeam1)
        {
            Garderobe_Window.WasCntry = AWE_trueGlobal.CountrySelectedTeam1;
            Garderobe_Window.WasHats = AWE_trueGlobal.hatSelectedTeam1;
            Garderobe_Window.WasEyes = AWE_trueGlobal.eyeSelectedTeam1;
            // FormChanged is made visible just long enough to restore its original colour, then
            // hidden again.
            this.FormChanged.SetVisible(true);
            this.FormChanged.guiTexture.color = this.FormChanged.OriginalColor;
            this.FormChanged.SetVisible(false);
        }
        // -1 means no country has been chosen yet. In that case the close button and its label
        // stay hidden and the preview textures are cleared.
        if (AWE_trueGlobal.CountrySelectedTeam1 != -1)
        {
            this.Close.SetVisible(true);
            this.CloseText.SetVisible(true);
            this.PlayerCountry.SetVisible(true);
            this.PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1];
            this.PlayerCountry.Refreh_Text_Lang();
            this.PlayerFlag.texture = this.StoreLink.FLAGS[AWE_trueGlobal.CountrySelectedTeam1];
            this.PlayerForm.texture = this.StoreLink.FORMS[AWE_trueGlobal.CountrySelectedTeam1];
            if (AWE_trueGlobal.hatSelectedTeam1 == -1)
                this.PlayerHat.GetComponent<AWE_gui>().SetVisible(false);
            else
            {
                this.PlayerHat.GetComponent<AWE_gui>().SetVisible(true);
                this.PlayerHat.texture = this.StoreLink.HATS[AWE_trueGlobal.hatSelectedTeam1];
            }
            // Eye selections are stored one below the eye button index, so adding 1 turns the
            // value back into an index into EYES; for example, eyeSelectedTeam1 of -1 shows
            // EYES[0].
            this.PlayerEye.texture = this.StoreLink.EYES[AWE_trueGlobal.eyeSelectedTeam1 + 1];
        }
        else
        {
            this.Close.SetVisible(false);
            this.CloseText.SetVisible(false);
            this.PlayerCountry.SetVisible(false);
            this.PlayerFlag.texture = null;
            this.PlayerForm.texture = null;
            this.PlayerHat.texture = null;
            this.PlayerEye.texture = null;
        }
        // A country being previewed replaces the form, flag and name shown for the selected
        // country, without changing the selection itself.
        if (AWE_trueGlobal.CountryFormView != -1)
        {
            this.PlayerForm.texture = this.StoreLink.FORMS[AWE_trueGlobal.CountryFormView];
            this.PlayerFlag.texture = this.StoreLink.FLAGS[AWE_trueGlobal.CountryFormView];
            this.PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountryFormView];
            this.PlayerCountry.Refreh_Text_Lang();
        }
        if (AWE.Freemium)
        {
            for (int index = 0; index < 40; ++index)
            {
                // Buttons are numbered row by row in rows of 8, while countries are numbered by
                // column in columns of 5. For example, button 9 is column 1, row 1, so 1*5+1 gives
                // country 6, and button 38 gives 6*5+4 = 34. The mapping covers 0 to 39 once each.
                int country = index % 8 * 5 + index / 8;
                if (AWE_trueGlobal.FlagStoreFreemium[country])
                    Garderobe_Window.FlagsSelectBuy[index].guiTexture.texture = this.OpenedFlag;
                else
                    Garderobe_Window.FlagsSelectBuy[index].guiTexture.texture = this.ClosedFlag;
            }
        }
        else
        {
            // In premium mode only ten buttons get a marker, one per FlagStorePremium entry.
            // Buttons 6, 14, 22, 30 and 38 map to countries 30 to 34, and buttons 7, 15, 23, 31
            // and 39 map to countries 35 to 39. The other 30 buttons keep the texture they already
            // had.
            if (AWE_trueGlobal.FlagStorePremium[0])
                Garderobe_Window.FlagsSelectBuy[6].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[6].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[1])
                Garderobe_Window.FlagsSelectBuy[14].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[14].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[2])
                Garderobe_Window.FlagsSelectBuy[22].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[22].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[3])
                Garderobe_Window.FlagsSelectBuy[30].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[30].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[4])
                Garderobe_Window.FlagsSelectBuy[38].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[38].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[5])
                Garderobe_Window.FlagsSelectBuy[7].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[7].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[6])
                Garderobe_Window.FlagsSelectBuy[15].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[15].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[7])
                Garderobe_Window.FlagsSelectBuy[23].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[23].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[8])
                Garderobe_Window.FlagsSelectBuy[31].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[31].guiTexture.texture = this.ClosedFlag;
            if (AWE_trueGlobal.FlagStorePremium[9])
                Garderobe_Window.FlagsSelectBuy[39].guiTexture.texture = this.OpenedFlag;
            else
                Garderobe_Window.FlagsSelectBuy[39].guiTexture.texture = this.ClosedFlag;
        }
        // Hats and eyes use the OpenedDecor and ClosedDecor pair in both modes.
        for (int index = 0; index < 8; ++index)
        {
            if (AWE_trueGlobal.HatStore[index])
                Garderobe_Window.HatsSelectBuy[index].guiTexture.texture = this.OpenedDecor;
            else
                Garderobe_Window.HatsSelectBuy[index].guiTexture.texture = this.ClosedDecor;
        }
        for (int index = 0; index < 13; ++index)
        {
            if (AWE_trueGlobal.EyeStore[index])
                Garderobe_Window.EyesSelectBuy[index].guiTexture.texture = this.OpenedDecor;
            else
                Garderobe_Window.EyesSelectBuy[index].guiTexture.texture = this.ClosedDecor;
        }
    }

    /// <summary>
    /// Seeds the change cache so the first RefillStore does not treat the saved outfit as new, then
    /// fills the static slot arrays.
    /// </summary>
    private void Awake()
    {
        Garderobe_Window.WasCntry = AWE_trueGlobal.CountrySelectedTeam1;
        Garderobe_Window.WasHats = AWE_trueGlobal.hatSelectedTeam1;
        Garderobe_Window.WasEyes = AWE_trueGlobal.eyeSelectedTeam1;
        // Relies on child order: children 0 to 39 are flags, 40 to 47 are hats and 48 to 60 are
        // eyes. Children past 60 are ignored.
        for (int index = 0; index < 61; ++index)
        {
            if (index < 40)
                Garderobe_Window.FlagsSelectBuy[index] = this.transform.GetChild(index).GetComponent<AWE_guiProc_button>();
            else if (index < 48)
                Garderobe_Window.HatsSelectBuy[index - 40] = this.transform.GetChild(index).GetComponent<AWE_guiProc_button>();
            else
                Garderobe_Window.EyesSelectBuy[index - 48] = this.transform.GetChild(index).GetComponent<AWE_guiProc_button>();
        }
    }

    private void Update()
    {
        // The main wardrobe button is disabled while RotatableGuiItem.turnstart is set.
        if (RotatableGuiItem.turnstart)
            this.CallGarderobeMain.Enabled = false;
        else
            this.CallGarderobeMain.Enabled = true;
        // Tab buttons are polled even while the window is hidden.
        if (this.flag_action.Action)
            this.showcurrentint(0);
        if (this.hint_action.Action)
            this.showcurrentint(1);
        if (this.eye_action.Action)
            this.showcurrentint(2);
        // Item clicks and purchases are handled only while the window is open and neither the
        // unlock popup nor the no-money popup covers it.
        if (this.MySelf.isVisible && !this.showuigarderobe.isVisible && !this.nomoney.isVisible)
        {
            if (this.Close.Action)
                this.MySelf.SetVisible(false);
            // Each loop stops at the first pressed button, so one click per kind is handled per
            // frame.
            for (int index = 0; index < 40; ++index)
            {
                if (Garderobe_Window.FlagsSelectBuy[index].Action)
                {
                    Garderobe_Window.HatsOpen = -1;
                    Garderobe_Window.EyesOpen = -1;
                    AWE_trueGlobal.CountryFormView = -1;
                    // The selector copies the clicked flag image's layout so that it frames that
                    // flag.
                    this.Selector.alignHorizontal = this.flag_xxx[index].alignHorizontal;
                    this.Selector.YPercentOffset = this.flag_xxx[index].YPercentOffset;
                    this.Selector.PercentWidth = this.flag_xxx[index].PercentWidth;
                    this.Selector.PercentHeight = this.flag_xxx[index].PercentHeight;
                    this.Selector.SetVisible(true);
                    if (AWE.Freemium)
                    {
                        // Freemium mode: CountryFormView previews the clicked country even if it
                        // is locked. An owned flag becomes the selection and is saved under the
                        // key "Flag".
                        Garderobe_Window.CntryOpen = index % 8 * 5 + index / 8;
                        Debug.Log("_________________ CntryOpen=" + Garderobe_Window.CntryOpen + "__________ i=" + index);
                        AWE_trueGlobal.CountryFormView = Garderobe_Window.CntryOpen;
                        if (AWE_trueGlobal.FlagStoreFreemium[Garderobe_Window.CntryOpen])
                        {
                            AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                            Garderobe_Window.CntryOpen = -1;
                            this.BuyBtn.SetVisible(false);
                            this.BuyTxt.SetVisible(false);
                            this.BuyBtn_money.SetVisible(false);
                            this.BuyTxt_money.SetVisible(false);
                            this.BuyDescribe.SetVisible(false);
                            AWE.SAVE_int("Flag", AWE_trueGlobal.CountrySelectedTeam1);
                        }
                        else
                        {
                            // A locked flag opens the unlock popup instead, and CntryOpen stays
                            // set. The popup's buy choices come back through the isbuymoney and
                            // isbuystars flags handled below.
                            this.showuigarderobe.SetVisible(true);
                            uiwindowunlockgarderpbe.isshow = true;
                        }
                    }
                    else
                    {
                        Garderobe_Window.CntryOpen = index % 8 * 5 + index / 8;
                        // Premium mode: countries below 30 are always free, and 30 to 39 require
                        // FlagStorePremium[country - 30]. For example, button 15 gives country 31,
                        // which checks entry 1.
                        if (Garderobe_Window.CntryOpen < 30 || Garderobe_Window.CntryOpen >= 30 && AWE_trueGlobal.FlagStorePremium[Garderobe_Window.CntryOpen - 30])
                        {
                            AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                            Garderobe_Window.CntryOpen = -1;
                            this.BuyBtn.SetVisible(false);
                            this.BuyTxt.SetVisible(false);
                            this.BuyBtn_money.SetVisible(false);
                            this.BuyTxt_money.SetVisible(false);
                            this.BuyDescribe.SetVisible(false);
                            AWE.SAVE_int("Flag", AWE_trueGlobal.CountrySelectedTeam1);
                        }
                        else
                        {
                            this.BuyBtn.SetVisible(true);
                            this.BuyTxt.SetVisible(true);
                            this.BuyBtn_money.SetVisible(true);
                            this.BuyTxt_money.SetVisible(true);
                            // A positive money cost is shown as "-cost$". Any other value is
                            // printed followed by AWE_trueGlobal.Star. Both are appended to the
                            // text of slot 0.
                            if (AWE_trueGlobal.FlagsCostPremium_money[Garderobe_Window.CntryOpen] > 0)
                                this.BuyDescribe.TextLANG[AWE.LANG] = Garderobe_Window.FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.FlagsCostPremium_money[Garderobe_Window.CntryOpen] + "$";
                            else
                                this.BuyDescribe.TextLANG[AWE.LANG] = Garderobe_Window.FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.FlagsCostPremium_money[Garderobe_Window.CntryOpen].ToString() + AWE_trueGlobal.Star;
                            this.BuyDescribe.Refreh_Text_Lang();
                            this.BuyDescribe.SetVisible(true);
                        }
                    }
                    // Redraws the store so the preview and markers reflect the click; break then
                    // ends the flag loop.
                    this.RefillStore();
                    break;
                }
            }
            for (int index = 0; index < 8; ++index)
            {
                if (Garderobe_Window.HatsSelectBuy[index].Action)
                {
                    Garderobe_Window.CntryOpen = -1;
                    Garderobe_Window.EyesOpen = -1;
                    Garderobe_Window.HatsOpen = index;
                    Debug.Log("_________________ HatsOpen=" + Garderobe_Window.HatsOpen + "__________ i=" + index);
                    this.Selector.alignHorizontal = this.hint_xx_xx_xx[index].alignHorizontal;
                    // Hats and eyes place the selector 0.012 lower than the item image and at 80%
                    // of its height; for example, a height of 0.1 gives 0.08.
                    this.Selector.YPercentOffset = this.hint_xx_xx_xx[index].YPercentOffset + 0.012f;
                    this.Selector.PercentWidth = this.hint_xx_xx_xx[index].PercentWidth;
                    this.Selector.PercentHeight = this.hint_xx_xx_xx[index].PercentHeight * 0.8f;
                    this.Selector.SetVisible(true);
                    if (AWE_trueGlobal.HatStore[Garderobe_Window.HatsOpen])
                    {
                        // Clicking the hat that is already worn takes it off (-1), and RefillStore
                        // then hides the hat preview.
                        if (AWE_trueGlobal.hatSelectedTeam1 == Garderobe_Window.HatsOpen)
                            AWE_trueGlobal.hatSelectedTeam1 = -1;
                        else
                            AWE_trueGlobal.hatSelectedTeam1 = Garderobe_Window.HatsOpen;
                        Garderobe_Window.HatsOpen = -1;
                        AWE.SAVE_int("Hat", AWE_trueGlobal.hatSelectedTeam1);
                        this.BuyBtn.SetVisible(false);
                        this.BuyTxt.SetVisible(false);
                        this.BuyBtn_money.SetVisible(false);
                        this.BuyTxt_money.SetVisible(false);
                        this.BuyDescribe.SetVisible(false);
                    }
                    else
                    {
                        this.showuigarderobe.SetVisible(true);
                        uiwindowunlockgarderpbe.isshow = true;
                    }
                    this.RefillStore();
                    break;
                }
            }
            for (int index = 0; index < 13; ++index)
            {
                if (Garderobe_Window.EyesSelectBuy[index].Action)
                {
                    Garderobe_Window.CntryOpen = -1;
                    Garderobe_Window.EyesOpen = index;
                    Garderobe_Window.HatsOpen = -1;
                    Debug.Log("_________________ EyesOpen=" + Garderobe_Window.EyesOpen + "__________ i=" + index);
                    this.Selector.alignHorizontal = this.eye_xx_xx_xx[index].alignHorizontal;
                    this.Selector.YPercentOffset = this.eye_xx_xx_xx[index].YPercentOffset + 0.012f;
                    this.Selector.PercentWidth = this.eye_xx_xx_xx[index].PercentWidth;
                    this.Selector.PercentHeight = this.eye_xx_xx_xx[index].PercentHeight * 0.8f;
                    this.Selector.SetVisible(true);
                    if (AWE_trueGlobal.EyeStore[Garderobe_Window.EyesOpen])
                    {
                        // The stored eye value is one below the button index, so button 0 stores
                        // -1. RefillStore and the analytics call add 1 back.
                        AWE_trueGlobal.eyeSelectedTeam1 = Garderobe_Window.EyesOpen - 1;
                        Garderobe_Window.EyesOpen = -1;
                        this.BuyBtn.SetVisible(false);
                        this.BuyTxt.SetVisible(false);
                        this.BuyBtn_money.SetVisible(false);
                        this.BuyTxt_money.SetVisible(false);
                        this.BuyDescribe.SetVisible(false);
                        AWE.SAVE_int("Eye", AWE_trueGlobal.eyeSelectedTeam1);
                    }
                    else
                    {
                        this.showuigarderobe.SetVisible(true);
                        uiwindowunlockgarderpbe.isshow = true;
                    }
                    this.RefillStore();
                    break;
                }
            }
            // The popup's flag is cleared at once, so it triggers only one purchase. This block
            // charges through BuyBtn's cost arrays.
            if (this.BuyBtn.Action || uiwindowunlockgarderpbe.isbuymoney)
            {
                uiwindowunlockgarderpbe.isbuymoney = false;
                bool boughtWithMoney = false;
                if (!AWE.Freemium)
                {
                    if (Garderobe_Window.CntryOpen != -1)
                    {
                        // DecreaseModeny reports whether the charge succeeded. On failure the
                        // no-money popup appears and CntryOpen is kept, so the same item can be
                        // bought again later.
                        if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostPremium_money[Garderobe_Window.CntryOpen]))
                        {
                            // In premium mode only countries 30 and above can be pending, so
                            // subtracting 30 gives an index from 0 to 9.
                            AWE_trueGlobal.FlagStorePremium[Garderobe_Window.CntryOpen - 30] = true;
                            AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                            Garderobe_Window.CntryOpen = -1;
                            boughtWithMoney = true;
                        }
                        else
                            this.nomoney.SetVisible(true);
                    }
                }
                else if (Garderobe_Window.CntryOpen != -1)
                {
                    if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostFreemium[Garderobe_Window.CntryOpen]))
                    {
                        AWE_trueGlobal.FlagStoreFreemium[Garderobe_Window.CntryOpen] = true;
                        AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                        Garderobe_Window.CntryOpen = -1;
                        boughtWithMoney = true;
                        HeroCraft.SDK.ForwardClasses.Analytics.Track("Flag", "Country=" + AWE_trueGlobal.CountrySelectedTeam1);
                    }
                    else
                        this.nomoney.SetVisible(true);
                }
                if (Garderobe_Window.HatsOpen != -1)
                {
                    if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.HatsCost[Garderobe_Window.HatsOpen]))
                    {
                        AWE_trueGlobal.HatStore[Garderobe_Window.HatsOpen] = true;
                        AWE_trueGlobal.hatSelectedTeam1 = Garderobe_Window.HatsOpen;
                        Garderobe_Window.HatsOpen = -1;
                        boughtWithMoney = true;
                        HeroCraft.SDK.ForwardClasses.Analytics.Track("Head", "Head=" + AWE_trueGlobal.hatSelectedTeam1);
                    }
                    else
                        this.nomoney.SetVisible(true);
                }
                if (Garderobe_Window.EyesOpen != -1)
                {
                    // Eye costs are indexed one below the button index, while EyeStore uses the
                    // button index itself.
                    if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.EyesCost[Garderobe_Window.EyesOpen - 1]))
                    {
                        AWE_trueGlobal.EyeStore[Garderobe_Window.EyesOpen] = true;
                        AWE_trueGlobal.eyeSelectedTeam1 = Garderobe_Window.EyesOpen - 1;
                        Garderobe_Window.EyesOpen = -1;
                        boughtWithMoney = true;
                        HeroCraft.SDK.ForwardClasses.Analytics.Track("Eyes", "Eyes=" + (AWE_trueGlobal.eyeSelectedTeam1 + 1));
                    }
                    else
                        this.nomoney.SetVisible(true);
                }
                // After a successful purchase the store is redrawn, the buy panel is hidden and
                // the game state is saved through A_menu_map.SAVE.
                if (boughtWithMoney)
                {
                    this.RefillStore();
                    this.BuyBtn.SetVisible(false);
                    this.BuyTxt.SetVisible(false);
                    this.BuyBtn_money.SetVisible(false);
                    this.BuyTxt_money.SetVisible(false);
                    this.BuyDescribe.SetVisible(false);
                    A_menu_map.SAVE();
                }
            }
            // The BuyBtn_money path runs in the same frame after the BuyBtn path. If that path
            // already bought the item, the pending index is -1 here and nothing is charged twice.
            if (!this.BuyBtn_money.Action && !uiwindowunlockgarderpbe.isbuystars)
                return;
            uiwindowunlockgarderpbe.isbuystars = false;
            bool boughtWithStars = false;
            if (!AWE.Freemium)
            {
                if (Garderobe_Window.CntryOpen != -1)
                {
                    // This path charges FlagsCostPremium_stars for flags in both modes, and the
                    // _stars arrays for hats and eyes.
                    if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostPremium_stars[Garderobe_Window.CntryOpen]))
                    {
                        AWE_trueGlobal.FlagStorePremium[Garderobe_Window.CntryOpen - 30] = true;
                        AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                        Garderobe_Window.CntryOpen = -1;
                        boughtWithStars = true;
                    }
                    else
                        this.nomoney.SetVisible(true);
                }
            }
            else if (Garderobe_Window.CntryOpen != -1)
            {
                if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostPremium_stars[Garderobe_Window.CntryOpen]))
                {
                    AWE_trueGlobal.FlagStoreFreemium[Garderobe_Window.CntryOpen] = true;
                    AWE_trueGlobal.CountrySelectedTeam1 = Garderobe_Window.CntryOpen;
                    Garderobe_Window.CntryOpen = -1;
                    boughtWithStars = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Flag", "Country=" + AWE_trueGlobal.CountrySelectedTeam1);
                }
                else
                    this.nomoney.SetVisible(true);
            }
            if (Garderobe_Window.HatsOpen != -1)
            {
                if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.HatsCost_stars[Garderobe_Window.HatsOpen]))
                {
                    AWE_trueGlobal.HatStore[Garderobe_Window.HatsOpen] = true;
                    AWE_trueGlobal.hatSelectedTeam1 = Garderobe_Window.HatsOpen;
                    Garderobe_Window.HatsOpen = -1;
                    boughtWithStars = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Head", "Head=" + AWE_trueGlobal.hatSelectedTeam1);
                }
                else
                    this.nomoney.SetVisible(true);
            }
            if (Garderobe_Window.EyesOpen != -1)
            {
                if (this.MapMenuLink.DecreaseModeny(AWE_trueGlobal.EyesCost_stars[Garderobe_Window.EyesOpen - 1]))
                {
                    AWE_trueGlobal.EyeStore[Garderobe_Window.EyesOpen] = true;
                    AWE_trueGlobal.eyeSelectedTeam1 = Garderobe_Window.EyesOpen - 1;
                    Garderobe_Window.EyesOpen = -1;
                    boughtWithStars = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Eyes", "Eyes=" + (AWE_trueGlobal.eyeSelectedTeam1 + 1));
                }
                else
                    this.nomoney.SetVisible(true);
            }
            // Nothing to refresh or save unless something was bought.
            if (!boughtWithStars)
                return;
            this.RefillStore();
            this.BuyBtn.SetVisible(false);
            this.BuyTxt.SetVisible(false);
            this.BuyBtn_money.SetVisible(false);
            this.BuyTxt_money.SetVisible(false);
            this.BuyDescribe.SetVisible(false);
            A_menu_map.SAVE();
        }
        else
        {
            // This branch also runs while the window is open but a popup covers it. The preview is
            // then cleared, and ShowGarderobe returns at once because the window is already
            // visible.
            AWE_trueGlobal.CountryFormView = -1;
            // The window opens from either call button, but only while showmission is hidden.
            if (!(this.CallGarderobeMain.Action || this.CallGarderobeFromStore.Action) || this.showmission.isVisible)
                return;
            this.ShowGarderobe();
        }
    }
}
