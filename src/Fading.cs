using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Darkens the screen on BeginFade(1) and clears it on BeginFade(-1).
/// </summary>
public class Fading : MonoBehaviour {

    public float fadeDuration = 0.8f;

    /// <summary>
    /// Fades the object's Image on unscaled time and returns the seconds the fade takes.
    /// </summary>
    public float BeginFade(int direction) {
        GetComponent<Image>().CrossFadeAlpha(direction == 1 ? 1f : 0f, fadeDuration, true);
        return fadeDuration;
    }
}
