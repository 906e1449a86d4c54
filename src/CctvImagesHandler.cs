/*
 * Cycles a sprite renderer through random images. At random intervals Update fades the sprite to
 * transparent, then a coroutine waits fadingOutTime seconds, swaps in a random sprite and sets
 * isFadeOut, and Update fades the sprite back to opaque. isFadeIn drives alpha toward 0 and
 * isFadeOut drives it toward 1, and the else-if lets only one of them act in a frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CctvImagesHandler : MonoBehaviour
{

    public Sprite[] cctvImages;
    public SpriteRenderer spriteRendrer;
    float timeToShowNextImage;
    bool isFadeIn;
    bool isFadeOut;
    float currentTime;
    int val;
    public float fadingSpeed=2;
    public float fadingOutTime=2;
    float alphaValue=1;
    void Start()
    {
        currentTime = Time.time;
        // Integer arguments make the upper bound exclusive, so each wait is a whole number of
        // seconds from 8 to 14.
        timeToShowNextImage = UnityEngine.Random.Range(8, 15);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > currentTime + timeToShowNextImage)
        {
            currentTime = Time.time;
            isFadeIn = true;
            timeToShowNextImage = UnityEngine.Random.Range(8, 15);
        }

        if (isFadeIn)
        {
            alphaValue = Mathf.MoveTowards(alphaValue, 0, Time.deltaTime * fadingSpeed);
            spriteRendrer.color = new Color(1, 1, 1, alphaValue);

            // MoveTowards returns exactly the target once the step covers the remaining gap, so
            // this equality is reached and the fade stops.
            if (alphaValue == 0)
            {
                isFadeIn = false;
                StartCoroutine(StartFadeOut(fadingOutTime));
            }
        }else if (isFadeOut)
        {
            alphaValue = Mathf.MoveTowards(alphaValue, 1, Time.deltaTime * fadingSpeed);
            spriteRendrer.color = new Color(1, 1, 1, alphaValue);
            if(alphaValue == 1)
            {
                isFadeOut = false;
            }

        }
    }

    IEnumerator StartFadeOut(float time)
    {
        yield return new WaitForSeconds(time);
        isFadeOut = true;
         // cctvImages must hold at least one sprite; any index from 0 to Length - 1 can be picked,
         // including the sprite already shown.
         val = UnityEngine.Random.Range(0, cctvImages.Length);
        spriteRendrer.sprite = cctvImages[val];
    }
}
