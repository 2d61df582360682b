/*
 * Contract for grabbable objects: start a grab, run its coroutine, then end it.
 */
using UnityEngine;
using System.Collections;

public interface IPickable 
{
    void StartGrabRoutine();

    IEnumerator GrabCoroutine();

    void EndGrab();
}
