// Levels 0 (logos), 1 (main menu) and 4 (credits) as the example builds them, driven through AWE's pointer input.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static T Get<T>(string name) where T : Component => Play.Find(name).GetComponent<T>();

    // Press for one frame, release for one, then one more frame: the button's Action after each.
    static bool[] PressRelease(AWE_guiProc_button b)
    {
        // Button positions are in screen fractions, so they are scaled by the screen size to give
        // pixel coordinates.
        var p = b.transform.position;
        var seen = new List<bool>();
        // Press, release, idle: an active button reads false, true, false, which means Action
        // fires on the release frame and lasts only that one frame.
        foreach (bool held in new[] { true, false, false })
        {
            Input.SetPointer(p.x * Screen.width, p.y * Screen.height, held);
            Engine.Frame();
            seen.Add(b.Action);
        }
        return seen.ToArray();
    }

    [Fact]
    public void LogosRunThenTheMainMenuLoads()
    {
        Play.Level(0);
        Play.Seconds(2);
        Assert.True(Get<AWE_gui>("Logo3").Visible);
        // By two seconds Logo1 has already been destroyed.
        Assert.Null(Play.Find("Logo1"));
        // Fourteen seconds in all reach the end of the logo sequence.
        Play.Seconds(12);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Play.Find<A_MainMenuProc>());
        // A single AWE instance exists after the level change, not one per scene.
        Assert.Single(Object.FindObjectsOfType(typeof(AWE)));
        Play.NoErrors();
    }

    [Fact]
    public void AClickSkipsTheLogoShowing()
    {
        Play.Level(0);
        Play.Seconds(1.5f);
        var logo3 = Get<AWE_gui>("Logo3");
        Assert.True(logo3.Visible);
        Play.ClickAt(500, 400);
        // 0.6 seconds lets Logo3 hide and Logo4 show after the click.
        Play.Seconds(0.6f);
        Assert.False(logo3.Visible);
        Assert.True(Get<AWE_gui>("Logo4").Visible);
        Play.NoErrors();
    }

    [Fact]
    public void AButtonGivesItsActionForOneFrameOnlyWhenVisibleAndEnabled()
    {
        Play.Level(1);
        var menu = Play.Find<A_MainMenuProc>();
        Assert.Equal(new[] { false, true, false }, PressRelease(menu.PlayButton));
        Assert.True(A_MainMenuProc.PlayChosemode);
        Assert.True(menu.ChooseModeWindow.isVisible);

        // The main window is hidden now: its Credits button gives nothing.
        Assert.Equal(new[] { false, false, false }, PressRelease(menu.CreditsButton));
        // A disabled one neither.
        menu.QuickMatchButton.Enabled = false;
        Assert.Equal(new[] { false, false, false }, PressRelease(menu.QuickMatchButton));
        // Two more frames show that no level loads, and MapMenuMode stays 0.
        Play.Frames(2);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, AWE_trueGlobal.MapMenuMode);
        Play.NoErrors();
    }

    [Fact]
    public void ChoosingAModeSetsMapMenuModeAndLoadsTheMap()
    {
        Play.Level(1);
        var menu = Play.Find<A_MainMenuProc>();
        Play.Click(menu.PlayButton);
        Play.Click(menu.BackButton);
        Assert.False(A_MainMenuProc.PlayChosemode);
        Assert.True(menu.MainWindow.isVisible);
        Play.Click(menu.PlayButton);
        Play.Click(menu.QuickMatchButton);
        Play.Frames(1);
        Assert.Equal(1, AWE_trueGlobal.MapMenuMode);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, AWE.RenderMode);
        Play.NoErrors();
    }

    [Fact]
    public void TheCreditsScrollAndAClickReturnsToTheMenu()
    {
        Play.Level(1);
        Play.Click(Play.Find<A_MainMenuProc>().CreditsButton);
        Play.Frames(1);
        Assert.Equal(4, Application.loadedLevel);
        var line = Get<AWE_guiProcText>("Line0");
        float start = line.alignVertical;
        Play.Seconds(2);
        // Scrolling runs at 0.25 screen heights per second: two seconds move the roll by 0.5.
        Assert.Equal(start + 0.5f, line.alignVertical, 2);
        Assert.Equal("FootLOL", line.guiText.text);

        // A drag scrubs the roll (half speed plus the pointer's way) and does not leave.
        start = line.alignVertical;
        // Five moves 48 px apart, from 300 to 492: a 192 px drag over five held frames.
        for (int y = 300; y <= 492; y += 48)
        {
            Input.SetPointer(500, y, true);
            Engine.Frame();
        }
        Input.SetPointer(500, 492, false);
        Engine.Frame();
        Play.Frames(1);
        Assert.Equal(4, Application.loadedLevel);
        // Worked case: 192 / 768 is the drag in screen heights, 0.25 * 7 / 30 is seven frames of
        // normal scroll at 30 frames a second, and 0.125 * 5 / 30 takes back half that speed for
        // the five held frames.
        Assert.Equal(start + 192f / 768 + 0.25f * 7 / 30 - 0.125f * 5 / 30, line.alignVertical, 3);

        Play.ClickAt(500, 400);
        Play.Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Play.NoErrors();
    }

    [Fact]
    public void TheCreditsEndByThemselvesAfterTheLastLine()
    {
        Play.Level(4);
        var credits = Play.Find<AWE_cast>().Credits;
        var texts = new HashSet<string>();   // the texts seen on screen
        // 900 frames is thirty seconds at 30 frames a second; the loop stops early once the level
        // changes.
        for (int f = 0; f < 30 * 30 && Application.loadedLevel == 4; f++)
        {
            foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)))
                if (t.transform.position.y > 0 && t.transform.position.y < 1) texts.Add(t.text);
            Engine.Frame();
        }
        Assert.Equal(1, Application.loadedLevel);
        // Entries that start with underscores appear on screen without them.
        foreach (var c in credits) Assert.Contains(c.TrimStart('_'), texts);
        Play.NoErrors();
    }

    [Fact]
    public void OptionsMuteTogglesTheVolumeAndAVolumeBarSetsIt()
    {
        Play.Level(1);
        var menu = Play.Find<A_MainMenuProc>();
        var options = Play.Find<INGAME_OPTIONS>();
        Play.Click(menu.OptionsButton);
        Assert.True(menu.OptionsWindow.isVisible);

        Play.Click(options.Vol[3]);
        // Bar 3 sets the volume to 0.432.
        Assert.Equal(0.432f, AWE.Volume, 4);
        Play.Frames(1);
        // Bars 0 to 3 are lit, and every bar above is dark.
        for (int i = 0; i < options.Vol.Length; i++) Assert.Equal(i <= 3, options.Vol[i].State);

        Play.Click(options._Opt_Mute);
        Assert.Equal(0f, AWE.Volume);
        // Muting also silences the listener.
        Assert.Equal(0f, AudioListener.volume);
        Play.Frames(1);
        Assert.False(options._Opt_Mute.State);
        Play.Click(options._Opt_Mute);
        Assert.Equal(0.432f, AWE.Volume, 4);
        // Unmuting restores 0.432 and stores it in the Volume preference.
        Assert.Equal(0.432f, PlayerPrefs.GetFloat("Volume"), 4);

        // The top bar lights every bar, itself too; the listener stays at full volume.
        Play.Click(options.Vol[7]);
        Play.Frames(1);
        Assert.All(options.Vol, b => Assert.True(b.State));
        Assert.Equal(1f, AudioListener.volume);
        Play.NoErrors();
    }

    [Fact]
    public void ASavedProfileIsRestoredWhenTheMenuStartsAgain()
    {
        Play.Level(1);
        AWE_trueGlobal.Money = 4321;
        AWE_trueGlobal.MoneyStars = 77;
        AWE_trueGlobal.LevelsGRID[5] = 3;
        AWE_trueGlobal.ProfileOpenedAbilities[9] = true;
        AWE_trueGlobal.HatStore[2] = true;
        AWE_trueGlobal.CountrySelectedTeam1 = 12;
        AWE_trueGlobal.OpenedAbilPoints = 5;
        AWE_trueGlobal.Name = "Daisy";
        AWE.SetGlobalVolume(0.25f);
        A_menu_map.SAVE();
        // The saved file is kept as text so the next load can be given exactly what this run
        // wrote.
        string saved = File.ReadAllText(PlayerPrefs.FilePath);

        // A fresh start: statics back at their first values, PlayerPrefs read from the file the last run wrote.
        Play.Level(1, () =>
        {
            Directory.CreateDirectory(PlayerPrefs.Folder);
            File.WriteAllText(PlayerPrefs.FilePath, saved);
            PlayerPrefs.Folder = PlayerPrefs.Folder;
        });
        Assert.Equal(4321, AWE_trueGlobal.Money);
        Assert.Equal(77, AWE_trueGlobal.MoneyStars);
        Assert.Equal(3, AWE_trueGlobal.LevelsGRID[5]);
        Assert.True(AWE_trueGlobal.ProfileOpenedAbilities[9]);
        Assert.True(AWE_trueGlobal.HatStore[2]);
        Assert.Equal(12, AWE_trueGlobal.CountrySelectedTeam1);
        Assert.Equal(5, AWE_trueGlobal.OpenedAbilPoints);
        Assert.Equal(2, AWE_trueGlobal.CurrentAbilPoints);
        Assert.Equal("Daisy", AWE_trueGlobal.Name);
        Assert.Equal(0.25f, AWE.Volume);
        Play.NoErrors();
    }
}
