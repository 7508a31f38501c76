/*
 * Flashes a UI image: it is hidden at start, and each showBlood call shows it fully, then fades it
 * out over one second.
 */
using UnityEngine;

public class PlayerBlood : MonoBehaviour {

    // Use this for initialization
    void Start() {
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0f, 0f, false);
    }


    public void showBlood() {
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(1f, 0f, true);
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0f, 1f, false);
    }
}
