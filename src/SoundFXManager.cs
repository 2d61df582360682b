/*
 * Plays named sound effects through static calls: Awake stores this object's transform, and each
 * method looks up a direct child by name and plays that child's AudioSource.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour 
{
    private static Transform managerTransform;

    void Awake()
    {
        // The static methods depend on this field, so they must not be called before this
        // component's Awake has run.
        managerTransform = transform;
    }

    public static void PlayPullLever()
    {
        managerTransform.FindChild("PullLever").GetComponent<AudioSource>().Play();
    }

    public static void PlayOpenDoor()
    {
        managerTransform.FindChild("OpenDoor").GetComponent<AudioSource>().Play();
    }

    public static void PlayTilePush()
    {
        managerTransform.FindChild("TilePush").GetComponent<AudioSource>().Play();
    }

    public static void PlayTileTurn()
    {
        managerTransform.FindChild("TileTurn").GetComponent<AudioSource>().Play();
    }
}
