/*
 * Base for a slot that starts in look mode; Activate makes it usable and plays its activation
 * animation.
 */
using UnityEngine;

public class HolderEntity : InteractiveEntity {
    private Animator _animator;

    public virtual void Awake() {
        _animator = GetComponent<Animator>();
        InteractionMode = MouseMode.Look;
    }

    public virtual void Activate() {
        Usable = true;
        _animator.SetTrigger("activate");
    }
}
