using UnityEngine;

public class PolicaManLocator : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}


	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.tag.Equals("Player"))
		{
			if (Singleton<GameController>.Instance.soundController)
			{
				Singleton<GameController>.Instance.soundController.PlayPolicaManSound();
			}
		}
	}
}
