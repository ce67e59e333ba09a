/*
 * Turns mouse input or the first touch into a drag gesture while OpenTouch is true, writing power,
 * direction and angle into GameData and raising static start, move and end callbacks. Check tests
 * begin, move and end in that order each frame, so one frame can raise more than one event. The
 * start and end positions are static and shared by every instance.
 */
using UnityEngine;


public class GameTouch : MonoBehaviour
{
    private static Vector3 startFingerPos = Vector3.zero;

    private static Vector3 EndFingerPos = Vector3.zero;

    /// <summary>
    /// Vertical drag in pixels that gives full power; a 250-pixel drag gives 0.5.
    /// </summary>
    [SerializeField]
    public static float ForceMoment = 500;

    public float InputTime;

    public static bool OpenTouch = true;


    public delegate void nInputDelegate();

    public static nInputDelegate _InputStartEvent;
    public static nInputDelegate _InputMoveEvent;
    public static nInputDelegate _InputEndEvent;


    private void Start()
    {
    }

    private void Update()
    {
        if (OpenTouch)
        {
            Check();
        }
    }

    private void Check() {

        // When the mouse is pressed, TouchIng is also true in the same frame, so MoveTouch runs
        // with start equal to end and stops at the distance threshold.
        if (TouchBegin())
        {
            On_InputStartEvent();
        }
        if (TouchIng())
        {
            MoveTouch();
        }
        if (TouchEnd())
        {
            On_InputEndEvent();
        }
    }
    public static bool TouchBegin()
    {
        //pc
        if (Input.GetMouseButtonDown(0))
        {
            startFingerPos = Input.mousePosition;
            EndFingerPos = Vector3.zero;

            GameData.TouchPower = 0;
            GameData.TocuhAngle = 0;
            GameData.TouchVector = Vector3.zero;

            return true;
        }
        //phone
        else if (Input.touchCount > 0)
        {
            // Only the first touch is tracked.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startFingerPos = Input.GetTouch(0).position;
                EndFingerPos = Vector3.zero;

                GameData.TouchPower = 0;
                GameData.TocuhAngle = 0;
                GameData.TouchVector = Vector3.zero;
                return true;
            }
        }
        return false;
    }

    public static bool TouchEnd()
    {
        //pc
        if (Input.GetMouseButtonUp(0))
        {
            // GameData's touch values are left as they were, so end handlers can still read the
            // final power and angle.
            startFingerPos = Vector3.zero;
            EndFingerPos = Vector3.zero;
            return true;
        }
        //phone
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                startFingerPos = Vector3.zero;
                EndFingerPos = Vector3.zero;
                return true;
            }

        }
        return false;
    }

    public static bool TouchIng()
    {
        //pc
        if (Input.GetMouseButton(0))
        {
            EndFingerPos = Input.mousePosition;
            return true;
        }
        //phone
        if (Input.touchCount > 0)
        {
            // A stationary finger returns false, so no move event fires while it rests.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                EndFingerPos = Input.GetTouch(0).position;
                return true;
            }
        }
        return false;
    }



    private static void MoveTouch()
    {
        // Drags under 30 pixels change nothing and raise no move event, so a tap leaves power at
        // 0.
        if (Vector3.Distance(startFingerPos, EndFingerPos) < 30)
        {
            return;
        }

        // Only vertical travel counts; a 700-pixel drag gives 1.4, which is clamped to 1.
        GameData.TouchPower = Mathf.Abs(startFingerPos.y - EndFingerPos.y) / ForceMoment;
        if (GameData.TouchPower > 1)
        {
            GameData.TouchPower = 1;
        }



        GameData.TouchVector = (EndFingerPos - startFingerPos).normalized;




        // Angle from straight up to the drag direction, wrapped into minus pi to pi, then shifted
        // to 0 to 360 degrees: up gives 180, right 270, left 90 and down 360.
        float touchAngle = Mathf.Atan2(Vector3.up.y, Vector3.up.x) - Mathf.Atan2(GameData.TouchVector.y, GameData.TouchVector.x);
        if (touchAngle > Mathf.PI)
        {
            touchAngle -= 2 * Mathf.PI;
        }
        else if (touchAngle < -Mathf.PI)
        {
            touchAngle += 2 * Mathf.PI;
        }

        GameData.TocuhAngle = (touchAngle + Mathf.PI) * Mathf.Rad2Deg;



        On_InputMoveEvent();
    }

    private static void On_InputStartEvent()
    {
        // Subscribers attach with += on the public static fields; the null check skips the call
        // when none are attached.
        if (_InputStartEvent != null)
        {
            _InputStartEvent();
        }
    }

    private static void On_InputMoveEvent()
    {
        if (_InputMoveEvent != null)
        {
            _InputMoveEvent();
        }
    }

    private static void On_InputEndEvent()
    {
        if (_InputEndEvent != null)
        {
            _InputEndEvent();
        }
    }


}
