/*
 * Runs the character-select screen. It sets the Game pref to 1 by default, stores the chosen
 * number and name when a choice is made, then shows the Play button, which leads to level
 * selection through MainMenuSceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour {
    public GameObject PlayButton;
    public GameObject TextShow;
    MainMenuSceneManager mainMenuSceneManager;
    // Use this for initialization
    void Start() {
        PlayButton.SetActive(false);
        PlayerPrefs.SetInt("Game", 1);
        mainMenuSceneManager = GameObject.Find("SceneManager").GetComponent<MainMenuSceneManager>();
    }

    public void SelectPlayer(int player) {
        TextShow.SetActive(false);
        PlayButton.SetActive(true);
        PlayerPrefs.SetInt("Game", player);
        // Player 1 is stored as DarkFox, and any other number as BraveLion.
        PlayerPrefs.SetString("SelectPlayer", player == 1 ? "DarkFox" : "BraveLion");
    }

    public void Back() {
        mainMenuSceneManager.BackToMainMenu();
    }
    public void Play() {
        mainMenuSceneManager.LevelSelection();
    }
}
