using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and plays the example's own scenes through its commands.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		// xUnit creates a new instance for each test, so this reset runs before every test. It
		// destroys kept objects too, such as a GameManager left by an earlier test.
		Scenes.Install();
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Execute(command);
	}

	protected static GameObject Find(string name)
	{
		return Engine.Find(name);
	}

	protected static T Get<T>(string name)
	{
		// An object that does not exist gives a NullReferenceException here, not null.
		return Engine.Find(name).GetComponent<T>();
	}

	protected static Vector3 Position(string name)
	{
		return Find(name).transform.position;
	}

	protected static Vector3 Velocity(string name)
	{
		return Get<Rigidbody>(name).velocity;
	}

	protected static string Score(string name)
	{
		return Get<Text>(name).text;
	}

	protected static void StartMatch()
	{
		// The single frame runs every pending Start and one FixedUpdate and Update, so the match
		// is set up.
		Run("load 1", "wait 0.02");
	}

	/// <summary>
	/// Starts a match and puts the ball in the goal three times, maxPoints in the example's scene.
	/// </summary>
	protected static void Win(string goal)
	{
		StartMatch();
		// Three goals with no waits between them; the third reaches m_MaxPoints.
		Run("enter Ball " + goal, "enter Ball " + goal, "enter Ball " + goal);
	}
}

