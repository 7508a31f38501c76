/*
 * Each test drives a scene through the console host with typed commands and then checks what the
 * player would see: shown objects, texts, positions, stored PlayerPrefs and the host's printed
 * lines such as "interstitial N" and "scene X". Waits are chosen to land on either side of a timed
 * change, so a pair of asserts pins when that change happens.
 */
using Invector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played from its scene as a player would.
/// </summary>
public class JobTests : Game
{
    [Fact]
    public void SplashShowsAnAdThenTheMenu()
    {
        // The splash puts up its ad at some point between 4.9 s and 5.1 s after start.
        Start("Splash");
        Type("wait 4.9");
        Assert.DoesNotContain("interstitial 0", Output);
        Type("wait 0.2");
        Assert.Contains("interstitial 0", Output);
        // The menu scene loads between 9.9 s (4.9 + 0.2 + 4.8) and 10.1 s after start.
        Type("wait 4.8");
        Assert.DoesNotContain("scene Menu", Output);
        Type("wait 0.2");
        Assert.Contains("scene Menu", Output);
    }

    [Fact]
    public void MenuScreensSwitchBehindAFade()
    {
        Start("Menu");
        // At 10.4 s the loading screen is still up and the fade is caught mid-way, with its alpha
        // between 0.4 and 0.6.
        Type("wait 10.4");
        Assert.True(Shown("Loading") && !Shown("MainMenu"));
        Assert.InRange(GameObject.Find("Fade").GetComponent<Image>().alpha, 0.4f, 0.6f);
        // Play is clicked at 11.9 s, and the second loading screen and interstitial 1 show 1.7 s
        // later.
        Type("wait 1.5", "click Play", "wait 1.7");
        Assert.True(Shown("Loading_2") && !Shown("MainMenu"));
        Assert.Contains("interstitial 1", Output);
        Type("wait 2");
        Assert.True(Shown("PlayerSelection") && !Shown("Loading_2"));
        Type("click DarkFox", "click Play", "wait 2");
        Assert.True(Shown("LevelSelection") && !Shown("PlayerSelection"));
        // Back steps through the screens in reverse order, one screen per click.
        Type("click Back", "wait 2");
        Assert.True(Shown("PlayerSelection") && !Shown("LevelSelection"));
        Type("click Back", "wait 2");
        Assert.True(Shown("MainMenu") && !Shown("PlayerSelection"));
    }

    [Fact]
    public void SettingsStoreTheGraphicsQuality()
    {
        Start("Menu");
        Type("wait 12", "click Setting", "wait 0.1");
        Assert.True(Shown("SettingPanel") && !Shown("Setting"));
        // The currently chosen quality has its button disabled, so High starts selected.
        Assert.False(GameObject.Find("High").GetComponent<Button>().interactable);
        Type("click Low");
        // The default of 1 makes this fail if clicking Low never writes the key.
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics", 1));
        Assert.False(GameObject.Find("Low").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("High").GetComponent<Button>().interactable);
        Type("click Close");
        Assert.True(Shown("Setting") && !Shown("SettingPanel"));
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Start("Menu");
        // All three links are clicked without waiting, and each one prints an "open" line to the
        // host output.
        Type("wait 12", "click PrivacyPolicy", "click MoreApp", "click RateUs");
        Assert.Contains("open http://studio.example/privacy.html", Output);
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", Output);
        Assert.Contains("open market://details?id=APP_PACKAGE_ID", Output);
    }

