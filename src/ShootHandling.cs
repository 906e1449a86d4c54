/*
 * Runs the sniper sequence. Enabling this object hides the first player, its camera and its UI,
 * and shows the sniper UI. Zooming hides the player's body meshes and rifle and narrows the sniper
 * camera's view. A shot casts a ray through the crosshair. If it hits an Enemy, the code calls
 * Enemy_Heatlh with 100 and hands control back to the first player after 0.35 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootHandling : MonoBehaviour
{
    public GameObject firstPlayer;
    public GameObject sniperPlayerUiPanel;
    public GameObject firstPlayerUiPanel;
    public GameObject sniperRifle;
    public Animator sniperAnimator;
    public Camera firstPlayerCamera;
    public Camera sniperCamera;
    public GameObject aim;
    public SkinnedMeshRenderer[] playerBody;
    public GameObject tipPanel;
    private float fovValue;

    // Start is called before the first frame update
    void Start()
    {

    }

	/// <summary>
	/// OnEnable runs every time this object is activated, so the first player is hidden again on
	/// each activation.
	/// </summary>
	private void OnEnable()
	{
        firstPlayer.SetActive(false);
        sniperPlayerUiPanel.SetActive(true);
        firstPlayerUiPanel.SetActive(false);
        firstPlayerCamera.enabled = false;
    }

    public void EnableZoomingStuff(bool isZoom)
    {
        for(int i = 0; i < playerBody.Length; i++)
		{
            playerBody[i].enabled = !isZoom;
        }
        sniperRifle.SetActive(!isZoom);
        if(!isZoom)
        {
            // Leaving zoom passes 0, which restores the field of view to 60 degrees.
            ChangeFov(0);
        }
    }

    public void ChangeFov(float sliderValue)
    {
        // Maps the slider linearly: 0 gives 60 degrees, 0.5 gives 40 and 1 gives 20, so a higher
        // value zooms in further.
        fovValue = 60 - (40 * sliderValue);
        sniperCamera.fieldOfView = fovValue;
    }

    public void SniperShoot()
    {
        DrawRay();
        sniperAnimator.SetTrigger("shoot");
        if (Singleton<GameController>.Instance.soundController)
        {
            Singleton<GameController>.Instance.soundController.PlaySniperShootSound();
        }
    }

    public void DrawRay()
	{
        RaycastHit hit;
        // The crosshair image's position is used as the screen point, so the ray goes through
        // wherever the crosshair sits.
        Ray aimRay = sniperCamera.ScreenPointToRay(aim.GetComponent<Image>().rectTransform.position);

        if(Physics.Raycast(aimRay,out hit))
		{
            if (hit.collider.tag.Equals("Enemy"))
            {
                // Enemy-tagged colliders need EnemyCommonBehaviour on the same GameObject. If they
                // have none, ecb is null and calling Enemy_Heatlh on it throws.
                EnemyCommonBehaviour ecb = hit.collider.gameObject.GetComponent<EnemyCommonBehaviour>();
                ecb.Enemy_Heatlh(100, "abc");
                
                // The short delay leaves time for the shot animation and sound before the first
                // player's camera and UI return.
                Invoke("OffPlayerPanel", 0.35f);
            }
        }
	}

    void OffPlayerPanel()
	{
        firstPlayer.SetActive(true);
        sniperPlayerUiPanel.SetActive(false);
        firstPlayerUiPanel.SetActive(true);
        firstPlayerCamera.enabled = true;
    }

    public void OffTipPanel()
    {
        
        tipPanel.SetActive(false);
     
    }
}
