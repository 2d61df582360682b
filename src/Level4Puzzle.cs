using System.Collections.Generic;
using UnityEngine;

public class Level4Puzzle : MonoBehaviour
{
    public TurnableEntity SerpentTile1;
    public TurnableEntity SerpentTile2;

    public TurnableEntity BirdTile1;
    public TurnableEntity BirdTile2;

    public TurnableEntity DogTile1;
    public TurnableEntity DogTile2;

    public TurnableEntity FrogTile1;
    public TurnableEntity FrogTile2;

    // To keep track of the tile being turn if so
    private TurnableEntity previousTurnedTile;

    Dictionary<TurnableEntity, TurnableEntity> matchingTiles = new Dictionary<TurnableEntity, TurnableEntity>();


    // Start is called before the first frame update
    void Start()
    {
        Subscribe(SerpentTile1);
        Subscribe(SerpentTile2);
        Subscribe(BirdTile1);
        Subscribe(BirdTile2);
        Subscribe(DogTile1);
        Subscribe(DogTile2);
        Subscribe(FrogTile1);
        Subscribe(FrogTile2);

        matchingTiles.Add(SerpentTile1, SerpentTile2);
        matchingTiles.Add(SerpentTile2, SerpentTile1);

        matchingTiles.Add(BirdTile1, BirdTile2);
        matchingTiles.Add(BirdTile2, BirdTile1);

        matchingTiles.Add(DogTile1, DogTile2);
        matchingTiles.Add(DogTile2, DogTile1);

        matchingTiles.Add(FrogTile1, FrogTile2);
        matchingTiles.Add(FrogTile2, FrogTile1);
    }

    public void Subscribe(TurnableEntity interactive)
    {
        interactive.OnUse += TurnableTurned;
    }

    // Check if the tile has already been matched so it will not set to turn back
    bool IsTileMatched(TurnableEntity interactive)
    {
        return !interactive.Usable && interactive.IsFacingForward;
    }

    private void TurnableTurned(TurnableEntity interactive, string name)
    {
        // The tile the player is turning is the first tile
        if (previousTurnedTile == null)
        {
            previousTurnedTile = interactive;
        }

        // The player press the same tile twice so will just turn back to its preivous state
        else if(previousTurnedTile.gameObject.name == name)
        {
            previousTurnedTile = null;
        }

        // The player is doing the second turn of the pair
        else
        {
            // Evaluates the turned tiles, if they match.
            EvaluateTurnedTiles(interactive, previousTurnedTile);

            //Evaluates if the game has being ended successfully
            if (IsTileMatched(SerpentTile1) && IsTileMatched(SerpentTile2) && IsTileMatched(BirdTile1) &&
                IsTileMatched(BirdTile2) && IsTileMatched(DogTile1) && IsTileMatched(DogTile2) &&
                IsTileMatched(FrogTile1) && IsTileMatched(FrogTile2))
            {
                WinCondition();
            }
        }
    }

    private void EvaluateTurnedTiles(TurnableEntity current, TurnableEntity previous)
    {
        // If they match they wont be usable no matter the players input (will nor trigger the event)
        if (matchingTiles[current].gameObject.name == previous.gameObject.name)
        {            
            current.Usable = false;
            previous.Usable = false;
        }
        // If they don't match they will turn back to its first state
        else
        {
            current.IsFacingForwardReset = true;
            previous.IsFacingForwardReset = true;
        }
        // Set both previous turned tile to null to start comparing the next 2 tiles
        previousTurnedTile = null;
    }

    private void WinCondition()
    {
        BehaviourSingleton<WorldManager>.Instance.AddMilestone("puzzle_4");
    }
}
