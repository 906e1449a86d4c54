using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text tipText;

    void Awake()
    {
        Singleton<GameController>.Instance.ref_UIController = this;
    }

    public void SetUiText(string message)
    {
        tipText.text = message;
    }
}
