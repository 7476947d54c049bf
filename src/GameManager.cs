/*
 * Holds the match state in a persistent singleton: the scores, the Pong objects, and which player
 * won and lost. GoalZone reports goals through UpdateScore and ResetBall. When a side reaches
 * m_MaxPoints, PlayerWin hides the Pong world and sets the winner and loser that both controllers
 * read. ResetGame sets both back to Init and raises a flag, which Update turns into a delayed
 * StartPong that brings back the Pong view and zeroes the scores.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	[System.Serializable]
	public enum ePlayer
	{
		/// <summary>
		/// Means no winner yet; neither controller reads input in this state.
		/// </summary>
		Init,
		One,
		Two
	}

	private const float c_RESET_TIME = 3f;
	private static GameManager m_Instance;
	[SerializeField] private string m_Player1Tag;
	[SerializeField] private string m_Player2Tag;
	[SerializeField] private string m_BallTag;
	[SerializeField] private string m_Level1CameraTag;
	[SerializeField] private string m_LandingTag;

	[SerializeField] private bool m_IsEntireSceneJumpable;
	[SerializeField] private int m_MaxPoints;
	[SerializeField] private Text m_Player1ScoreText;
	[SerializeField] private Text m_Player2ScoreText;
	[SerializeField] private GameObject m_Ball;
	[SerializeField] private GameObject m_PongWorld;
	[SerializeField] private GameObject m_GameBoard;
	[SerializeField] private GameObject m_JumpableScene;
	private Vector3 m_BallStartingPos;
	private Camera m_Level1Cam;
	private ePlayer m_WinningPlayer = ePlayer.Init;
	private ePlayer m_LosingPlayer = ePlayer.Init;

    public GameObject pointSound;

	private int m_Player1Score;
	private int m_Player2Score;
	private bool m_IsResetting = false;

	public string playerOneTag
	{
		get { return m_Player1Tag;}
	}

	public string playerTwoTag
	{
		get { return m_Player2Tag;}
	}

	public int playerOneScore
	{
		get { return m_Player1Score;}
	}

	public int playerTwoScore
	{
		get { return m_Player2Score;}
	}

	public int maxPoints
	{
		get { return m_MaxPoints;}
	}

	public string ballTag
	{
		get { return m_BallTag;}
	}

	public string landingTag
	{
		get { return m_LandingTag; }
	}

	public ePlayer winningPlayer
	{
		get { return m_WinningPlayer; }
	}

	public ePlayer losingPlayer
	{
		get { return m_LosingPlayer; }
	}

	// Use this for initialization
	private void Awake ()
	{
		if (m_Instance != null)
		{
			// A second manager destroys itself, so GetInstance keeps returning the first one.
			DestroyImmediate(gameObject);
			return;
		}
		m_Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		m_IsResetting = false;
		// Starts at -1 because UpdateScore increments before it writes, so these calls show 0.
		m_Player1Score = -1;
		m_Player2Score = -1;
		UpdateScore(ePlayer.One);
		UpdateScore(ePlayer.Two);
		m_BallStartingPos = m_Ball.transform.position;
		m_Level1Cam = GameObject.FindGameObjectWithTag(m_Level1CameraTag).GetComponent<Camera>();
		m_WinningPlayer = ePlayer.Init;
		m_LosingPlayer = ePlayer.Init;

		if (m_IsEntireSceneJumpable)
		{
			// Visits only direct children and gives each untagged one the landing tag, so the
			// player can land and jump on it.
			foreach (Transform child in m_JumpableScene.transform)
			{
				if (child.tag == "Untagged")
					child.tag = m_LandingTag;
			}
		}
	}

	// Update is called once per frame
	private void Update ()
	{
		if (m_IsResetting)
		{
			// The flag is cleared at once, so each ResetGame schedules StartPong once,
			// c_RESET_TIME seconds later.
			Invoke("StartPong", c_RESET_TIME);
			m_IsResetting = false;
		}
	}

	public static GameManager GetInstance()
	{
		return m_Instance;
	}

	public void UpdateScore(ePlayer aPlayer)
	{
		switch (aPlayer)
		{
			case ePlayer.One:
				m_Player1ScoreText.text = ++m_Player1Score + "";
            break;
			case ePlayer.Two:
				m_Player2ScoreText.text = ++m_Player2Score + "";
            break;
			default:
				Debug.LogWarning("Somehow managed to break enums...");
                break;
		}
	}

	public void PlayerWin(ePlayer aPlayer)
	{
		// An ePlayer.Init argument only does this camera and hide step and leaves the winner and
		// loser unchanged.
		m_Level1Cam.depth = 0;
		m_PongWorld.SetActive(false);
		m_GameBoard.SetActive(false); 
		if (aPlayer == ePlayer.One)
		{
			Debug.Log("Player One wins!");
            m_WinningPlayer = ePlayer.One;
            m_LosingPlayer = ePlayer.Two;
		}
		if (aPlayer == ePlayer.Two)
		{
			Debug.Log("Player Two wins!");
            m_WinningPlayer = ePlayer.Two;
            m_LosingPlayer = ePlayer.One;
        }
	}

	public void ResetBall()
	{
		m_Ball.transform.position = m_BallStartingPos;
        // Spawns the point sound at the manager's position and destroys it after two seconds.
        GameObject currentSound = Instantiate(pointSound, transform.position, transform.rotation);
        Destroy(currentSound, 2f);
    }

	public void ResetGame()
	{
		m_WinningPlayer = ePlayer.Init;
		m_LosingPlayer = ePlayer.Init;
		m_IsResetting = true;
	}

	private void StartPong()
	{
		// One below the main camera's depth puts the level camera behind it, so the Pong view is
		// seen again.
		m_Level1Cam.depth = Camera.main.depth - 1;
		m_Player1Score = -1;
		m_Player2Score = -1;
		UpdateScore(ePlayer.One);
		UpdateScore(ePlayer.Two);
		m_PongWorld.SetActive(true);
		m_GameBoard.SetActive(true); 
	}
}
