/*
 * Moves the defending platform by translating its transform, for whichever player GameManager
 * marks as the loser. That player uses the same key set as in the player controller, WASD for One
 * and arrows for Two, but with forward and back swapped. While the loser is Init, the platform
 * does not move.
 */
using UnityEngine;

public class DefenderPlatformControl : MonoBehaviour {

	[SerializeField] private float m_MovementSpeed = 5.0f;

	private void FixedUpdate ()
	{
		switch (GameManager.GetInstance().losingPlayer)
		{
            case GameManager.ePlayer.One:
                // Forward
                if (Input.GetKey(KeyCode.W))
                {
                    // W calls MoveBackward and S calls MoveForward, so pressing forward moves the
                    // platform toward its local -z.
                    MoveBackward();
                }
                // Left
                if (Input.GetKey(KeyCode.A))
                {
                    MoveLeft();
                }
                // Backward
                if (Input.GetKey(KeyCode.S))
                {
                    MoveForward();
                }
                // Right
                if (Input.GetKey(KeyCode.D))
                {
                    MoveRight();
                }
                break;

            case GameManager.ePlayer.Two:
                // Forward
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    MoveBackward();
                }

                // Left
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    MoveLeft();
                }

                // Backward
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    MoveForward();
                }

                // Right
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    MoveRight();
                }
                break;
            default:
                break;
		}
	}

	/// <summary>
	/// Translate moves in local space without forces; at speed 5 and a 0.02 step, each call moves
	/// 0.1 units.
	/// </summary>
	private void MoveForward()
	{
		transform.Translate (Vector3.forward * Time.fixedDeltaTime * m_MovementSpeed);
	}

	private void MoveLeft()
	{
		transform.Translate (Vector3.left * Time.fixedDeltaTime * m_MovementSpeed);
	}

	private void MoveBackward()
	{
		transform.Translate (Vector3.back * Time.fixedDeltaTime * m_MovementSpeed);
	}

    private void MoveRight()
	{
		transform.Translate (Vector3.right * Time.fixedDeltaTime * m_MovementSpeed);
	}
}
