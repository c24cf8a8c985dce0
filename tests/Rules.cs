/*
 * Scenario tests for game rules. Each test seeds PlayerPrefs with skulls, opened rituals, category
 * flags or language before Host.Launch, drives the UI with tap and wait commands, and then asserts
 * on visible panels, the shared skull count, sprites and counts of console lines. IAPButton.Pay
 * marks a product as paid ahead of the tap on its buy button.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Rules : Play
{
    [Fact]
    public void SpendingMoreSkullsThanHeldIsRefusedAndOffersTheShop()
    {
        PlayerPrefs.SetInt("Money", 30);
        Host.Launch();
        string name = Ritual("безопасные", 0, 1);
        // The ritual name is looked up in language 1, which matches the language Play sets.
        Do("tap RitualsButton", "tap SafeCategory", "tap " + name, "tap OK");
        Assert.True(Shows("NotEnoughSkulls"));
        Assert.Equal("30", Skulls());
        // The first SafeGrid entry still shows the ritual's name on the closed-monster prefab, so
        // the refused purchase opened nothing.
        Assert.Equal("CloseMonster(Clone): " + name, Grid("SafeGrid")[0]);
        Do("tap ToShop");
        Assert.True(Shows("GMShop"));
        Assert.False(Shows("GlobalMessage"));
        Assert.False(Shows("Rituals"));
    }

    [Fact]
    public void TheTwentiethOpenRitualOfACategoryOpensTheNextAndTheNineteenthDoesNot()
    {
        for (int i = 0; i < 20; i++)
        {
            // Light keys 0 to 18 are set to 1 and key 19 to 0, while all twenty Normal keys are 1.
            // After launch, openHardCategory is already 1, yet Dangerous stays locked until safe
            // ritual 19 is bought in the UI.
            PlayerPrefs.SetInt("Light" + i, i < 19 ? 1 : 0);
            PlayerPrefs.SetInt("Normal" + i, 1);
        }
        Host.Launch();
        Assert.Equal(1, Get<Options>().openHardCategory);
        Do("tap RitualsButton", "tap DangerousCategory");
        Assert.True(Shows("DangerousLocked"));
        Do("tap CloseMessage", "tap SafeCategory", "tap " + Ritual("безопасные", 19, 1), "tap OK", "tap CloseSafe", "tap DangerousCategory");
        Assert.True(Shows("DangerousRituals"));
    }

    [Fact]
    public void TheFullVersionCheckComesBeforeTheDeadlyCategoryCheck()
    {
        // Even with OpenHardCategory set, Deadly must show the full-version message rather than
        // its rituals.
        PlayerPrefs.SetInt("OpenHardCategory", 1);
        Host.Launch();
        Do("tap RitualsButton", "tap DeadlyCategory");
        Assert.True(Shows("DeadlyFullVersion"));
        Assert.False(Shows("DeadlyRituals"));
    }

    [Fact]
    public void BehindTheFullVersionTheDeadlyCategoryIsBoughtOutOfTurn()
    {
        PlayerPrefs.SetInt("Money", 1100);
        Host.Launch();
        Do("tap RitualsButton");
        // The message panel is opened directly by id. With 1100 skulls, BuyDeadly leaves 100, so
        // 1000 are spent, and it sets openHardCategory.
        Get<Options>().OpenGlobalMessage(5);
        Do("tap BuyDeadly");
        Assert.Equal("100", Skulls());
        Assert.Equal(1, Get<Options>().openHardCategory);
    }

    [Fact]
    public void ASpinWithoutEnoughSkullsDoesNotStart()
    {
        PlayerPrefs.SetInt("Money", 10);
        Host.Launch();
        // Ten skulls are too few to spin. The eight-second wait would cover a spin, yet the wheel
        // angle stays 0 and the count is unchanged.
        Do("tap RouletteButton", "tap Spin", "tap CloseMessage", "wait 8");
        Assert.Equal(0, Find("Wheel").transform.eulerAngles.z);
        Assert.False(Shows("RouletteWin"));
        Assert.Equal("10", Skulls());
    }

    [Fact]
    public void EveryTenthSpinShowsAnInterstitial()
    {
        PlayerPrefs.SetInt("Money", 1000);
        Host.Launch();
        Do("tap RouletteButton");
        // Nine spins, each collected with Take, log no interstitial; the tenth logs exactly one.
        for (int i = 0; i < 9; i++)
        {
            Do("tap Spin", "wait 8", "tap Take");
        }
        Assert.Equal(0, Count("HandleInterstitialOpened"));
        Do("tap Spin", "wait 8");
        Assert.Equal(1, Count("HandleInterstitialOpened"));
    }

    [Fact]
    public void TheNoAdsSwitchNeedsThePurchaseAndThenNoInterstitialShows()
    {
        Host.Launch();
        // Before the purchase, Noads sends the player to the shop and not to the options.
        Do("tap SettingsButton", "tap Noads");
        Assert.True(Shows("GMShop"));
        Assert.False(Shows("GMOptions"));
        IAPButton.Pay("noads");
        Do("tap Buynoads", "tap CloseShop", "tap SettingsButton", "tap Noads", "wait 1");
        Assert.Equal("Настройки/dlya_pipki", Sprite("GMOptions/Noads"));
        // After the purchase, a 301-second wait with menu navigation still logs no interstitial.
        Do("tap CloseOptions", "tap RitualsButton", "tap CloseRituals", "wait 301");
        Assert.Equal(0, Count("HandleInterstitialOpened"));
    }

    [Fact]
    public void TheRewardedVideoPaysDoubleWithX2()
    {
        IAPButton.Pay("x2");
        Host.Launch();
        Do("tap ShopButton", "tap Buyx2", "tap CloseShop", "tap GetPrize", "tap Watch");
        Assert.Equal("250", Skulls());
    }

    [Fact]
    public void TheSpiritBoxPlaysNoSoundWhileOff()
    {
        Host.Launch();
        // The spirit box panel is switched on directly. One tap on SoundButton must leave the Box
        // audio silent and show the off sprite.
        Find("GMSpBox").SetActive(true);
        Do("tap SoundButton");
        Assert.False(Find("Box").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Spirit box/аудио оф", Sprite("SoundButton"));
    }

    [Fact]
    public void PreviousWrapsTheLanguageAndTheFilter()
    {
        // Language 0 is the first entry, so Previous must wrap to the end of the list.
        // PreviousFilter is expected to wrap from its launch position the same way.
        PlayerPrefs.SetInt("Language", 0);
        Host.Launch();
        Do("tap SettingsButton", "tap PreviousLanguage", "tap PreviousFilter");
        Assert.Equal("日本", Text("Language"));
        Assert.Equal("夜間視力", Text("Filter"));
    }
}
