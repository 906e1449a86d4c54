using UnityEngine;

public class Enemy_Behaviour : EnemyCommonBehaviour
{
    public enum Enemy_StartState
    {
        Idle,
        Walk2D
    }

    public Enemy_StartState StartState;
    public GameObject Enemy_E;
    public GameObject[] Enemy_Destinations;
    public bool First_Enemy;
    public string Enemy_Attack;
    public bool isAlerted;

    // The attack for each State, in the State's order.
    static readonly string[] attacks = { "Punch", "BatAttack", "PistolFire", "RifleFire" };

    void Start()
    {
        Enemy_Attack = attacks[(int)EnemyType];
    }

    public void Alert()
    {
        isAlerted = true;
    }
}
