/*
 * A blocker with 3 hp that flashes matDamage for 0.05 s on each bullet hit, ignores hits during
 * the flash and destroys itself at 0.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
    private float hp = 3;
    public Material matDamage;
    private Material oldMaterial;
    private Renderer rend;
    bool isDam;
    float damTime;

    private void Start() {
        rend = GetComponent<Renderer>();
        oldMaterial = rend.material;
    }

    void FixedUpdate() {
        if (Time.realtimeSinceStartup > damTime && isDam) {
            rend.material = oldMaterial;
            isDam = false;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        // Three separate bullet hits, each outside the previous flash, destroy it.
        if (collision.collider.GetComponent<Bullet>() != null && !isDam) {
            hp--;
            rend.material = matDamage;
            damTime = Time.realtimeSinceStartup + 0.05f;
            isDam = true;
            if (hp <= 0) {
                Destroy(gameObject);
            }
        }
    }
}
