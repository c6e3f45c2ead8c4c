/*
 * Test-scene input driver for the three-lane game. Arrow keys and one-finger swipes fire direction
 * triggers on the QActions and SwipeExample animators. Left and right also slide the target object
 * 5.5 units along x, using the MoveOverSeconds coroutine. A touch that moves less than the drag
 * threshold on both axes reloads the current scene. Public methods resume the main timeline, pause
 * this object's animator for the swipe example and fire a QActions trigger by name.
 */
using System.Collections;
using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
    public class ThreeWayQTestScript : MonoBehaviour
    {
        public Animator SwipeExample;
        public Animator QActions;
        public Animator MainTimeline;

        public GameObject fenremex;

        /// <summary>
        /// Set for the duration of MoveOverSeconds; the arrow-key moves check it so they don't
        /// overlap.
        /// </summary>
        public bool isMoving;

        Vector3 fp;   //First finger position
        Vector3 lp;   //Last finger position
        /// <summary>
        /// Filled in Start from the screen height.
        /// </summary>
        float dragDistance;  //Distance needed for a swipe to register

        public float Movetime = 0.2f;

        public void ResumeMainTimeline()
        {
            // MainTimeline is already an Animator; GetComponent finds the Animator on the same
            // object.
            MainTimeline.GetComponent<Animator>().enabled = true;
        }
      
        public void pauseforswipe(string whatTrigger)
        {
            
            // Acts only while SwipeExample's "IsFirstRun" bool is true: it stops this object's
            // animator, enables SwipeExample and fires the given trigger; otherwise nothing
            // happens.
            bool isFirstRun = SwipeExample.GetBool("IsFirstRun");
            if (isFirstRun)
            {
                GetComponent<Animator>().enabled = false;
                SwipeExample.enabled = true;
                SwipeExample.SetTrigger(whatTrigger);
            }
        }

        public void QAction(string whatTrigger)
        {
            QActions.SetTrigger(whatTrigger);
        }

        // Use this for initialization
        private void Start()
        {
            // Integer arithmetic: a height of 1920 gives 192, and 1925 also gives 192.
            dragDistance = Screen.height * 10 / 100; //dragDistance is 10% height of the screen
        }

        // Update is called once per frame
        private void Update()
        {
            // Left and right are ignored while a move runs; up and down fire triggers without
            // moving anything.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && !isMoving)
            {
                // The target is measured from the current x, so x = 0 moves to -5.5.
                StartCoroutine(MoveOverSeconds(fenremex, fenremex.transform.position.x - 5.5f, Movetime));
                QActions.SetTrigger("leftkey");
                SwipeExample.SetTrigger("DidLeft");
            }
            if (Input.GetKeyDown(KeyCode.RightArrow) && !isMoving)
            {
                StartCoroutine(MoveOverSeconds(fenremex, fenremex.transform.position.x + 5.5f, Movetime));
                QActions.SetTrigger("rightkey");
                SwipeExample.SetTrigger("DidRight");
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                QActions.SetTrigger("upkey");
                SwipeExample.SetTrigger("DidUp");
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                QActions.SetTrigger("downkey");
                SwipeExample.SetTrigger("DidDown");
            }

            // Only single-finger touches are read; two or more fingers are ignored.
            if (Input.touchCount == 1)            //User touch screen
            {
                Touch touch = Input.GetTouch(0);

                // A new touch sets both ends to the same point.
                if (touch.phase == TouchPhase.Began)
                {
                    fp = touch.position;
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    lp = touch.position;       //Update the last finite stats
                }
                else if (touch.phase == TouchPhase.Ended)    //Finish touch
                {
                    lp = touch.position;       //Update the last finite stats
                    //Check if there have been a swipe
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    { 
                        // Ties go to the vertical branch; in the (50, -300) example |dy| is larger
                        // and y decreased, so it is a down swipe.
                        if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))//If horizontal swipe
                        {
                            if (lp.x > fp.x)  //Right swipe
                            {
                                Debug.Log("Right Swipe");
                                StartCoroutine(MoveOverSeconds(fenremex, fenremex.transform.position.x + 5.5f, Movetime));
                                    QActions.SetTrigger("rightkey");
                                    SwipeExample.SetTrigger("DidRight");
                            }
                            else    //Left Swipe
                            {
                                Debug.Log("Left Swipe");
                                StartCoroutine(MoveOverSeconds(fenremex, fenremex.transform.position.x - 5.5f, Movetime));
                                QActions.SetTrigger("leftkey");
                                SwipeExample.SetTrigger("DidLeft");
                               
                            }
                        }

                        else if (lp.y > fp.y)   //Up Swipe
                        {
                            Debug.Log("Up Swipe");
                            QActions.SetTrigger("upkey");
                            SwipeExample.SetTrigger("DidUp");
                           
                        }
                        else                    //Down Swipe
                        {
                            Debug.Log("Down Swipe");
                            QActions.SetTrigger("downkey");
                            SwipeExample.SetTrigger("DidDown");                            
                        }
                    }
                    else
                    {
                        Debug.Log("Tap");
                        // A short touch reloads the scene that is currently loaded, by index.
                        Application.LoadLevel(Application.loadedLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Moves only x, by linear interpolation, with t = elapsedTime / seconds. y and z are
        /// re-read each frame. After the loop x snaps exactly to end, so a seconds value of 0 or
        /// less jumps at once. Time.deltaTime is scaled, so the slide slows when Time.timeScale is
        /// lowered.
        /// </summary>
        public IEnumerator MoveOverSeconds(GameObject objectToMove, float end, float seconds)
        {
            isMoving = true;
            float elapsedTime = 0;
            Vector3 pos = objectToMove.transform.position;
            float startingPos = pos.x;
            while (elapsedTime < seconds)
            {
                objectToMove.transform.position = new Vector3(Mathf.Lerp(startingPos, end, (elapsedTime / seconds))
                    , objectToMove.transform.position.y, objectToMove.transform.position.z);
                elapsedTime += Time.deltaTime;
                // One step per frame, taken at the end of the frame.
                yield return new WaitForEndOfFrame();
            }
            objectToMove.transform.position = new Vector3(end, objectToMove.transform.position.y, objectToMove.transform.position.z);
            isMoving = false;
        }

        private void MoveTo(Transform inTarget)
        {
        }
    }
}
