using UnityEngine;

public class Player_BehaviourController : MonoBehaviour
{
    public float health = 100;

    public void Player_Idle()
    {
        GetComponent<Animator>().SetTrigger("Idle");
    }

    public void PlayerBehaviour_OnBtnReleased()
    {
        Singleton<GameController>.Instance.gameControllerJalvabex.Walk_Chk = false;
    }

    public void Return_Back_toLife()
    {
        health = 100;
        Singleton<GameController>.Instance.gameControllerJalvabex.Count_Health(health);
        Player_Idle();
    }
}
