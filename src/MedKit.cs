using UnityEngine;
using UnityEngine.UI;

public class MedKit : MonoBehaviour {
    public int heal;
    private float Timer;
    private bool itOn;
    public int ammo;
    private bool WeaponReady = true;


    void FixedUpdate() {
        // Heals only while held and switched on, with charges left and HP below 10; one use per
        // 0.5 s.
        if (Input.GetButton("Fire1") && Timer < Time.realtimeSinceStartup && itOn && ammo > 0 && PlayerMove.HP != 10) {
            PlayerMove.HP += heal;
            // HP is clamped to 10, so a heal of 3 at HP 9 gives 10.
            if (PlayerMove.HP > 10) {
                PlayerMove.HP = 10;
            }
            WeaponReady = false;
            Timer = Time.realtimeSinceStartup + 0.5f;
            ammo--;
            // Writing to the parent Item lets Inv read the new count and remove the kit at zero.
            GetComponentInParent<Item>().num = ammo;
        }
    }
    public void On() {
        itOn = true;
        // A copy taken in hand goes on from the count that Inv gave its Item.
        ammo = GetComponentInParent<Item>().num;
    }
}
