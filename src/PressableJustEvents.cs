/*
 * Pressable tile that only plays a push sound and raises OnUse with its name when clicked while
 * usable. Its animator's enabled flag follows IsFacingForward, which this class never changes.
 */
using UnityEngine;

public class PressableJustEvents : InteractiveEntity {
    public delegate void OnUseEventHandler(PressableJustEvents pe, string objectName);
    public event OnUseEventHandler OnUse;
    public bool IsFacingForward;

    private Animator _objectAnimator;

    void Awake() {
        ChangeInteractionMode();
        _objectAnimator = GetComponent<Animator>();
    }

    void Update() {
        ChangeInteractionMode();
        _objectAnimator.SetBool("enabled", IsFacingForward);
    }

    private void ChangeInteractionMode() {
        if(!Usable) {
            InteractionMode = MouseMode.Look;
        } else {
            InteractionMode = MouseMode.Use;
        }
    }

    /// <summary>
    /// Usable is left unchanged, so the tile can raise OnUse any number of times.
    /// </summary>
    public override void Used() {
        if(!Usable) {
            base.Used();
        } else {
            SoundFXManager.PlayTilePush();
	        if(OnUse != null) {
                OnUse(this, this.gameObject.name);
            }
        }
    }
}
