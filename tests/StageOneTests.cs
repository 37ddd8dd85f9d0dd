using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 2 and 3: stage one's intro and its waves.</summary>
public class StageOneTests
{
    [Fact]
    public void IntroDialoguesAndCountdownThenControlUiAndArrow()
    {
        var game = new Game("load 1", "axis 1 0", "wait 0.5");
        Assert.True(Find("Dialogue1").activeInHierarchy);
        Assert.False(Find("PlayerUI").activeInHierarchy);
        Assert.False(Find("Arrow").activeInHierarchy);
        Assert.Equal(0f, Position("Player").x);

        game.Do("key", "wait 0.1");
        Assert.False(Find("Dialogue1").activeInHierarchy);
        Assert.True(Find("Dialogue2").activeInHierarchy);

        game.Do("key", "wait 1.5");
        Assert.True(Find("Ready").activeInHierarchy);
        game.Do("wait 1.2");
        Assert.True(Find("Fight").activeInHierarchy);
        Assert.Equal(1, Get<DialogueManager>("DialogueManager").BellSFX.playCount);

        game.Do("wait 0.5");
        Assert.False(Find("Fight").activeInHierarchy);
        Assert.True(Find("PlayerUI").activeInHierarchy);
        Assert.True(Find("TutorialCanvas").activeInHierarchy);
        Assert.True(Find("Arrow").activeInHierarchy);
        Assert.True(Position("Player").x > 0);
    }

    [Fact]
    public void PlayedThroughEveryWaveItReachesTheBossStage()
    {
        var game = new Game().Play("stage-one.txt");

        Assert.EndsWith("scene 2 loaded\n", game.Output);
    }

    [Fact]
    public void WavesSpawnAtTheirPointsAndCountDownEachEnemyLost()
    {
        var game = new Game("load 1", "wait 0.05");
        var waves = Get<WaveManager>("WaveController");
        Assert.Equal(1, (int)Field(waves, "enemiesRemaining"));
        Assert.True(Vector3.Distance(new Vector3(-5, 3, 0), Position("Mantis(Clone)")) < 0.1f);

        game.Do("event Mantis(Clone) DestroyEnemy");
        Assert.Equal(0, (int)Field(waves, "enemiesRemaining"));

        game.Do("wait 0.05");
        Assert.Equal(2, (int)Field(waves, "enemiesRemaining"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.True(Vector3.Distance(new Vector3(5, 3, 0), Position("Snips(Clone)")) < 0.1f);
    }
}
