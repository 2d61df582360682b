/*
 * Door that opens once it becomes usable, playing a sound and setting its animator flag, and loads
 * its linked room when clicked.
 */
using UnityEngine;

public class Door : InteractiveEntity {
    public GameObject NextRoom;
    public bool Back;

    private Animator _doorAnimator;

    void Awake() {
        ChangeInteractionMode();
        _doorAnimator = GetComponent<Animator>();
    }

    void Update() {
        if(_doorAnimator != null && !_doorAnimator.GetBool("open") && Usable) {
            SoundFXManager.PlayOpenDoor();
            _doorAnimator.SetBool("open", Usable);
        }
        ChangeInteractionMode();
    }

    public override void Used() {
        if(InteractionMode == MouseMode.Look) {
            base.Used();
        }else {
            BehaviourSingleton<WorldManager>.Instance.LoadNextRoom(NextRoom);
        }
    }

    private void ChangeInteractionMode() {
        if(!Usable) {
            InteractionMode = MouseMode.Look;
        } else {
            // Back only chooses which cursor shows; Used loads NextRoom for either mode.
            InteractionMode = Back ? MouseMode.GoBack : MouseMode.Go;
        }
    }
}
