/*
 * Pressable tile that mirrors Usable into its animator's enabled flag each frame. When clicked
 * while usable, it plays its hit animation and push sound and raises OnUse with itself and its
 * object name.
 */
using UnityEngine;

public class PressableEntity : InteractiveEntity {
    public delegate void OnUseEventHandler(PressableEntity pe, string objectName);
    public event OnUseEventHandler OnUse;

    private Animator _objectAnimator;
    
    void Awake() {
        ChangeInteractionMode();
        _objectAnimator = GetComponent<Animator>();
    }

    void Update() {
        ChangeInteractionMode();
        if(_objectAnimator != null){
            // Comparing with the animator flag plays the turn sound once per change of Usable
            // rather than every frame.
            if(!_objectAnimator.GetBool("enabled") && Usable) {
                SoundFXManager.PlayTileTurn();
                _objectAnimator.SetBool("enabled", Usable);
            }else if(_objectAnimator.GetBool("enabled") && !Usable) {
                SoundFXManager.PlayTileTurn();
                _objectAnimator.SetBool("enabled", Usable);
            }
        }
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
            if(_objectAnimator != null) {
                _objectAnimator.SetTrigger("hit");
            }
            SoundFXManager.PlayTilePush();
            if(OnUse != null) {
                OnUse(this, this.gameObject.name);
            }
        }
    }
}
