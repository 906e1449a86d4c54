using UnityEngine;

public class EnemyCommonBehaviour : MonoBehaviour
{
    public enum State
    {
        Unarmed,
        Knife_Or_Rod,
        Pistol,
        Rifle
    }

    public State EnemyType;
    public bool isMainEnemy;
    public float health = 100;

    /// <summary>
    /// Takes the damage; the guard dies once, when its health reaches 0.
    /// </summary>
    public void Enemy_Heatlh(float damage, string attack)
    {
        if (health <= 0)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            Singleton<GameController>.Instance.gameControllerJalvabex.Enemy_Count(gameObject);
            if (isMainEnemy)
            {
                Singleton<GameController>.Instance.levelHandler.MaintaskAchieved();
            }
        }
    }
}
