/*
 * Drives a level's screen flow: a loading panel, a series of instruction pages, the gameplay HUD,
 * and pause, win and lose panels, plus moving the player into and out of a temple. Most
 * transitions are coroutines that start a fade on the shared Fade object, wait for the duration it
 * returns, swap panels or move the player, then start the reverse fade. Start has to run first,
 * because it looks up the Fade and Subtitle objects the coroutines use. Time.timeScale is the
 * pause switch, and each path that stops time does so only after its own waits have finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector;

public class ManageScene : MonoBehaviour {

    public GameObject Loading;
    public GameObject Instruction;
    public GameObject PlayerScreen;
    public GameObject PauseScreen;
    public GameObject GameWin;
    public GameObject GameOver;
    public GameObject Fading;
    public GameObject SubtitleScreen;
    private GameObject Player;
    private GameObject MainCamera;
    private GameObject TempleInside_Front;
    private GameObject TempleOutside_Front;
    private int currentInstruction;
    private int totalInstruction;
    /// <summary>
    /// Set true only after the pause fade has finished, and Resume ignores presses until then.
    /// </summary>
    public bool pauseBool;
    public GameObject MobileControl;
    public GameObject Minimap;
    /// <summary>
    /// Set by the first win or loss, so the other outcome can no longer fire.
    /// </summary>
    private bool GameStatus;

    void Awake () {
        // Restart reloads the scene without resetting timeScale, so a reload may arrive here with
        // time stopped; at zero, every WaitForSeconds in this class would stall.
        Time.timeScale = 1f;
    }
    // Use this for initialization
    void Start() {
        SubtitleScreen = GameObject.Find("Subtitle");

        currentInstruction = 0;
        Fading = GameObject.Find("Fade");
        PlayerScreen.SetActive(false);

        Loading.SetActive(true);
        // The number of instruction pages comes from the InstructionText on the Text child and
        // limits how far Play steps through them.
        totalInstruction = Instruction.transform.FindChild("Text").GetComponent<InstructionText>().currentLevelTotalInstruction();
        Instruction.SetActive(false);
        PauseScreen.SetActive(false);
        // After five seconds on the loading panel, the coroutine fades over to the first
        // instruction page.
        StartCoroutine(LoadingToInstruction());
    }

    /// <summary>
    /// MainCamera is looked up only here, so FadeForTempleOut relies on an earlier EnterInTemple in
    /// the same scene.
    /// </summary>
    public void EnterInTemple() {
        Player = GameObject.FindGameObjectWithTag("Player");
        TempleInside_Front = GameObject.Find("Temple_Front");
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        StartCoroutine(FadeForTempleIn());
    }

    IEnumerator FadeForTempleIn() {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime + 0.5f);
        // While the screen is faded, the player and camera are moved to the same fixed point, and
        // the player is then turned toward Temple_Front.
        Player.transform.position = new Vector3(981.5f, 1000f, 969.5f);
        MainCamera.transform.position = new Vector3(981.5f, 1000f, 969.5f);
        Player.transform.LookAt(TempleInside_Front.transform.position);
        yield return new WaitForSeconds(1.5f);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
    }

    public void GetOffTemple() {
        Player = GameObject.FindGameObjectWithTag("Player");
        TempleOutside_Front = GameObject.Find("TempleOutside_Front");
        StartCoroutine(FadeForTempleOut());
    }

    IEnumerator FadeForTempleOut() {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime + 0.5f);
        Player.transform.position = new Vector3(-121.47f, -0.36f, 50.42f);
        MainCamera.transform.position = new Vector3(-121.47f, -0.36f, 50.42f);
        Player.transform.LookAt(TempleOutside_Front.transform.position);
        yield return new WaitForSeconds(1.5f);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
    }

    IEnumerator LoadingToInstruction() {
        yield return new WaitForSeconds(5f);
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Loading.SetActive(false);
        Instruction.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        // Start found the subtitle panel while it was still active; once it is hidden here,
        // GameObject.Find can no longer locate it, so SubtitleOn depends on that stored reference.
        SubtitleScreen.SetActive(false);

    }

    /// <summary>
    /// Each press also unpauses, then either moves to the next instruction page or, on the last
    /// page, fades into gameplay.
    /// </summary>
    public void Play() {
        pauseBool = false;
        Time.timeScale = 1f;
        // With totalInstruction 3, presses on pages 0 and 1 advance to 1 and 2; on page 2 the test
        // 2 + 1 < 3 fails and instructionPlay runs. With one page or none, the first press starts
        // play.
        if (currentInstruction + 1 < totalInstruction) {
            StartCoroutine(nextInstruction());
        }
        else {
            StartCoroutine(instructionPlay());
        }
    }

    /// <summary>
    /// Only the counter changes here; the text component is switched off and back on half a second
    /// later.
    /// </summary>
    IEnumerator nextInstruction() {
        currentInstruction++;
        Instruction.transform.FindChild("Text").GetComponent<InstructionText>().enabled = false;
        yield return new WaitForSeconds(.5f);
        Instruction.transform.FindChild("Text").GetComponent<InstructionText>().enabled = true;
    }

    IEnumerator instructionPlay() {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Instruction.SetActive(false);
        PlayerScreen.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }

    /// <summary>
    /// Shows an ad interstitial, then fades over to the pause panel.
    /// </summary>
    public void pause() {

        ConsoliAds.Instance.ShowInterstitial(3);
        StartCoroutine(pauseScreen());
    }

    IEnumerator pauseScreen() {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        PlayerScreen.SetActive(false);
        PauseScreen.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        // Time stops only after both waits, because WaitForSeconds counts scaled time and would
        // never finish at timeScale 0.
        pauseBool = true;
        Time.timeScale = 0f;
    }


    public void MainMenu() {

        // Time is restarted before leaving, so the menu scene does not load frozen.
        Time.timeScale = 1f;
        ConsoliAds.Instance.ShowInterstitial(2);
        SceneManager.LoadScene("Menu");
    }

    public void Restart() {

        ConsoliAds.Instance.ShowInterstitial(2);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Does nothing until pauseScreen has finished; time restarts before resumeGame starts, so its
    /// scaled waits can run out.
    /// </summary>
    public void Resume() {
        if (pauseBool) {
            Time.timeScale = 1f;
            StartCoroutine(resumeGame());
        }
    }

    IEnumerator resumeGame() {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        PlayerScreen.SetActive(true);
        PauseScreen.SetActive(false);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        pauseBool = false;
    }

    /// <summary>
    /// Hides the subtitle-free HUD: every child Image of the mobile controls is disabled rather
    /// than deactivated, and the joystick object and the minimap are hidden; SubtitleOff reverses
    /// each step.
    /// </summary>
    public void SubtitleOn() {
        SubtitleScreen.SetActive(true);

        for (int i = 0; i < MobileControl.transform.childCount; i++) {
            // Children that have no Image are skipped.
            if (MobileControl.transform.GetChild(i) && MobileControl.transform.GetChild(i).GetComponent<Image>()) {
                MobileControl.transform.GetChild(i).GetComponent<Image>().enabled = false;
            }
        }
        MobileControl.transform.FindChild("LeftAnalog").GetComponent<InvectorJoystick>().gameObject.SetActive(false);
        Minimap.SetActive(false);
    }
    public void SubtitleOff() {
        SubtitleScreen.SetActive(false);
        for (int i = 0; i < MobileControl.transform.childCount; i++) {
            if (MobileControl.transform.GetChild(i) && MobileControl.transform.GetChild(i).GetComponent<Image>()) {
                MobileControl.transform.GetChild(i).GetComponent<Image>().enabled = true;
            }
            MobileControl.transform.FindChild("LeftAnalog").GetComponent<InvectorJoystick>().gameObject.SetActive(true);
        }
        MobileControl.transform.FindChild("LeftAnalog").GetComponent<InvectorJoystick>().gameObject.SetActive(true);
        Minimap.SetActive(true);
    }

    /// <summary>
    /// Scene names must be "level" followed by a number: from "level3", Substring(5) gives "3", and
    /// "level4" is loaded. Any other name makes int.Parse throw.
    /// </summary>
    public void NextLevel() {
        Time.timeScale = 1f;
        string CurrentLevel = SceneManager.GetActiveScene().name;
        ConsoliAds.Instance.ShowInterstitial(2);
        SceneManager.LoadScene("level" + (int.Parse(CurrentLevel.Substring(5)) + 1));
    }

    /// <summary>
    /// Only the first call to gameWin or gameOver in a scene does anything, since both share
    /// GameStatus.
    /// </summary>
    public void gameWin() {
        if (!GameStatus) {
            ConsoliAds.Instance.ShowInterstitial(4);
            StartCoroutine(GameWinOrFail(true));
            GameStatus = true;
        }
    }

    public void gameOver() {
        if (!GameStatus) {
            ConsoliAds.Instance.ShowInterstitial(5);
            StartCoroutine(GameWinOrFail(false));
            GameStatus = true;
        }
    }

    IEnumerator GameWinOrFail(bool win) {
        // Waits two seconds of scaled time before fading to the result panel.
        yield return new WaitForSeconds(2f);

        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        if (win)
            GameWin.SetActive(true);
        else
            GameOver.SetActive(true);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);

        yield return new WaitForSeconds(fadeTime);

        // Time stops only after the fades, for the same reason as in pauseScreen.
        Time.timeScale = 0;
        // If an object named UnityAds exists, it is sent the ShowUnityVideo message; by default
        // SendMessage logs an error when no receiver method exists.
        if (GameObject.Find("UnityAds")) {
            GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
        }

    }
}
