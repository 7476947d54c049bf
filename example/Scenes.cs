// The example host's scenes: builds in code the objects each scene's scripts reference, with their
// serialized fields set as the scene would set them. Plain objects, no art.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Paddles are given this value as m_CollisionLayer and the walls are put on it, so the two
	/// must stay equal.
	/// </summary>
	private const int c_WallLayer = 8;

	/// <summary>
	/// Builders by build index (0 title, 1 game, 2 controls, 3 credits) or name.
	/// </summary>
	public static readonly Dictionary<string, System.Action> All = new Dictionary<string, System.Action>
	{
		{ "0", Title },
		{ "1", Game },
		{ "2", Menu },
		{ "3", Menu },
		{ "level_test", LevelTest },
	};

	/// <summary>
	/// Each Dropdown object and the script method bound to it.
	/// </summary>
	public static readonly Dictionary<string, string> DropdownBindings = new Dictionary<string, string>
	{
		{ "SkyMenu", "ChangeSkybox" },
	};

	public static void Install()
	{
		// This must run before the first Engine.Load. A name missing from All throws
		// KeyNotFoundException from the dictionary.
		Engine.SceneBuilder = name => All[name]();
	}

	private static void Menu()
	{
		Make("Menu", Vector3.zero).AddComponent<TitleScreenLogic>();
	}

	private static void Title()
	{
		Menu();
		Material[] skies = { new Material { name = "SkyDay" }, new Material { name = "SkyDusk" }, new Material { name = "SkyNight" } };
		// The sky starts as the first material, and the same array is handed to SkyboxChanger, so
		// RenderSettings.skybox refers to one of its entries.
		RenderSettings.skybox = skies[0];
		GameObject skyMenu = Make("SkyMenu", Vector3.zero);
		skyMenu.AddComponent<Dropdown>();
		Add<SkyboxChanger>(skyMenu, "Skyboxes", skies);
		Make("SkyToggle", Vector3.zero).AddComponent<SkyboxRotator>();
	}

	private static void Game()
	{
		// The main camera starts one depth above the level camera. The tests expect this order to
		// be swapped once a match is won and restored after a reset.
		Make("MainCamera", new Vector3(0, 20, 0), null, "MainCamera").AddComponent<Camera>().depth = -1;
		Camera levelCamera = Make("LevelCamera", new Vector3(0, 5, 15), null, "LevelCamera").AddComponent<Camera>();
		levelCamera.depth = -2;

		GameObject board = Make("Board", Vector3.zero);
		Text score1 = Make("Score1", new Vector3(-2, 0, 6), board.transform).AddComponent<Text>();
		Text score2 = Make("Score2", new Vector3(2, 0, 6), board.transform).AddComponent<Text>();

		GameObject pong = Make("PongWorld", Vector3.zero);
		// The tags "Player 1" and "Player 2" must match m_Player1Tag and m_Player2Tag on the
		// GameManager below.
		Add<Player>(Make("Paddle1", new Vector3(-8, 0, 0), pong.transform, "Player 1"), "m_MovementSpeed", 10f, "m_CollisionLayer", c_WallLayer);
		Add<Player>(Make("Paddle2", new Vector3(8, 0, 0), pong.transform, "Player 2"), "m_MovementSpeed", 10f, "m_CollisionLayer", c_WallLayer);
		GameObject ball = Make("Ball", Vector3.zero, pong.transform, "Ball");
		ball.AddComponent<Rigidbody>();
		Add<Ball>(ball, "m_MovementSpeed", 5f, "hitSound", Prefab("HitSound"));
		// Goal1 is on the +x side and is set to side One; the tests expect a ball entering it to
		// raise Score1.
		Add<GoalZone>(Make("Goal1", new Vector3(10, 0, 0), pong.transform), "m_PlayerSide", GameManager.ePlayer.One);
		Add<GoalZone>(Make("Goal2", new Vector3(-10, 0, 0), pong.transform), "m_PlayerSide", GameManager.ePlayer.Two);
		Make("WallTop", new Vector3(0, 0, 5), pong.transform, "Wall").layer = c_WallLayer;
		Make("WallBottom", new Vector3(0, 0, -5), pong.transform, "Wall").layer = c_WallLayer;

		GameObject platforms = Make("PlatformWorld", new Vector3(0, 0, 40));
		Make("Ground", new Vector3(0, -1, 40), platforms.transform);
		GameObject water = Make("Water", new Vector3(0, -1, 30), platforms.transform, "Water");
		Make("Defender", new Vector3(0, 0, 45), platforms.transform).AddComponent<DefenderPlatformControl>();
		Make("Finish", new Vector3(0, 0, 60), platforms.transform).AddComponent<Win>();
		Make("Audience", new Vector3(15, 0, 40), platforms.transform).AddComponent<AudienceBounce>();
		Make("Spinner", new Vector3(-15, 0, 40), platforms.transform).AddComponent<Rotator>();
		GameObject obstacle = Make("Obstacle", new Vector3(0, 0, 50), platforms.transform);
		obstacle.AddComponent<Rigidbody>();
		// The bounce points are root objects, not children of PlatformWorld.
		Transform[] bouncePoints = { Make("PointA", new Vector3(-5, 0, 50)).transform, Make("PointB", new Vector3(5, 0, 50)).transform };
		Add<BallForPlatformer>(obstacle, "bouncePoints", bouncePoints);

		GameObject player = Make("PlayerBall", new Vector3(0, 0, 25), null, "Player");
		// The trigger child shares the Player tag, so contacts sent to PlayerTrigger reach the
		// same kind of handlers as the ball.
		Make("PlayerTrigger", player.transform.position, player.transform, "Player");
		Add<ANWPlayerController>(player, "m_PlayerCam", levelCamera, "m_Offset", new Vector3(0, 5, -10), "m_Water", water, "backgroundMusic", Prefab("Music"));
		Make("Switch", Vector3.zero).AddComponent<GameSwitch>();

		Add<GameManager>(Make("GameManager", Vector3.zero),
			"m_Player1Tag", "Player 1", "m_Player2Tag", "Player 2", "m_BallTag", "Ball", "m_Level1CameraTag", "LevelCamera",
			"m_LandingTag", "Landing", "m_IsEntireSceneJumpable", true, "m_MaxPoints", 3,
			"m_Player1ScoreText", score1, "m_Player2ScoreText", score2, "m_Ball", ball, "m_PongWorld", pong,
			"m_GameBoard", board, "m_JumpableScene", platforms, "pointSound", Prefab("PointSound"));
	}

	private static void LevelTest()
	{
		GameObject paddle = Make("Paddle", Vector3.zero);
		GameObject cube = Make("Cube", new Vector3(0, 1, 0));
		Make("Floor", new Vector3(0, -1, 0), null, "Floor");
		Add<PongPlatformerCharacter>(Make("Character", new Vector3(0, 0, -3)), "m_BouncingCube", cube, "m_PaddleCube", paddle);
	}

	private static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		// The position is set before the parent, and the parent setter keeps the world position,
		// so the position passed in is a world position.
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = position;
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// A blank sound object that scripts copy; it does not run itself.
	/// </summary>
	private static GameObject Prefab(string name)
	{
		GameObject o = Make(name, Vector3.zero);
		// Only the source object is inactive. Object.Instantiate builds a fresh, active GameObject
		// named name(Clone) that carries just its Transform, tag and layer.
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// Adds a script and sets its fields from name and value pairs, as a scene's saved values are.
	/// </summary>
	private static T Add<T>(GameObject o, params object[] fields) where T : MonoBehaviour
	{
		// AddComponent has already called Awake, so the fields below are set after Awake but
		// before Start, which runs at the next frame or message.
		T script = o.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		return script;
	}
}
