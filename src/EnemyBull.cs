using UnityEngine;

public class EnemyBull : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        Destroy(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Removes the bullet after five seconds if it never collides.
        Destroy(this.gameObject, 5.0f);
    }
    
}
