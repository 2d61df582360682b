/*
 * Starts the game on a left click while in Menu mode, hiding the click prompt first; Awake caches
 * the game menu's screen component from the UI manager.
 */
using UnityEngine;

public class MainMenuScreen : MonoBehaviour 
{
    public GameObject ClickText;
	
	GameMenuScreen _gameScreen;
	
	void Awake()
	{
		_gameScreen = UIManager.Instance.GameMenu.GetComponent<GameMenuScreen>();
	}
	
	void Update()
	{
		CheckIfMouseDown();
	}
	
	private void CheckIfMouseDown()
	{
        if (Input.GetMouseButton(0) && Game.Instance.CurrentMode == GameMode.Menu)
        {
            ClickText.SetActive(false);
            Game.Instance.StartGame();
        }
	}
}
