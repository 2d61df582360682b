/*
 * Attaches to an object but defines only empty Start and Update methods.
 */
using UnityEngine;

public class EndCutsceneUI : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
