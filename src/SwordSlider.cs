/*
 * Uses the same drag-along-path mechanism as SerpentLever, on a HolderEntity. Once Activate has
 * run, the interaction mode becomes Use. A click while Usable starts a Grab drag that moves the
 * knob from point to point along PathPoints while the button is held. At the last point the drag
 * raises OnLeverReachedEnd, with no sound. A release anywhere else returns the knob to the first
 * point. InteractionMode is set only in Activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordSlider : HolderEntity, IPickable
{
    public delegate void OnLeverReachedEndEventHandler();
    public event OnLeverReachedEndEventHandler OnLeverReachedEnd;

    public Transform Knob;

    public List<Transform> PathPoints;

    private int _nextPoint;
    private int _currentPoint;
    private Vector2 _possibleMovements;
    

    public override void Activate()
    {
        // The base runs first, so Use is the mode left in place after activation.
        base.Activate();
        InteractionMode = MouseMode.Use;
    }

    public override void Used()
    {
        if (!Usable)
        {
            base.Used();
        }
        else if ((Vector2)Knob.position != (Vector2)PathPoints[PathPoints.Count - 1].position)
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
        //change knob position
        _currentPoint = 0;
        // The indices return to the first segment on every grab.
        _nextPoint = 1;
        _possibleMovements = Vector2.zero;

        while (Input.GetMouseButton(0) && (Vector2)Knob.position != (Vector2)PathPoints[PathPoints.Count - 1].position)
        {
            CalculatePossibleMovements();
            MoveKnob();
            CheckNextPathPoints();

            yield return null;
        }

        EndGrab();
    }

    private void CalculatePossibleMovements()
    {
        // Equal x means a vertical segment, so only y may change; otherwise only x may change,
        // even for a diagonal segment.
        if (PathPoints[_currentPoint].position.x == PathPoints[_nextPoint].position.x)
        {
            _possibleMovements = new Vector2(0, 1);
        }
        else
        {
            _possibleMovements = new Vector2(1, 0);
        }
    }

    private void MoveKnob()
    {
        //returns a position between the current two points
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        targetPos.z = 0;
        // The clamp bounds are ordered low to high by comparing the two points; with y points at 4
        // and 1, a mouse y of 0 clamps to 1.
        if (PathPoints[_currentPoint].position.x < PathPoints[_nextPoint].position.x)
        {
            targetPos.x = Mathf.Clamp(targetPos.x, PathPoints[_currentPoint].position.x, PathPoints[_nextPoint].position.x);
        }
        else
        {
            targetPos.x = Mathf.Clamp(targetPos.x, PathPoints[_nextPoint].position.x, PathPoints[_currentPoint].position.x);
        }

        if (PathPoints[_currentPoint].position.y < PathPoints[_nextPoint].position.y)
        {
            targetPos.y = Mathf.Clamp(targetPos.y, PathPoints[_currentPoint].position.y, PathPoints[_nextPoint].position.y);
        }
        else
        {
            targetPos.y = Mathf.Clamp(targetPos.y, PathPoints[_nextPoint].position.y, PathPoints[_currentPoint].position.y);
        }

        // Coordinates on the locked axis stay where the knob already is.
        if (_possibleMovements.x == 0)
        {
            targetPos.x = Knob.position.x;
        }

        if (_possibleMovements.y == 0)
        {
            targetPos.y = Knob.position.y;
        }

        Knob.position = targetPos;
    }

    private void CheckNextPathPoints()
    {
        // Snapping exactly onto the point lets the float equality tests against the final point
        // succeed.
        if (Vector2.Distance(Knob.position, PathPoints[_nextPoint].position) <= 0.05)
        {
            Knob.position = PathPoints[_nextPoint].position;
            _currentPoint = _nextPoint;
            _nextPoint++;
        }
    }

    public void EndGrab()
    {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Idle;

        // check if lever is at last path point, then it also notifies he is done grabbing and moving the sword
        if ((Vector2)Knob.position == (Vector2)PathPoints[PathPoints.Count - 1].position)
        {
            if (OnLeverReachedEnd != null)
            {
                OnLeverReachedEnd();
            }
        }
        else
        {
            // Releasing short of the end resets the knob to the first point.
            Knob.position = PathPoints[0].position;
        }
    }
}
