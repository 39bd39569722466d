/*
 * Drives the Main scene's menu and boost shop through clicks, timed waits and escape presses, and
 * reads the results from GUI entries, saved preferences, static boost flags, the coin count and
 * console text. The shop tests follow the coins step by step, and the escape tests follow the path
 * from shop to menu to quitting.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuShowsLogoAndButtonsAfterTheHomeInterstitial()
    {
        Load("Main");

        // The Home interstitial is requested as soon as the menu loads.
        Assert.Contains("Chartboost: interstitial at Home", output.ToString());
        foreach (string text in new string[] { "Logo", "PLAY", "RANKING", "BOOSTS", "MORE GAMES", "RATE" })
        {
            Assert.True(Shows(text), text);
        }
    }

    [Fact]
    public void PlayLoadsTheGame()
    {
        Load("Main");
        Click("PLAY");

        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.False(Shows("RANKING"));
    }

    [Fact]
    public void RankingSignsInThenShowsTheLeaderboard()
    {
        Load("Main");
        // The first RANKING click only signs in; a second click is needed to open the leaderboard.
        Click("RANKING");
        Assert.True(UniversalPlayGameServicesManager.instance.isAuthenticated);
        Click("RANKING");

        Assert.Contains("Play Games: leaderboard", output.ToString());
    }

    [Theory]
    [InlineData("MORE GAMES", "Chartboost: more apps")]
    [InlineData("RATE", "Opening market://details?id=com.MivaTia.Babynaut")]
    public void ButtonActsAfterItsSound(string button, string printed)
    {
        Load("Main");
        // Engine.Click is called directly, rather than the Click helper, so its wait can be split:
        // the action is still absent after 0.1 s and present by 0.3 s.
        Assert.True(Engine.Click(button));
        Engine.Run(0.1f);
        Assert.DoesNotContain(printed, output.ToString());
        Engine.Run(0.2f);

        Assert.Contains(printed, output.ToString());
    }

    [Theory]
    [InlineData("BOOSTS")]
    [InlineData("EmptyBoost")]
    public void ShopEntersByTheButtonOrThePreview(string clicked)
    {
        Load("Main");
        // Both the BOOSTS button and the empty preview open the shop; the half second lets it
        // finish opening before checking.
        Click(clicked);
        Engine.Run(0.5f);

        Assert.True(Shows("BACK"));
        Assert.True(Shows("Textures/Boosts/Helmet"));
    }

    [Fact]
    public void ShopBuysUpToThreeRefundsAndSavesTheCoinsOnBack()
    {
        PlayerPrefs.SetInt("Coins", 100);
        Load("Main");
        Click("BOOSTS");
        Engine.Run(0.5f);

        // MoreOxygen costs 20 of the 100 coins, and clicking it again refunds the 20.
        Click("Textures/Boosts/MoreOxygen");
        Assert.True(ItemManager.moreOxygen);
        Assert.True(Shows("80"));
        Click("Textures/Boosts/MoreOxygen");
        Assert.False(ItemManager.moreOxygen);
        Assert.True(Shows("100"));

        Click("Textures/Boosts/MoreOxygen");
        Click("Textures/Boosts/MoreCoins");
        // After buying MoreOxygen, MoreCoins and DoubleCoins, 45 coins are left; a fourth boost is
        // refused, and the saved coins stay at 100 until the shop is left.
        Click("Textures/Boosts/DoubleCoins");
        Click("Textures/Boosts/SlowEnemies");
        Assert.False(ItemManager.slowEnemies);
        Assert.Equal(45, CoinManager.coins);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins", 0));

        Click("Textures/Boosts/Helmet");
        Assert.True(Shows("<color=red>You don't have enough coins</color>"));

        Click("BACK");
        // BACK writes the coins left, 45, to the saved preferences.
        Assert.Equal(45, PlayerPrefs.GetInt("Coins", 0));
        Engine.Run(0.5f);
        Assert.True(Shows("PLAY"));
    }

    [Fact]
    public void EscapeLeavesTheShopSavingTheCoinsThenQuits()
    {
        PlayerPrefs.SetInt("Coins", 30);
        Load("Main");
        Click("BOOSTS");
        Engine.Run(0.5f);
        // MoreCoins costs 15, leaving 15 of the 30 coins.
        Click("Textures/Boosts/MoreCoins");

        Engine.PressEscape();
        // The first escape only leaves the shop, saving the coins; quitting needs a second press
        // from the menu.
        Engine.RunFrame();
        Assert.Equal(15, PlayerPrefs.GetInt("Coins", 0));
        Assert.True(Shows("PLAY"));
        Assert.False(Engine.QuitRequested);

        Engine.PressEscape();
        Engine.RunFrame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        Load("Game");
        Engine.PressEscape();
        Engine.RunFrame();

        Assert.True(Engine.QuitRequested);
    }
}
