using UnityEngine;
using Xunit;
using static Game;

/// <summary>Job 7: the player's control, stun, web, animator flags and sounds, and the camera.</summary>
public class PlayerTests
{
    private static Game InControl() { return new Game("load 1", "key", "key", "wait 3"); }

    [Fact]
    public void TheAxesMoveThePlayerSlowerInAWebAndTheCameraFollows()
    {
        var game = InControl().Do("axis 1 0", "wait 0.1");
        Assert.Equal(new Vector2(5, 0), Get<Rigidbody2D>("Player").velocity);
        Assert.Equal(Position("Player").x, Position("MainCamera").x, 3);
        Assert.Equal(-10f, Position("MainCamera").z);

        game.Do("stay Player Web", "wait 0.05");
        Assert.True(Get<PlayerController>("Player").isInWeb);
        Assert.Equal(new Vector2(2.5f, 0), Get<Rigidbody2D>("Player").velocity);
        game.Do("exit Player Web", "wait 0.05");
        Assert.False(Get<PlayerController>("Player").isInWeb);
        Assert.Equal(new Vector2(5, 0), Get<Rigidbody2D>("Player").velocity);
    }

    [Fact]
    public void AStunTakesTheControlForItsTimeAndShowsOnTheAnimator()
    {
        var game = InControl().Do("axis 1 0", "event Player StunPlayer 1", "wait 0.5");
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsStunned"));
        Assert.Equal(Vector2.zero, Get<Rigidbody2D>("Player").velocity);

        game.Do("wait 0.6");
        Assert.False(Get<Animator>("Player/PlayerAnim").GetBool("IsStunned"));
        Assert.Equal(new Vector2(5, 0), Get<Rigidbody2D>("Player").velocity);
    }

    [Fact]
    public void TheAnimatorsTimedFlagsClearAfterTheirTimers()
    {
        var game = InControl().Do("event Player/PlayerAnim IsPunching", "event Player/Fist IsPunching", "event Player/PlayerAnim IsCharging", "wait 0.05");
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsPunching"));
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsCharging"));
        Assert.True(Get<Animator>("Player/Fist").GetBool("IsPunching"));

        game.Do("wait 0.1");
        Assert.False(Get<Animator>("Player/Fist").GetBool("IsPunching"));
        game.Do("wait 0.1");
        Assert.False(Get<Animator>("Player/PlayerAnim").GetBool("IsCharging"));
        Assert.True(Get<Animator>("Player/PlayerAnim").GetBool("IsPunching"));
        game.Do("wait 0.35");
        Assert.False(Get<Animator>("Player/PlayerAnim").GetBool("IsPunching"));
    }

    [Fact]
    public void AHitShakesTheCameraForItsDuration()
    {
        var game = InControl().Do("event Player DamageKbBar 10", "wait 0.05");
        Assert.NotEqual(Position("Player").x, Position("MainCamera").x);
        Assert.InRange(Position("MainCamera").x, -0.1f, 0.1f);

        game.Do("wait 0.2");
        Assert.Equal(Position("Player").x, Position("MainCamera").x);
    }

    [Theory]
    [InlineData("Hops", "Hops(Clone)", "HopsFalling")]
    [InlineData("Snips", "Snips(Clone)", "SnipsFalling")]
    [InlineData("Shooter", "Shooter(Clone)/ShooterSprite", "ShooterFalling")]
    public void AFallSoundPlaysOnceFromItsAnimationEvent(string enemy, string source, string animationEvent)
    {
        var game = new Game("load 2", "spawn " + enemy + " 3 3", "wait 0.05", "event " + source + " " + animationEvent);
        AudioSource audio = Get<AudioSource>(source);
        Assert.True(audio.isPlaying);

        game.Do("wait 1.1", "event " + source + " " + animationEvent);
        Assert.False(audio.isPlaying);
        Assert.Equal(1, audio.clip.playCount);
    }
}
