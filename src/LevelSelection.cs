/*
 * Drives the level-select screen. It unlocks the first level of each set, enables buttons for
 * levels unlocked in PlayerPrefs, and loads the chosen level. The PlayerPrefs key "Game" picks the
 * set: 1 means levels 1–5, and any other value means levels 6–10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public GameObject txt;
    public GameObject Fading;
    public GameObject playButton;
    public GameObject[] LevelsImage;
    public int LevelNumber = 1;
    /// <summary>
    /// Offset from button index to stored level number: 0 or 5.
    /// </summary>
    int levelAdd;
    MainMenuSceneManager mainMenuSceneManager;

	void Start ()
    {
        mainMenuSceneManager = GameObject.Find("SceneManager").GetComponent<MainMenuSceneManager>();
        // Levels 1 and 6 are rewritten as unlocked on every start, so the first level of each set
        // is always playable.
        PlayerPrefs.SetInt("UnlockLevel1", 1);
        PlayerPrefs.SetInt("UnlockLevel6", 1);

        if (PlayerPrefs.GetInt("Game") == 1)
        {
            levelAdd = 0;
        }
        else
        {
            levelAdd = 5;
        }

        // Button i-1 maps to stored level i+levelAdd. For example, with the offset at 5, button 0
        // checks "UnlockLevel6".
        for (int i = 1; i < 6; i++)
        {
            if (PlayerPrefs.GetInt("UnlockLevel" + (i+levelAdd).ToString()) == 1)
            {
                LevelsImage[i - 1].GetComponent<Button>().interactable = true;
            }
            else
            {
                LevelsImage[i - 1].GetComponent<Button>().interactable = false;
            }
        }
    }
	
    /// <summary>
    /// Records the chosen level and shows either the Play button or the locked-message object.
    /// </summary>
    public void touch (int level)
    {
        LevelNumber = level;
        int check = PlayerPrefs.GetInt("UnlockLevel" + (LevelNumber+levelAdd).ToString());
        if(check == 1)
        {
            playButton.SetActive(true);
            txt.SetActive(false);
        }
        else
        {
            playButton.SetActive(false);
            txt.SetActive(true);
        }
    }

    public void Play ()
    {
        string LevelNum;
        if(PlayerPrefs.GetInt("Game") == 1)
        {
            LevelNum = LevelNumber.ToString();
        }
        else
        {
            // Recomputes the same offset as levelAdd. For example, LevelNumber 3 with "Game" not
            // equal to 1 loads "level8".
            LevelNum = (LevelNumber + 5).ToString();
        }
        ConsoliAds.Instance.ShowInterstitial(2);
        SceneManager.LoadSceneAsync("level" + LevelNum);
        Fading.GetComponent<Fading>().BeginFade(1);
    }

    public void PlayerSelection ()
    {
        mainMenuSceneManager.BackToPlayerSelection();
    }
}
