/*
 * One-shot pressable tile. The first click while usable disables it, shows the animator's disabled
 * state, plays the push sound and raises OnUse; later clicks write the non-usable text.
 */
using UnityEngine;

public class PressableEntity2 : InteractiveEntity {
    public delegate void OnUseEventHandler(PressableEntity2 pe, string objectName);
    public event OnUseEventHandler OnUse;

    private Animator _objectAnimator;
    private bool isEnabled = true;

    void Awake() {
        ChangeInteractionMode();
        _objectAnimator = GetComponent<Animator>();
    }

    void Update() {
        ChangeInteractionMode();
        // isEnabled only ever goes from true to false, so the animator flag follows the first
        // press.
        _objectAnimator.SetBool("enabled", isEnabled);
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
            Usable = false;
            isEnabled = false;
            SoundFXManager.PlayTilePush();
	        if(OnUse != null) {
                OnUse(this, this.gameObject.name);
            }
        }
    }
}
