/*
 * xUnit tests that call Game.ToBattle, step frames through Engine.Frame (sometimes with a key
 * name) and then assert on ball speed, catch judging, enemy movement, an array helper and talk
 * text.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TheBallsSpeedKeepsWithinItsLimitsAndTheThrowIsCapped()
    {
        Game.ToBattle();
        Game.Ball.BallThrow(3f);
        Assert.Equal(30f, Game.Ball.ballSpeed);
        Game.Ball.ballSpeed = 100f;
        Engine.Frame();
        // A speed of 100 set by hand is expected back at 30 after one frame.
        Assert.Equal(30f, Game.Ball.ballSpeed);
        Game.Ball.ballSpeed = -2f;
        Engine.Frame();
        Assert.Equal(-5f, Game.Ball.ballSpeed);
    }

    [Fact]
    public void ACatchIsRefusedWithNothingInReachOrTooLate()
    {
        Game.ToBattle();
        Engine.Frame("space");
        Engine.Frame();
        // Space, an empty frame, then space again; the ball must still be in the player's throw
        // state.
        Engine.Frame("space");
        Assert.Equal(Ball.BallState.ThrowedPlayer, Game.Ball.ballState);

        Character player = Game.PlayerCharacter;
        player.acceptState = Character.CatchAcceptState.Accepting;
        // Judging 0.02 past CatchAcceptTime must fail and reset acceptState.
        Assert.False(player.BattleCatchJudge(player.status.CatchAcceptTime + 0.02f));
        Assert.Equal(Character.CatchAcceptState.Default, player.acceptState);
    }

    [Fact]
    public void TheEnemyStaysWhereEveryNeighbourIsMoreThreatening()
    {
        Game.ToBattle();
        Engine.Frame("w");
        Engine.Frame("space");
        foreach (int[] row in Game.Enemy.threatLevelMap) System.Array.Fill(row, 5);
        // Every tile is threat 5 except [1][1] at 0, so the enemy is expected to end on that tile.
        Game.Enemy.threatLevelMap[1][1] = 0;
        for (int i = 0; i < 80; i++) Engine.Frame();
        Assert.Equal(new[] { 1, 1 }, Game.Enemy.enemyCurrentTileNum);
    }

    [Fact]
    public void TheLeastOfAnArraySearchesItsFirstNumbers()
    {
        // Only the first three numbers count, so the 0 at index 3 is skipped and 1 wins.
        Assert.Equal(1, MyArrayControl.Min_Int(new[] { 3, 1, 2, 0 }, 3));
    }

    [Fact]
    public void ATalkNumberWithNoTalkGivesTheErrorLine()
    {
        TalkEvent talkEvent = new TalkEvent();
        Assert.Equal(1, talkEvent.SetTalkStrs(7));
        Assert.Equal("TalkEventError", talkEvent.talkStr[0]);
    }
}
