/*
 * Reacts to a collision with the player in one of three ways, chosen by detectionType. levelClear
 * finishes the level through the level handler, plays the sound and notifies ads. reachedAtPoint
 * hands over to the second player in shooting levels. checkPoint records a checkpoint and
 * deactivates itself so it counts only once.
 */
using UnityEngine;

public class LevelCompleteDetector : MonoBehaviour
{
	public DetectionType detectionType;

	public enum DetectionType
	{
		levelClear,
		reachedAtPoint,
		checkPoint
	}

	void OnCollisionEnter(Collision hit)
	{
		if (hit.collider.tag.Equals("Player"))
		{
			if (detectionType == DetectionType.levelClear)
			{

				if (Singleton<GameController>.Instance)
				{
					// levelHandler must already be registered by FurtherLevelHandler.OnEnable.
					// GameCompleted opens the complete panel one second later.
					Singleton<GameController>.Instance.levelHandler.GameCompleted();
					if (Singleton<GameController>.Instance.soundController)
					{
						Singleton<GameController>.Instance.soundController.PlayGameCompleteSound();
					}
					AdsManager.Instance.OnGameComplete();
				}
			}else if(detectionType == DetectionType.reachedAtPoint)
            {
				if (Singleton<GameController>.Instance)
				{
					Singleton<GameController>.Instance.levelHandler.PlayerReachedAtPoint();
				}
			}else if(detectionType == DetectionType.checkPoint)
            {
				if (Singleton<GameController>.Instance)
				{
					Singleton<GameController>.Instance.gameControllerJalvabex.ReachedAtCheckPoint();
					gameObject.SetActive(false);
					if (Singleton<GameController>.Instance.soundController)
					{
						Singleton<GameController>.Instance.soundController.PlayCheckPointSound();
					}
				}
			}
		}
	}
}
