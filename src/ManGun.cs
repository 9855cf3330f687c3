/*
 * Chases the player once within rangeOfDetecting, stopping 10 units away, and fires three-shot
 * bursts from its Gun child. Each bullet hit costs one of 3 hp and flashes matDamage for 0.05 s,
 * and further hits during the flash are ignored. At 0 hp it drops a "WeaponR" pickup, adds 15
 * score and destroys itself.
 */
using UnityEngine;

public class ManGun : MonoBehaviour {
    public Material matDamage;
    private Material oldMaterial;
    private Renderer dumRend;
    bool isDam;
    float damTime;

    GameObject player;
    public float rangeOfDetecting;
    public float speed;
    private float hp = 3;
    private float minDis = 10;
    private float shootTimer;
    public GameObject bullet;
    /// <summary>
    /// Counts shots within a burst, from 1 to 3.
    /// </summary>
    int ShootCount = 1;
    private GameObject gun;
    public float ShootForce;


    // Use this for initialization
    void Start() {
        player = GameObject.Find("Player");
        dumRend = transform.Find("MaleDummy_Mesh").GetComponent<Renderer>();
        oldMaterial = dumRend.material;
        gun = transform.Find("Gun").gameObject;
    }

    void FixedUpdate() {
        if (player != null) {
            if ((transform.position - player.transform.position).magnitude < rangeOfDetecting) {
                transform.LookAt(player.transform.position);
                // Inside 10 units it only turns to face the player and keeps shooting.
                if ((transform.position - player.transform.position).magnitude > minDis)
                    transform.Translate(0, 0, speed * Time.deltaTime);


                if (shootTimer < Time.realtimeSinceStartup) {

                    GameObject bul = Instantiate(bullet, gun.transform.position, gun.transform.rotation);
                    bul.transform.Rotate(new Vector3(0, 180, 0));
                    bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShootForce;

                    // Shots 1 and 2 come 0.1 s apart, and shot 3 starts a 1 s pause and resets the
                    // count, giving three shots per cycle.
                    if (ShootCount != 3) {
                        shootTimer = Time.realtimeSinceStartup + 0.1f;
                        ShootCount++;
                    }
                    else {
                        shootTimer = Time.realtimeSinceStartup + 1;
                        ShootCount = 1;
                    }
                }
            }
        }
        // Restores the normal material once the flash ends and reopens the hit window.
        if (Time.realtimeSinceStartup > damTime && isDam) {
            dumRend.material = oldMaterial;
            isDam = false;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        // Only bullet hits outside the 0.05 s flash count, so three separate hits are needed to
        // kill.
        if (collision.collider.GetComponent<Bullet>() != null && !isDam) {
            hp--;
            dumRend.material = matDamage;
            damTime = Time.realtimeSinceStartup + 0.05f;
            isDam = true;
            if (hp <= 0) {
                GameObject pickup = Instantiate(Resources.Load<GameObject>("WeaponR"));
                pickup.transform.position = transform.position + (transform.forward + transform.up * 0.5f);
                ScoreManeger.Score += 15;
                Destroy(gameObject);
            }
        }
    }
}
