using UnityEngine;
using Xunit;
using static Game;

/// <summary>Job 5: the knockback meter (BumperUNIT) on an enemy and on the player.</summary>
public class KnockbackTests
{
    [Fact]
    public void DamageClampsAtTheMaximumAndTurnsAFullEnemyRed()
    {
        var game = new Game("load 2", "spawn EnemyUnit 3 3", "wait 0.05", "event EnemyUnit(Clone) DamageKbBar 60");
        Assert.Equal(59f, Get<EnemyUnit>("EnemyUnit(Clone)").CurrentkbLvl);
        Assert.Equal(Color.white.g, Get<SpriteRenderer>("EnemyUnit(Clone)").color.g);

        game.Do("event EnemyUnit(Clone) DamageKbBar 60", "wait 0.05");
        Assert.Equal(100f, Get<EnemyUnit>("EnemyUnit(Clone)").CurrentkbLvl);
        Assert.Equal(120 / 255f, Get<SpriteRenderer>("EnemyUnit(Clone)").color.g, 3);
        Assert.Contains("Color Change!", game.Output);
    }

    [Fact]
    public void ThePlayersMeterDecaysOnlyAfterTheCooldownAndAnEnemysNever()
    {
        var game = new Game("load 2", "spawn EnemyUnit 3 3", "wait 0.05", "event EnemyUnit(Clone) DamageKbBar 50", "event Player DamageKbBar 50");
        float level = Get<PlayerUnit>("Player").CurrentkbLvl;

        game.Do("wait 3.9");
        Assert.Equal(level, Get<PlayerUnit>("Player").CurrentkbLvl);
        game.Do("wait 1.1");
        Assert.Equal(level - 2, Get<PlayerUnit>("Player").CurrentkbLvl, 0);
        Assert.Equal(49f, Get<EnemyUnit>("EnemyUnit(Clone)").CurrentkbLvl);
    }

    [Fact]
    public void ThePlayersContactPushesByTheLevelAndAnAttackDoesNot()
    {
        var game = new Game("load 2", "spawn EnemyUnit 3 3", "wait 0.05", "event EnemyUnit(Clone) DamageKbBar 101");
        var body = Get<Rigidbody2D>("EnemyUnit(Clone)");
        body.velocity = new Vector2(1, 0);

        game.Do("hit EnemyUnit(Clone) Player/Fist", "wait 0.02");
        Assert.Equal(1f, body.velocity.x, 3);
        game.Do("hit EnemyUnit(Clone) Player", "wait 0.02");
        Assert.Equal(3f, body.velocity.x, 3);
    }
}
