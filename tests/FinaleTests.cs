/*
 * Drives scene 3's finale and checks the intro's camera pan, dialogue, cannon summons and
 * countdown, the director's states, the cannon attack cycle, and cannon damage with its UI bar. In
 * scene 2 it checks the bombs' warning and burst and both shield bosses. Fight gives a finale with
 * the intro done. Attack is private, so it is reached through reflection, and the turret is driven
 * by SendMessage.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 9 and 10: the finale and the older shield boss.</summary>
public class FinaleTests
{
    /// <summary>The intro played through: the cannons summoned and the countdown over.</summary>
    private static Game Fight()
    {
        // The keys move the intro on as in the intro test, and the waits total 4.5 + 0.5 + 7 = 12
        // seconds.
        return new Game("load 3", "key", "wait 4.5", "key", "key", "key", "wait 0.5",
            "event CannonDoubleLeft SummonOriginalCannon", "event CannonDoubleRight SummonOriginalCannon", "wait 7");
    }

    [Fact]
    public void PlayedFromItsIntroToTheShieldBossFallingItReachesTheEnding()
    {
        var game = new Game().Play("finale.txt");

        // The run ends with an Animator logging the surrender flag and scene 4 loaded.
        Assert.Contains("Animator: IsSurrendering=True", game.Output);
        Assert.EndsWith("scene 4 loaded\n", game.Output);
    }

    [Fact]
    public void TheIntroPansToThePrinceAndSummonsTheCannons()
    {
        var game = new Game("load 3", "wait 0.1");
        // The cannons start frozen by a static flag, and the real left cannon is inactive.
        Assert.True(CannonAttack.isCannonFrozen);
        Assert.False(Find("CannonLeft").activeInHierarchy);

        game.Do("key", "wait 4.5");
        // After one key and 4.5 s the camera has panned above height 2 and the trumpet has played
        // once.
        Assert.True(Position("MainCamera").y > 2);
        Assert.True(Find("Dialogue2").activeInHierarchy);
        Assert.Equal(1, Get<GameDirectorFinale>("GameDirector").trumphetSFX.playCount);

        game.Do("key", "key", "key", "wait 0.1");
        // Three more keys start the double's entering animation, and the summon event then shows
        // the real cannon.
        Assert.True(Get<Animator>("CannonDoubleLeft").GetBool("IsEntering"));
        game.Do("event CannonDoubleLeft SummonOriginalCannon");
        Assert.True(Find("CannonLeft").activeInHierarchy);

        game.Do("wait 7");
        // Seven seconds later the cannons are unfrozen, the UI shows and the camera is back at (0,
        // 0, -10).
        Assert.False(CannonAttack.isCannonFrozen);
        Assert.True(Find("PlayerUI").activeInHierarchy);
        Assert.Equal(new Vector3(0, 0, -10), Position("MainCamera"));
    }

    [Fact]
    public void SetCurrentStateHidesTheUiAndTheCannonsUnlessEnding()
    {
        Fight();
        // State 8 with both flags set hides the UI and the arrow yet leaves the cannon; state 20
        // with the defaults hides the cannon.
        GameDirectorFinale.instance.SetCurrentState(8, true, true);
        Assert.False(Find("PlayerUI").activeInHierarchy);
        Assert.False(Find("Arrow").activeInHierarchy);
        Assert.True(Find("CannonLeft").activeInHierarchy);

        GameDirectorFinale.instance.SetCurrentState(20);
        Assert.False(Find("CannonLeft").activeInHierarchy);
    }

    [Fact]
    public void TheGatePhaseWaitsOnceThenTheGateMovesItOn()
    {
        var game = Fight();
        var director = Get<GameDirectorFinale>("GameDirector");
        director.SetCurrentState(20, true, true);
        // After 3.1 s in state 20 the director reaches only state 21. The gate's event then moves
        // it to 22 and spawns one boss double.
        game.Do("wait 3.1");
        Assert.Equal(21, Field(director, "currentState"));

        game.Do("event Gate GoNextDirectorState", "wait 1");
        Assert.Equal(22, Field(director, "currentState"));
        Assert.Equal(1, Count("BossDouble(Clone)"));
    }

    [Fact]
    public void EveryThirdAttackFiresDeflectableBallsAndTheSixthNapalmBombs()
    {
        Fight();
        var attack = Get<CannonAttack>("CannonLeft/Base");
        MethodInfo attackOnce = typeof(CannonAttack).GetMethod("Attack", BindingFlags.Instance | BindingFlags.NonPublic);
        int balls = Count("CannonBall(Clone)");

        // Attack is called six times. The third and fifth calls each add one cannon ball, so call
        // 4 expects one more ball than at the start and call 6 two more. Only the sixth call adds
        // five bombs.
        for (int i = 1; i <= 6; i++)
        {
            int bombs = Count("Bomb(Clone)");
            attackOnce.Invoke(attack, null);
            Assert.Equal(balls + (i >= 3 ? 1 : 0) + (i >= 5 ? 1 : 0), Count("CannonBall(Clone)"));
            Assert.Equal(i == 6 ? bombs + 5 : bombs, Count("Bomb(Clone)"));
        }
        Assert.True(attack.isAttacking);
        // After the six calls the cannon is still attacking; the two messages to the turret clear
        // that and play the shoot sound once.
        Find("CannonLeft/Turret").SendMessage("ResetIsAttacking");
        Find("CannonLeft/Turret").SendMessage("CannonAttacks");
        Assert.False(attack.isAttacking);
        Assert.Equal(1, Get<CannonAnim>("CannonLeft/Turret").ShootSFX.playCount);
    }

    [Fact]
    public void BombsWarnThenBurstIntoShotsAndOnesOutsideTheArenaAreRemoved()
    {
        var game = new Game("load 2", "spawn Bomb 0 -2", "spawn GiantBomb 3 -2", "wait 0.05");
        // Each bomb spawns one warning zone.
        Assert.Equal(2, Count("WarningZone(Clone)"));
        // A bomb at x 20 is removed within 0.02 s, leaving one bomb.
        game.Do("spawn Bomb 20 0", "wait 0.02");
        Assert.Equal(1, Count("Bomb(Clone)"));

        game.Do("wait 2");
        // Two seconds on, the bomb has burst into 6 shots and one explosion. Two seconds more and
        // the giant bomb is gone, with 24 shots in all.
        Assert.Equal(0, Count("Bomb(Clone)"));
        Assert.Equal(6, Count("BombShot(Clone)"));
        Assert.Equal(1, Count("Explosion(Clone)"));

        game.Do("wait 2");
        Assert.Equal(0, Count("GiantBomb(Clone)"));
        Assert.Equal(24, Count("BombShot(Clone)"));
    }

    [Fact]
    public void DeflectedBallsDamageACannonAndItsBarUntilItIsDestroyed()
    {
        var game = Fight().Do("spawn DeflectedBall 0 1", "hit DeflectedBall(Clone) CannonLeft", "wait 0.05");
        // One deflected ball leaves 4 health and the bar at 0.8, that is 4 of 5.
        Assert.Equal(4f, Get<CannonHeart>("CannonLeft").CurrentHealth);
        Assert.Equal(0.8f, Get<UnityEngine.UI.Image>("PlayerUI/CannonHealth/HealthBar").fillAmount);

        for (int i = 0; i < 4; i++) game.Do("spawn DeflectedBall 0 1", "hit DeflectedBall(Clone) CannonLeft", "wait 0.05");
        // After five balls the cannon is destroyed and its bar is empty, yet the UI stays shown.
        Assert.True(Get<CannonAttack>("CannonLeft/Base").isDestroyed);
        Assert.True(Get<Animator>("CannonLeft/Turret").GetBool("IsDestroyed"));
        Assert.Equal(0f, Get<UnityEngine.UI.Image>("PlayerUI/CannonHealth/HealthBar").fillAmount);
        Assert.True(Find("PlayerUI").activeInHierarchy);
    }

    [Fact]
    public void TheShieldBossLosesHpToHitsStunsThePlayerAndFreezesWhenPunched()
    {
        var game = new Game("load 2", "spawn ShieldBoss -6 0", "wait 0.05", "hit ShieldBoss(Clone)/Body Player", "hit ShieldBoss(Clone)/Body Player/Fist");
        var boss = Get<BossGrpAI>("ShieldBoss(Clone)");
        // One body hit by the player and one by the fist leave 14.5 HP.
        Assert.Equal(14.5f, Field(boss, "HP"));

        game.Do("hit ShieldBoss(Clone)/Shield Player", "wait 0.02");
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsStunned"));
        // Touching the shield stuns the player and sets the boss's mass to 9999.
        Assert.Equal(9999f, Get<Rigidbody2D>("ShieldBoss(Clone)").mass);

        game.Do("wait 2", "hit ShieldBoss(Clone)/Shield Player/Fist", "wait 0.02");
        // Two seconds on, a fist on the shield brings the boss to a full stop.
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("ShieldBoss(Clone)").velocity);

        // Eight more body hits take HP to 0 and hide the shield.
        for (int i = 0; i < 8; i++) game.Do("hit ShieldBoss(Clone)/Body Player");
        game.Do("wait 0.05");
        Assert.Equal(0f, Field(boss, "HP"));
        Assert.False(Find("ShieldBoss(Clone)/Shield").activeInHierarchy);
    }

    [Fact]
    public void TheOlderShieldBossChasesChargesStunsBouncesBackAndFalls()
    {
        var game = new Game("load 2", "spawn OldShieldBoss -6 0", "wait 0.5");
        // Spawned left of the player, it chases right within half a second.
        Assert.True(Get<Rigidbody2D>("OldShieldBoss(Clone)").velocity.x > 0);

        game.Do("hit OldShieldBoss(Clone)/OldShield Player", "wait 0.1");
        // A shield hit logs the stun and counter lines, stuns the player and pushes it right. It
        // also sends the shield off at speed 5, checked to three decimals.
        Assert.Contains("imma stun you", game.Output);
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsStunned"));
        Assert.True(Get<Rigidbody2D>("Player").velocity.x > 0);
        Assert.Contains("COUNTER", game.Output);
        Assert.Equal(5f, Get<Rigidbody2D>("OldShieldBoss(Clone)/OldShield").velocity.magnitude, 3);

        // A second boss spawned at x -2 logs its charge within 2.5 s.
        game.Do("spawn OldShieldBoss -2 0", "wait 2.5");
        Assert.Contains("im charging", game.Output);

        // A boss entering the hole has its AI disabled, and 2 s later only one of the two clones
        // is left.
        game.Do("enter OldShieldBoss(Clone) PotHole", "wait 0.1");
        Assert.False(Get<Boss02AI>("OldShieldBoss(Clone)").enabled);
        game.Do("wait 2");
        Assert.Equal(1, Count("OldShieldBoss(Clone)"));
    }
}
