/*
 * Rifle held in hand that fires from its own transform every 0.15 s while Fire1 is held and ammo
 * remains. Each shot writes the new ammo to the parent Item, which Inv copies into the list, so
 * the entry is dropped when ammo reaches 0.
 */
using UnityEngine;

public class RifleShoot : MonoBehaviour
{
    private bool itOn;
    private float shootTimer;
    public float ShotForce;
    public GameObject bullet;
    public int ammo = 30;

    private void FixedUpdate(){
        if (Input.GetButton("Fire1")){
            // itOn stays false until Inv sends "On", so a copy fires only once it has been armed.
            if(shootTimer < Time.realtimeSinceStartup && itOn && ammo>0){
                GameObject bul = Instantiate(bullet, transform.position, transform.rotation);
                bul.GetComponent<Rigidbody>().velocity = bul.transform.forward * ShotForce;
                shootTimer = Time.realtimeSinceStartup + 0.15f;
                ammo--;
                GetComponentInParent<Item>().num = ammo;
            }
        }
    }
    public void On(){
        itOn = true;
        // A copy taken in hand goes on from the count that Inv gave its Item.
        ammo = GetComponentInParent<Item>().num;
    }
}
