using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps what the player has picked up and wears, and ends the level won or lost through the
/// level's ManageScene.
/// </summary>
public class GameManager : MonoBehaviour {

    public bool keyPicked;
    public bool crownPicked;
    public bool disguised;
    bool caught;
    int level;

    void Start() {
        level = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
        // A level without a key or a crown needs none.
        keyPicked = !GameObject.Find("Key");
        crownPicked = !GameObject.Find("Crown");
        // The level begins in the picked character's own clothes.
        PlayerPrefs.SetString("Player", PlayerPrefs.GetString("SelectPlayer"));
        ChangeCloth();
    }

    public void PickUpKey() {
        keyPicked = true;
    }

    public void PickUpCrown() {
        crownPicked = true;
    }

    public void ChangeCloth() {
        disguised = PlayerPrefs.GetString("Player") == "Guard";
    }

    public void AlarmOn() {
        caught = true;
        GameObject.Find("SceneManager").GetComponent<ManageScene>().gameOver();
    }

    /// <summary>
    /// The level's end: won only with the level's key and crown in hand, and not once it is lost.
    /// </summary>
    public void CubeCollider() {
        if (!caught && keyPicked && crownPicked) {
            PlayerPrefs.SetInt("UnlockLevel" + (level + 1), 1);
            GameObject.Find("SceneManager").GetComponent<ManageScene>().gameWin();
        }
    }
}
