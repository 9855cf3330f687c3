/*
 * Menu buttons load scenes or quit, and Escape toggles the Restart and Exit children, the cursor
 * lock and the player's movement script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManag : MonoBehaviour {
    /// <summary>
    /// Makes one hold of Escape toggle only once; it clears on release.
    /// </summary>
    private bool escRel;
    public void PlayPressed() {
        
        // Score, HP and the next level's threshold are static and outlive scenes, so a new game
        // resets them by hand.
        ScoreManeger.Score = 0;
        ScoreManeger.Nextlvl = 150;
        PlayerMove.HP = 10;
        SceneManager.LoadScene("Level1");
    }
    public void TrainPressed() {
        SceneManager.LoadScene("Tutorial");
    }
    public void ExitPressed() {
        Application.Quit();
    }
    public void GoMenuPressed() {
        SceneManager.LoadScene("Menu");
    }

    private void FixedUpdate() {
        if(Input.GetKey(KeyCode.Escape) && !escRel) {
            // The Restart child being active decides whether the menu is open.
            if (transform.Find("Restart").gameObject.activeSelf) {
                transform.Find("Restart").gameObject.SetActive(false);
                transform.Find("Exit").gameObject.SetActive(false);
                Cursor.lockState = CursorLockMode.Locked;
                // The player may already be destroyed after death, so the lookup is checked first.
                if (GameObject.Find("Player") != null) {
                    GameObject.Find("Player").GetComponent<PlayerMove>().enabled = true;
                }
            }
            else {
                transform.Find("Restart").gameObject.SetActive(true);
                transform.Find("Exit").gameObject.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
                if (GameObject.Find("Player") != null) {
                    GameObject.Find("Player").GetComponent<PlayerMove>().enabled = false;
                }
            }
            escRel = true;
        }
        if (!Input.GetKey(KeyCode.Escape) && escRel) {
            escRel = false;
        }
    }
}
