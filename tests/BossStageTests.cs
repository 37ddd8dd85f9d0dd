/*
 * Drives scene 2 with Game's command scripts and checks the boss stage by what its objects show.
 * The tests cover the intro's camera shake, the boulder and boss drops, the countdown and the
 * director's states, which only rise. They also cover the boss's attack pattern against the
 * boulders left, its hops between boulders, and how bile, deflected bile and the slam shot hurt
 * the player or push a boulder. Fight gives the later tests a stage with the intro already done.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Job 8: the boss 01 stage.</summary>
public class BossStageTests
{
    /// <summary>The intro played through: boulders and boss dropped in, countdown over.</summary>
    private static Game Fight()
    {
        // The waits add up to 4 + 2 + 6 = 12 seconds.
        return new Game("load 2", "wait 4", "event BoulderDrop1 SummonOriginalUnit", "event BoulderDrop2 SummonOriginalUnit",
            "event BoulderDrop3 SummonOriginalUnit", "wait 2", "event BossDrop SummonOriginalUnit", "wait 6");
    }

    [Fact]
    public void PlayedFromItsIntroToTheLastBoulderItReachesTheFinale()
    {
        var game = new Game().Play("boss-stage.txt");

        Assert.EndsWith("scene 3 loaded\n", game.Output);
    }

    [Fact]
    public void TheIntroShakesDropsInBouldersAndBossThenCountsDown()
    {
        // The axis is held from the start, so the player staying at x 0 until the countdown ends
        // and moving right after it shows that input is ignored during the intro.
        var game = new Game("load 2", "axis 1 0", "wait 2");
        Assert.False(Find("Boulder1").activeInHierarchy);
        Assert.False(Find("Boss").activeInHierarchy);
        // A nonzero camera height means the shake is still running two seconds in.
        Assert.NotEqual(0f, Position("MainCamera").y);

        game.Do("wait 2.5");
        Assert.True(Get<Animator>("BoulderDrop1").GetBool("IsEntering"));
        game.Do("event BoulderDrop1 SummonOriginalUnit");
        Assert.True(Find("Boulder1").activeInHierarchy);
        Assert.False(Find("BoulderDrop1").activeInHierarchy);

        game.Do("event BoulderDrop2 SummonOriginalUnit", "event BoulderDrop3 SummonOriginalUnit", "wait 2", "event BossDrop SummonOriginalUnit", "wait 4");
        Assert.Equal(0f, Position("Player").x);
        game.Do("wait 2");
        // After 12.5 seconds the bell has played exactly once, and the UI and arrow are shown.
        Assert.Equal(1, Get<GameDirectorBoss01>("GameDirector").BellSFX.playCount);
        Assert.True(Find("PlayerUI").activeInHierarchy);
        Assert.True(Find("Arrow").activeInHierarchy);
        Assert.True(Position("Player").x > 0);
    }

    [Fact]
    public void TheIntroShakesOnceAndItsStatesOnlyMoveOn()
    {
        var game = new Game("load 2");
        var director = Get<GameDirectorBoss01>("GameDirector");
        int last = 0;
        // Ninety steps of 0.1 s cover 9 seconds. From step 36 (3.6 s) on, the camera must stay at
        // height 0, so a second shake fails the test. CurrentState may never drop and must end at
        // 3.
        for (int i = 1; i <= 90; i++)
        {
            game.Do("wait 0.1");
            int state = (int)Field(director, "CurrentState");
            Assert.True(state >= last, "state " + state + " after " + last);
            last = state;
            if (i > 35) Assert.Equal(0f, Position("MainCamera").y);
        }
        Assert.Equal(3, last);
    }

    [Fact]
    public void ThePatternFollowsTheBouldersLeft()
    {
        var game = Fight();
        var attacks = Get<BossAttacks>("Boss/BossAttacks");
        // With all three boulders in place the boss is in pattern 1, and each boulder whose Heart
        // enters the pot hole raises the pattern by one.
        Assert.Equal(1f, Field(attacks, "bossState"));

        game.Do("enter Boulder2/Heart PotHole", "wait 1");
        Assert.Equal(2f, Field(attacks, "bossState"));

        game.Do("enter Boulder3/Heart PotHole", "wait 1");
        Assert.Equal(3f, Field(attacks, "bossState"));
        // In pattern 3, four seconds later the attack cooldown has been set to the rage cooldown.
        game.Do("wait 4");
        Assert.Equal(attacks.BossRageCD, attacks.BossAttackCD);
    }

    [Fact]
    public void TheBossHopsOncePerJumpCooldownAndAJumpDelaysItsAttack()
    {
        var game = Fight().Do("wait 2");
        var boss = Get<BossUnit01>("Boss");
        var attacks = Get<BossAttacks>("Boss/BossAttacks");
        // Two seconds into the fight the attack countdown is below 2, so the 3 asserted after the
        // jump shows that the jump set it back.
        Assert.True((float)Field(attacks, "CurrentBossAttackCD") < 2);

        game.Do("enter Player Boss");
        GameObject first = boss.CurrentBoulderOn;
        Assert.NotEqual(Find("Boulder1"), first);
        Assert.True(boss.isJumping);
        Assert.Equal(3f, Field(attacks, "CurrentBossAttackCD"));

        // A touch 0.5 s after the jump leaves the boss on its boulder, and one 0.9 s after moves
        // it again, so the jump cooldown ends between those two times.
        game.Do("wait 0.5", "enter Player Boss");
        Assert.Equal(first, boss.CurrentBoulderOn);
        game.Do("wait 0.4", "enter Player Boss");
        Assert.NotEqual(first, boss.CurrentBoulderOn);
    }

    [Fact]
    public void BileHurtsThePlayerOrIsDeflectedIntoABoulderAndTheSlamHurtsMost()
    {
        var game = Fight().Do("spawn Bile 0 1", "hit Bile(Clone) Player");
        // A bile hit sets the knockback bar to 34 and gives the player a velocity.
        Assert.Equal(34f, Get<PlayerUnit>("Player").CurrentkbLvl);
        Assert.NotEqual(Vector2.zero, Get<Rigidbody2D>("Player").velocity);

        game.Do("wait 0.05", "hit Bile(Clone) Player/Fist");
        // The push is taken before the hit: the boulder's expected velocity is twice the offset
        // from the shattered bile to the boulder.
        Vector2 push = (Position("Boulder2") - Position("ShatteredBile(Clone)")) * 2;
        game.Do("hit ShatteredBile(Clone) Boulder2");
        Assert.Equal(push, Get<Rigidbody2D>("Boulder2").velocity);

        game.Do("event Boss/BossAnim EndIsSlamming", "wait 0.05", "hit SlamShot(Clone) Player");
        // Ending the slam spawns 24 slam shots, and one of them hitting the player takes the bar
        // to 100.
        Assert.Equal(24, Count("SlamShot(Clone)"));
        Assert.Equal(100f, Get<PlayerUnit>("Player").CurrentkbLvl);
    }
}
