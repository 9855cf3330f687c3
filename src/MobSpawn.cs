/*
 * Keeps one mob as a child of this spawner and spawns a replacement RespawnTime seconds after the
 * child is gone.
 */
using UnityEngine;

public class MobSpawn : MonoBehaviour {
    public GameObject mob;
    public float RespawnTime = 5;
    private float timer;
    public Vector3 pos;

    private void FixedUpdate() {
        if (transform.childCount == 0 && Time.realtimeSinceStartup > timer) {
            GameObject ret = Instantiate(mob, new Vector3(transform.position.x, transform.position.y + 0.04f, transform.position.z), transform.rotation);
            ret.transform.SetParent(transform);
            // The child is placed at pos relative to the spawner, replacing the raised spawn
            // point.
            ret.transform.localPosition = pos;
        }else{
            // While a child exists, the deadline keeps moving forward, so the countdown starts
            // only once it is gone.
            if (transform.childCount != 0) { timer = Time.realtimeSinceStartup + RespawnTime; }
        }
    }
}
