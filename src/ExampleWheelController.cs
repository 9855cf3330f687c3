using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration = 0;

    public Renderer motionVectorRenderer;

    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }


    Rigidbody m_Rigidbody;
    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised well above Unity's default angular speed cap, so the wheel can spin fast enough
        // to reach the blur clamp.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow)) // Up Arrow key down (far)
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.VelocityChange);
        }
        else if (Input.GetKey(KeyCode.DownArrow))   // down Arrow key down (near)
        {

            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.VelocityChange);
        }

        // Up arrow spins toward negative x, so the sign is flipped; 25 rad/s gives 0.25, the clamp
        // limit.
        float angularVelcoityOverTime = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelcoityOverTime, -.25f, .25f));
        }
    }
}
