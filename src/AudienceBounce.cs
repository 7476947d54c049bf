/*
 * Makes an object hop with random strength about every two seconds, adding a Rigidbody with
 * rotation frozen if it has none.
 */
using UnityEngine;

public class AudienceBounce : MonoBehaviour
{
    private const float c_TIME_UNTIL_JUMP = 2;
    [SerializeField] private float m_JumpForce = 2500;
    private Rigidbody m_Rb;
    private float m_TimeElapsed;

    // Use this for initialization
    private void Start()
    {
        if ((m_Rb = GetComponent<Rigidbody>()) == null)
            m_Rb = this.gameObject.AddComponent<Rigidbody>();
        m_Rb.constraints = RigidbodyConstraints.None;
        m_Rb.freezeRotation = true;
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime equals fixedDeltaTime. The force is m_JumpForce to twice
        // that, times the step: 2500 gives 50 to 100 at a 0.02 step.
        m_TimeElapsed += Time.deltaTime;
        if (m_TimeElapsed > c_TIME_UNTIL_JUMP)
        {
            m_Rb.AddForce(Vector3.up * Time.fixedDeltaTime * Random.Range(m_JumpForce, m_JumpForce * 2));
            m_TimeElapsed = 0;
        }
    }
}
