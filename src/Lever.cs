/*
 * Lever that can be dragged once activated, either in Awake when Usable is already set or when a
 * pickable item is dropped into it as its holder. Dragging turns the rotating sprite toward the
 * mouse between 0 and 90 degrees. Reaching 90 ends the drag for good, plays a sound and raises
 * OnLeverPulled, while letting go earlier snaps it back to 0.
 */
using UnityEngine;
using System.Collections;
using PixelArtRotation;

public class Lever : HolderEntity, IPickable {
    public delegate void OnLeverPulledEventHandler();
    public event OnLeverPulledEventHandler OnLeverPulled;

    public PixelRotation RealLever;
    public SpriteRenderer HoleHalfCover;

    public override void Awake() {
        base.Awake();
        if(Usable) {
            Activate();
        }
    }

    public override void Used() {
        if(!Usable) {
            base.Used();
        }else if(RealLever.Angle < 90) {
            StartGrabRoutine();
        }
    }

    public override void Activate() {
        base.Activate();
        InteractionMode = MouseMode.Use;
        HoleHalfCover.sortingOrder = 2;
    }

    public void StartGrabRoutine() {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Grab;
        StartCoroutine(GrabCoroutine());
    }

    public IEnumerator GrabCoroutine() {
        Vector3 position = Vector3.zero;
        Vector3 direction = Vector3.zero;
        int angle = 0;

        while(Input.GetMouseButton(0) && RealLever.Angle < 90) {
            position = Camera.main.WorldToScreenPoint(RealLever.transform.position);
            // The horizontal difference is mirrored when the lever is flipped by a negative x
            // scale, so the same pull works in both facings.
            direction = new Vector3(transform.localScale.x < 0 ? Input.mousePosition.x - position.x : position.x - Input.mousePosition.x, position.y - Input.mousePosition.y);
            // Converts radians to degrees. A cursor level with the pivot on the pulling side gives
            // 0 + 45 = 45 before clamping.
            angle = Mathf.RoundToInt(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
            angle += 45;
            angle = Mathf.Clamp(angle, 0, 90);
            RealLever.Angle = angle;
            yield return null;
        }
        EndGrab();
    }

    public void EndGrab() {
        BehaviourSingleton<CursorDrawer>.Instance.CurrentMode = MouseMode.Use;
        if(RealLever.Angle < 90) {
            RealLever.Angle = 0;
        }else {
            SoundFXManager.PlayPullLever();
            if(OnLeverPulled != null) {
                OnLeverPulled();
            }
        }
    }
}
