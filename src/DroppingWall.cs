/*
 * Waits until the wall becomes usable, then plays its drop animation once and reveals the memory
 * puzzle; the flag stops it from repeating.
 */
using UnityEngine;

public class DroppingWall : InteractiveEntity {
    public GameObject MemoryPuzzle;
    private Animator _objectAnimator;
    private bool _activated;

    void Awake() {
        InteractionMode = MouseMode.Look;
        _objectAnimator = GetComponent<Animator>();
        _activated = false;
    }

    void Update() {
        if(Usable && !_activated) {
            _activated = true;
            _objectAnimator.SetTrigger("drop");
            MemoryPuzzle.SetActive(true);
        }
    }
}
