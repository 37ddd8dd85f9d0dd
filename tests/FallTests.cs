/*
 * Checks falls through holes and off edges in scenes 1 and 2. A falling enemy is disabled and
 * removed, and the wave count drops. Several enemies falling in one frame are all removed. A
 * falling player gets a new sorting order and loses a life, and the stage reloads with the
 * knockback bar kept. On the last life, lives and bar are reset and the game returns to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

/// <summary>Job 6: holes, falling, and the lives that a fall costs.</summary>
public class FallTests
{
    [Fact]
    public void AnEnemyInAHoleFallsAndIsRemovedThroughDestroyEnemy()
    {
        // Entering the hole disables the mantis's AI and collider at once and marks it as falling.
        // A second later the wave counts 2 enemies remaining and two Enemy-tagged objects exist.
        var game = new Game("load 1", "wait 0.05", "enter Mantis(Clone) PotHole");
        Assert.False(Get<MantisAI>("Mantis(Clone)").enabled);
        Assert.False(Get<Collider2D>("Mantis(Clone)").enabled);
        Assert.True(Get<MantisAI>("Mantis(Clone)").GetIsFalling());

        game.Do("wait 1");
        Assert.Equal(2, (int)Field(Get<WaveManager>("WaveController"), "enemiesRemaining"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void EnemiesCrossingTheWorldLimitInTheSameFrameAreAllRemoved()
    {
        var game = new Game("load 2", "spawn Mantis -2 3", "spawn Mantis 0 3", "spawn Mantis 2 3", "wait 0.05");
        // Host.Trigger raises all three enter events with no wait between them.
        foreach (GameObject mantis in GameObject.FindGameObjectsWithTag("Enemy")) Host.Trigger("Enter", mantis, Find("PotHole"));

        game.Do("wait 1.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void AFallCostsALifeAndRestartsTheStageWithTheBarKept()
    {
        // Falling off the top edge sets sorting order -7 and takes one of the three lives at once.
        var game = new Game("load 1", "wait 0.05", "event Player DamageKbBar 40", "enter Player TopEdge");
        Assert.Equal(-7, Get<SpriteRenderer>("Player").sortingOrder);
        Assert.Equal(2, PlayerDataSingleton.Instance.GetPlayerLives());

        game.Do("wait 1.5");
        Assert.EndsWith("scene 1 loaded\n", game.Output);
        // After the reload, lives stay at 2, so the life is taken only once. 0.05 s later the bar
        // is back above 35 from the 40 damage.
        Assert.Equal(2, PlayerDataSingleton.Instance.GetPlayerLives());
        game.Do("wait 0.05");
        Assert.True(Get<PlayerUnit>("Player").CurrentkbLvl > 35);
    }

    [Fact]
    public void AFallInTheBossStageRestartsItWithoutClearingIt()
    {
        var game = new Game("load 2", "wait 0.05", "event BossDrop SummonOriginalUnit", "enter Player PotHole", "wait 1.5");

        // The last two lines of output come from the first load and the restart.
        Assert.EndsWith("scene 2 loaded\nscene 2 loaded\n", game.Output);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheLastLifeLostResetsTheGameToTheMenu()
    {
        var game = new Game("load 1", "wait 0.05", "event Player DamageKbBar 40");
        // With one life left, this fall ends the game.
        PlayerDataSingleton.Instance.SetPlayerLives(1);

        game.Do("enter Player PotHole", "wait 0.3");
        // A pot hole fall uses sorting order -4, unlike the -7 for a fall off the top edge.
        Assert.Equal(-4, Get<SpriteRenderer>("Player").sortingOrder);
        game.Do("wait 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The menu is scene 0; lives are reset to 3 and the saved bar to -1.
        Assert.Equal(3, PlayerDataSingleton.Instance.GetPlayerLives());
        Assert.Equal(-1f, PlayerDataSingleton.Instance.GetPlayerKBbar());
    }

    [Fact]
    public void APlayerClearingTheStageDoesNotFall()
    {
        var game = new Game("load 1", "wait 0.05");
        // Set before the fall, the clearing flag keeps the player at height 0 with all three
        // lives.
        Get<PlayerUnit>("Player").SetIsclearingStage(true);

        game.Do("enter Player PotHole", "wait 1");
        Assert.Equal(0f, Position("Player").y);
        Assert.Equal(3, PlayerDataSingleton.Instance.GetPlayerLives());
    }
}
