using UnityEngine;

public class Rotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 20 degrees per second about the negative Y axis, independent of frame rate.
		transform.Rotate( new Vector3(0f,-20f,0f) * Time.deltaTime);
	}
}
