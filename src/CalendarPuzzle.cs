/*
 * Each frame checks that every CalendarHole reports IsSetRight; when all do, it clears Usable on
 * every CalendarTile and adds the calendar_completed milestone, repeating on later frames while
 * that holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CalendarPuzzle : MonoBehaviour
{
    public List<CalendarHole> CalendarHoles;
    public List<CalendarTile> CalendarTiles;

    void Update()
    {
        CheckIfPuzzleFinished();
    }

    private void CheckIfPuzzleFinished()
    {
        // An empty hole list leaves this true, so the win runs at once.
        bool canOpenDoor = true;
        foreach (CalendarHole calendarHole in CalendarHoles)
        {
            if (!calendarHole.IsSetRight)
            {
                canOpenDoor = false;
            }
        }
        if (canOpenDoor)
        {
            WinCondition();
        }
    }

    private void WinCondition()
    {
        foreach (CalendarTile cell in CalendarTiles)
        {
            cell.Usable = false;
        }

        BehaviourSingleton<WorldManager>.Instance.AddMilestone("calendar_completed");
    }
}
