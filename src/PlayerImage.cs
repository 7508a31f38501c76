/*
 * Shows the first sprite when the Game pref is 1 and the second otherwise, so the array needs two
 * entries.
 */
using UnityEngine;

public class PlayerImage : MonoBehaviour {

    public Sprite[] Player;

    void Start() {
        if (PlayerPrefs.GetInt("Game") == 1) {
            GetComponent<UnityEngine.UI.Image>().sprite = Player[0];
        } else
            GetComponent<UnityEngine.UI.Image>().sprite = Player[1];
    }
}
