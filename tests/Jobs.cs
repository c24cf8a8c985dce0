/*
 * End-to-end checks of the game's scenes: each fact starts the game through Host.Launch, plays
 * taps, slides and waits as step strings through Do, and reads back the shown texts, sprites,
 * skulls, prefs and the state of the engine and service classes. Facts that set no Money pref see
 * 150 skulls at launch, and every later amount they assert follows from that by the costs and
 * prizes traced below. Store payments go through only after IAPButton.Pay, and the rewarded video
 * pays RewardBasedVideoAd.reward, 50 skulls. Facts that relaunch check what outlasts a second
 * Host.Launch.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Jobs : Play
{
    /// <summary>
    /// Folder name of the safe rituals, as it appears in the resource paths under Ритуалы that the
    /// facts read; it is passed to Ritual.
    /// </summary>
    static readonly string Safe = "безопасные";

    /// <summary>
    /// Opens the named ritual from the safe category and closes both windows, back to the main
    /// screen; for a closed ritual the OK step pays its cost, 50 skulls (150 to 100 in
    /// SkullsAreKeptBetweenLaunches).
    /// </summary>
    static void OpenRitual(string name)
    {
        Do("tap RitualsButton", "tap SafeCategory", "tap " + name, "tap OK", "tap CloseSafe", "tap CloseRituals");
    }

    [Fact]
    public void LaunchLoadsTheMainSceneAndAsksTheLanguageOnlyAtTheFirstLaunch()
    {
        // Load clears every pref held in memory and reads back only what the file holds, so this
        // launch asks the language; the second launch keeps the choice made by tapping English.
        PlayerPrefs.Load(prefs);
        Host.Launch();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shows("LanguageChoice"));
        Assert.False(Shows("GMShop"));
        Do("tap English");
        Assert.False(Shows("LanguageChoice"));
        Host.Launch();
        Assert.False(Shows("LanguageChoice"));
    }

    [Fact]
    public void EveryTextFollowsTheLanguage()
    {
        Host.Launch();
        Assert.Equal("Rituals", Label("RitualsButton"));
        Do("tap SettingsButton", "tap NextLanguage");
        Assert.Equal("日本", Text("Language"));
        Assert.Equal(Lines("Lenguage/jpn")[2], Text("GMOptions/Title"));
        Assert.Equal("負", Text("Filter"));
        string name = Ritual(Safe, 0, 2);
        Assert.Equal("CloseMonster(Clone): " + name, Grid("SafeGrid")[0]);
        Do("tap CloseOptions");
        OpenRitual(name);
        // OpenRitual closed the windows, so the ritual is reached again to read its description in
        // Japanese.
        Do("tap RitualsButton", "tap SafeCategory", "tap " + name);
        Assert.Equal(Lines("Ритуалы/безопасные/Candle/Jpn")[0], Text("DescriptionMonsters/Text").Trim());
        // The spirit box panel is switched on directly, since its button first asks for the full
        // version; after 45 seconds of power it shows a word from the Japanese list.
        Find("GMSpBox").SetActive(true);
        Do("tap Power", "wait 45");
        Assert.Contains(Text("Word"), Lines("Lenguage/Jap_words"));
    }

    [Fact]
    public void SkullsAreKeptBetweenLaunches()
    {
        PlayerPrefs.Load(prefs);
        Host.Launch();
        Do("tap English");
        // 150 at the first launch, 100 after opening one closed ritual; Save then Load acts as
        // quitting and restarting, so the money, the language and the opened ritual must all come
        // back from the file.
        Assert.Equal("150", Skulls());
        OpenRitual(Ritual(Safe, 0, 1));
        Assert.Equal("100", Skulls());
        PlayerPrefs.Save();
        PlayerPrefs.Load(prefs);
        Host.Launch();
        Assert.Equal("100", Skulls());
        Assert.Equal("Rituals", Label("RitualsButton"));
        Assert.Equal("OpenMonster(Clone): " + Ritual(Safe, 0, 1), Grid("SafeGrid")[0]);
    }

    [Fact]
    public void AClosedRitualIsOpenedForItsCostAndShowsItsDescription()
    {
        Host.Launch();
        // Entries per category: 20 safe, 20 dangerous and 3 deadly.
        Assert.Equal(new[] { 20, 20, 3 }, new[] { "SafeGrid", "DangerousGrid", "DeadlyGrid" }.Select(g => Grid(g).Length));
        string name = Ritual(Safe, 3, 1);
        Do("tap RitualsButton", "tap SafeCategory", "tap " + name);
        Assert.Equal("OPEN RITUAL\n<<" + name + ">>?", Text("OpenRitual/Name"));
        Assert.Equal("50", Text("OpenRitual/Cost"));
        Do("tap OK");
        // 150 skulls cover the cost of 50, so no message appears; the opened ritual is listed last
        // in the grid, and after a relaunch it is back at index 3.
        Assert.False(Shows("GlobalMessage"));
        Assert.Equal("OpenMonster(Clone): " + name, Grid("SafeGrid").Last());
        Do("tap " + name);
        Assert.Equal(name, Text("DescriptionMonsters/Name"));
        Assert.Equal(Lines("Ритуалы/безопасные/Bell/Eng")[0], Text("DescriptionMonsters/Text").Trim());
        // Resources.Load names a sprite by the path it was loaded from, so the picture is checked
        // by its resource path.
        Assert.Equal("Ритуалы/безопасные/Bell/Большая фотка", Sprite("DescriptionMonsters/Picture"));
        Do("tap CloseDescription");
        Assert.False(Shows("DescriptionMonsters"));
        Host.Launch();
        Assert.Equal("OpenMonster(Clone): " + name, Grid("SafeGrid")[3]);
    }

    [Fact]
    public void TheDangerousCategoryIsBoughtOutOfTurnAndTheDeadlyOneNeedsTheFullVersion()
    {
        // With 600 skulls, buying the dangerous category leaves 100, so it costs 500; the deadly
        // category stays behind the full version whatever the money.
        PlayerPrefs.SetInt("Money", 600);
        Host.Launch();
        Do("tap RitualsButton", "tap DangerousCategory");
        Assert.True(Shows("DangerousLocked"));
        Assert.False(Shows("DangerousRituals"));
        Do("tap BuyDangerous", "tap DangerousCategory");
        Assert.True(Shows("DangerousRituals"));
        Assert.Equal("100", Skulls());
        Do("tap DeadlyCategory");
        Assert.True(Shows("DeadlyFullVersion"));
        Assert.False(Shows("DeadlyRituals"));
    }

    [Fact]
    public void TheFiltersCycleWithTheirNames()
    {
        Host.Launch();
        Do("tap SettingsButton");
        Assert.Equal("Negative", Text("Filter"));
        Assert.True(Shows("Negative"));
        Do("tap NextFilter");
        Assert.Equal("Thermal camera", Text("Filter"));
        // The thermal filter switches the CameraEffect on; night vision switches it off again and
        // sets the RawImage's red channel to 0.
        Assert.True(Get<CameraEffect>().m_Enable);
        Assert.False(Shows("Negative"));
        Do("tap NextFilter");
        Assert.Equal("Night vision", Text("Filter"));
        Assert.False(Get<CameraEffect>().m_Enable);
        Assert.Equal(0, Get<RawImage>().color.r);
        Do("tap NextFilter");
        Assert.Equal("Negative", Text("Filter"));
        Assert.True(Shows("Negative"));
    }

    [Fact]
    public void SettingsSetTheVolumeAndTheMusicAndOpenTheProPanel()
    {
        Host.Launch();
        AudioSource music = Find("Main Camera/Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // A slide to 0.3 reads 30% and sets the Flash sound's volume; after the relaunch the Click
        // sound also has 0.3 and the music stays off, so both outlast the relaunch.
        Do("tap SettingsButton", "slide Volume 0.3");
        Assert.Equal("30%", Text("VolumePercent"));
        Assert.Equal(0.3f, Get<Options>().Flash.volume, 3);
        Do("tap Music", "wait 1");
        Assert.False(music.isPlaying);
        Assert.Equal("Настройки/dlya_pipki_krasn", Sprite("GMOptions/Music"));
        Do("tap Premium");
        Assert.True(Shows("BuyPro"));
        Host.Launch();
        Assert.False(Find("Main Camera/Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.3f, Get<Options>().Click.volume, 3);
    }

    [Fact]
    public void TheShopSellsOnlyWhatTheStorePaysFor()
    {
        Host.Launch();
        // IAPButton answers unpaid unless Pay was called for that product, so 250 leaves 150
        // skulls and logs the failure, while 5000 after Pay gives 150 + 5000 = 5150.
        Do("tap ShopButton", "tap 250");
        Assert.Equal("150", Skulls());
        Assert.Contains("Purchase of 250 failed", Printed);
        IAPButton.Pay("5000");
        Do("tap 5000");
        Assert.Equal("5150", Skulls());
        IAPButton.Pay("noads");
        IAPButton.Pay("x2");
        // Each Pay lets one purchase through; after both, the two buttons are disabled and the X2
        // pref is 1.
        Do("tap Buynoads", "tap Buyx2");
        Assert.False(Find("Buynoads").GetComponent<Button>().interactable);
        Assert.False(Find("Buyx2").GetComponent<Button>().interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("X2"));
        Do("tap CloseShop", "tap SettingsButton", "tap Premium", "tap BuyPremium");
        // The pro version's store page goes through Application.OpenURL, which prints it.
        Assert.Contains("Opens market://details?id=com.NorreRel.ScreamerPro", Printed);
    }

    [Fact]
    public void TheRoulettePaysTheSectorItLandsOn()
    {
        Host.Launch();
        // A spin takes 20 of the 150 skulls; the 8-second wait lets the wheel stop.
        Do("tap RouletteButton", "tap Spin");
        Assert.Equal("130", Skulls());
        Do("wait 8");
        Koleso koleso = Get<Koleso>();
        float angle = Find("Wheel").transform.eulerAngles.z;
        // The won sector is the one whose angle lies within 1 degree of the wheel's z angle,
        // compared by IEEE remainder so that wrap-around counts: 359.5 against 0.2 gives 359.3,
        // remainder -0.7. Its prize must be shown and added to the 130.
        int won = (int)koleso.AllAngleWinSkulls[koleso.AllAngle.FindIndex(a => Math.Abs(Math.IEEERemainder(a - angle, 360)) < 1)];
        Assert.True(Shows("RouletteWin"));
        Assert.Equal(won.ToString(), Text("Won"));
        Assert.Equal((130 + won).ToString(), Skulls());
    }

    [Fact]
    public void TheSpiritBoxNeedsTheFullVersionAndBehindItSpeaks()
    {
        Host.Launch();
        Do("tap SpiritBoxButton");
        Assert.True(Shows("SpiritBoxFullVersion"));
        Assert.False(Shows("GMSpBox"));
        Do("tap CloseMessage");
        // Past the full-version message, the panel and its box are switched on by hand to test the
        // device itself.
        Find("GMSpBox").SetActive(true);
        Find("GMSpBox/Box").SetActive(true);
        Do("tap Power");
        Assert.True(Shows("Screen"));
        Assert.True(Shows("Lamp"));
        string fm = Text("FM");
        Do("wait 1");
        // The FM reading changes within a second of power; 45 seconds later a word from the
        // English list is shown.
        Assert.NotEqual(fm, Text("FM"));
        Do("wait 45");
        Assert.Contains(Text("Word"), Lines("Lenguage/Eng_words"));
        AudioSource source = Find("Box").GetComponent<AudioSource>();
        Do("tap SoundButton", "slide BoxVolume 0.7");
        // The sound toggle starts the box's audio and swaps its sprite; powering off stops the
        // audio and hides the screen.
        Assert.True(source.isPlaying);
        Assert.Equal("Spirit box/аудио оф", Sprite("SoundButton"));
        Assert.Equal(0.7f, source.volume, 3);
        Do("tap Power");
        Assert.False(source.isPlaying);
        Assert.False(Shows("Screen"));
    }

    [Fact]
    public void AdsShowOnTimeAndOnClosingTheRitualsAndTheVideoPays()
    {
        Host.Launch();
        Do("tap RitualsButton", "tap CloseRituals");
        // Closing the rituals window shows one interstitial, and waiting 301 seconds shows a
        // second, so ads also come on a timer.
        Assert.Equal(1, Count("HandleInterstitialOpened"));
        Do("wait 301");
        Assert.Equal(2, Count("HandleInterstitialOpened"));
        Do("tap GetPrize");
        Assert.True(Shows("PrizeOffer"));
        // Watching the video adds the 50-skull reward: 150 + 50 = 200.
        Do("tap Watch");
        Assert.Equal("200", Skulls());
        Assert.False(Shows("GlobalMessage"));
    }

    [Fact]
    public void TheProgressIsSavedToTheCloudAndLoadedBackAtTheNextLaunch()
    {
        PlayerPrefs.SetInt("Money", 500);
        Host.Launch();
        Do("tap SettingsButton");
        // Load stays disabled until sign-in, and again after SignOut.
        Assert.False(Find("Load").GetComponent<Button>().interactable);
        Do("tap SignIn", "tap Load");
        Assert.Equal("Сохранений нет", Text("Cloud/Title"));
        Do("tap OK", "tap CloseOptions");
        OpenRitual(Ritual(Safe, 0, 1));
        // Opening one ritual leaves 500 - 50 = 450; the first Save writes with no Cloud window,
        // and the second finds that save and asks to overwrite it, showing its content.
        Do("tap SettingsButton", "tap Save");
        Assert.False(Shows("Cloud"));
        Do("tap Save");
        Assert.Equal("Перезаписать файл?", Text("Cloud/Title"));
        Assert.Contains("Skulls = 450\n", Text("Cloud/Content"));
        Do("tap OK");
        // After the relaunch a second ritual leaves 400; the overwrite is turned down, and Load
        // brings back the cloud copy: 450 skulls, with only the first ritual open.
        Host.Launch();
        OpenRitual(Ritual(Safe, 1, 1));
        Assert.Equal("400", Skulls());
        Do("tap SettingsButton", "tap SignIn", "tap Save");
        Assert.Equal("Перезаписать файл?", Text("Cloud/Title"));
        Assert.Contains("Skulls = 450\n", Text("Cloud/Content"));
        Do("tap CloseMessage", "tap Load");
        Assert.Equal("Загрузить прогресс?", Text("Cloud/Title"));
        Do("tap OK");
        Assert.Equal("450", Skulls());
        Assert.Equal(1, PlayerPrefs.GetInt("Light"));
        string[] grid = Grid("SafeGrid");
        Assert.Equal("OpenMonster(Clone): " + Ritual(Safe, 0, 1), grid[0]);
        Assert.Equal("CloseMonster(Clone): " + Ritual(Safe, 1, 1), grid[1]);
        Do("tap SignOut");
        Assert.False(Find("Load").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheRadarPingsWhenTheFlashMeetsASpirit()
    {
        Host.Launch();
        // The radar's ping is the Flash sound, silent until the sweep step.
        Assert.False(Get<Options>().Flash.isPlaying);
        Do("sweep");
        Assert.True(Get<Options>().Flash.isPlaying);
    }

    [Fact]
    public void TheFlashlightButtonToggles()
    {
        Host.Launch();
        Do("tap FlashLight");
        // Each tap swaps the button between the two flashlight sprites.
        Assert.Equal("Настройки/FLESh2", Sprite("FlashLight"));
        Do("tap FlashLight");
        Assert.Equal("Настройки/FLESh", Sprite("FlashLight"));
    }

    [Fact]
    public void AnOpenWindowPausesTheGameAndClosingResumesIt()
    {
        Host.Launch();
        // Each triple is the button that opens a window, the window itself and the button that
        // closes it; the spirit box entry opens its full-version message. An open window must set
        // timeScale to 0, and closing it must set 1.
        foreach (string[] w in new[] { new[] { "SettingsButton", "GMOptions", "CloseOptions" }, new[] { "ShopButton", "GMShop", "CloseShop" },
            new[] { "RitualsButton", "Rituals", "CloseRituals" }, new[] { "RouletteButton", "Ruletka", "CloseRoulette" }, new[] { "SpiritBoxButton", "SpiritBoxFullVersion", "CloseMessage" } })
        {
            Do("tap " + w[0]);
            Assert.True(Shows(w[1]));
            Assert.Equal(0, Time.timeScale);
            Do("tap " + w[2]);
            Assert.False(Shows(w[1]));
            Assert.Equal(1, Time.timeScale);
        }
    }
}
