using UnityEngine;

/// <summary>
/// Pong ball: launched once diagonally and plays a hit sound on walls and paddles.
/// </summary>
public class Ball : MonoBehaviour
{
    [SerializeField] private float m_MovementSpeed;
    public GameObject hitSound;

    // Use this for initialization
    private void Start()
    {
        if (GetComponent<Rigidbody>() != null)
            GetComponent<Rigidbody>().AddForce((Vector3.right + Vector3.forward).normalized * m_MovementSpeed, ForceMode.Impulse);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            //Create a sound effect for a hit
            GameObject currentSound =  Instantiate(hitSound, transform.position, transform.rotation);
            // Each hit spawns its own sound object, removed after one second.
            Destroy(currentSound, 1f);
        }

        if (collision.gameObject.tag == "Player 1")
        {
            //Create a sound effect for a hit
            GameObject currentSound =  Instantiate(hitSound, transform.position, transform.rotation);
            Destroy(currentSound, 1f);
        }

        if (collision.gameObject.tag == "Player 2")
        {
            //Create a sound effect for a hit
            GameObject currentSound =  Instantiate(hitSound, transform.position, transform.rotation);
            Destroy(currentSound, 1f);
        }
    }
}
