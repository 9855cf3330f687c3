/*
 * Data for one pickup: icon, prefab path, hand pose, count.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    public Sprite sprite;
    public string prefab_gun;
    public string prefab_bul;
    public Vector3 pos;
    public Vector3 rot;
    public int num = -1;
}
