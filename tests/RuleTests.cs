/*
 * Each test checks one rule the game keeps, and most of them try an input that must be refused or
 * ignored. They use the same typed host commands and timing as the job tests.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : Game
{
    [Fact]
    public void LockedLevelShowsTheLockedTextAndNoPlay()
    {
        Start("Menu");
        ToLevelSelection("DarkFox");
        // A locked button can't be clicked, so the touch is sent to LevelSelection directly.
        Type("send LevelSelection touch 2");
        Assert.True(Shown("Locked") && !Shown("Play"));
    }

    [Fact]
    public void SecondCampaignUnlocksAndLoadsLevelsSixToTen()
    {
        Start("Menu");
        // With BraveLion picked, button N stands for level N + 5, so unlocking level7 opens Level2
        // and loads level7.
        PlayerPrefs.SetInt("UnlockLevel7", 1);
        ToLevelSelection("BraveLion");
        Assert.True(GameObject.Find("Level2").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level3").GetComponent<Button>().interactable);
        Type("click Level2", "click Play", "wait 0.1");
        Assert.Contains("scene level7", Output);
    }

    [Fact]
    public void OneLineBriefingStartsTheGameOnPlay()
    {
        Start("level2");
        WaitFor("Play");
        // A briefing of a single line closes on the first Play click.
        Type("click Play", "wait 1");
        Assert.True(Shown("PlayerScreen") && !Shown("Instruction"));
    }

    [Fact]
    public void LevelEndWithoutTheCrownIsNoWin()
    {
        Start("level1");
        // Only the key is carried, so arriving at the level end neither wins nor unlocks the next
        // level.
        Type("move Player Key", "wait 0.1", "click EquipRight", "wait 0.1");
        Win();
        Assert.DoesNotContain("interstitial 4", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevel2"));
    }

    [Fact]
    public void LivingGuardsClothIsRefusedAndALooseOneTaken()
    {
        Start("level1");
        // A living guard's cloth is refused, and both of them stay.
        Type("move Player Guard", "wait 0.1", "click EquipRight", "wait 4");
        Assert.True(Shown("Player") && Shown("Guard"));
        Type("move Player CLOTH", "wait 0.1", "click EquipRight", "wait 4");
        Assert.Equal("Player_Guard(Clone)", GameObject.FindGameObjectWithTag("Player").name);
    }

    [Fact]
    public void DisguisedPlayerIsUnseenButCaughtByALaser()
    {
        Start("level1");
        // The guard disguise hides the player from the enemy's view, but a laser still catches
        // them.
        Type("move Player CLOTH", "wait 0.1", "click EquipRight", "wait 4", "move Player 10 0 -50", "wait 1");
        Assert.DoesNotContain("interstitial 5", Output);
        Type("move Player Laser1", "wait 0.1");
        Assert.Contains("interstitial 5", Output);
    }

    [Fact]
    public void ResumeBeforeThePauseSettledIsIgnored()
    {
        Start("level2");
        WaitFor("Play");
        // A Resume click after only 1 s of pause is dropped, while the job test's 2 s wait lets it
        // through.
        Type("click Play", "wait 1", "click Pause", "wait 1", "click Resume", "wait 2");
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SecondEndOfTheLevelIsIgnored()
    {
        Start("level1");
        // After a loss, reaching the level end with both items changes neither the screen nor the
        // unlock.
        Lose();
        TakeKeyAndCrown();
        Win();
        Assert.DoesNotContain("interstitial 4", Output);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevel2"));
        Assert.True(Shown("GameOver") && !Shown("GameWin"));
    }
}
