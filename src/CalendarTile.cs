/*
 * Drag-and-drop tile for the calendar puzzle. A click while usable frees any slot it holds and
 * follows the mouse while the left button is down. On release, a ray under the cursor looks for a
 * slot on the CalendarHoles layer; the tile is placed there or sent back to its start.
 */
using UnityEngine;
using System.Collections;

public class CalendarTile : InteractiveEntity, IPickable {
    private Vector3 _startingPosition;
    private SpriteRenderer _renderer;
    private int _originalSortingOrder;
    private RaycastHit2D[] _hits;
    private CalendarHole _hole;

    void Awake() {
        ChangeInteractionMode();
        _renderer = GetComponent<SpriteRenderer>();
        _startingPosition = transform.position;
        // Z is flattened to 0, the same plane the drag uses.
        _startingPosition.z = 0f;
        _originalSortingOrder = _renderer.sortingOrder;
    }

    void Update() {
        ChangeInteractionMode();
    }

    private void ChangeInteractionMode() {
        if(!Usable) {
            InteractionMode = MouseMode.Look;
        }else {
            InteractionMode = MouseMode.Use;
        }
    }

    public override void Used() {
        if(!Usable) {
            base.Used();
        }else {
            StartGrabRoutine();
        }
    }

    public void StartGrabRoutine() {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Grab;
        if(_hole != null) {
            _hole.UnsetTile();
            _hole = null;
        }
        // Draws the tile above others while dragging; EndGrab restores the saved order.
        _renderer.sortingOrder = 10;
        StartCoroutine(GrabCoroutine());
    }

    public IEnumerator GrabCoroutine() {
        Vector3 mousePos = Vector2.zero;

        while(Input.GetMouseButton(0)) {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0f;
            transform.position = mousePos;
            yield return null;
        }
        EndGrab();
    }

    public void EndGrab() {
        _hits = new RaycastHit2D[1];
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Use;
        _renderer.sortingOrder = _originalSortingOrder;
        if(Physics2D.GetRayIntersectionNonAlloc(Camera.main.ScreenPointToRay(Input.mousePosition), _hits, Mathf.Infinity, 1 << LayerMask.NameToLayer("CalendarHoles")) > 0 && !_hits[0].transform.GetComponent<CalendarHole>().Occupied) {
            _hole = _hits[0].transform.GetComponent<CalendarHole>();
            _hole.SetTile(transform);
        }else {
            transform.position = _startingPosition;
        }
    }
}
