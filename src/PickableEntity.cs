/*
 * Draggable item that follows the mouse while the left button is held, drawn above others. When
 * dropped inside its target's box collider, it activates the target's holder and destroys itself;
 * otherwise it returns to where it started.
 */
using UnityEngine;
using System.Collections;

public class PickableEntity : InteractiveEntity, IPickable {
    public GameObject TargetObject;

    private Vector3 _startingPosition;
    private SpriteRenderer _renderer;
    private int _originalSortingOrder;

    void Awake() {
        ChangeInteractionMode();
        _renderer = GetComponent<SpriteRenderer>();
        _startingPosition = transform.position;
        _startingPosition.z = 0f;
        _originalSortingOrder = _renderer.sortingOrder;
    }

    void Update() {
        ChangeInteractionMode();
    }

    private void ChangeInteractionMode() {
        if(!Usable) {
            InteractionMode = MouseMode.Look;
        } else {
            InteractionMode = MouseMode.Use;
        }
    }

    public override void Used() {
        if(!Usable) {
            base.Used();
        } else {
            StartGrabRoutine();
        }
    }

    public void StartGrabRoutine() {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Grab;
        _renderer.sortingOrder = 10;
        StartCoroutine(GrabCoroutine());
    }

    public IEnumerator GrabCoroutine() {
        Vector3 mousePos = Vector2.zero;

        while(Input.GetMouseButton(0)) {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint keeps the camera's depth here, so z is reset to 0 to keep the
            // item on the sprite plane.
            mousePos.z = 0f;
            transform.position = mousePos;
            yield return null;
        }

        EndGrab();
    }

    public void EndGrab() {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Use;
        _renderer.sortingOrder = _originalSortingOrder;
        // Only the item's pivot position is tested, not its whole sprite. The target must also
        // carry a HolderEntity such as a Lever; otherwise the item goes back home.
        if(TargetObject.GetComponent<BoxCollider2D>().bounds.Contains(transform.position) && TargetObject.GetComponent<HolderEntity>() != null) {
            TargetObject.GetComponent<HolderEntity>().Activate();
            Destroy(this.gameObject);
        }else {
            transform.position = _startingPosition;
        }
    }
}
