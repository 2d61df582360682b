/*
 * A six-tile flip puzzle. Each tile's neighbour list puts the tiles on a grid of 1 2 3 over 4 5 6.
 * Pressing a tile toggles IsFacingForward on the tiles directly beside, above or below it, and
 * then the whole board is checked. Once all six face forward, every tile has Usable cleared, a log
 * line is written and the puzzle_7 milestone is added; DogStatue reads that milestone to show its
 * left eye.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level7Puzzle : MonoBehaviour
{
    public PressableJustEvents Tile1;
    public PressableJustEvents Tile2;
    public PressableJustEvents Tile3;
    public PressableJustEvents Tile4;
    public PressableJustEvents Tile5;
    public PressableJustEvents Tile6;

    /// <summary>
    /// Each list holds only orthogonal neighbours and never the tile itself; corners have two
    /// entries and the middle tiles 2 and 5 have three.
    /// </summary>
    private List<PressableJustEvents> adyacentToTile1 = new List<PressableJustEvents>();
    private List<PressableJustEvents> adyacentToTile2 = new List<PressableJustEvents>();
    private List <PressableJustEvents> adyacentToTile3 = new List<PressableJustEvents>();
    private List <PressableJustEvents> adyacentToTile4 = new List<PressableJustEvents>();
    private List <PressableJustEvents> adyacentToTile5 = new List<PressableJustEvents>();
    private List <PressableJustEvents> adyacentToTile6 = new List<PressableJustEvents>();

    // Start is called before the first frame update
    void Start()
    {
        Subscribe(Tile1);
        Subscribe(Tile2);
        Subscribe(Tile3);
        Subscribe(Tile4);
        Subscribe(Tile5);
        Subscribe(Tile6);

        adyacentToTile1.Add(Tile2);
        adyacentToTile1.Add(Tile4);

        adyacentToTile2.Add(Tile1);
        adyacentToTile2.Add(Tile3);
        adyacentToTile2.Add(Tile5);

        adyacentToTile3.Add(Tile2);
        adyacentToTile3.Add(Tile6);

        adyacentToTile4.Add(Tile5);
        adyacentToTile4.Add(Tile1);

        adyacentToTile5.Add(Tile4);
        adyacentToTile5.Add(Tile6);
        adyacentToTile5.Add(Tile2);

        adyacentToTile6.Add(Tile5);
        adyacentToTile6.Add(Tile3);
    }

    public void Subscribe(PressableJustEvents interactive)
    {
        interactive.OnUse += PressedTile;
    }

    /// <summary>
    /// Flipping happens before evaluation, so the win check sees the board after this press.
    /// </summary>
    private void PressedTile(PressableJustEvents interactive, string name)
    {
        FlipAdyacentTiles(interactive);
        EvaluateTiles();
    }

    /// <summary>
    /// Only the pressed tile's neighbours toggle: pressing Tile2 flips Tile1, Tile3 and Tile5, and
    /// pressing it again restores them.
    /// </summary>
    private void FlipAdyacentTiles(PressableJustEvents pressed)
    {
        // Tiles are compared by reference, so a sender that is none of the six changes nothing.
        if (pressed == Tile1)
        {
            foreach (PressableJustEvents tile in adyacentToTile1)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
        else if (pressed == Tile2)
        {
            foreach(PressableJustEvents tile in adyacentToTile2)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
        else if (pressed == Tile3)
        {
            foreach (PressableJustEvents tile in adyacentToTile3)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
        else if (pressed == Tile4)
        {
            foreach (PressableJustEvents tile in adyacentToTile4)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
        else if (pressed == Tile5)
        {
            foreach (PressableJustEvents tile in adyacentToTile5)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
        else if (pressed == Tile6)
        {
            foreach (PressableJustEvents tile in adyacentToTile6)
            {
                tile.IsFacingForward = !tile.IsFacingForward;
            }
        }
    }

    private void EvaluateTiles()
    {
        // All six must face forward; any single tile facing the other way leaves the puzzle
        // unsolved.
        if(Tile1.IsFacingForward && Tile2.IsFacingForward && Tile3.IsFacingForward && Tile4.IsFacingForward && Tile5.IsFacingForward && Tile6.IsFacingForward)
        {
            WinCondition();
        }
    }

    private void WinCondition()
    {
        // Usable is cleared on all six tiles once the board is solved.
        Tile1.Usable = false;
        Tile2.Usable = false;
        Tile3.Usable = false;
        Tile4.Usable = false;
        Tile5.Usable = false;
        Tile6.Usable = false;
        Debug.Log("Puzzle Solved!");
        BehaviourSingleton<WorldManager>.Instance.AddMilestone("puzzle_7");
    }
}
