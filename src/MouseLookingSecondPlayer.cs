/*
 * Follows one tracked touch, stored in index. Its smoothed drag adds yaw and pitch, which are
 * clamped and applied relative to a base rotation captured two seconds after start. With root set,
 * yaw goes on this transform and pitch on root; otherwise both go on this transform. Input is
 * skipped while GameController.canTouch is false, which ShootUiController.Drag sets.
 */
using UnityEngine;

/// <summary>
/// Rotates the transform based on touch drags on the right part of the screen.
/// Minimum and Maximum values can be used to constrain the possible rotation
/// </summary>
public class MouseLookingSecondPlayer : MonoBehaviour
{

    public float sensitivityX = 1f;
    public float sensitivityY = 1f;

    public float minimumX = -360f;
    public float maximumX = 360f;

    public float minimumY = -60f;
    public float maximumY = 60f;

    public float delayMouse = 1f;

    public int dir = 1;
    /// <summary>
    /// -1 means no touch is being tracked. Otherwise it is the touch's position in Input.touches.
    /// </summary>
    private int index = -1;

    float rotationX;
    float rotationY;
    private float rotationXtemp;
    private float rotationYtemp;
    public Texture2D tex;
    Rect bounds;
    Quaternion originalRotation;
    private float stunY = 0;

    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;

    private int width;
    public Transform root;

	void Awake()
	{

	}

	void Start()
    {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
        originalRotation = transform.localRotation;
        // The base rotation is captured again after two seconds, so any pose another script sets
        // in that time becomes the reference.
        Invoke("SetOriginalRot", 2f);

    }
  
    void SetOriginalRot()
    {   originalRotation = transform.localRotation;
    }
    void Update()
    {
        if (!Singleton<GameController>.Instance.canTouch)
        {
            index = -1;
            return;
        }

        if (Input.touchCount <=0)
        {
            index = -1;
        }
        // sensitivityY is overwritten here every frame, so only sensitivityX sets the drag speed
        // on both axes.
        sensitivityY = sensitivityX;
        // stunY decays a twentieth of the way toward 0 each frame, for example 10, then 9.5, then
        // 9.025, and adds to the pitch.
        stunY += (0 - stunY) / 20;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];

            // Touches left of a dead-zone edge are ignored. For a width of 1200, the edge is
            // 1200/2 - 1200/2.4 = 600 - 500 = 100 pixels. Screen.width / 2 is integer division.
            if ((touch.position.x < (Screen.width / 2 - Screen.width / 2.4f)))
            {
            }
            else if (touch.phase == TouchPhase.Began)
            {
                // The y value is flipped so positions are measured from the top of the screen, and
                // the anchor starts at the finger, so a new touch causes no jump.
                controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                controllerPositionTemp = controllerPositionNext;
                index = i;
            }
            else if (index == i)
            {
                controllerPositionNext = new Vector2(touch.position.x, Screen.height - touch.position.y);
                Vector2 move = controllerPositionNext - controllerPositionTemp;

                // Angles grow from last frame's values by the gap between the finger and the
                // trailing anchor. For example, a 30 pixel gap with sensitivity 1 at deltaTime
                // 0.016 adds 0.48 degrees.
                rotationX = rotationXtemp + move.x * sensitivityX * Time.deltaTime;
                rotationY = rotationYtemp - dir * move.y * sensitivityY * Time.deltaTime;

                // The anchor closes 30% of the gap each frame, so a finger held still keeps
                // turning the view for a few frames while the gap shrinks.
                controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.3f);


                if (touch.phase == TouchPhase.Ended)
                {
                    // When the tracked touch lifts, the remaining finger is re-anchored and
                    // adopted. The early return skips applying rotation for this frame.
                    if (Input.touchCount == 2 && index == 0)
                    {
                        controllerPositionNext = new Vector2(Input.touches[1].position.x, Screen.height - Input.touches[1].position.y);
                        controllerPositionTemp = controllerPositionNext;
                        index = 0;
                        return;
                    }
                    else if (Input.touchCount == 1)
                    {
                        controllerPositionNext = new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y);
                        controllerPositionTemp = controllerPositionNext;
                        index = 0;
                        return;
                    }
                }
                // Only the tracked touch is handled; any touches after it in the array are not
                // examined this frame.
                break;
            }



        }
        // A lone touch that is not tracked as index 0 is adopted and re-anchored at its current
        // position.
        if (Input.touchCount == 1 && index != 0)
        {
            controllerPositionNext = new Vector2(Input.touches[0].position.x, Screen.height - Input.touches[0].position.y);
            controllerPositionTemp = controllerPositionNext;
            index = 0;
        }

        // At plus or minus 360, yaw and its stored copy both reset to 0, which is the same
        // heading.
        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0;
        }
        // With the default limits, yaw is effectively unbounded and pitch stays within ±60
        // degrees; for example, 70 becomes 60.
        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);
        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);
        if (root != null)
        {
            transform.localRotation = originalRotation * xQuaternion;
            // Only yaw is kept on this transform and only pitch on root, which removes any tilt
            // introduced by originalRotation.
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y,0);
            root.localRotation = originalRotation * yQuaternion;
            root.localEulerAngles = new Vector3(root.localEulerAngles.x, 0, 0);
        }
        else
        {
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
            // Roll is cleared so the view never tilts sideways.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        }
        rotationXtemp = rotationX;
        rotationYtemp = rotationY;
    }
    private void Stun(float val)
    {
        stunY = val;
    }
    /// <summary>
    /// Folds the angle by 360 only once before clamping. For example, -370 becomes -10 and then
    /// stays within the limits.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
