/*
 * Tests the rule branches and error paths of a Unity game. Each test starts a match, or reaches a
 * won state through Win, then drives it with scripted commands passed to Run. It then checks
 * positions, velocities, score texts or spawned objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The branches and error paths the jobs rest on, grouped by script.
/// </summary>
public class RuleTests : Play
{
	[Fact]
	public void PaddleTaggedForNeitherPlayerNeverMovesAndOtherLayersDoNotTurnIt()
	{
		StartMatch();
		// An untagged Paddle2 belongs to neither player, so pressing both players' keys must leave
		// it at z 0 while Paddle1 reaches 1.
		Find("Paddle2").tag = "Untagged";
		Run("press W UpArrow", "enter Paddle1 Ball", "wait 0.1");
		Assert.Equal(0f, Position("Paddle2").z);
		Assert.Equal(1f, Position("Paddle1").z, 3);
	}

	[Fact]
	public void BallSoundsOnWallsAndPaddlesOnly()
	{
		StartMatch();
		Run("hit Ball Goal1");
		// A goal hit must spawn no HitSound clone.
		Assert.Null(Find("HitSound(Clone)"));
		foreach (string other in new[] { "WallTop", "Paddle1" })
		{
			Run("hit Ball " + other);
			Assert.NotNull(Find("HitSound(Clone)"));
			Run("wait 1");
		}
	}

	[Fact]
	public void OnlyTheBallScoresAndGoalTwoCreditsPlayerTwo()
	{
		StartMatch();
		// The paddle entering Goal1 must score nothing; only the ball entering Goal2 counts,
		// raising Score2.
		Run("enter Paddle1 Goal1", "enter Ball Goal2");
		Assert.Equal("0", Score("Score1"));
		Assert.Equal("1", Score("Score2"));
	}

	[Fact]
	public void InitOnlyWarnsInUpdateScoreAndSetsNoWinner()
	{
		StartMatch();
		// Console output is captured so the warning can be checked; the finally block restores it
		// even if a call throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			GameManager.GetInstance().UpdateScore(GameManager.ePlayer.Init);
			GameManager.GetInstance().PlayerWin(GameManager.ePlayer.Init);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("enums", output.ToString());
		Assert.Equal("0", Score("Score1"));
		Assert.Equal("0", Score("Score2"));
		Assert.Equal(GameManager.ePlayer.Init, GameManager.GetInstance().winningPlayer);
	}

	[Fact]
	public void WinnersBallSpeedIsCappedOnEachAxisOnItsOwn()
	{
		StartMatch();
		// Each axis is clamped on its own and keeps its sign, so (20, -20, 20) becomes (15, -15,
		// 15).
		Get<Rigidbody>("PlayerBall").velocity = new Vector3(20, -20, 20);
		Run("wait 0.02");
		Assert.Equal(new Vector3(15, -15, 15), Velocity("PlayerBall"));
	}

	[Fact]
	public void NoJumpOnceTheLandingSurfaceIsLeftUntilOneIsEntered()
	{
		Win("Goal1");
		Run("exit PlayerBall Ground", "press Space", "wait 0.1");
		Assert.Equal(0f, Velocity("PlayerBall").y);
		Run("enter PlayerBall Ground", "wait 0.02");
		Assert.True(Velocity("PlayerBall").y > 0);
	}

	[Fact]
	public void ObstacleWithThreePointsGoesBackToTheFirstAfterTheLast()
	{
		StartMatch();
		BallForPlatformer obstacle = Get<BallForPlatformer>("Obstacle");
		GameObject pointC = new GameObject("PointC");
		pointC.transform.position = new Vector3(5, 0, 55);
		// With a third point, eight seconds of travel must wrap the index back to 0 at a steady
		// speed of 3.
		obstacle.bouncePoints = new[] { obstacle.bouncePoints[0], obstacle.bouncePoints[1], pointC.transform };
		Run("wait 8");
		Assert.Equal(0, obstacle.currentBouncePoint);
		Assert.Equal(3f, Velocity("Obstacle").magnitude, 3);
	}

	[Fact]
	public void ReleasingSpaceMidJumpFallsUntilTheFloorWithoutRisingAgain()
	{
		Win("Goal1");
		// Releasing Space mid-jump leaves the character at height 2.6; pressing again in the air
		// must not lift it, and it lands at 0.1.
		Run("load level_test", "press Space", "wait 1", "release Space", "wait 0.5");
		Assert.Equal(2.6f, Position("Character").y, 3);
		Run("press Space", "wait 0.5");
		Assert.Equal(0.1f, Position("Character").y, 3);
	}
}
