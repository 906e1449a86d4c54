/*
 * Drives the level-selection screen. On enable it reads the unlocked level count from
 * GameController, animates the newest unlocked button and runs a coroutine that hides the lock
 * overlays and enables buttons for unlocked levels. Clicking a level stores the 1-based choice in
 * PlayerPrefs and GameController, then highlights it. Start loads the Gameplay scene, Back returns
 * to screen 1, and both route screens by index through UIScreensHandler.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionUI : MonoBehaviour {
    
    [SerializeField]
    public GameObject[] stagesArray;

    public Text coins;
    public Text RewardText;
    public Text ShipsText;
    public Text HeliText;
    private int currentCoins;

    int unlockedLevels = 1;
    public List<int> LevelsReward;
    public GameObject RewardPanel;
    public GameObject Objs_toShow;
    public GameObject MoreMissions;
    public GameObject LevelUp;
    public GameObject LevelFail;
    public Button[] SB;
    public int[] Kills = new int [] {3,5,7,9,11,11,11,11,11,11,11,11,11,11,11};
    public List<int> ShipsInLevel;
    public List<int> HeliInLevel;
    void OnEnable()//initializing stages in the UI for selection
    {
        GameController.Instance.Open_All_MISSIONS();
        Time.timeScale = 1;
        
        
             unlockedLevels = GameController.Instance.getUnlockedLevels();
        print(unlockedLevels);
        // Index is 1-based minus one, e.g. 3 unlocked levels animates SB[2]; needs unlockedLevels
        // between 1 and SB.Length.
        SB[unlockedLevels - 1].GetComponent<Animator>().enabled = true;

        StartCoroutine(InstantiateStages());
    }

    /// <summary>
    /// Tells the screen handler this panel closed, if one exists in the scene.
    /// </summary>
    void OnDisable()
    {
        UIScreensHandler tempUI = UIScreensHandler.FindObjectOfType<UIScreensHandler>();
					if (tempUI != null)
					{
						tempUI.LevelDisabled();
					}
    }



    IEnumerator InstantiateStages()
    {
        Debug.Log("unlocked stages " + unlockedLevels);
        if (GameController.Instance.getUnlockedMissions() == 2 && GameController.Instance.SelectedMission==1)
        {
            // With two missions unlocked and mission 1 selected, every level of mission 1 is
            // opened; the loop below stops at stagesArray.Length.
            unlockedLevels = 20;
        }
        for (int i = 0; i < stagesArray.Length; i++)
        {
            

            // stagesArray entries are lock overlays: with 3 unlocked, indices 0–2 are hidden and
            // their buttons enabled, 3 onward stay shown.
            if (i < unlockedLevels)
            {
                stagesArray[i].SetActive(false);
                SB[i].interactable = true;
            }

            else
            {
                stagesArray[i].SetActive(true);
            }
        }

        yield return new WaitForSeconds(0.2f);
    }

    public void LevelClicked(int lvlNumb)
    {

        // Missions above 2 show the MoreMissions panel and return before any level is stored.
        if (GameController.Instance.SelectedMission > 2)
        {
            MoreMissions.SetActive(true);
            RewardPanel.SetActive(false);
            return;

        }
        RewardPanel.SetActive(true);
        MoreMissions.SetActive(false);

        Debug.Log("unlockedStages " + unlockedLevels);
        // RewardPanel is already visible when a locked level returns here.
        if (lvlNumb > unlockedLevels)
            return;
        PlayerPrefs.SetInt("Level", lvlNumb);

        GameController.Instance.SelectedLevel = lvlNumb;
        
        // Clears every highlight first so only the clicked stage's highlight stays on.
        for (int j = 0; j < stagesArray.Length; j++)
        {
            stagesArray[j].transform.parent.GetChild(0).gameObject.SetActive(false);
        }
        stagesArray[lvlNumb - 1].transform.parent.GetChild(0).gameObject.SetActive(true);
        RewardPanel.SetActive(true);

    }

    public void startClicked()//selects a particular stage and then loads Gameplay for that stage
    {
        GameController.Instance.soundController.PlayButtonClick();
        AdsManager.Instance.OnLoadingGameplay();
        UIScreensHandler.FindObjectOfType<UIScreensHandler>().setScreen(5);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.OnLoadingGameplay();
        // LoadScene finishes at the end of the frame, so the lines after it still run.
        SceneManager.LoadScene("Gameplay");
        Resources.UnloadUnusedAssets();
        Objs_toShow.SetActive(false);
    }

    public void BackClicked()
    {
        GameController.Instance.soundController.PlayButtonClick();
        UIScreensHandler.FindObjectOfType<UIScreensHandler>().setScreen(1);
        int Selected = GameController.Instance.SelectedLevel;
        RewardPanel.SetActive(false);
        // SelectedLevel 0 means nothing was picked; skipping avoids indexing stagesArray[-1].
        if (Selected != 0)
        {
            stagesArray[GameController.Instance.SelectedLevel - 1].transform.parent.GetChild(0).gameObject.SetActive(false);
            for (int j = 0; j < stagesArray.Length; j++)
            {
                stagesArray[j].transform.parent.GetChild(0).gameObject.SetActive(false);
            }
        }
    }


    public void OpenStore()
    {
        UIScreensHandler tempUI = UIScreensHandler.FindObjectOfType<UIScreensHandler>();
        if (tempUI != null)
        {
            tempUI.setScreen(6);
            tempUI.OpenCashPanel("Level");
        }
    }

    public void OpenLevelCompletepanel()
    {
        LevelUp.SetActive(true);
    }
}
