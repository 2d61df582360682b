/*
 * Each frame in Game mode, unless the cursor is in Grab mode, casts a ray from the mouse into 2D
 * physics. It stores the InteractiveEntity on the hit object and sets the cursor to that entity's
 * InteractionMode, or to Idle when nothing interactive is hit. A left click in that frame calls
 * Used on the stored entity.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public bool IsAlive;

    private RaycastHit2D[] _hits;
    private InteractiveEntity _currentInteractive;

    private void Update()
    {
        // Skipping during Grab keeps hover updates from overwriting the Grab cursor that a lever
        // or wheel sets for the length of its drag.
        if (BehaviourSingleton<Game>.Instance.CurrentMode == GameMode.Game && BehaviourSingleton<CursorDrawer>.Instance.CurrentMode!=MouseMode.Grab)
        {
            CheckMouseOver();
            CheckForInteraction();
        }
    }

    private void CheckMouseOver()
    {
        // The one-slot buffer keeps only the first result, so only one collider under the cursor
        // is ever considered.
        _hits = new RaycastHit2D[1];
        _currentInteractive = null;

        if (Physics2D.GetRayIntersectionNonAlloc(Camera.main.ScreenPointToRay(Input.mousePosition), _hits) > 0)
        {
            _currentInteractive = _hits[0].transform.GetComponent<InteractiveEntity>();
            if (_currentInteractive != null)
            {
                BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = _currentInteractive.InteractionMode;
            }
            else
            {
                BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Idle;
            }
        }
        else
        {
            BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Idle;
        }
    }

    private void CheckForInteraction()
    {
        if (Input.GetMouseButtonDown(0) && _currentInteractive != null)
        {
            _currentInteractive.Used();
        }
    }
}
