/*
 * Moves a character with WASD or the arrow keys depending on GameManager's winningPlayer, and
 * jumps it with Space. The climb lasts up to m_HangTime seconds, then the character falls until it
 * enters a trigger tagged "Floor". At start it also gives a separate bouncing cube a Rigidbody,
 * and it zeroes that cube's velocity whenever the cube is farther than m_MaxHeightOffPaddle from
 * the paddle cube. Jump state lives in m_IsFalling and m_TimeElapsed: Jump adds up time, and
 * running out of hang time or releasing Space sets falling. The Floor trigger clears both.
 */
using UnityEngine;

public class PongPlatformerCharacter : MonoBehaviour 
{
	[SerializeField]
	private GameObject 	m_BouncingCube;
	[SerializeField]
	private GameObject 	m_PaddleCube;
	[SerializeField]
	private float      	m_MaxHeightOffPaddle = 2f;
	[SerializeField]
	private float     	m_MovementSpeed = 5.0f;
	[SerializeField]
	private float      	m_JumpSpeed     = 5.0f;
	[SerializeField]
	private float      	m_HangTime      = 2.0f;

	private bool       	m_IsFalling;
	private float 		m_TimeElapsed;

	// Use this for initialization
	void Start () 
	{
		m_BouncingCube.AddComponent<Rigidbody>();
		m_BouncingCube.layer = 11;
		m_IsFalling = false;
	}

	void FixedUpdate ()
	{
		// Squared distance is compared with the squared limit, so no square root is needed. With a
		// limit of 2 the threshold is 4, so a cube 2.5 units away (6.25) is stopped. The distance
		// counts every axis, not only height.
		if( Vector3.SqrMagnitude(m_BouncingCube.transform.position - m_PaddleCube.transform.position) 
		   > (m_MaxHeightOffPaddle*m_MaxHeightOffPaddle) )
		{
			m_BouncingCube.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}

			
		// Once hang time runs out or Space is let go, Fall runs every step until a Floor trigger
		// resets it, whether or not Space is held.
		if (m_IsFalling)
		{
			Fall();
		}
		
		switch( GameManager.GetInstance().winningPlayer)
		{
		case GameManager.ePlayer.One:
		{ 
			if( Input.GetKey(KeyCode.W))
			{		
				MoveForward();
			}

			if( Input.GetKey(KeyCode.A))
			{		
				MoveLeft();
			}

			if( Input.GetKey(KeyCode.S))
			{		
				MoveBackward();
			}

			if( Input.GetKey(KeyCode.D))
			{		
				MoveRight();
			}

			if( Input.GetKey(KeyCode.Space))
			{
				Jump();
			}
			else if(m_TimeElapsed > 0f)
			{
				// Space let go mid-jump starts the fall; read as held or not, since a physics
				// step can miss a key-up or see it twice.
				m_IsFalling = true;
			}
		}
			break;
		case GameManager.ePlayer.Two:
		{
			if( Input.GetKey(KeyCode.UpArrow))
			{			
				MoveForward();
			}

			if( Input.GetKey(KeyCode.LeftArrow))
			{		
				MoveLeft();
			}

			if( Input.GetKey(KeyCode.DownArrow))
			{		
				MoveBackward();
			}

			if( Input.GetKey(KeyCode.RightArrow))
			{		
				MoveRight();
			}

			if( Input.GetKey(KeyCode.Space))
			{
				Jump();
			}
			else if(m_TimeElapsed > 0f)
			{
				m_IsFalling = true;
			}
		}
			break;
		}
	}

	void MoveForward()
	{
		transform.Translate( Vector3.forward * Time.fixedDeltaTime * m_MovementSpeed);
	}
	
	void MoveLeft()
	{
		transform.Translate( Vector3.left * Time.fixedDeltaTime * m_MovementSpeed);
	}

	void MoveBackward()
	{
		transform.Translate( Vector3.back * Time.fixedDeltaTime * m_MovementSpeed);
	}

	void MoveRight()
	{
		transform.Translate( Vector3.right * Time.fixedDeltaTime * m_MovementSpeed);
	}

	void Jump()
	{
		if (!m_IsFalling)
		{
			// With the defaults and a 0.02 fixed step, the character rises 0.1 per step for about
			// 100 steps, roughly 10 units, before falling.
			if (m_TimeElapsed < m_HangTime )
			{
				transform.Translate( Vector3.up * Time.fixedDeltaTime * m_JumpSpeed );

				m_TimeElapsed += Time.fixedDeltaTime;
			}
			else
			{
				m_IsFalling = true;
			}
		}
	}

	void Fall()
	{
		// Descent uses the jump speed, so a fall from full height takes about as long as the
		// climb.
		transform.Translate( Vector3.down * Time.fixedDeltaTime * m_JumpSpeed );
	}

	void OnTriggerEnter(Collider aCollider)
	{
		if (aCollider.gameObject.tag == "Floor")
		{
			m_IsFalling = false;
			// Clearing the timer lets the next Space press start a full climb, and also stops the
			// release check from setting falling again right away.
			m_TimeElapsed = 0f;
		}
	}

}
