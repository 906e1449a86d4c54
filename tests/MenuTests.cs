/*
 * Checks the menu side of the game: the sound and music settings, which level buttons the level
 * screen locks, picking and leaving a level, and how UnlockNextStage raises the unlocked count.
 * Each test seeds PlayerPrefs first, drives the scene with step strings through Do or Heard, and
 * reads the outcome back by object name through On, Of and Text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SoundAndMusicAreOnUntilSetToOne()
    {
        // Sound and music start on, and setting either to 1 turns it off, so the text Heard
        // returns for the steps after that must not contain "[audio]".
        Assert.True(Constants.isSoundOn());
        Assert.True(Constants.isMusicOn());
        Constants.setSound(1);
        Constants.setMusic(1);
        Assert.False(Constants.isSoundOn());
        Assert.False(Constants.isMusicOn());
        Assert.DoesNotContain("[audio]", Heard("tap UIScreensHandler setScreen 3", "tap LevelSelectionUI LevelClicked 1", "tap LevelSelectionUI startClicked", "wait 1"));
    }

    [Fact]
    public void LevelScreenLocksTheLevelsPastTheUnlockedCount()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 3);
        Do("tap UIScreensHandler setScreen 3");
        // With UnlockedLevels1 at 3, indices 0 to 2 count as open: stagesArray0–2 are off and 3–4
        // on, SB2 is still clickable but SB3 is not, and of SB1 and SB2 only SB2's Animator runs.
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(0, 5).Select(i => On("stagesArray" + i)));
        Assert.True(Of<Animator>("SB2").enabled);
        Assert.False(Of<Animator>("SB1").enabled);
        Assert.True(Of<Button>("SB2").interactable);
        Assert.False(Of<Button>("SB3").interactable);
    }

    [Fact]
    public void WinningMissionOneOpensAllItsLevels()
    {
        // Once at 1 counts as mission one won: none of the 20 stagesArray objects is on, and the
        // unlocked mission count becomes 2.
        PlayerPrefs.SetInt("Once", 1);
        Do("tap UIScreensHandler setScreen 3");
        Assert.All(Enumerable.Range(0, 20), i => Assert.False(On("stagesArray" + i)));
        Assert.Equal(2, GameController.Instance.getUnlockedMissions());
    }

    [Fact]
    public void PickingALevel()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 3);
        Do("tap UIScreensHandler setScreen 3", "tap LevelSelectionUI LevelClicked 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(2, GameController.Instance.SelectedLevel);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => On("highlight" + i)));

        // Level 4 is past the 3 unlocked, so the click leaves Level at 2 and the highlight stays
        // on highlight1.
        Do("tap LevelSelectionUI LevelClicked 4");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.True(On("highlight1"));

        // In mission 3 a level click shows MoreMissions rather than the RewardPanel.
        Do("tap GameController SelectedMission 3", "tap LevelSelectionUI LevelClicked 1");
        Assert.True(On("MoreMissions"));
        Assert.False(On("RewardPanel"));
    }

    [Fact]
    public void LeavingTheLevelScreen()
    {
        Do("tap UIScreensHandler setScreen 3", "tap LevelSelectionUI LevelClicked 1", "tap LevelSelectionUI BackClicked");
        Assert.True(On("screens1"));
        Assert.False(On("LevelSelectionUI"));
        Assert.False(On("highlight0"));
        Assert.False(On("Objs_toShow"));

        Do("tap LevelSelectionUI OpenLevelCompletepanel", "tap LevelSelectionUI OpenStore");
        Assert.True(On("LevelUp"));
        Assert.True(On("screens6"));
        Assert.True(On("cashPanel"));

        var kept = GameController.Instance;
        PlayerPrefs.SetInt("UnlockedLevels1", 3);
        // Starting level 3 leaves the menu: UIScreensHandler is gone, the same GameController
        // instance carries on, and GameUI_Texts1 shows 3.
        Do("tap UIScreensHandler setScreen 3", "tap LevelSelectionUI LevelClicked 3", "tap LevelSelectionUI startClicked", "wait 1");
        Assert.Same(kept, GameController.Instance);
        Assert.Null(GameObject.Find("UIScreensHandler"));
        Assert.Equal("3", Text("GameUI_Texts1"));
    }

    [Fact]
    public void OnlyWinningTheHighestUnlockedLevelUnlocksTheNextUpToTwenty()
    {
        PlayerPrefs.SetInt("UnlockedLevels1", 3);
        PlayerPrefs.SetInt("Level", 2);
        // Level 2 is below the 3 unlocked, so winning it leaves the count at 3; winning level 20
        // keeps the count at its cap of 20.
        GameController.Instance.UnlockNextStage();
        Assert.Equal(3, GameController.Instance.getUnlockedLevels());
        PlayerPrefs.SetInt("UnlockedLevels1", 20);
        PlayerPrefs.SetInt("Level", 20);
        GameController.Instance.UnlockNextStage();
        Assert.Equal(20, GameController.Instance.getUnlockedLevels());
    }
}
