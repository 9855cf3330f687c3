/*
 * Melee enemy that turns toward the player within rangeOfDetecting and walks up to 1.1 units away.
 * Bullet hits work as in ManGun: 3 hp, a 0.05 s flash that ignores further hits, and on death +10
 * score and a "FAKlow" pickup.
 */
using UnityEngine;

public class ManShield : MonoBehaviour {
    public Material matDamage;
    private Material oldMaterial;
    private Renderer dumRend;
    bool isDam;
    float damTime;


    GameObject player;
    public float rangeOfDetecting;
    public float speed;
    private float hp = 3;
    private float minDis = 1.1f;
    // Use this for initialization
    void Start() {
        player = GameObject.Find("Player");
        dumRend = transform.Find("MaleDummy_Mesh").GetComponent<Renderer>();
        oldMaterial = dumRend.material;
    }

    void FixedUpdate() {
        if (player != null) {
            if ((transform.position - player.transform.position).magnitude < rangeOfDetecting) {
                transform.LookAt(player.transform.position);
                if ((transform.position - player.transform.position).magnitude > minDis)
                    transform.Translate(0, 0, speed * Time.deltaTime);

            }
        }
        // Ends the flash and lets the next bullet hit count.
        if (Time.realtimeSinceStartup > damTime && isDam) {
            dumRend.material = oldMaterial;
            isDam = false;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.collider.GetComponent<Bullet>() != null && !isDam) {
            hp--;
            dumRend.material = matDamage;
            damTime = Time.realtimeSinceStartup + 0.05f;
            isDam = true;
            if (hp <= 0) {
                ScoreManeger.Score += 10;
                GameObject pickup = Instantiate(Resources.Load<GameObject>("FAKlow"));
                // The pickup appears one unit ahead and slightly above the enemy before the enemy
                // is destroyed.
                pickup.transform.position = transform.position + (transform.forward + transform.up * 0.1f);
                Destroy(gameObject);
            }
        }
    }
}
