/*
 * Controls a level and registers itself with GameController when enabled, so triggers elsewhere
 * reach it through levelHandler. On start it shows the tip text and opens the starting doors one
 * at a time. When the main task is reported it plays a sound and, 1.5 seconds later, moves the
 * level-complete object into place. GameCompleted hides that object and opens the complete panel a
 * second later. In shooting levels, PlayerReachedAtPoint takes control from the player and
 * activates secondPlayerObj.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class FurtherLevelHandler : MonoBehaviour
{
    public string messageInTip;
    public bool isChangeFOV;
    public int cameraFarValue;
    public Camera mainCamera;
    public Animator[] doorsAnimInStart;
    public bool isMainTaskCompleted;
    public PlayerType playerType;
    public GameObject levelCompleteObj;
    public GameObject LevelCompletePosition;

    public Game_Controller gameControllerJalvabex;

	[Space(10)]

	[HeaderAttribute("Only For Shooting Level")]
	public GameObject secondPlayerObj;

	public enum PlayerType
	{
		prisoner,
		hero,
		policeMan
	}

	void OnEnable()
	{
		// A handler enabled later overwrites this registration. The far plane is set only when
		// isChangeFOV is true.
		Singleton<GameController>.Instance.levelHandler = this;
		ChangeCameraFar(cameraFarValue);
	}

	void Start()
	{
		if(doorsAnimInStart.Length>0)
        {
			StartCoroutine(StartCarve());
        }

		if(Singleton<GameController>.Instance.ref_UIController)
        {
			Singleton<GameController>.Instance.ref_UIController.SetUiText(messageInTip);
		}
    }

	IEnumerator StartCarve()
    {
		// After a two-second wait, each door's animator is enabled, and one second later its
		// NavMeshObstacle starts carving, but only while it is still. Agents then path around the
		// opened door. Every door needs a NavMeshObstacle.
		yield return new WaitForSeconds(2);
		for (int i = 0; i < doorsAnimInStart.Length; i++)
		{
			doorsAnimInStart[i].enabled = true;
			yield return new WaitForSeconds(1);
			doorsAnimInStart[i].GetComponent<NavMeshObstacle>().carving = true;
			doorsAnimInStart[i].GetComponent<NavMeshObstacle>().carveOnlyStationary = true;
		}
	}

	public void MaintaskAchieved()
	{
		// Invoke looks up the method by its string name, so renaming ShowLevelUpObj,
		// OpenCompletepanel or EnableSecondPlayer makes their Invoke calls do nothing.
		Invoke("ShowLevelUpObj", 1.5f);
		if (Singleton<GameController>.Instance.soundController)
		{
			Singleton<GameController>.Instance.soundController.PlayGameCompleteSound();

		}
	}

	void ShowLevelUpObj()
	{
		isMainTaskCompleted = true;
		levelCompleteObj.SetActive(true);
		levelCompleteObj.transform.position = LevelCompletePosition.transform.position;
	}

	public void GameCompleted()
	{
		Invoke("OpenCompletepanel", 1f);
		levelCompleteObj.SetActive(false);
	}

	void OpenCompletepanel()
	{
		gameControllerJalvabex.GameCompleteOfNewLevels();
	}

	public void PlayerReachedAtPoint()
	{
		gameControllerJalvabex.DisablePlayerControl();
		Invoke("EnableSecondPlayer",1.5f);
	}

	void EnableSecondPlayer()
    {
		secondPlayerObj.SetActive(true);
	}

	public void ChangeCameraFar(int amount)
	{
		if (isChangeFOV)
		{
			mainCamera.farClipPlane = amount;
		}
	}
}
