/*
 * Acts as a target with five hit points. Each bullet hit swaps in a damage material for 0.05
 * real-time seconds, and the last hit adds one to ScoreManeger.Score and destroys the dummy.
 */
using UnityEngine;

public class Dummy : MonoBehaviour
{
    public Material matDamage;
    Material oldMaterial;
    float hp = 5;
    Renderer dumRend;
    bool isDam = false;
    float damTime;
    // Start is called before the first frame update
    void Start()
    {
        // A child named MaleDummy_Mesh must exist, and its starting material is kept for
        // restoring.
        dumRend = transform.Find("MaleDummy_Mesh").GetComponent<Renderer>();
        oldMaterial = dumRend.material;
    }

    void FixedUpdate()
    {
        if (Time.realtimeSinceStartup > damTime && isDam)
        {
            dumRend.material = oldMaterial;
            isDam = false;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.GetComponent<Bullet>() != null)
        {

            // A hit that lands within 0.05 seconds of the previous one does no damage.
            if (!isDam)
            {
                //傷付ける
                hp--;
                //ダメージを受けるような色にしてあげる
                dumRend.material = matDamage;
                //戻ったときのためにタイムを入れておく
                damTime = Time.realtimeSinceStartup + 0.05f;
                isDam = true;
                if (hp <= 0)
                {
                    ScoreManeger.Score += 1;
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
