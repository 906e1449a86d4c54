/*
 * Connects the sniper UI controls to ShootHandling. The zoom button toggles the slider, scope and
 * zoom state, the slider sets the field of view and the shoot button fires. Drag sets
 * GameController.canTouch, which gates MouseLookingSecondPlayer's look input.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootUiController : MonoBehaviour
{
	public GameObject zoomBtn;
	public GameObject slider;
	public GameObject scopeImage;
	public ShootHandling shootHandling;
	bool isZooming;

	// Start is called before the first frame update
	void Start()
	{

	}

	public void ZoomPress()
    {
		isZooming = !isZooming;
		slider.SetActive(isZooming);
        if (isZooming)
        {
			// The current slider value is applied when zoom turns on, so the view matches the
			// slider from the first frame.
			shootHandling.ChangeFov(slider.GetComponent<Slider>().value);
        }
		scopeImage.SetActive(isZooming);
        shootHandling.EnableZoomingStuff(isZooming);
	}


	public void Drag(bool isPress)
    {
        if (Singleton<GameController>.Instance)
        {
			Singleton<GameController>.Instance.canTouch = isPress;
		}
    }

    public void SliderValue(Slider sliderVal)
    {
        shootHandling.ChangeFov(sliderVal.value);
    }

    public void Shoot()
    {
        shootHandling.SniperShoot();
    }
}
