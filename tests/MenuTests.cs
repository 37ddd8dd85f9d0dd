using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

/// <summary>Job 1: the menu, the UI entry points and the pause.</summary>
public class MenuTests
{
    [Fact]
    public void HoverAnimatesAndPlayLoadsStageOne()
    {
        var game = new Game("leave Play", "click Play", "wait 0.1");

        Assert.Contains("Play plays ButtonINACTIVE\nPlay plays ButtonACTIVE\nscene 1 loaded\n", game.Output);
    }

    [Fact]
    public void QuitQuits()
    {
        var game = new Game("click Quit");

        Assert.True(game.Runner.Quit);
        Assert.EndsWith("quit\n", game.Output);
    }

    [Fact]
    public void UiManagerEntryPointsLoadScenesAndQuit()
    {
        var game = new Game("event UiManager LoadScene 4", "wait 0.1");
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);

        game.Do("event UiManager ReturnToMainMenu", "wait 0.1");
        Assert.Contains("MAINMENU\nscene 0 loaded", game.Output);

        game.Do("event UiManager LoadFirststage", "wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        game.Do("event UiManager QuitGame");
        Assert.True(game.Runner.Quit);
    }

    [Fact]
    public void EscapePausesUntilResumeOrContinue()
    {
        var game = new Game("load 1", "key", "key", "wait 3", "axis 1 0", "key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("PauseMenu").activeInHierarchy);
        float x = Position("Player").x;
        game.Do("wait 0.5");
        Assert.Equal(x, Position("Player").x);

        game.Do("click Resume", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeInHierarchy);
        Assert.True(Position("Player").x > x + 2);

        game.Do("key Escape", "event UiManager ContinueGame");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("PauseMenu").activeInHierarchy);

        game.Do("key Escape", "event UiManager ReturnToMainMenu", "wait 0.05");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
    }
}
