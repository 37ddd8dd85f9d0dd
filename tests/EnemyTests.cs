/*
 * Spawns each enemy in scene 2 near to or far from the player and checks how it moves after set
 * waits. The checks read its velocity, its Animator flags and its log lines for chasing, charging,
 * wandering and shooting. They also check the turn back at the borders near x -7.2 and 7.2 and
 * removal beyond the world limit.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Job 4: the enemies' moves, border turns and removal. They are spawned in scene 2, where
/// nothing else runs before the boss's intro ends.</summary>
public class EnemyTests
{
    [Fact]
    public void MantisChasesThenCirclesBothWays()
    {
        // Spawned left of the player, the mantis heads right within half a second. After eight
        // more seconds it has logged both circling directions and stays within 2 units of the
        // player.
        var game = new Game("load 2", "spawn Mantis -4 0", "wait 0.5");
        Assert.True(Get<Rigidbody2D>("Mantis(Clone)").velocity.x > 0);

        game.Do("wait 8");
        Assert.Contains("CW", game.Output);
        Assert.Contains("CCW", game.Output);
        Assert.True(Vector3.Distance(Position("Mantis(Clone)"), Position("Player")) < 2);
    }

    [Fact]
    public void SnipsChargesWhenCloseThenCoolsDown()
    {
        // Two units away, the snips starts charging within 0.1 s. Hitting the player ends the
        // charge and raises the player's bar above 29.
        var game = new Game("load 2", "spawn Snips -2 0", "wait 0.1");
        var snips = Get<SnipsAI>("Snips(Clone)");
        Assert.True(snips.isCharging);
        Assert.True(Get<Animator>("Snips(Clone)").GetBool("IsAttacking"));

        game.Do("hit Snips(Clone) Player");
        Assert.False(snips.isCharging);
        Assert.True(Get<PlayerUnit>("Player").CurrentkbLvl > 29);
    }

    [Fact]
    public void HopsWandersFarAwayAndChargesClose()
    {
        // These are two separate games: from (-6, 3) the hops wanders without attacking, while 1.5
        // units right of the player it charges left.
        new Game("load 2", "spawn Hops -6 3", "wait 2.5");
        Assert.False(Get<HopsAI>("Hops(Clone)").isAttacking);
        Assert.NotEqual(Vector2.zero, Get<Rigidbody2D>("Hops(Clone)").velocity);

        new Game("load 2", "spawn Hops 1.5 0", "wait 0.1");
        Assert.True(Get<HopsAI>("Hops(Clone)").isAttacking);
        Assert.True(Get<Rigidbody2D>("Hops(Clone)").velocity.x < 0);
    }

    [Fact]
    public void ShooterTurnsToThePlayerWandersAndThrows()
    {
        var game = new Game("load 2", "spawn Shooter 3 0", "wait 1.5");
        // The shooter is turned about 90 degrees toward the player, while its sprite child keeps a
        // world angle of 0 to one decimal place.
        Assert.InRange(Find("Shooter(Clone)").transform.eulerAngles.z, 80f, 100f);
        Assert.Equal(0f, Find("Shooter(Clone)/ShooterSprite").transform.eulerAngles.z, 1);
        Assert.True(Get<Animator>("Shooter(Clone)/ShooterSprite").GetBool("IsWandering"));

        // One attack cycle at a time: no second one wanders while the first waits to throw.
        game.Do("wait 2");
        Assert.False(Get<Animator>("Shooter(Clone)/ShooterSprite").GetBool("IsWandering"));

        // At 6.5 s it is shooting, yet the bile only appears by 7.5 s.
        game.Do("wait 3");
        Assert.True(Get<Animator>("Shooter(Clone)/ShooterSprite").GetBool("IsShooting"));
        Assert.Null(Find("ShooterBile(Clone)"));
        game.Do("wait 1");
        Assert.NotNull(Find("ShooterBile(Clone)"));
    }

    [Theory]
    [InlineData("Snips")]
    [InlineData("Hops")]
    [InlineData("Shooter")]
    public void TurnsBackAtTheArenaBorder(string enemy)
    {
        var game = new Game("load 2", "spawn " + enemy + " -7.2 0", "wait 0.02");
        // The velocity is forced outward after the enemy has run a frame at the left border; 0.05
        // s later it must point back in or be zero.
        Get<Rigidbody2D>(enemy + "(Clone)").velocity = new Vector2(-5, 0);

        game.Do("wait 0.05");
        Assert.True(Get<Rigidbody2D>(enemy + "(Clone)").velocity.x >= 0);
    }

    [Fact]
    public void AKnockedBackHopsKeepsItsPushPastTheRightBorder()
    {
        // After hitting the player, a hops pushed right past x 7.2 keeps its rightward velocity
        // instead of being turned back.
        var game = new Game("load 2", "spawn Hops 7.2 3", "wait 0.02", "hit Hops(Clone) Player");
        Get<Rigidbody2D>("Hops(Clone)").velocity = new Vector2(5, 0);

        game.Do("wait 0.05");
        Assert.True(Get<Rigidbody2D>("Hops(Clone)").velocity.x > 0);
    }

    [Theory]
    [InlineData("Mantis")]
    [InlineData("Snips")]
    [InlineData("Hops")]
    [InlineData("Shooter")]
    public void IsRemovedPastTheWorldLimit(string enemy)
    {
        // Spawned at x 15.5, every kind of enemy is gone within 0.05 s.
        new Game("load 2", "spawn " + enemy + " 15.5 0", "wait 0.05");

        Assert.Null(Find(enemy + "(Clone)"));
    }
}