/// <summary>
/// One test for each job in shared/jobs.md.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void TitleMenuButtonsLoadTheirScenesAndQuitEndsTheGame()
	{
		// QuitRequested stops only Main's loop, so the clicks after it still run.
		Run("load 0", "click Menu QuitGame");
		Assert.True(Engine.QuitRequested);
		Run("click Menu ShowCredits");
		// Send loads the requested scene as soon as the message ends, so Scene has already
		// changed.
		Assert.Equal("3", Engine.Scene);
		Run("click Menu Back");
		Assert.Equal("0", Engine.Scene);
		Run("click Menu ShowControls");
		Assert.Equal("2", Engine.Scene);
		Run("click Menu StartGame");
		Assert.Equal("1", Engine.Scene);
	}

	[Fact]
	public void SkyChoiceMakesThePickedSkyboxTheSkyUnrotated()
	{
		Run("load 0", "select SkyMenu 2");
		RenderSettings.skybox.SetFloat("_Rotation", 45);
		// Choosing another sky and then the night sky again must clear the 45 degrees set on it.
		Run("select SkyMenu 0", "select SkyMenu 2");
		Assert.Equal("SkyNight", RenderSettings.skybox.name);
		Assert.Equal(0f, RenderSettings.skybox.GetFloat("_Rotation"));
	}

	[Fact]
	public void SkyRotationFollowsTimeOnceToggledAndStopsWhenToggledAgain()
	{
		Run("load 0", "wait 1");
		Assert.Equal(0f, RenderSettings.skybox.GetFloat("_Rotation"));
		Run("click SkyToggle ToggleSkyboxRotation", "wait 1");
		// Two degrees after 1 second, which is 50 frames, so the sky turns 2 degrees a second once
		// it is toggled on.
		Assert.Equal(2f, RenderSettings.skybox.GetFloat("_Rotation"), 3);
		Run("click SkyToggle ToggleSkyboxRotation", "wait 1");
		Assert.Equal(2f, RenderSettings.skybox.GetFloat("_Rotation"), 3);
	}

	[Fact]
	public void MatchSetUpKeepsOneManagerShowsZeroAndMakesLandingSurfaces()
	{
		StartMatch();
		Assert.Equal("0", Score("Score1"));
		Assert.Equal("0", Score("Score2"));
		Assert.Equal("Landing", Find("Ground").tag);
		Assert.Equal("Water", Find("Water").tag);
		GameManager first = GameManager.GetInstance();
		Run("load 0", "load 1");
		Assert.True(first != null);
		// Reloading the game scene keeps the first manager instance rather than adding a second
		// one.
		Assert.Same(first, GameManager.GetInstance());
	}

	[Fact]
	public void PaddlesMoveWithTheirKeysAndTurnBackOnTheWallLayer()
	{
		StartMatch();
		Run("press W DownArrow", "wait 0.2");
		// 10 frames at m_MovementSpeed 10 move 2 units. Paddle2 goes the other way on DownArrow.
		Assert.Equal(2f, Position("Paddle1").z, 3);
		Assert.Equal(-2f, Position("Paddle2").z, 3);
		Run("enter Paddle1 WallTop", "wait 0.1");
		// Touching the wall layer reverses the paddle, so 0.1 seconds moves it back 1 unit;
		// leaving restores the forward direction.
		Assert.Equal(1f, Position("Paddle1").z, 3);
		Run("exit Paddle1 WallTop", "wait 0.1");
		Assert.Equal(2f, Position("Paddle1").z, 3);
	}

	[Fact]
	public void BallIsLaunchedDiagonallyAndAHitSoundLastsOneSecond()
	{
		StartMatch();
		// 5 times the square root of 0.5 is about 3.536 on each of x and z, which is a speed of 5
		// along the diagonal.
		Assert.Equal(5 * (float)Math.Sqrt(0.5), Velocity("Ball").x, 3);
		Assert.Equal(Velocity("Ball").x, Velocity("Ball").z);
		// 49 frames still show the clone, and the 50th, at 1 second, destroys it. Engine timers
		// fire with a 1e-4 second margin.
		Run("hit Ball Paddle2", "wait 0.98");
		Assert.NotNull(Find("HitSound(Clone)"));
		Run("wait 0.02");
		Assert.Null(Find("HitSound(Clone)"));
	}

	[Fact]
	public void GoalsScoreAndResetTheBallAndMaxPointsWins()
	{
		StartMatch();
		Run("wait 0.5", "enter Ball Goal1");
		Assert.Equal("1", Score("Score1"));
		Assert.Equal("0", Score("Score2"));
		// The ball is put back at x 0 at once on scoring.
		Assert.Equal(0f, Position("Ball").x);
		Run("wait 1.98");
		// The point sound is made on scoring and lasts 2 seconds: 1.98 seconds later it still
		// exists, and 0.02 seconds after that it is gone.
		Assert.NotNull(Find("PointSound(Clone)"));
		Run("wait 0.02");
		Assert.Null(Find("PointSound(Clone)"));
		Run("enter Ball Goal1");
		// Two points leave the winner at Init; the third sets both winner and loser.
		Assert.Equal(GameManager.ePlayer.Init, GameManager.GetInstance().winningPlayer);
		Run("enter Ball Goal1");
		Assert.Equal(GameManager.ePlayer.One, GameManager.GetInstance().winningPlayer);
		Assert.Equal(GameManager.ePlayer.Two, GameManager.GetInstance().losingPlayer);
		Assert.False(Find("PongWorld").activeSelf);
		Assert.False(Find("Board").activeSelf);
		Assert.True(Get<Camera>("LevelCamera").depth > Get<Camera>("MainCamera").depth);
	}

	[Fact]
	public void WinnerSteersAndJumpsWithTheCameraFollowingAndWaterSendsItBack()
	{
		Win("Goal1");
		Run("press W Space", "wait 0.2", "release W Space");
		Assert.NotNull(Find("Music(Clone)"));
		Vector3 velocity = Velocity("PlayerBall");
		Assert.True(velocity.z > 0 && velocity.y > 0);
		// The expected camera position subtracts one step of ball motion, so the camera sits at
		// the offset from where the ball was before the last frame moved it.
		Vector3 cameraExpected = Position("PlayerBall") - velocity * Engine.c_Step + new Vector3(0, 5, -10);
		Assert.Equal(cameraExpected.z, Position("LevelCamera").z, 3);
		Run("hit PlayerBall Water");
		// Touching water puts the ball back at its scene start, (0, 0, 25).
		Assert.Equal(new Vector3(0, 0, 25), Position("PlayerBall"));
	}

	[Fact]
	public void LoserSlidesTheDefenderForwardKeysTowardMinusZ()
	{
		Win("Goal2");
		Run("press W D UpArrow", "wait 0.2");
		// Player Two won through Goal2, so W and D slide the defender while the arrows steer the
		// ball. In 0.2 seconds the defender goes from z 45 to 44 and from x 0 to 1, which is 5
		// units a second.
		Assert.Equal(44f, Position("Defender").z, 3);
		Assert.Equal(1f, Position("Defender").x, 3);
		Assert.True(Velocity("PlayerBall").z > 0);
	}

	[Fact]
	public void ObstacleGoesBackAndForthAndSendsThePlayerBackOnContact()
	{
		Win("Goal1");
		Assert.Equal(-3f, Velocity("Obstacle").x, 3);
		Run("press W", "wait 2", "release W");
		// The obstacle's x velocity flips from -3 to 3 within 2 seconds.
		Assert.Equal(3f, Velocity("Obstacle").x, 3);
		Run("hit PlayerBall Obstacle");
		Assert.Equal(new Vector3(0, 0, 25), Position("PlayerBall"));
		// Contact with the obstacle resets the round, so the winner returns to Init.
		Assert.Equal(GameManager.ePlayer.Init, GameManager.GetInstance().winningPlayer);
		Run("wait 4");
		Assert.Equal(-3f, Velocity("Obstacle").x, 3);
		Find("PlayerBall").transform.position = new Vector3(2, 0, 40);
		Run("enter PlayerTrigger Obstacle");
		// A contact on the trigger child resets the player the same way.
		Assert.Equal(new Vector3(0, 0, 25), Position("PlayerBall"));
	}

	[Fact]
	public void AfterAResetControlsStopAtOnceAndPongReturnsThreeSecondsLater()
	{
		Win("Goal1");
		Run("wait 0.02", "hit PlayerBall Obstacle", "press W UpArrow", "wait 2.9");
		// The keys are held after the reset, yet the ball does not move and the defender stays at
		// its start.
		Assert.Equal(Vector3.zero, Velocity("PlayerBall"));
		Assert.Equal(45f, Position("Defender").z);
		Assert.Null(Find("Music(Clone)"));
		Assert.False(Find("PongWorld").activeSelf);
		// Pong was still off at 2.9 seconds after the reset and is back 0.2 seconds later, about 3
		// seconds in all, with the score cleared.
		Run("wait 0.2");
		Assert.Equal("0", Score("Score1"));
		Assert.True(Find("PongWorld").activeSelf);
		Assert.True(Find("Board").activeSelf);
		Assert.Equal(Get<Camera>("MainCamera").depth - 1, Get<Camera>("LevelCamera").depth);
	}

	[Fact]
	public void OnlyThePlayerInTheFinishZoneLoadsTheTitle()
	{
		StartMatch();
		Run("enter Ball Finish");
		// The ball is not the player, so its entering the finish loads nothing.
		Assert.Equal("1", Engine.Scene);
		Run("enter PlayerTrigger Finish");
		Assert.Equal("0", Engine.Scene);
		Assert.NotNull(Find("Menu"));
	}

	[Fact]
	public void AudienceHopsWithRandomStrengthAboutEveryTwoSeconds()
	{
		StartMatch();
		Run("wait 1.9");
		Assert.Equal(0f, Velocity("Audience").y);
		Run("wait 0.2");
		float firstHop = Velocity("Audience").y;
		Assert.InRange(firstHop, 1f, 2f);
		Run("wait 2");
		// Nothing pulls the audience down, so each hop adds 1 to 2 to its y velocity and the
		// second hop is measured as a difference.
		Assert.InRange(Velocity("Audience").y - firstHop, 1f, 2f);
	}

	[Fact]
	public void SpinnerTurnsTwentyDegreesASecondAboutMinusY()
	{
		StartMatch();
		Run("wait 0.98");
		Vector3 facing = Find("Spinner").transform.rotation * Vector3.forward;
		// StartMatch's frame plus 49 frames make 1 second, which is 20 degrees; the negative angle
		// means a turn toward -x.
		Assert.Equal(-20, Math.Atan2(facing.x, facing.z) * 180 / Math.PI, 2);
	}

	[Fact]
	public void PrototypeCharacterMovesRisesForItsHangTimeAndFallsUntilTheFloor()
	{
		Win("Goal1");
		Run("load level_test", "wait 0.02");
		// Start on the character moves the cube to layer 11.
		Assert.Equal(11, Find("Cube").layer);
		Get<Rigidbody>("Cube").velocity = new Vector3(0, 5, 0);
		Run("press W Space", "wait 2.5", "release W");
		// From z -3 to 9.5 is 12.5 units in 2.5 seconds, which is 5 units a second.
		Assert.Equal(9.5f, Position("Character").z, 3);
		Assert.InRange(Position("Character").y, 7.5f, 7.9f);
		// Once the character has risen for its hang time, the cube has been stopped near y 2.
		Assert.Equal(Vector3.zero, Velocity("Cube"));
		Assert.InRange(Position("Cube").y, 2f, 2.2f);
		Run("release Space", "enter Character Floor", "wait 0.1");
		float landed = Position("Character").y;
		Run("press Space", "wait 1.9");
		// After landing on the floor, holding Space for 1.9 seconds raises the character 9.5
		// units, which is again 5 units a second.
		Assert.Equal(landed + 9.5f, Position("Character").y, 3);
	}
}
