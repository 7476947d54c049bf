/*
 * Moves a paddle forward or back along its local z axis every physics step. It reads W/S when its
 * tag matches GameManager's player-one tag and the arrow keys when it matches the player-two tag.
 * Entering a trigger on m_CollisionLayer flips the direction and locks input until that trigger is
 * left, so the paddle keeps moving on its own meanwhile.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

	[SerializeField]
	private float      	m_MovementSpeed;
	[SerializeField]
	private int        	m_CollisionLayer;

	private bool 		m_IsInputAllowed;

	public enum eDirection
	{
		UP,
		DOWN,
		NONE
	}

	eDirection          m_CurrentDirection;

	// Use this for initialization
	void Start ()
	{	
		m_IsInputAllowed = true;
	}

	private void FixedUpdate()
	{
		if (m_IsInputAllowed)
		{		
			if (tag == GameManager.GetInstance().playerOneTag)
			{ 
				if( Input.GetKey(KeyCode.S))
				{
					m_CurrentDirection = eDirection.DOWN;
				}
				else if( Input.GetKey(KeyCode.W))
				{
					m_CurrentDirection = eDirection.UP;
				}
				else
				{
					m_CurrentDirection = eDirection.NONE;
				}
			}

			if (tag == GameManager.GetInstance().playerTwoTag)
			{ 
				if( Input.GetKey(KeyCode.DownArrow))
				{
					m_CurrentDirection = eDirection.DOWN;
				}
				else if( Input.GetKey(KeyCode.UpArrow))
				{
					m_CurrentDirection = eDirection.UP;
				}
				else
				{
					m_CurrentDirection = eDirection.NONE;
				}
			}
		}

		// Move runs even while input is locked, so the direction set by OnTriggerEnter keeps being
		// applied each step.
		Move();
	}

	private void Move()
	{
		switch (m_CurrentDirection)
		{
		case eDirection.DOWN:
			transform.Translate(Vector3.back * Time.fixedDeltaTime * m_MovementSpeed);
			break;
		case eDirection.UP:
			transform.Translate(Vector3.forward * Time.fixedDeltaTime * m_MovementSpeed);
			break;
		case eDirection.NONE:
		default:
			transform.Translate( Vector3.zero);
			break;
		}
	}

	void OnTriggerEnter(Collider aCollider)
	{
		if (aCollider.gameObject.layer == m_CollisionLayer)
		{
			// UP becomes DOWN, and both DOWN and NONE become UP.
			m_CurrentDirection = (m_CurrentDirection == eDirection.UP) ? eDirection.DOWN : eDirection.UP;
			m_IsInputAllowed = false;
		}
	}

	void OnTriggerExit(Collider aCollider)
	{
		if (aCollider.gameObject.layer == m_CollisionLayer)
		{
			m_IsInputAllowed = true;
		}
	}

}
