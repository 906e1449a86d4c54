using UnityEngine;

/// <summary>
/// What lasts across scenes: the chosen mission and level, the handlers of the loaded level, and the
/// unlocked missions and levels saved in PlayerPrefs.
/// </summary>
public class GameController : Singleton<GameController>
{
    public Game_Controller gameControllerJalvabex;
    public FurtherLevelHandler levelHandler;
    public SoundController soundController;
    public UIController ref_UIController;
    public int SelectedMission = 1;
    public int SelectedLevel;
    public bool canTouch;

    public int getUnlockedMissions()
    {
        return PlayerPrefs.GetInt("UnlockedMissions", 1);
    }

    public int getUnlockedLevels()
    {
        return PlayerPrefs.GetInt("UnlockedLevels" + SelectedMission, 1);
    }

    /// <summary>
    /// Winning the highest unlocked level of the mission unlocks the next one, up to level 20.
    /// </summary>
    public void UnlockNextStage()
    {
        int level = PlayerPrefs.GetInt("Level");
        if (level == getUnlockedLevels() && level < 20)
        {
            PlayerPrefs.SetInt("UnlockedLevels" + SelectedMission, level + 1);
        }
    }

    /// <summary>
    /// Once the first mission is won ("Once" is saved), both missions are unlocked.
    /// </summary>
    public void Open_All_MISSIONS()
    {
        if (PlayerPrefs.GetInt("Once", 0) == 1)
        {
            PlayerPrefs.SetInt("UnlockedMissions", 2);
        }
    }
}
