using UnityEngine;

public class CameraMouseRotate : MonoBehaviour
{

    public Transform target;
    public float RotationSpeed = 1;
    /// <summary>
    /// Keeps the last mouse direction, so the camera goes on sliding after the mouse stops.
    /// </summary>
    bool mLeft = true;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Looking at the target while moving sideways makes the camera circle it.
        transform.LookAt(target);
        if (Input.GetAxis("Mouse X") > 0)
        {
            mLeft = true;
        }
        if (Input.GetAxis("Mouse X") < 0)
        {
            mLeft = false;
        }
        if (mLeft)
        {
            this.transform.Translate(Vector3.left * RotationSpeed * Time.deltaTime);
        }
        else
        {
            this.transform.Translate(Vector3.right * RotationSpeed * Time.deltaTime);
        }
    }
}
