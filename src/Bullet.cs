/*
 * Destroys the bullet on collision, or about five seconds after spawning.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        Destroy(this.gameObject);
    }

    void FixedUpdate()
    {
        Destroy(this.gameObject, 5.0f);
    }
}
