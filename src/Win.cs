/*
 * Loads scene 0 when an object tagged "Player" enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Win : MonoBehaviour {

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			SceneManager.LoadScene(0);
		}
	}
}
