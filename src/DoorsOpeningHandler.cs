using UnityEngine;

public class DoorsOpeningHandler : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// When a rewarded video is ready, shows it and opens the given door.
    /// </summary>
    public void OpenDoorByWatchVideo(Animator doorAnimator)
    {
        if (AdsManager.Instance.HasRewardedVideo())
        {
            AdsManager.Instance.ShowRewardedVideo(0, "door");
            doorAnimator.enabled = true;
        }
    }
}
