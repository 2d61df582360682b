/*
 * A wheel the player turns by dragging. While the left button is held, each frame takes the angle
 * from the wheel's screen position to the cursor, offsets it by -90 and wraps it into 0 to 359.
 * That angle rotates this transform and RealWheel. The change from the previous frame accumulates
 * in _degreesMoved, with the wrap between 359 and 0 handled. ObjectToMove's y is lerped from
 * StartingPoint to EndPoint by that total over AmountOfTurns full turns. Release sets the cursor
 * back to Use.
 */
using System.Collections;
using PixelArtRotation;
using UnityEngine;

public class WheelLever : InteractiveEntity,IPickable
{
    //Reference to Wheel script
    public PixelRotation RealWheel;
    public Transform ObjectToMove;
    public Transform StartingPoint, EndPoint;
    public int AmountOfTurns = 3;

    /// <summary>
    /// _previousAngle persists between drags, so the first frame of a new grab counts the jump from
    /// where the last drag ended.
    /// </summary>
    private int _currentAngle, _previousAngle;
    private int _degreesMoved;

    private void Awake()
    {
        InteractionMode = MouseMode.Use;
    }

    void Update()
    {
    }

    public override void Used()
    {
        if (!Usable)
        {
            base.Used();
        }
        else
        {
            StartGrabRoutine();
        }
    }

    public void StartGrabRoutine()
    {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Grab;

        StartCoroutine(GrabCoroutine());
    }

    public IEnumerator GrabCoroutine()
    {
        //change wheel angle to match angle towards cursor, while dragging
        while (Input.GetMouseButton(0))
        {
            Vector3 wheelScreenPosition = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 targetDir = Input.mousePosition - wheelScreenPosition;
            _currentAngle = Mathf.RoundToInt(Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg);
            // Subtracting 90 makes a cursor straight above read as 0: Atan2 gives 90 there, and 90
            // - 90 = 0; a cursor to the left gives 180 - 90 = 90.
            _currentAngle -= 90;
            _currentAngle %= 360;
            // C#'s % keeps the sign, so a cursor straight below gives -90 - 90 = -180, which stays
            // -180 after % and becomes 180 here.
            _currentAngle = _currentAngle < 0 ? _currentAngle + 360 : _currentAngle;

            AssignMovementToTarget(_currentAngle,_previousAngle);

            transform.rotation = Quaternion.Euler(new Vector3(0f,0f,_currentAngle));
            RealWheel.Angle = _currentAngle;

            _previousAngle = _currentAngle;

            yield return null;
        }

        EndGrab();
    }

    private void AssignMovementToTarget(int angle, int previousAngle)
    {
        if (previousAngle < angle)
        {
            // Crossing 0 backwards: previous 10 and angle 350 is a 20-degree decrease, since 360 -
            // 350 + 10 = 20.
            if (previousAngle < 90 && angle > 270)
            {
                _degreesMoved -= (360-angle+previousAngle);
            }else
                _degreesMoved += (angle - previousAngle);
        }
        else if(previousAngle>angle)
        {
            if (previousAngle > 270 && angle < 90)
            {
                // Crossing 0 forwards: previous 350 and angle 10 adds 360 + 10 - 350 = 20.
                _degreesMoved += (360 +angle - previousAngle);
            }else
                _degreesMoved -= (previousAngle-angle);
        }
        // Mathf.Lerp clamps t to 0..1, so a total below zero or past 360 * AmountOfTurns (1080
        // with the default 3) holds the object at an end while the total keeps counting.
        ObjectToMove.position = new Vector2(ObjectToMove.position.x,Mathf.Lerp(StartingPoint.position.y,EndPoint.position.y,(float)_degreesMoved/(360*AmountOfTurns)));
    }

    public void EndGrab()
    {
        //sets cursor back to use
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Use;
    }
}
