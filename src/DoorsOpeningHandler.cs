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
    /// Empty for now: calling it with any animator does nothing.
    /// </summary>
    public void OpenDoorByWatchVideo(Animator doorAnimator)
    {
        
    }
}
