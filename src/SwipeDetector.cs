/*
 * Reports horizontal single-finger swipes. It records the touch position when a touch begins and
 * ends, and on release raises OnSwipeRight or OnSwipeLeft if the movement passed the distance
 * threshold and was more horizontal than vertical.
 */
using UnityEngine;


public class SwipeDetector : MonoBehaviour
{
    private Vector3 fp;

    private Vector3 lp;

    private float dragDistance;

    private bool isMouseDown;

    private bool isActive;

    public System.Action OnSwipeLeft;

    public System.Action OnSwipeRight;

    void Start()
    {
        // The threshold is 10% of the screen width in integer math; a screen 1080 wide gives 108
        // pixels.
        this.dragDistance = Screen.width * 10 / 100;
    }

    void Update()
    {
        // Any frame with zero or several touches is ignored.
        if (Input.touchCount != 1)
        {
            return;
        }
        var touch = Input.GetTouch(0);

        if (touch.phase == TouchPhase.Began)
        {
            fp = touch.position;
            lp = touch.position;
        }

        if (touch.phase == TouchPhase.Moved)
        {
            lp = touch.position;
        }

        if (touch.phase == TouchPhase.Ended)
        {
            lp = touch.position;
            if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
            {

                // Mostly vertical moves past the threshold raise no event.
                if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                {
                    if ((lp.x > fp.x))
                    {
                        // right swipe
                        this.OnSwipeRight();
                    }
                    else
                    {
                        // left swipe
                        this.OnSwipeLeft();
                    }
                }
            }
        }
    }
}
