/*
 * Subscribes to the serpent, bird and dog tiles. Pressing the tile whose name matches
 * SerpentTile's GameObject name makes Stage1Door usable, and any other press kills the player with
 * a death message.
 */
using UnityEngine;

public class Level1Puzzle : MonoBehaviour
{
    public PressableEntity SerpentTile;
    public PressableEntity BirdTile;
    public PressableEntity DogTile;

    public Door Stage1Door;

    // Start is called before the first frame update
    void Start()
    {
        Subscribe(SerpentTile);
        Subscribe(BirdTile);
        Subscribe(DogTile);
    }

    public void Subscribe(PressableEntity interactive)
    {
        interactive.OnUse += PressablePressed;
    }

    /// <summary>
    /// Matching is by name, so any tile sharing the serpent's GameObject name would also count as
    /// the right answer.
    /// </summary>
    private void PressablePressed(PressableEntity interactive, string name)
    {
        //After each answer evaluates if it is right or wrong
        if (name == SerpentTile.gameObject.name)
        {
            WinCondition();
        }
        else
        {
            LoseCondition();
        }
    }

    private void WinCondition()
    {
        Stage1Door.Usable = true;
    }

    private void LoseCondition()
    {
       BehaviourSingleton<Game>.Instance.Die("Your answer was not correct my friend, as soon as the tile is pressed thousands of ornamented daggers pierce through your skin. You're dead."); 
    }
}
