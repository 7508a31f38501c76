/*
 * Stores the graphics choice in the Graphics pref (0 low, 1 high) and disables the button for the
 * current choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
    public Button lowQ;
    public Button highQ;
    public int graphicsQuality;

    public void LowQ() {
        PlayerPrefs.SetInt("Graphics", 0);
        lowQ.interactable = false;
        highQ.interactable = true;
    }
    public void HighQ() {
        PlayerPrefs.SetInt("Graphics", 1);
        lowQ.interactable = true;
        highQ.interactable = false;
    }

    public void Settings() {
    }

    // Use this for initialization
    void Start() {
        // A missing pref reads as 1 (high); any value other than 0 or 1 leaves both buttons as
        // they are.
        graphicsQuality = PlayerPrefs.GetInt("Graphics", 1);

        if (graphicsQuality == 1) {
            HighQ();
        }
        else if (graphicsQuality == 0) {
            LowQ();
        }
    }
}
