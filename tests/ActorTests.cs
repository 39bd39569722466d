using UnityEngine;
using Xunit;

public class ActorTests : GameTest
{
    const float FarX = 30, FarY = 5;

    /// <summary>A still alien far from the platforms, hit by the player from above or from the side.</summary>
    static Alien HitAlien(bool fromAbove)
    {
        GameObject alien = Spawn(Manager.alienPrefab, FarX, FarY);
        Engine.RunFrame();
        Put(fromAbove ? FarX : FarX + 0.45f, fromAbove ? FarY + 0.52f : FarY, fromAbove ? -3 : 0);
        Engine.RunFrame();
        return alien.GetComponent<Alien>();
    }

    static bool IsDead(Alien alien)
    {
        return !alien.collider.enabled && !alien.rigidbody.isKinematic && alien.transform.eulerAngles.z == 180;
    }

    [Theory]
    [InlineData(false, 8)]
    [InlineData(true, 11)]
    public void StompingAnAlienKillsItAndJumpsHigherWithEnemyJump(bool enemyJump, float speed)
    {
        Boost("EnemyJump", enemyJump);
        Load("Game");
        Alien alien = HitAlien(true);

        Assert.True(IsDead(alien));
        Assert.Equal(speed, Player.cachedRigidbody.velocity.y);
        Assert.Equal(enemyJump, Player.isMegaJumping);
        Engine.Run(1);
        Assert.True(alien == null);
        Assert.True(Player.enabled);
    }

    [Fact]
    public void AnAlienHitFromTheSideKillsThePlayerUnlessMegaJumping()
    {
        Load("Game");
        Player.MegaJump();
        Assert.True(IsDead(HitAlien(false)));
        Assert.True(Player.enabled);

        Alien alien = HitAlien(false);
        Assert.False(IsDead(alien));
        Assert.False(Player.enabled);
        Engine.RunFrame();
        Assert.Single(Object.FindObjectsOfType<GameOver>());
    }

    [Fact]
    public void HelmetTakesFiveHitsAndBlinksAtTheLast()
    {
        ItemManager.helmet = true;
        Load("Game");
        Helmet helmet = Player.cachedTransform.Find("Helmet").GetComponent<Helmet>();
        Engine.RunFrame();

        for (int hit = 1; hit <= 4; hit++)
        {
            Assert.True(IsDead(HitAlien(false)));
        }
        Assert.Equal(1, helmet.energy);
        Assert.False(helmet.renderer.enabled);
        Engine.Run(0.5f);
        Assert.True(helmet.renderer.enabled);

        Assert.True(IsDead(HitAlien(false)));
        Engine.RunFrame();
        Assert.True(helmet == null);
        Assert.False(ItemManager.helmet);
        Assert.False(IsDead(HitAlien(false)));
        Assert.False(Player.enabled);
    }

    [Theory]
    [InlineData(false, 11)]
    [InlineData(true, 14)]
    public void ABumperFallenOnFromAboveMegaJumpsHigherWithPowerfulSpring(bool powerfulSpring, float speed)
    {
        Boost("PowerfulSpring", powerfulSpring);
        Load("Game");
        Spawn(Manager.bumperPrefab, FarX, FarY);
        Put(FarX, FarY - 0.6f, 5);
        Engine.Run(0.4f);
        Assert.False(Player.isMegaJumping);

        float fastest = 0;
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.RunFrame();
            fastest = System.Math.Max(fastest, Player.cachedRigidbody.velocity.y);
        }
        Assert.Equal(speed, fastest);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public void ACoinIsCollectedOnceAndCountsTwiceWithDoubleCoins(bool doubleCoins, int value)
    {
        Boost("DoubleCoins", doubleCoins);
        Load("Game");
        GameObject coin = Spawn(Manager.coinPrefab, FarX, FarY);
        Put(FarX, FarY + 0.2f, 0);
        Engine.Run(0.2f);

        Assert.Equal(value, CoinManager.currentPlayCoins);
        Assert.True(coin == null);
    }

    [Fact]
    public void MoreCoinsPutsCoinsOnMorePlatforms()
    {
        float[] share = new float[2];
        for (int more = 0; more < 2; more++)
        {
            Boost("MoreCoins", more == 1);
            int platforms = 0, withCoins = 0;
            for (int load = 0; load < 40; load++)
            {
                Load("Game");
                foreach (LinearMovement platform in Platforms())
                {
                    platforms++;
                    withCoins += platform.cachedTransform.Find("Coin(Clone)") ? 1 : 0;
                }
            }
            share[more] = (float)withCoins / platforms;
        }

        Assert.InRange(share[0], 0.1f, 0.265f);
        Assert.InRange(share[1], 0.265f, 0.5f);
    }

    [Theory]
    [InlineData(false, 10)]
    [InlineData(true, 15)]
    public void ABottleAddsOxygenAndMoreWithMoreOxygen(bool moreOxygen, float added)
    {
        Boost("MoreOxygen", moreOxygen);
        Load("Game");
        Timer timer = GameObject.FindWithTag("GameController").GetComponent<Timer>();
        GameObject bottle = Spawn(Manager.oxygenBottlePrefab, FarX, FarY);
        float before = timer.oxygen;
        Put(FarX, FarY + 0.2f, 0);
        Engine.RunFrame();

        Assert.Equal(before + added - Time.deltaTime, timer.oxygen, 3);
        Assert.True(bottle == null);
    }

    [Fact]
    public void OxygenRunsDownWarnsThenKills()
    {
        Load("Game");
        Engine.Run(1);
        Assert.True(Shows("O2 19"));
        Assert.False(Shows("<color=red>Danger: low oxygen!</color>"));

        Engine.Run(15);
        Assert.True(Shows("<color=red>Danger: low oxygen!</color>"));
        Assert.True(Player.enabled);
        Engine.Run(4);
        Assert.False(Player.enabled);
        Assert.Single(Object.FindObjectsOfType<GameOver>());
    }

    [Fact]
    public void AMovingPlatformGoesToItsTargetAndBackAgainAtItsDepth()
    {
        Load("Game");
        LinearMovement platform = Spawn(Manager.platformPrefab, FarX, 0).GetComponent<LinearMovement>();
        platform.cachedTransform.position = new Vector3(FarX, 0, 1);
        platform.targetPoint = new Vector2(FarX + 2, 0);
        platform.speed = 1;

        Engine.Run(2);
        Assert.InRange(platform.cachedTransform.position.x, FarX + 1.9f, FarX + 2);
        Engine.Run(2);
        Assert.InRange(platform.cachedTransform.position.x, FarX, FarX + 0.1f);
        Engine.Run(2);
        Assert.InRange(platform.cachedTransform.position.x, FarX + 1.9f, FarX + 2);
        Assert.Equal(1f, platform.cachedTransform.position.z);
    }
}
