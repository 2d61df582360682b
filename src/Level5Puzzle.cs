/*
 * A nine-tile pressure puzzle in which tiles 1, 2, 3, 5, 7 and 8 are valid and tiles 4, 6 and 9
 * are invalid. Pressing an invalid tile kills the player at once. Each valid press is recorded,
 * and when the number of records equals the six valid tiles, the invalid tiles are locked and the
 * puzzle_5 milestone is added.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level5Puzzle : MonoBehaviour
{
    public PressableEntity2 Tile1;
    public PressableEntity2 Tile2;
    public PressableEntity2 Tile3;
    public PressableEntity2 Tile4;
    public PressableEntity2 Tile5;
    public PressableEntity2 Tile6;
    public PressableEntity2 Tile7;
    public PressableEntity2 Tile8;
    public PressableEntity2 Tile9;

    private List<PressableEntity2> validTiles = new List<PressableEntity2>();
    private List<PressableEntity2> invalidTiles = new List<PressableEntity2>();
    /// <summary>
    /// An entry is added for each OnUse event from a valid tile, with no duplicate check, so the
    /// count is of events rather than distinct tiles.
    /// </summary>
    private List<PressableEntity2> pressedTiles = new List<PressableEntity2>();

    // Start is called before the first frame update
    void Start()
    {
        Subscribe(Tile1);
        Subscribe(Tile2);
        Subscribe(Tile3);
        Subscribe(Tile4);
        Subscribe(Tile5);
        Subscribe(Tile6);
        Subscribe(Tile7);
        Subscribe(Tile8);
        Subscribe(Tile9);

        validTiles.Add(Tile1);
        validTiles.Add(Tile2);
        validTiles.Add(Tile3);
        invalidTiles.Add(Tile4);
        validTiles.Add(Tile5);
        invalidTiles.Add(Tile6);
        validTiles.Add(Tile7);
        validTiles.Add(Tile8);
        invalidTiles.Add(Tile9);
    }

    public void Subscribe(PressableEntity2 interactive)
    {
        interactive.OnUse += PressedTile;
    }

    private void PressedTile(PressableEntity2 interactive, string name)
    {
        // Tiles are matched by reference against validTiles, and an invalid press returns before
        // anything is recorded.
        if(!validTiles.Contains(interactive)) 
        {
            LoseCondition();
            return;
        }
        pressedTiles.Add(interactive);
        EvaluateTiles();
    }

    private void EvaluateTiles()
    {
        // The test is equality, so the win fires on the sixth recorded press; a seventh gives 7 !=
        // 6 and does not repeat it.
        if(pressedTiles.Count == validTiles.Count)
        {
            WinCondition();
        }
    }

    private void WinCondition()
    {
        // Only the invalid tiles are locked on a win; the valid ones keep their current Usable
        // value.
        foreach(PressableEntity2 tile in invalidTiles)
        {
            tile.Usable = false;
        }
        BehaviourSingleton<WorldManager>.Instance.AddMilestone("puzzle_5");
    }

    private void LoseCondition()
    {
        BehaviourSingleton<Game>.Instance.Die("The door closes behind you. Snakes fall from the ceiling and bite you. Shortly after you fall victim to the poison . You're dead.");
    }

}
