/*
 * Steers a Rigidbody each frame toward its bouncePoints in turn, looping back to the first. When
 * it touches a Player-tagged object, it sends the player back to the start and resets the game.
 */
using UnityEngine;

public class BallForPlatformer : MonoBehaviour 
{
	public float speed = 3f;
	public Transform[] bouncePoints;

	public int currentBouncePoint;

	public Vector3 Target;
	public Vector3 MoveDirection;
	public Vector3 Velocity;

	public bool doBounce = false;

	// Update is called once per frame
	void Update ()
   {
		//Ball keeps going around in a circle...
		if (currentBouncePoint < bouncePoints.Length)
		{
			Target = bouncePoints[currentBouncePoint].position;
			MoveDirection = Target - transform.position;
			Velocity = GetComponent<Rigidbody> ().velocity;

			// Within one unit of the target, the index moves on and the velocity read from the
			// Rigidbody is kept for this frame.
			if (MoveDirection.magnitude < 1)
			{
				currentBouncePoint++;
			}
			else 
			{
				Velocity = MoveDirection.normalized * speed;
			}
		}
		else if (currentBouncePoint == bouncePoints.Length)
		{
            // After the last point the index wraps to zero, and Velocity keeps its value from the
            // previous frame.
            currentBouncePoint = 0;
        }
		else
		{
			Velocity = Vector3.zero;
        }
        GetComponent<Rigidbody>().velocity = Velocity;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<ANWPlayerController>().GoBackToStart();
            GameManager.GetInstance().ResetGame();
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.tag == "Player")
        {
            // Here the controller is looked up on the collider's parent, not on the collider's own
            // object.
            collider.transform.parent.gameObject.GetComponent<ANWPlayerController>().GoBackToStart();
            GameManager.GetInstance().ResetGame();
        }
    }
}
