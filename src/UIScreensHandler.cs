using UnityEngine;

public class UIScreensHandler : MonoBehaviour
{
    public GameObject[] screens;
    public GameObject cashPanel;
    public GameObject Objs_toShow;

    /// <summary>
    /// Shows screens[index] and hides the others.
    /// </summary>
    public void setScreen(int index)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(i == index);
        }
    }

    public void OpenCashPanel(string from)
    {
        cashPanel.SetActive(true);
    }

    /// <summary>
    /// The level screen has closed, so the objects shown beside it go too.
    /// </summary>
    public void LevelDisabled()
    {
        Objs_toShow.SetActive(false);
    }
}