    [Fact]
    public void PickedCharacterIsStoredAndPictured()
    {
        Start("Menu");
        Type("wait 12", "click Play", "wait 4");
        // Play stays hidden until a character has been picked.
        Assert.False(Shown("Play"));
        Type("click BraveLion");
        Assert.True(Shown("Play") && !Shown("PickText"));
        // Picking BraveLion stores 2 under "Game" and its name under "SelectPlayer".
        Assert.Equal(2, PlayerPrefs.GetInt("Game"));
        Assert.Equal("BraveLion", PlayerPrefs.GetString("SelectPlayer"));
        Type("click Play", "wait 2");
        // The level selection screen pictures the stored character by its sprite name.
        Assert.Equal("BraveLion", GameObject.Find("PlayerImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void UnlockedLevelIsPlayed()
    {
        Start("Menu");
        ToLevelSelection("DarkFox");
        // On fresh prefs only the first level's button can be clicked.
        Assert.True(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Type("click Level1");
        Assert.True(Shown("Play") && !Shown("Locked"));
        Type("click Play");
        // The ad shows at once on Play, and the level scene loads within the next 0.1 s.
        Assert.Contains("interstitial 2", Output);
        Type("wait 0.1");
        Assert.Contains("scene level1", Output);
    }

    [Fact]
    public void BriefingTypesEachLineThenStartsTheGame()
    {
        Start("level1");
        Type("wait 5");
        // The loading screen covers the briefing until somewhere between 5 s and 6.5 s after
        // start.
        Assert.True(Shown("Loading") && !Shown("Instruction"));
        Type("wait 1.5");
        Assert.Equal("Level-1", TextOf("LevelText"));
        // The argument order makes the text typed so far a prefix of "Enter the Museum", so the
        // line is still being typed here.
        Assert.StartsWith(TextOf("Text"), "Enter the Museum");
        Assert.False(Shown("Play"));
        // Play only appears once the whole line is typed, and WaitFor polls in 0.1 s steps for up
        // to about 60 s.
        WaitFor("Play");
        Assert.Equal("Enter the Museum, disguise as a guard so that you are not able to get detected!", TextOf("Text"));
        // A typing sound is played once for each character, so the play count equals the full
        // line's length.
        Assert.Equal(TextOf("Text").Length, GameObject.Find("Text").GetComponent<AudioSource>().timesPlayed);
        Type("click Play", "wait 0.6");
        // Clicking Play starts typing the next line, so the button hides again.
        Assert.False(Shown("Play"));
        WaitFor("Play");
        Assert.Equal("Don’t get in enemy’s sight, you’ll get detected.", TextOf("Text"));
        Type("click Play", "wait 1");
        // Play on the last line closes the briefing and shows the in-game controls.
        Assert.True(Shown("PlayerScreen") && !Shown("Instruction"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Start("level2");
        WaitFor("Play");
        // WaitFor skips the briefing, and the single Play click starts the game.
        Type("click Play", "wait 1", "click Pause", "wait 2");
        Assert.Contains("interstitial 3", Output);
        Assert.True(Shown("PauseScreen") && !Shown("PlayerScreen"));
        // Pausing freezes game time by setting the time scale to zero.
        Assert.Equal(0f, Time.timeScale);
        Type("click Resume", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("PlayerScreen") && !Shown("PauseScreen"));
    }

    [Fact]
    public void RestartMenuAndNextLevelLoadTheirScenes()
    {
        Start("level3");
        // The key and crown must be carried before the level end counts as a win.
        TakeKeyAndCrown();
        Win();
        Type("click Restart", "wait 0.1");
        Assert.Contains("scene level3", Output);
        // The win left the time scale at 0, and Restart puts it back to 1.
        Assert.Equal(1f, Time.timeScale);
        TakeKeyAndCrown();
        Win();
        Type("click NextLevel", "wait 0.1");
        Assert.Contains("scene level4", Output);
        // Losing also offers MainMenu, which loads the Menu scene.
        Lose();
        Type("click MainMenu", "wait 0.1");
        Assert.Contains("scene Menu", Output);
    }

    [Fact]
    public void LevelEndWithKeyAndCrownWins()
    {
        Start("level1");
        TakeKeyAndCrown();
        // Reaching the level end with both items prints interstitial 4 within 1.9 s.
        Type("move Player LevelEnd", "wait 1.9");
        Assert.Contains("interstitial 4", Output);
        Assert.False(Shown("GameWin"));
        Type("wait 2");
        // The win screen follows between 1.9 s and 3.9 s after arrival, freezes time and stores
        // the next level's unlock.
        Assert.True(Shown("GameWin"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel2"));
    }

    [Fact]
    public void SeenByTheEnemyIsCaught()
    {
        Start("level1");
        Type("wait 3");
        // No catch before the player moves into sight.
        Assert.DoesNotContain("interstitial 5", Output);
        // Standing at (10, 0, -50) puts the player in the enemy's view, which prints interstitial
        // 5 within 0.1 s and shows GameOver within 3 s.
        Type("move Player 10 0 -50", "wait 0.1");
        Assert.Contains("interstitial 5", Output);
        Type("wait 3");
        Assert.True(Shown("GameOver"));
    }

    [Fact]
    public void KeyIsCarriedAndCrownTaken()
    {
        Start("level1");
        Type("move Player Key", "wait 0.1");
        // Standing on the key shows the pick-up button.
        Assert.True(GameObject.Find("EquipRight").GetComponent<Image>().enabled);
        Type("click EquipRight", "wait 0.1", "move Player 5 0 0");
        // The carried key follows the player at an offset of (0, 1, -0.35), so moving to (5, 0, 0)
        // puts it at (5, 1, -0.35).
        Assert.Equal(new Vector3(5, 1, -0.35f), PositionOf("Key"));
        Type("move Player Crown", "wait 0.1", "click EquipRight", "wait 0.1");
        // The crown is not carried: taking it removes it from the scene.
        Assert.False(Shown("Crown"));
    }

    [Fact]
    public void StrangledGuardsClothDisguisesAndPlayerClothGivesThePickBack()
    {
        Start("level1", "BraveLion");
        // A strangled guard's cloth swaps the player for a guard copy, leaves a dead body of the
        // picked character and removes the guard.
        Type("move Player Guard", "wait 0.1", "click Strangle", "wait 0.1", "click EquipRight", "wait 4");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Player_Guard(Clone)", player.name);
        Assert.Equal("Guard", PlayerPrefs.GetString("Player"));
        Assert.True(Shown("DeadBody_BraveLion(Clone)") && !Shown("Guard") && !Shown("Player"));
        // The camera is pointed at the new player object.
        Assert.Same(player.transform, GameObject.Find("MainCamera").GetComponent<v3rdPersonCamera>().target);
        // Putting on loose cloth while already disguised changes nothing, and simply walking onto
        // the player's own cloth without a click neither swaps back nor leaves a fade up.
        Type("move Player CLOTH", "wait 0.1", "click EquipRight", "wait 0.5", "move Player PlayerCloth", "wait 4");
        Assert.Equal("Player_Guard(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.Equal(0f, GameObject.Find("Fade").GetComponent<Image>().alpha);
        Type("move Player PlayerCloth", "wait 0.1", "click EquipRight", "wait 4");
        // Picking up the player's own cloth restores the picked character and stores its name
        // again.
        Assert.Equal("Player_BraveLion(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.Equal("BraveLion", PlayerPrefs.GetString("Player"));
    }

    [Fact]
    public void LaserSweepsAndSecondBeamFollows()
    {
        Start("level1");
        Type("wait 6.9");
        // The second beam appears between 6.9 s and 7.1 s after start.
        Assert.False(Shown("Laser2"));
        // At 6.9 s the first beam is within its sweep, which runs across x from 85.5 to 116.
        Assert.InRange(PositionOf("Laser1").x, 85.5f, 116f);
        Type("wait 0.2");
        Assert.True(Shown("Laser2"));
        Type("wait 2.8");
        // At 9.9 s the beam is below x 86, and 0.3 s later it is above 116, so it has crossed the
        // whole sweep in that time.
        Assert.True(PositionOf("Laser1").x < 86);
        Type("wait 0.3");
        Assert.True(PositionOf("Laser1").x > 116);
        // The beam holder sits at one of two heights, 0 or 1.3.
        Assert.Contains(GameObject.Find("LaserHolder1").transform.localPosition.y, new[] { 0f, 1.3f });
    }

    [Fact]
    public void SqueezeWallStopsAtTheWall()
    {
        Start("level1");
        Type("wait 1");
        Assert.False(Shown("Damage"));
        // The squeezing wall hits between 1 s and 4 s after start and shows Damage.
        Type("wait 3");
        Assert.True(Shown("Damage"));
        Vector3 stopped = PositionOf("SqueezeWall");
        Type("wait 1");
        // After the hit it stays where it stopped.
        Assert.Equal(stopped, PositionOf("SqueezeWall"));
    }

    [Fact]
    public void SubtitleHidesTheControlsAndFramesTheSpeaker()
    {
        Start("level1");
        // The messages are sent straight to the objects, after the briefing's 6 s.
        Type("wait 6", "send SceneManager SubtitleOn", "send MainCamera CameraMove Enemy");
        Assert.True(Shown("Subtitle") && !Shown("LeftAnalog") && !Shown("Minimap"));
        Assert.False(GameObject.Find("Strangle").GetComponent<Image>().enabled);
        // The camera is moved to frame the enemy from (0, 2.5, -43.5).
        Assert.Equal(new Vector3(0, 2.5f, -43.5f), PositionOf("MainCamera"));
        // Turning the subtitle off brings back every control it hid.
        Type("send SceneManager SubtitleOff");
        Assert.True(!Shown("Subtitle") && Shown("LeftAnalog") && Shown("Minimap"));
        Assert.True(GameObject.Find("Strangle").GetComponent<Image>().enabled);
    }

    [Fact]
    public void TempleMovesPlayerAndCameraBehindAFade()
    {
        Start("level1");
        Type("wait 6", "send SceneManager EnterInTemple", "wait 1.2");
        // The move waits behind the fade: at 1.2 s the player is still at the origin, and by 1.4 s
        // both player and camera are inside the temple.
        Assert.Equal(new Vector3(0, 0, 0), PositionOf("Player"));
        Type("wait 0.2");
        Assert.Equal(new Vector3(981.5f, 1000f, 969.5f), PositionOf("Player"));
        Assert.Equal(new Vector3(981.5f, 1000f, 969.5f), PositionOf("MainCamera"));
        Type("wait 2.5", "send SceneManager GetOffTemple", "wait 1.4");
        // Leaving the temple puts the player back at its fixed outside point within 1.4 s.
        Assert.Equal(new Vector3(-121.47f, -0.36f, 50.42f), PositionOf("Player"));
    }

    [Fact]
    public void BloodFlashesAndFadesOut()
    {
        Start("level1");
        Type("wait 0.1", "send Blood showBlood");
        Image blood = GameObject.Find("Blood").GetComponent<Image>();
        Assert.Equal(1f, blood.alpha);
        Type("wait 0.5");
        // The flash fades at about one unit of alpha per second: 1 at first, about 0.5 at 0.5 s,
        // and 0 by 1.1 s.
        Assert.Equal(0.5f, blood.alpha, 0.05f);
        Type("wait 0.6");
        Assert.Equal(0f, blood.alpha);
    }
}
