/*
 * Moves the player with the axes and turns with the mouse, clamping the camera pitch. Space dashes
 * for 0.15 s with collider and gravity off, after which both come back and velocity is zeroed;
 * another dash needs 0.3 s and a release of Space. HP is static so other scripts can heal or reset
 * it, and the slider follows it each step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMove : MonoBehaviour {
    private bool dashReady = true;
    public float speed;
    public float dash;
    private float dashTimer;
    private float dashReload;
    public float frot;

    public GameObject camera;
    public GameObject dieCam;
    public GameObject GG;

    float timerInv;

    public Slider hpBar;

    void Start() {
        Cursor.lockState = CursorLockMode.Locked;
        // The bar's maximum is HP at scene start.
        hpBar.maxValue = HP;
        hpBar.value = HP;
    }

    void FixedUpdate() {
        #region Move
        if (Input.GetKey(KeyCode.Space) && dashReady) {
            float X = Input.GetAxis("Horizontal");
            float Z = Input.GetAxis("Vertical");
            // With no directional input, the dash goes straight forward.
            if (X == 0 && Z == 0) {
                GetComponent<Rigidbody>().AddForce(transform.forward * dash);
            }else{
                GetComponent<Rigidbody>().AddForce((Z * transform.forward + X * transform.right) * dash);
            }
            GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<Rigidbody>().useGravity = false;

            dashTimer = Time.realtimeSinceStartup + 0.15f;
            dashReload = Time.realtimeSinceStartup + 0.3f;
            dashReady = false;
        } else {
            // Walking is skipped during the 0.15 s dash.
            if (Time.realtimeSinceStartup > dashTimer) {
                float X = Input.GetAxis("Horizontal");
                float Z = Input.GetAxis("Vertical");
                // Done once a dash, while its gravity is still off.
                if (!dashReady && !GetComponent<Rigidbody>().useGravity) {
                    GetComponent<CapsuleCollider>().enabled = true;
                    GetComponent<Rigidbody>().useGravity = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                transform.position += transform.TransformDirection(X * Time.deltaTime * speed, 0, Z * Time.deltaTime * speed);
            }
        }
        // Holding Space past the 0.3 s reload does not rearm the dash; it must be released first.
        if (Time.realtimeSinceStartup > dashReload && !dashReady && !Input.GetKey(KeyCode.Space)) {
            dashReady = true;
        }
        #endregion
        #region Rotate
        transform.localEulerAngles += new Vector3(0, frot * Input.GetAxis("Mouse X"), 0);
        camera.transform.localEulerAngles += new Vector3(-frot * Input.GetAxis("Mouse Y"), 0,0);
        // Euler x runs from 0 to 360, so pitch is clamped to 40 looking down and 290 (70° up): 200
        // snaps to 290 and 60 snaps to 40.
        if (camera.transform.localEulerAngles.x > 180 && camera.transform.localEulerAngles.x < 290)
            camera.transform.localEulerAngles = new Vector3(290, 0,0);
        if(camera.transform.localEulerAngles.x < 180 && camera.transform.localEulerAngles.x > 40)
            camera.transform.localEulerAngles = new Vector3(40, 0, 0);
        #endregion

        hpBar.value = HP;
    }
    
    /// <summary>
    /// Starts at 10 and is shared with MedKit, ScoreManeger and SceneManag.
    /// </summary>
    public static int HP = 10;
    void OnCollisionEnter(Collision collision) {
        if (collision.collider.GetComponent<Bullet>() != null || collision.gameObject.tag == "Enemy") {
            // After a hit, further hits are ignored for 0.5 s.
            if (timerInv < Time.realtimeSinceStartup) {
                HP -= 1;
                timerInv = Time.realtimeSinceStartup + 0.5f;
                if (HP <= 0) {
                    dieCam.SetActive(true);
                    GG.SetActive(true);
                    // Death shows the dieCam and GG objects and destroys the player, and
                    // Find("Player") in other scripts then returns null.
                    Destroy(gameObject);
                }
            }
        }
    }
}
