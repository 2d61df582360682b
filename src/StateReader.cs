/*
 * Subscribes to the completion event of each listed trigger and counts the triggers that have sent
 * one. When the count equals the number of triggers, the sibling interactive entity becomes usable.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateReader : MonoBehaviour {
    public List<InteractiveEntity> Triggers;
    private InteractiveEntity _interactive;
    private int _triggerCount;
    private HashSet<InteractiveEntity> _counted = new HashSet<InteractiveEntity>();

	void Start () {
        _triggerCount = 0;
        _interactive = GetComponent<InteractiveEntity>();

        foreach(InteractiveEntity tr in Triggers) {
            if(tr is PressableEntity) {
                ((PressableEntity)tr).OnUse += EntityPressed;
            }else if (tr is Lever) {
                ((Lever)tr).OnLeverPulled += () => LeverPulled(tr);
            }else if(tr is SerpentLever) {
                ((SerpentLever)tr).OnLeverReachedEnd += () => LeverReachedEnd(tr);
            } else if(tr is SwordSlider) {
                ((SwordSlider)tr).OnLeverReachedEnd += () => LeverReachedEnd(tr);
            }
        }
    }   

    #region Events
    private void LeverReachedEnd(InteractiveEntity tr) {
        AddToTheCount(tr);
    }

    private void LeverPulled(InteractiveEntity tr) {
        AddToTheCount(tr);
    }

    private void EntityPressed(PressableEntity pe, string objectName) {
        AddToTheCount(pe);
    }
    #endregion

    /// <summary>
    /// Each trigger adds one with its first event; its later events add nothing, so Usable is set
    /// only once every trigger has sent one.
    /// </summary>
    private void AddToTheCount(InteractiveEntity tr) {
        if(!_counted.Add(tr)) {
            return;
        }
        _triggerCount++;
        if(_triggerCount == Triggers.Count) {
            _interactive.Usable = true;
        }
    }
}
