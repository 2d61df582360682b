/*
 * Polls the world manager each frame and makes the sibling interactive entity usable once every
 * listed milestone is completed. An empty list unlocks it on the first frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractiveMilestoneReader : MonoBehaviour {
    public List<string> Milestones;
    private InteractiveEntity _interactiveEntity;

    void Awake() {
	    _interactiveEntity = GetComponent<InteractiveEntity>();
    }

    void Update() {
        if(!_interactiveEntity.Usable && EveryMilestoneCompleted()) {
            _interactiveEntity.Usable = true;
        }
    }

    private bool EveryMilestoneCompleted() {
        foreach(string milestone in Milestones) {
            if(!BehaviourSingleton<WorldManager>.Instance.CheckMilestone(milestone)) {
                return false;
            }
        }
        return true;
    }
}
