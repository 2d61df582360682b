/*
 * On a left click while the game is in Menu mode, hides the click prompt and restarts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathMenuScreen : MonoBehaviour 
{
    public GameObject ClickText;
    public Text DeathText;
	
	void Update()
	{
		CheckIfMouseDown();
	}
	
	private void CheckIfMouseDown()
	{
        if (Input.GetMouseButton(0) && Game.Instance.CurrentMode == GameMode.Menu)
        {
            ClickText.SetActive(false);
            Game.Instance.RestartGame();
        }
	}
}
