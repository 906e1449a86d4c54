/*
 * When the player enters this trigger, passes cameraFarValue to the current level handler and then
 * deactivates itself, so it fires once.
 */
using UnityEngine;

public class ChangeCameraFar : MonoBehaviour
{
	public int cameraFarValue = 50;

	void Start()
	{

	}


	void Update()
	{

	}


	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag.Equals("Player"))
		{
			if (Singleton<GameController>.Instance.levelHandler)
			{
				Singleton<GameController>.Instance.levelHandler.ChangeCameraFar(cameraFarValue);
			}

			gameObject.SetActive(false);
		}
	}
}
