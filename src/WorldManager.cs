/*
 * Tracks the active level and the completed milestone strings. LoadNextRoom hands Game a coroutine
 * that hides the old room and shows the new one behind the fade screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldManager : BehaviourSingleton<WorldManager>
{
    public GameObject CurrentLevel;
	public List<string> MilestonesCompleted;
	
	private GameObject _nextRoom;
	
	public void LoadNextRoom(GameObject nextRoom)
	{
		_nextRoom = nextRoom;
		
        Game.Instance.Load(LoadNextRoom(), GameMode.Game);
	}
	
	private IEnumerator LoadNextRoom()
	{
		UIManager.Instance.FadeScreen.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		CurrentLevel.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		_nextRoom.SetActive(true);
		// The new room is placed at the world origin each time it is entered.
		_nextRoom.transform.position = Vector2.zero;
		
		yield return new WaitForEndOfFrame();
		CurrentLevel = _nextRoom;
		UIManager.Instance.FadeScreen.SetActive(false);
	}

    public void AddMilestone(string text)
    {
        MilestonesCompleted.Add(text);
    }

    public bool CheckMilestone(string text)
    {
        // Needs an exact string match; Find returns null when nothing matches, which gives false.
        return MilestonesCompleted.Find(x => x == text) != null;
    }
}
