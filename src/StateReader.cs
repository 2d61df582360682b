/*
 * Subscribes to the completion event of each listed trigger and counts the events. When the count
 * equals the number of triggers, the sibling interactive entity becomes usable.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateReader : MonoBehaviour {
    public List<InteractiveEntity> Triggers;
    private InteractiveEntity _interactive;
    private int _triggerCount;

	void Start () {
        _triggerCount = 0;
        _interactive = GetComponent<InteractiveEntity>();

        foreach(InteractiveEntity tr in Triggers) {
            if(tr is PressableEntity) {
                ((PressableEntity)tr).OnUse += EntityPressed;
            }else if (tr is Lever) {
                ((Lever)tr).OnLeverPulled += LeverPulled;
            }else if(tr is SerpentLever) {
                ((SerpentLever)tr).OnLeverReachedEnd += LeverReachedEnd;
            } else if(tr is SwordSlider) {
                ((SwordSlider)tr).OnLeverReachedEnd += LeverReachedEnd;
            }
        }
    }   

    #region Events
    private void LeverReachedEnd() {
        AddToTheCount();
    }

    private void LeverPulled() {
        AddToTheCount();
    }

    private void EntityPressed(PressableEntity pe, string objectName) {
        AddToTheCount();
    }
    #endregion

    /// <summary>
    /// Each event adds one no matter which trigger sent it. With three triggers, the third event
    /// sets Usable, and later events push the count past the total so the check no longer matches.
    /// </summary>
    private void AddToTheCount() {
        _triggerCount++;
        if(_triggerCount == Triggers.Count) {
            _interactive.Usable = true;
        }
    }
}
