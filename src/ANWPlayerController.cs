/*
 * Moves a Rigidbody player from the keyboard once GameManager names a winning player: WASD for
 * player One, the arrow keys for player Two, and Space to jump for both. Every FixedUpdate first
 * clamps the velocity, then puts the camera at the player's position plus m_Offset, then reads
 * input, so forces added in one step are clamped in the next. Landing-tag triggers set
 * m_IsFalling, which gates Jump, and touching m_Water sends the player back to the spot recorded
 * in Start. Background music is spawned when a winner appears and destroyed when GameManager goes
 * back to Init.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ANWPlayerController : MonoBehaviour
{
    [SerializeField] private float m_MovementSpeed = 5.0f;
    [SerializeField] private float m_JumpSpeed = 5.0f;
    /// <summary>
    /// CapMovement applies this limit to each axis separately, in units per second.
    /// </summary>
    [SerializeField] private float m_MaxSpeed = 15.0f;
    [SerializeField] private Camera m_PlayerCam;
    [SerializeField] private Vector3 m_Offset;
    [SerializeField] private GameObject m_Water;
    public GameObject backgroundMusic;
    private GameObject currentBackgroundMusic;
    /// <summary>
    /// True while currentBackgroundMusic holds a spawned music object, so the music is not spawned
    /// again on every physics step.
    /// </summary>
    private bool isCreated;
    /// <summary>
    /// Starts false, so jumping is allowed before any landing trigger has been entered.
    /// </summary>
    private bool m_IsFalling;
    private Rigidbody m_Rb;
    private Vector3 m_StartingPos;

    // Use this for initialization
    private void Start()
    {
        isCreated = false;
        m_IsFalling = false;
        m_Rb = GetComponent<Rigidbody>();
        // Recorded once here and used by every call to GoBackToStart.
        m_StartingPos = transform.position;
    }

    private void FixedUpdate()
    {
        CapMovement();
        m_PlayerCam.transform.position = transform.position + m_Offset;
        GetInputs();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == m_Water)
            GoBackToStart();
    }

    /// <summary>
    /// Moves only the transform and leaves the Rigidbody velocity as it was.
    /// </summary>
    public void GoBackToStart()
    {
        this.transform.position = m_StartingPos;
    }

    /// <summary>
    /// Clamps each axis to [-m_MaxSpeed, m_MaxSpeed]; with a max of 15, (20, -3, -18) becomes (15,
    /// -3, -15). The total speed on a diagonal can still exceed m_MaxSpeed.
    /// </summary>
    private void CapMovement()
    {
        if (m_Rb.velocity.x > m_MaxSpeed)
            m_Rb.velocity = new Vector3(m_MaxSpeed, m_Rb.velocity.y, m_Rb.velocity.z);
        if (m_Rb.velocity.y > m_MaxSpeed)
            m_Rb.velocity = new Vector3(m_Rb.velocity.x, m_MaxSpeed, m_Rb.velocity.z);
        if (m_Rb.velocity.z > m_MaxSpeed)
            m_Rb.velocity = new Vector3(m_Rb.velocity.x, m_Rb.velocity.y, m_MaxSpeed);

        if (m_Rb.velocity.x < -m_MaxSpeed)
            m_Rb.velocity = new Vector3(-m_MaxSpeed, m_Rb.velocity.y, m_Rb.velocity.z);
        if (m_Rb.velocity.y < -m_MaxSpeed)
            m_Rb.velocity = new Vector3(m_Rb.velocity.x, -m_MaxSpeed, m_Rb.velocity.z);
        if (m_Rb.velocity.z < -m_MaxSpeed)
            m_Rb.velocity = new Vector3(m_Rb.velocity.x, m_Rb.velocity.y, -m_MaxSpeed);
    }

    private void GetInputs()
    {
        switch (GameManager.GetInstance().winningPlayer)
        {
            // No winner, for example after ResetGame, so the music is removed and no input is
            // read.
            case GameManager.ePlayer.Init:
                if (isCreated)
                {
                    Destroy(currentBackgroundMusic);
                    isCreated = false;
                }
                break;

            // Spawns the music once at the player's position, then reads the WASD keys.
            case GameManager.ePlayer.One:
                if (!isCreated)
                {
                    currentBackgroundMusic = Instantiate(backgroundMusic, transform.position, transform.rotation);
                    isCreated = true;
                }
                // Forward
                if (Input.GetKey(KeyCode.W))
                {
                    MoveForward();
                }

                // Left
                if (Input.GetKey(KeyCode.A))
                {
                    MoveLeft();
                }

                // Backward
                if (Input.GetKey(KeyCode.S))
                {
                    MoveBackward();
                }

                // Right
                if (Input.GetKey(KeyCode.D))
                {
                    MoveRight();
                }

                // Jump
                if (Input.GetKey(KeyCode.Space))
                {
                    Jump();
                }
                break;

            // Works like player One but reads the arrow keys; Space jumps for either player.
            case GameManager.ePlayer.Two:
                if (!isCreated)
                {
                    currentBackgroundMusic = Instantiate(backgroundMusic, transform.position, transform.rotation);
                    isCreated = true;
                }
                // Forward
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    MoveForward();
                }

                // Left
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    MoveLeft();
                }

                // Backward
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    MoveBackward();
                }

                // Right
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    MoveRight();
                }

                // Jump
                if (Input.GetKey(KeyCode.Space))
                {
                    Jump();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Adds an instant forward velocity of speed times fixedDeltaTime, then a backward acceleration
    /// of the same size over one step. With speed 5 and a 0.02 step that is +0.1, then -0.002, for
    /// a net 0.098 per step.
    /// </summary>
    private void MoveForward()
    {
        m_Rb.AddRelativeForce(Vector3.forward * Time.fixedDeltaTime * m_MovementSpeed, ForceMode.VelocityChange);
        m_Rb.AddRelativeForce(Vector3.back * Time.fixedDeltaTime * m_MovementSpeed, ForceMode.Acceleration);
    }

    /// <summary>
    /// Left, backward and right each add an instant velocity change of speed times fixedDeltaTime
    /// along the player's local axis.
    /// </summary>
    private void MoveLeft()
    {
        m_Rb.AddRelativeForce(Vector3.left * Time.fixedDeltaTime * m_MovementSpeed, ForceMode.VelocityChange);
    }

    private void MoveBackward()
    {
        m_Rb.AddRelativeForce(Vector3.back * Time.fixedDeltaTime * m_MovementSpeed, ForceMode.VelocityChange);
    }

    private void MoveRight()
    {
        m_Rb.AddRelativeForce(Vector3.right * Time.fixedDeltaTime * m_MovementSpeed, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Works only while m_IsFalling is false; holding Space adds the change again on every step
    /// until the player leaves the landing trigger.
    /// </summary>
    private void Jump()
    {
        if (!m_IsFalling)
            m_Rb.AddRelativeForce(Vector3.up * Time.fixedDeltaTime * m_JumpSpeed, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Entering or leaving a landing-tagged trigger sets whether the player counts as grounded.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == GameManager.GetInstance().landingTag)
            m_IsFalling = false;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == GameManager.GetInstance().landingTag)
            m_IsFalling = true;
    }
}
