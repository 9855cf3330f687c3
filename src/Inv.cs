/*
 * Keeps the player's picked-up items in a static list, capped at 16 entries, and shows the active
 * entry in hand as a fresh copy of its prefab under the "Main Camera" child. The copy's collider
 * and rigidbody are stripped, it is placed at the entry's pose, and it is given the entry's count
 * before "On" is sent to its first child. Each physics step copies the held copy's count back into
 * the entry and drops the entry once it reaches zero. E opens or closes a panel of clickable
 * icons, and clicking an icon drops that item back into the world.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inv : MonoBehaviour {
    /// <summary>
    /// Shared by every Inv and filled only by OnCollisionEnter; each entry is the Item component of
    /// an object the player touched.
    /// </summary>
    public static List<Item> list;
    /// <summary>
    /// Prefab path of the item last put in hand.
    /// </summary>
    public static string CurGun;
    public GameObject Inventory;
    public GameObject cell;
    private GameObject shootable;
    private float KeyReload;
    private float PickTime;
    private bool buttonPress;
    /// <summary>
    /// Slot index set to 0–3 by keys 1–4; it may point past the end of the list.
    /// </summary>
    private int active;
    /// <summary>
    /// Entry whose copy is under the camera, compared by reference to spot a slot change.
    /// </summary>
    private Item held;

    private void Start() {
        list = new List<Item>();
    }

    private void FixedUpdate() {
        // Only an active index that names an entry gets a copy; with 2 entries and active 3 the
        // else branch clears the hand instead.
        if (list.Count > 0 && list.Count > active) {
            // An empty camera means nothing is held yet, so a copy is built without anything to
            // replace.
            if (transform.FindChild("Main Camera").childCount == 0) {
                GameObject gun = Instantiate(Resources.Load<GameObject>(list[active].prefab_gun));
                gun.transform.SetParent(transform.FindChild("Main Camera"));

                Destroy(gun.GetComponent<BoxCollider>());
                Destroy(gun.GetComponent<Rigidbody>());

                gun.transform.localPosition = list[active].pos;
                gun.transform.localRotation = Quaternion.Euler(list[active].rot);

                CurGun = list[active].prefab_gun;
                held = list[active];
                // The copy goes on from the entry's saved count.
                gun.GetComponent<Item>().num = list[active].num;

                // "On" arms the weapon script, and the rifle and med kit read their ammo from the
                // parent Item at that moment.
                gun.transform.GetChild(0).SendMessage("On");
            }
            else {
                // A different entry in the active slot means the held object is stale, so it is
                // destroyed and replaced.
                if (held != list[active]) {
                    Destroy(transform.FindChild("Main Camera").GetChild(0).gameObject);
                    // Destroy waits for the end of the frame, so child 0 is let go now for the new
                    // copy.
                    transform.FindChild("Main Camera").GetChild(0).SetParent(null);
                    GameObject gun = Instantiate(Resources.Load<GameObject>(list[active].prefab_gun));

                    Destroy(gun.GetComponent<BoxCollider>());
                    Destroy(gun.GetComponent<Rigidbody>());

                    gun.transform.SetParent(transform.FindChild("Main Camera"));
                    gun.transform.localPosition = list[active].pos;
                    gun.transform.localRotation = Quaternion.Euler(list[active].rot);

                    CurGun = list[active].prefab_gun;
                    held = list[active];
                    gun.GetComponent<Item>().num = list[active].num;
                    gun.transform.GetChild(0).SendMessage("On");
                }
            }


            // The first camera child is taken as the held copy both for the panel toggle below and
            // for reading its count.
            shootable = transform.FindChild("Main Camera").GetChild(0).gameObject;
            // Writing the count back each step keeps it when switching slots: a rifle entry at 30
            // that fires 5 holds 25, and a later copy starts at 25.
            list[active].num = transform.FindChild("Main Camera").GetChild(0).GetComponent<Item>().num;

            // Only an exact 0 removes the entry; Item's default of -1 never gets there, so counts
            // left untouched keep their entry.
            if (list[active].num == 0) {
                // After removal, active may name the next entry or nothing, and the next step's
                // mismatch or empty branch rebuilds or clears the hand.
                list.Remove(list[active]);
                Destroy(transform.FindChild("Main Camera").GetChild(0).gameObject);
                shootable = null;

            }
        }
        else {
            if (transform.FindChild("Main Camera").childCount != 0) {
                Destroy(transform.FindChild("Main Camera").GetChild(0).gameObject);
                shootable = null;
            }
        }

        // buttonPress makes one hold of E toggle the panel once; it clears only when E is
        // released.
        if (Input.GetKey(KeyCode.E) && !buttonPress) {
            buttonPress = true;
            KeyReload = Time.realtimeSinceStartup + 0.05f; 

            if (Inventory.activeSelf) {
                Inventory.SetActive(false);
                // Movement stays off while the panel is open and is turned back on when it closes.
                GetComponent<PlayerMove>().enabled = true;

                if (shootable != null) {
                    shootable.SetActive(true);
                }

                Cursor.lockState = CursorLockMode.Locked;
                // Closing empties every slot of its icon, so the next opening rebuilds them from
                // the current list.
                for (int a = 0; a < Inventory.transform.childCount; a++) {
                    if (Inventory.transform.GetChild(a).childCount > 0) {
                        Destroy(Inventory.transform.GetChild(a).GetChild(0).gameObject);
                    }
                }
            }
            else {
                Inventory.SetActive(true);
                GetComponent<PlayerMove>().enabled = false;

                if (shootable != null) {
                    shootable.SetActive(false);
                }
                Cursor.lockState = CursorLockMode.None;

                for (int i = 0; i < list.Count; i++) {
                    Item item = list[i];
                    // Entries beyond the number of slot children get no icon.
                    if (Inventory.transform.childCount <= i) {
                        break;
                    }
                    GameObject img = Instantiate(cell);
                    img.transform.SetParent(Inventory.transform.GetChild(i));

                    img.GetComponent<Image>().sprite = item.sprite;
                    // A count of zero or below, such as the default -1, shows no number.
                    if (item.num > 0) {
                        img.transform.GetChild(0).GetComponent<Text>().text = item.num.ToString();
                    }
                    // item and img are per-iteration locals, so each button removes its own item.
                    img.AddComponent<Button>().onClick.AddListener(() => { remove(item, img); });
                }
            }
        }

        if (!Input.GetKey(KeyCode.E) && buttonPress) {
            buttonPress = false;
        }
        if (Input.GetKey(KeyCode.Alpha1)) {
            active = 0;
        }
        if (Input.GetKey(KeyCode.Alpha2)) {
            active = 1;
        }
        if (Input.GetKey(KeyCode.Alpha3)) {
            active = 2;
        }
        if (Input.GetKey(KeyCode.Alpha4)) {
            active = 3;
        }
    }
    /// <summary>
    /// Drops an item back into the world as a fresh prefab with its count, a step in front of the
    /// player and slightly raised, then removes its icon and list entry.
    /// </summary>
    void remove(Item item, GameObject obj) {
        // A new instance is loaded from the entry's prefab path rather than reusing the entry
        // itself, and it carries the entry's count over.
        GameObject ret = Instantiate(Resources.Load<GameObject>(item.prefab_gun));
        ret.GetComponent<Item>().num = item.num;
        ret.transform.position = transform.position + transform.forward + transform.up * 0.1f;
        Destroy(obj);
        // Removing the active entry makes the next FixedUpdate replace or clear the item in hand.
        list.Remove(item);
    }

    private void OnCollisionEnter(Collision collision) {
        // Picks up at most one item per 0.05 s and none once 16 are held.
        if (list.Count < 16 && PickTime < Time.realtimeSinceStartup) {
            Item item = collision.collider.GetComponent<Item>();
            if (item != null) {
                list.Add(item);
                // The whole touched object is destroyed; the list keeps its Item component for the
                // prefab path, pose, sprite and count.
                Destroy(collision.collider.gameObject);
                PickTime = Time.realtimeSinceStartup + 0.05f;
            }
        }
    }
}
