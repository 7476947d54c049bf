/*
 * When the ball enters, scores a goal for m_PlayerSide and resets the ball. If that side's score
 * reaches maxPoints, it declares that side the winner; with maxPoints 5, the fifth goal wins.
 */
using UnityEngine;

public class GoalZone : MonoBehaviour
{
	[SerializeField] private GameManager.ePlayer m_PlayerSide;

	private void OnTriggerEnter(Collider aOther)
	{
		if (aOther.tag == GameManager.GetInstance().ballTag)
		{
			GameManager.GetInstance().UpdateScore(m_PlayerSide);
			GameManager.GetInstance().ResetBall();
			if (m_PlayerSide == GameManager.ePlayer.One && GameManager.GetInstance().playerOneScore >= GameManager.GetInstance().maxPoints)
			{
				GameManager.GetInstance().PlayerWin(GameManager.ePlayer.One);
			}
			if (m_PlayerSide == GameManager.ePlayer.Two && GameManager.GetInstance().playerTwoScore >= GameManager.GetInstance().maxPoints)
			{
				GameManager.GetInstance().PlayerWin(GameManager.ePlayer.Two);
			}
		}
	}
}
