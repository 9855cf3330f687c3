using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreManeger : MonoBehaviour {
    public static int Score = 0;
    /// <summary>
    /// Static so it lasts across scenes; once passed it is set to 1000000, so the jump to
    /// "LevelInf" happens only once a game.
    /// </summary>
    public static int Nextlvl = 150;
    Text text;

    private void Start() {
        text = GetComponent<Text>();
    }

    private void FixedUpdate() {
        text.text = "Score: "+ Score.ToString();
        // Strictly greater, so exactly 150 does not move on; 160 does.
        if (Score > Nextlvl) {
            Nextlvl = 1000000;
            PlayerMove.HP = 10;
            SceneManager.LoadScene("LevelInf");
        }
    }
}
