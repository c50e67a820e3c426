using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void MenuStartStoresTrueUnlessFalseAndSoundOffSilencesPlayClick()
    {
        PlayerPrefs.SetString("MusicOn", "yes");
        PlayerPrefs.SetString("SoundOn", "False");
        Open("menu");
        // Any stored value other than "False" is rewritten as "True".
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        // With sound off, Play loads the level without a click.
        Do("tap 200 340");
        Assert.Equal(new[] { "load level demo6" }, Host.Effects);
    }

    [Fact]
    public void MenuSettingsDialogFlipsPrefsMusicOffMutesAndPlayClicks()
    {
        Open("menu");
        Do("tap 200 450", "tap 550 420", "wait 0");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal(1, Count("audio paused"));
        Assert.False(GameObject.Find("Menu").GetComponent<AudioSource>().enabled);
        Do("tap 550 420", "tap 740 420", "wait 0");
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Do("tap 740 420", "tap 920 245", "wait 0");
        // On the 1280×720 screen this rect is 0.12, 0.43, 0.18 and 0.1 of the screen's width and
        // height.
        Assert.True(Drew("button (153.6, 309.6, 230.4, 72) style1"));
        Do("tap 200 340");
        // Sound is back on, so Play clicks once before loading.
        Assert.Equal(1, Count("play buttonClick at volume scale 2"));
        Assert.Equal(1, Count("load level demo6"));
    }

    [Fact]
    public void MenuEscapeOpensQuitPromptWhoseButtonsGoBackAndQuit()
    {
        Open("menu");
        Do("key Escape", "wait 0");
        // 0.25, 0.3, 0.5 and about 0.421 of the 1280×720 screen.
        Assert.True(Drew("texture (320, 216, 640, 303.12) texQuit"));
        Do("tap 870 465", "wait 0");
        Assert.False(Menu.isQuit);
        Do("key Escape", "tap 380 465");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void Menu1PlayMoreGamesAndShare()
    {
        Open("menu1");
        Do("tap 200 320", "tap 200 420", "tap 200 200");
        Assert.Equal(1, Count("open URL https://play.google.com/store/apps/developer?id=QuadeTix+Studios"));
        Assert.Equal(2, Host.Effects.FindAll(e => e.StartsWith("open URL")).Count);
        // After the two URL opens, Play shows the activity indicator and then loads level 1.
        Assert.Equal(new[] { "activity indicator Large", "load level 1" }, Host.Effects.GetRange(2, 2));
    }

    [Fact]
    public void Menu1MoreGamesOpensNoUrlInWindowsEditor()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        Open("menu1");
        Do("tap 200 320");
        // In the Windows editor, More Games opens no URL.
        Assert.DoesNotContain(Host.Effects, e => e.StartsWith("open URL"));
    }

    [Fact]
    public void Menu1EscapeTogglesQuitDialog()
    {
        Open("menu1");
        Do("key Escape", "wait 0");
        Assert.True(Drew("texture (256, 144, 768, 432) texQuit"));
        Do("key Escape", "wait 0");
        Assert.False(Drew("texture (256, 144, 768, 432) texQuit"));
        Do("key Escape", "tap 880 520");
        Assert.False(Menu1.isQuit);
        Do("key Escape", "tap 400 520");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void Menu1SettingsPanelFlipsPrefsClicksWhenSwitchingOnAndDrivesVolume()
    {
        Open("menu1");
        Do("set Menu1.settingNew true", "tap 800 240", "wait 0");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        // Listener volume follows MusicOn: 0 when off, 1 when on.
        Assert.Equal(0f, AudioListener.volume);
        Do("tap 800 240", "tap 800 450", "tap 800 450", "wait 0");
        // Of the four flips, only the two that switch music and sound back on click.
        Assert.Equal(2, Count("play buttonClick at volume scale 2"));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(1f, AudioListener.volume);
        // This tap closes the settings panel.
        Do("tap 1180 90");
        Assert.False(GameObject.Find("Menu1").GetComponent<Menu1>().settingNew);
    }

    [Fact]
    public void Menu2HelpCloseDialogSettingsQuitDialogMoreGamesAndPlay()
    {
        Open("menu2");
        Do("tap 60 60", "wait 0");
        Assert.True(Drew("texture (0, 0, 1280, 720) helpImg"));
        Do("tap 1180 50", "tap 960 170", "wait 0");
        Assert.False(Drew("button (934.4, 151.2, 51.2, 43.2) style0"));
        Assert.True(Drew("button (1139.2, 21.6, 115.2, 93.6) style2"));
        Do("tap 1180 60", "wait 0");
        Assert.True(Drew("texture (192, 72, 896, 504) soundDialogue"));
        Do("tap 800 240", "tap 1010 140", "key Escape", "tap 940 470", "tap 600 540", "tap 600 420");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.False(Menu2.isQuit);
        Assert.Equal(1, Count("open URL https://play.google.com/store/apps/developer?id=QuadeTix+Studios"));
        Assert.Equal(1, Count("load level 1"));
    }

    [Fact]
    public void Menu4PanelQuitDialogMoreGamesAndPlay()
    {
        Open("menu4");
        Do("set Menu4.settingNew true", "tap 800 240", "tap 1180 90", "key Escape", "tap 940 470", "tap 600 540", "tap 600 420");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.False(Menu4.isQuit);
        Assert.Equal(1, Count("open URL https://play.google.com/store/apps/developer?id=QuadeTix+Studios"));
        // Play shows the activity indicator and then loads level 1, as the last two effects.
        Assert.Equal(new[] { "activity indicator Large", "load level 1" }, Host.Effects.GetRange(Host.Effects.Count - 2, 2));
    }

    [Fact]
    public void OverlaySettingsOpensSoundDialogThatFlipsPrefsAndCloses()
    {
        Open("overlay");
        Do("tap 1100 60", "wait 0");
        Assert.True(Menu1.isQuit);
        Assert.True(Drew("texture (365.71, 180, 640, 360) soundDialogue"));
        Do("tap 850 400", "tap 500 400", "tap 1100 60");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.False(GameObject.Find("SettingsOverlay").GetComponent<SettingsOverlay>().issetting);
    }
}
