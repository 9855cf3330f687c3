/*
 * Stationary turret that aims its Weapon part at the player's camera within rangeOfDetecting. It
 * fires only when a forward ray from the weapon hits the player's body. Shots alternate between
 * Gun1 and Gun2, 0.6 s apart. It takes 5 bullet hits, each opening a 0.05 s window in which
 * further hits are ignored, and on death it adds 20 score.
 */
using UnityEngine;

public class Turret : MonoBehaviour {
    private float order = 1f;

    public GameObject bullet;

    GameObject weapon ;
    GameObject player;

    public float rotateSpeed;
    public float rangeOfDetecting;
    private float shootTimer;
    private float hp = 5;
    GameObject gun1;
    GameObject gun2;
    public float ShotForce;

    // Use this for initialization
    void Start() {
        // It aims at the camera, whose parent is the player object that the ray test compares
        // against.
        player = GameObject.Find("Player/Main Camera");

        weapon = transform.Find("Base/Pylon/Weapon").gameObject;
        gun1 = weapon.transform.Find("Block/Gun1").gameObject;
        gun2 = weapon.transform.Find("Block/Gun2").gameObject;
    }

    void FixedUpdate() {
        if (player != null) {

            RaycastHit hit;
            Ray ray = new Ray(weapon.transform.position, weapon.transform.forward);
            // The ray uses the aim from before this step's turn; with no hit, hit.collider stays
            // null and no shot is fired.
            Physics.Raycast(ray, out hit);

            if ((transform.position - player.transform.position).magnitude < rangeOfDetecting) {
                // Each step turns a fraction rotateSpeed·deltaTime of the way: with 5 and a 0.02 s
                // step, 10% of the remaining angle.
                weapon.transform.rotation = Quaternion.Slerp(weapon.transform.rotation, Quaternion.LookRotation(player.transform.position - weapon.transform.position), rotateSpeed * Time.deltaTime);

                // A wall between weapon and player blocks the ray, so the turret holds fire until
                // it has a clear line to the player.
                if (hit.collider != null && hit.collider.gameObject == player.transform.parent.gameObject) {
                    if (shootTimer < Time.realtimeSinceStartup) {
                        if (order == 1f) {
                            GameObject bul = Instantiate(bullet, gun1.transform.position, gun1.transform.rotation);
                            bul.transform.Rotate(new Vector3(0, 90, 0));
                            bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShotForce;
                            order = 2;
                        }
                        else {
                            GameObject bul = Instantiate(bullet, gun2.transform.position, gun2.transform.rotation);
                            bul.transform.Rotate(new Vector3(0, 90, 0));
                            bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShotForce;
                            order = 1;
                        }
                        // The timer covers both guns, so each gun fires every 1.2 s.
                        shootTimer = Time.realtimeSinceStartup + 0.6f;
                    }
                }
            }
        }
        if (Time.realtimeSinceStartup > damTime && isDam) {
            isDam = false;
        }

    }

    bool isDam;
    float damTime;
    private void OnCollisionEnter(Collision collision) {
        // Hits inside the 0.05 s window after a counted hit are ignored, so 5 separate hits are
        // needed.
        if (collision.collider.GetComponent<Bullet>() != null && !isDam) {
            hp--;
            damTime = Time.realtimeSinceStartup + 0.05f;
            isDam = true;
            if (hp <= 0) {
                ScoreManeger.Score += 20;
                Destroy(gameObject);
            }
        }
    }
}
