/*
 * Switches between the main-menu panels: loading, main menu, a second loading panel, player
 * selection, level selection and settings. Each transition coroutine starts a fade with
 * BeginFade(1) and waits the seconds it returns. It swaps the active panels while covered, then
 * calls BeginFade(-1) and waits again. The settings panel toggles instantly without a fade.
 * LevelSelection calls BackToPlayerSelection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuSceneManager : MonoBehaviour {

    public GameObject levelSelectionGO;
    public GameObject playerSelectionGO;
    public GameObject mainMenuGO;
    public GameObject loadingGO;
    public GameObject loading_2GO;
    public GameObject Fading;
    /// <summary>
    /// Overwritten by each BeginFade call, so its Inspector value is only used until the first
    /// transition.
    /// </summary>
    public float fadeTime;
    public GameObject SettingPanel;
    public GameObject SettingGO;

    public void SettingEnter()
    {
        SettingGO.SetActive(false);
        SettingPanel.SetActive(true);
    }
    public void SettingExit()
    {
        SettingPanel.SetActive(false);
        SettingGO.SetActive(true);
    }

    /// <summary>
    /// Shows only the loading panel at start. The Loading coroutine later swaps it for the main
    /// menu.
    /// </summary>
    void Start ()
    {
        playerSelectionGO.SetActive(false);
        levelSelectionGO.SetActive(false);
        SettingPanel.SetActive(false);
        mainMenuGO.SetActive(false);
        loading_2GO.SetActive(false);
        loadingGO.SetActive(true);
        // Started by name, so the string has to match the coroutine's method name exactly.
        StartCoroutine("Loading");
	}

    IEnumerator Loading()
    {
        
        // Two 5-second waits give a 10-second loading screen before the first fade.
        yield return new WaitForSeconds(5f);
        yield return new WaitForSeconds(5f);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        loadingGO.SetActive(false);
        levelSelectionGO.SetActive(false);
        playerSelectionGO.SetActive(false);
        mainMenuGO.SetActive(true);

        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        
    }

    /// <summary>
    /// Opens an external page in the platform's browser or store app.
    /// </summary>
    public void PrivacyPolicy ()
    {
         Application.OpenURL("http://studio.example/privacy.html");
    }

    public void MoreApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    public void RateUs ()
    {
        Application.OpenURL("market://details?id=APP_PACKAGE_ID");
    }

    public void LevelSelection()
    {
        StartCoroutine("WaitForLevelSelection");
    }

    IEnumerator WaitForLevelSelection ()
    {
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        playerSelectionGO.SetActive(false);
        levelSelectionGO.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }
    public void PlayerSelection()
    {
        StartCoroutine("WaitForPlayerSelection");
    }

    /// <summary>
    /// The path from the main menu to player selection shows the second loading panel and
    /// interstitial 1 between two full fade cycles, with a 1-second pause after the ad call.
    /// </summary>
    IEnumerator WaitForPlayerSelection()
    {
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        mainMenuGO.SetActive(false);
        loading_2GO.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        ConsoliAds.Instance.ShowInterstitial(1);
        yield return new WaitForSeconds(1f);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        loading_2GO.SetActive(false);
        playerSelectionGO.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }

    /// <summary>
    /// Reverses WaitForLevelSelection by hiding level selection and showing player selection.
    /// </summary>
    public void BackToPlayerSelection()
    {
        StartCoroutine("WaitForBackToPlayerSelection");
    }

    IEnumerator WaitForBackToPlayerSelection()
    {
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        levelSelectionGO.SetActive(false);
        playerSelectionGO.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }

    public void BackToMainMenu()
    {
        StartCoroutine("WaitForBackToMainMenu");
    }

    /// <summary>
    /// Only hides player selection, so it expects the player-selection panel to be the one on
    /// screen.
    /// </summary>
    IEnumerator WaitForBackToMainMenu()
    {
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        playerSelectionGO.SetActive(false);
        mainMenuGO.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }
}
