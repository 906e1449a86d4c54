/*
 * When the player collides with this object, marks the level's main task achieved and acts
 * according to taskType. A friend starts running toward destinationPos on the NavMesh, and a
 * weapon box is hidden. Once isStartRun is set, Update re-sends the destination every frame, so a
 * moving destinationPos is followed.
 */
using UnityEngine;
using UnityEngine.AI;

public class FriendEscapeHandling : MonoBehaviour
{
	SphereCollider sphereCollider;
	NavMeshAgent agent;
	public Transform destinationPos;
	bool isStartRun;
	public TaskType taskType;

	public enum TaskType
	{
		Friend,
		Docoument,
		weaponBox
	}

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
	}

	void Update()
	{
		if (agent && isStartRun)
		{
			agent.SetDestination(destinationPos.position);
		}
	}


	void OnCollisionEnter(Collision hit)
	{
		print("obj is : " + hit.collider.tag);
		if (hit.collider.tag.Equals("Player"))
		{

			// A Docoument task matches neither branch, so it only runs the shared steps below.
			if(taskType == TaskType.Friend)
			{
				RunFriend();
			}

			if(taskType == TaskType.weaponBox)
			{
				gameObject.SetActive(false);
			}

			// Disabling the sphere collider, when there is one, stops later contacts through it
			// from reporting the task again.
			sphereCollider = GetComponent<SphereCollider>();
			if (sphereCollider)
			{
				sphereCollider.enabled = false;
			}
			if (Singleton<GameController>.Instance)
			{
				Singleton<GameController>.Instance.levelHandler.MaintaskAchieved();
			}

			isStartRun = true;
		}
	}

	public void RunFriend()
	{
		Debug.Log("ok running");
		isStartRun = true;
		GetComponent<Animator>().SetTrigger("run");
		if (Singleton<GameController>.Instance.soundController)
		{
			Singleton<GameController>.Instance.soundController.PlayThanksSoliderSound();
		}
	}
}
