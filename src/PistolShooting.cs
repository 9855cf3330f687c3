/*
 * Pistol held in hand that fires alternately from its Gun1 and Gun2 children. It fires once per
 * press of Fire1, at least 0.1 s apart, and only after Inv sends "On". It never writes the Item
 * count, so its entry keeps its starting count.
 */
using UnityEngine;

public class PistolShooting : MonoBehaviour {
    private float order = 1f;
    private float shootTimer;
    #region Instance
    public float ShotForce;
    public GameObject bullet;
    GameObject gun1;
    GameObject gun2;
    #endregion
    private bool WeaponReady = true;
    private bool itOn;

    private void Start() {
        gun1 = transform.Find("Gun1").gameObject;
        gun2 = transform.Find("Gun2").gameObject;
    }

    private void FixedUpdate() {
        if (Input.GetButton("Fire1")) {
            if (shootTimer < Time.realtimeSinceStartup && WeaponReady && itOn) {
                // order 1 fires from Gun1 and switches to 2; any other value fires from Gun2 and
                // switches back to 1.
                if (order == 1f) {
                    GameObject bul = Instantiate(bullet, gun1.transform.position, gun1.transform.rotation);
                    bul.transform.Rotate(new Vector3(0, 90, 0));
                    bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShotForce;
                    order = 2;
                } else {
                    GameObject bul = Instantiate(bullet, gun2.transform.position, gun2.transform.rotation);
                    bul.transform.Rotate(new Vector3(0, 90, 0));
                    bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShotForce;
                    order = 1;
                }
                // Holding Fire1 fires once; WeaponReady comes back only on release.
                WeaponReady = false;
                shootTimer = Time.realtimeSinceStartup + 0.1f;
            }
        } else {
            WeaponReady = true;
        }
    }

    public void On() {
        itOn = true;
    }
}
