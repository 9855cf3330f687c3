/*
 * Keeps one dummy as this spawner's child. While a child exists, the deadline keeps moving three
 * seconds ahead, so a new dummy spawns three real-time seconds after the old one is gone.
 */
using UnityEngine;

public class DummySpawn : MonoBehaviour
{
    public GameObject dummy;
    public float RespawnTime;

    void FixedUpdate()
    {
        if (transform.childCount == 0)//エネミーがいないとき
        {
            //リスポーンタイムが過ぎてたら
            if (Time.realtimeSinceStartup > RespawnTime)
            {
                //敵をスポーン
                GameObject obj = Instantiate(dummy, new Vector3(transform.position.x, transform.position.y+0.04f, transform.position.z), transform.rotation);
                obj.transform.SetParent(transform);
            }
        }
        else
        {
            RespawnTime = Time.realtimeSinceStartup + 3f;
        }
    }
}
