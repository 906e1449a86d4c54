using UnityEngine;

public class Animation_Test : MonoBehaviour {
    public GameObject Enemy;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Puts this object under the enemy's parent at the enemy's exact pose, so the takedown
    /// animation lines up.
    /// </summary>
    public void ReachEnemy()
    {
        this.gameObject.transform.parent = Enemy.transform.parent;
        this.gameObject.transform.position = Enemy.transform.position;
        this.gameObject.transform.rotation = Enemy.transform.rotation;
    }

    public void StopStealth_Attack()
    {
        this.gameObject.transform.parent = null;
        // Keeps only the heading (the y Euler angle) to stand the object upright again.
        this.gameObject.transform.rotation = Quaternion.Euler(0, gameObject.transform.rotation.eulerAngles.y, 0);
    }
}
