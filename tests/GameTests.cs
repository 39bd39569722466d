/*
 * Plays the Game scene through the shared base helpers and checks its rules: how platforms, oxygen
 * bottles, coins and enemies are laid out as the player climbs, how boosts slow movement, how tap
 * and tilt move the player, how the camera follows and clears, and what game over saves and shows.
 * Each test loads a scene, drives frames or seconds through Engine, moves the player with Put or
 * Climb, and then inspects scene objects, on-screen GUI entries, saved preferences or console
 * text. Static state such as GameManager.meters, CoinManager.currentPlayCoins and
 * FollowerCamera.clearPosition is shared between tests, so they depend on the base constructor's
 * reset and on running one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// A platform counts as still only when its speed is exactly zero; moving platforms are left
    /// out of the separation and enemy checks.
    /// </summary>
    static bool Still(LinearMovement platform)
    {
        return platform.speed == 0;
    }

    /// <summary>Each still platform made after a still one is within the separation limits of it; returns the largest rise.</summary>
    static float AssertSeparations(List<LinearMovement> platforms, float maxY, float maxX)
    {
        float largest = 0;
        // Platforms are compared with the one made just before them, so both neighbours must be
        // still; one moving platform skips two pairs.
        for (int i = 1; i < platforms.Count; i++)
        {
            if (Still(platforms[i - 1]) && Still(platforms[i]))
            {
                Vector3 below = platforms[i - 1].cachedTransform.position, above = platforms[i].cachedTransform.position;
                // Every rise is at least one unit and at most maxY, with 1e-4 of float slack; for
                // example, below at y 3.0 and above at 4.2 fails when maxY is 1.1.
                Assert.InRange(above.y - below.y, 1 - 1e-4f, maxY + 1e-4f);
                Assert.InRange(Math.Abs(above.x - below.x), 0, maxX + 1e-4f);
                largest = Math.Max(largest, above.y - below.y);
            }
        }
        return largest;
    }

    [Fact]
    public void FirstScreenFillsFifteenMetersWithABottleEverySixAndTheBanner()
    {
        Load("Game");
        List<LinearMovement> platforms = Platforms();

        Assert.Contains("AdMob: banner shown at Bottom", output.ToString());
        Assert.InRange(platforms.Max(delegate(LinearMovement p) { return p.cachedTransform.position.y; }), 14, 17.7f);
        AssertSeparations(platforms, 1.1f, 1.5f);
        // Transform.Find returns null when there is no child of that name, and Unity's bool
        // conversion turns that into false, so only platforms carrying a bottle are kept.
        List<LinearMovement> withBottle = platforms.Where(delegate(LinearMovement p) { return p.cachedTransform.Find("OxygenBottle"); }).ToList();
        Assert.Equal(2, withBottle.Count);
        foreach (LinearMovement platform in withBottle)
        {
            // A platform that carries a bottle never also carries a coin.
            Assert.Null(platform.cachedTransform.Find("Coin(Clone)"));
        }
        // The first screen has no enemies at all.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Alien>());
    }

    [Fact]
    public void NewScreensAreHarderWithEnemiesOnlyOnStillPlatformsApart()
    {
        Load("Game");
        // Twenty new screens push generation well past the first, easier screen.
        Climb(20);
        List<LinearMovement> platforms = Platforms();
        // The last 60 platforms made are the newest screens, where the harder limits apply.
        List<LinearMovement> recent = platforms.Skip(platforms.Count - 60).ToList();
        float bottom = recent.Min(delegate(LinearMovement p) { return p.cachedTransform.position.y; });

        // The largest rise must reach at least 1.5, which shows these screens are spaced more
        // widely than the first one, whose limit is 1.1.
        Assert.InRange(AssertSeparations(recent, 2.05f, 2.55f), 1.5f, 2.05f);
        Vector3 lastEnemyPlatform = Vector3.zero;
        // An alien stands 0.43 above its platform; aliens at or below the lowest recent platform
        // are dropped so that each one left has its platform in the list.
        Alien[] aliens = UnityEngine.Object.FindObjectsOfType<Alien>().Where(delegate(Alien a) { return a.transform.position.y - 0.43f > bottom + 1e-3f; }).ToArray();
        Assert.NotEmpty(aliens);
        for (int i = 0; i < aliens.Length; i++)
        {
            Vector3 alien = aliens[i].transform.position;
            // Single fails if no recent platform, or more than one, sits exactly 0.43 under the
            // alien, so each alien is tied to one platform.
            LinearMovement under = recent.Single(delegate(LinearMovement p) { return Math.Abs(p.cachedTransform.position.y + 0.43f - alien.y) < 1e-3f; });
            Assert.True(Still(under));
            // Aliens are compared in the order FindObjectsOfType returns them, and each one's
            // platform must be more than 2.5 units from the previous one's.
            Assert.True(i == 0 || Vector2.Distance(lastEnemyPlatform, under.cachedTransform.position) > 2.5f);
            lastEnemyPlatform = under.cachedTransform.position;
        }
        Assert.True(GameManager.meters > 200);
    }

    [Fact]
    public void SlowBoostsSlowPlatformsAndEnemies()
    {
        // Slots 0 and 1 hold the fastest platform and enemy with the boosts off; slots 2 and 3
        // hold them with both slow boosts on.
        float[] fastest = new float[4];
        for (int slow = 0; slow < 2; slow++)
        {
            // Boosts are set before Load so the freshly loaded scene generates its platforms with
            // them.
            Boost("SlowPlatforms", slow == 1);
            Boost("SlowEnemies", slow == 1);
            Load("Game");
            Climb(20);
            fastest[slow * 2] = Platforms().Max(delegate(LinearMovement p) { return p.speed; });
            fastest[slow * 2 + 1] = UnityEngine.Object.FindObjectsOfType<Alien>().Max(delegate(Alien a) { return a.GetComponent<LinearMovement>().speed; });
        }

        Assert.InRange(fastest[0], 1.5f, 2);
        // Without the boost the fastest enemy reaches at least 1.05; with it, no enemy goes faster
        // than 1.05.
        Assert.InRange(fastest[1], 1.05f, 1.4f);
        Assert.InRange(fastest[2], 0, 1.5f);
        Assert.InRange(fastest[3], 0, 1.05f);
    }

    [Fact]
    public void TapJumpsOntoAHigherPlatformSteeredByTilt()
    {
        Load("Game");
        // Every Bumper is destroyed so that none takes part in the jump.
        foreach (Bumper bumper in UnityEngine.Object.FindObjectsOfType<Bumper>())
        {
            UnityEngine.Object.Destroy(bumper.gameObject);
        }
        // The first platform GameManager made is the one the jump aims for.
        LinearMovement next = Platforms()[0];
        Vector3 start = Player.cachedTransform.position;

        Engine.Tap();
        // Runs at least 5 frames so the jump has begun, then stops once vertical speed is back to
        // zero after landing, or after 120 frames.
        for (int frame = 0; frame < 120 && (frame < 5 || Player.cachedRigidbody.velocity.y != 0); frame++)
        {
            // Tilt follows the gap to the platform: dx = target x minus player x, and (dx + 1) / 2
            // is clamped to 0..1 and mapped to -1..1, so dx 0 gives 0, dx 0.5 gives 0.5, and any
            // dx of 1 or more gives full tilt right.
            Engine.Tilt(Mathf.Clamp01((next.cachedTransform.position.x - Player.cachedTransform.position.x + 1) / 2) * 2 - 1);
            Engine.RunFrame();
        }

        Assert.True(Player.cachedTransform.position.y > start.y + 0.9f);
        Assert.Equal(0, Player.cachedRigidbody.velocity.y);
    }

    [Fact]
    public void TapJumpsOnlyWhenStandingAndTiltSteersOnlyInTheAir()
    {
        Load("Game");
        // Full tilt for half a second while standing must leave x at exactly 0.
        Engine.Tilt(1);
        Engine.Run(0.5f);
        Assert.Equal(0, Player.cachedTransform.position.x);

        Engine.Tap();
        Engine.Run(0.3f);
        float speed = Player.cachedRigidbody.velocity.y;
        // A second tap in mid-air must not jump again, so the rising speed keeps dropping instead
        // of being reset.
        Engine.Tap();
        Engine.RunFrame();

        Assert.True(Player.cachedRigidbody.velocity.y < speed);
        Assert.True(Player.cachedTransform.position.x > 1);
    }

    [Fact]
    public void FallingBelowTheScreenEndsTheGameAndPlayStartsOneAlive()
    {
        Load("Game");
        // Half a unit below the clear line is enough to end the game within two frames.
        Put(0, FollowerCamera.clearPosition - 0.5f, 0);
        Engine.RunFrame();
        Engine.RunFrame();
        // Exactly one GameOver exists, so the fall is not handled twice.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameOver>());

        Engine.Run(2.5f);
        FollowerCamera.clearPosition = 100;
        Click("PLAY");
        Engine.Run(1);

        Assert.True(Player.enabled);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<GameOver>());
    }

    [Fact]
    public void CameraFollowsUpNeverDownAndClearsWhatItLeavesBelow()
    {
        Load("Game");
        Transform camera = Camera.main.transform;
        GameObject first = GameObject.Find("First Platform");

        Put(0, 8, 0);
        Engine.RunFrame();
        float top = camera.position.y;
        // Placing the player at 8 moves the camera to between 8.9 and 9 within one frame; the
        // following half second of falling must leave it unmoved.
        Assert.InRange(top, 8.9f, 9);
        Engine.Run(0.5f);

        Assert.Equal(top, camera.position.y);
        // Unity overloads == so a destroyed object compares equal to null, which Assert.Null would
        // not detect.
        Assert.True(first == null);
    }

    [Fact]
    public void BackgroundsScroll()
    {
        Load("Main");
        Engine.Run(1);
        // The menu background scrolls by itself; in the game, climbing to 8 gives it a positive
        // offset.
        Assert.NotEqual(0, GameObject.Find("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y);

        Load("Game");
        Put(0, 8, 0);
        Engine.Run(0.2f);
        Assert.True(GameObject.Find("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y > 0);
    }

    [Fact]
    public void InGameGuiShowsMetersCoinsAndOxygenThenFadesOut()
    {
        Load("Game");
        CoinManager.currentPlayCoins = 3;
        Put(1000, 5.5f, 0);
        Engine.RunFrame();

        Assert.True(Shows("5"));
        Assert.True(Shows("3"));
        // Right after the start, the GUI shows the whole meters climbed, the coins of this play
        // and the oxygen left.
        Assert.True(Shows("O2 20"));
        Player.Kill();
        Engine.Run(1);
        // One second after death the oxygen readout is gone and the InGameGui component is
        // disabled.
        Assert.False(Shows("O2 20"));
        Assert.False(GameObject.FindWithTag("GameController").GetComponent<InGameGui>().enabled);
    }

    [Fact]
    public void GameOverKeepsTheRecordBanksCoinsTurnsBoostsOffAndShowsTheMenu()
    {
        // Record 10 and 7 banked coins are set before loading, along with the first boost.
        PlayerPrefs.SetInt("Record", 10);
        PlayerPrefs.SetInt("Coins", 7);
        ItemManager.items[0].isEnabled = true;
        Load("Game");
        CoinManager.currentPlayCoins = 3;
        Put(1000, 5.5f, 0);
        Engine.RunFrame();
        float cameraY = Camera.main.transform.position.y;
        Timer timer = GameObject.FindWithTag("GameController").GetComponent<Timer>();
        Player.Kill();
        Engine.Run(3);

        // Over the three seconds after death the camera moves down by 10 units.
        Assert.Equal(cameraY - 10, Camera.main.transform.position.y, 3);
        // A run of 5 meters keeps the higher record of 10, while the play's 3 coins are added to
        // the 7 banked, giving 10.
        Assert.Equal(10, PlayerPrefs.GetInt("Record", 0));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins", 0));
        Assert.False(ItemManager.items[0].isEnabled);
        Assert.True(Shows("Meters: 5") && Shows("Record: 10") && Shows("PLAY") && Shows("BOOSTS"));
        string printed = output.ToString();
        Assert.Contains("AdMob: banner destroyed", printed);
        Assert.Contains("Chartboost: interstitial at Game Over", printed);
        Assert.Contains("Play Games: score 5 submitted", printed);
        float oxygen = timer.oxygen;
        // Oxygen stops changing once the game is over.
        Engine.Run(1);
        Assert.Equal(oxygen, timer.oxygen);

        Click("PLAY");
        Put(1000, 12.5f, 0);
        Engine.RunFrame();
        Player.Kill();
        Engine.Run(3);
        // A second run reaching 12.5 replaces the record with the whole meters, 12.
        Assert.Equal(12, PlayerPrefs.GetInt("Record", 0));
    }
}
