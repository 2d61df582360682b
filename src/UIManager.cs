/*
 * Switches between the main, game and death UI screens, tracking the shown one in CurrentScreen
 * and the UIMode in CurrentMode. ChangeMode shows the main menu at once but fades into the game
 * and death screens through coroutines, which set CurrentMode only when the fade finishes. Each
 * frame the canvas scale factor is set to the camera manager's Scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public enum UIMode
{
    Main,
    Game,
    Dead,
}

public class UIManager : BehaviourSingleton<UIManager>
{
    public Canvas MainCanvas;
    public GameObject MainMenu;
    public GameObject GameMenu;
    public GameObject DeathMenu;
    public UIMode CurrentMode;
    public GameObject CurrentScreen;
    public GameObject FadeScreen;

    private CanvasScaler _mainCanvasScaler;

    void Awake()
    {
        _mainCanvasScaler = MainCanvas.GetComponent<CanvasScaler>();
        // Starting on the main menu makes MainMenu the screen that ChangeScreen or either fade
        // deactivates first.
        CurrentMode = UIMode.Main;
        CurrentScreen = MainMenu;
    }

    void Update()
    {
        AdjustCanvasSize();
    }

    private void AdjustCanvasSize()
    {
        _mainCanvasScaler.scaleFactor = CameraManager.Instance.Scale;
    }
	
	public void ChangeMode(UIMode mode)
    {
        switch (mode)
        {
            case UIMode.Main:
				ChangeScreen(MainMenu);
                // Restores opacity, because fading to the game screen leaves the main menu's
                // CanvasGroup at alpha 0.
                MainMenu.GetComponent<CanvasGroup>().alpha = 1.0f;
                CurrentMode = mode;
                break;
            case UIMode.Game:
				FadeMainMenu(mode);
                break;
			case UIMode.Dead:
				FadeDeathMenu(mode);
				break;
        }
    }

    private void ChangeScreen(GameObject newScreen)
    {
        // A null target leaves the current screen shown.
        if (newScreen != null)
        {
            CurrentScreen.SetActive(false);
            newScreen.SetActive(true);
            CurrentScreen = newScreen;
        }
    }
	
	private void FadeMainMenu(UIMode mode)
	{
		StartCoroutine(FadeMainMenuCoroutine(mode));
	}
	
	private IEnumerator FadeMainMenuCoroutine(UIMode mode)
	{
		// Fades whichever screen is current to alpha 0 over one second before swapping to
		// GameMenu.
		yield return FadeCanvasGroup(CurrentScreen.GetComponent<CanvasGroup>(),
			0.0f, 1.0f);

        CurrentScreen.SetActive(false);
        CurrentScreen = GameMenu;
		CurrentScreen.SetActive(true);
		
		CurrentMode = mode;
	}
	
	private void FadeDeathMenu(UIMode mode)
	{
		StartCoroutine(FadeDeathMenuCoroutine(mode));
	}
	
	private IEnumerator FadeDeathMenuCoroutine(UIMode mode)
	{
		FadeScreen.SetActive(true);
		FadeScreen.GetComponent<CanvasGroup>().alpha = 0;
		// The fade screen goes from transparent to opaque, the screens swap behind it, and it is
		// hidden after the frame ends.
		yield return FadeCanvasGroup(FadeScreen.GetComponent<CanvasGroup>(), 1.0f, 1.0f);
		
        CurrentScreen.SetActive(false);
        CurrentScreen = DeathMenu;
		CurrentScreen.SetActive(true);
		
		yield return new WaitForEndOfFrame();
		FadeScreen.SetActive(false);
		
		CurrentMode = mode;
	}
	
    private IEnumerator FadeCanvasGroup(CanvasGroup canvas, float targetAlpha, float duration)
	{
        float currentAlpha = canvas.alpha;
		float startingTime = Time.realtimeSinceStartup;
        float currentTime = 0.0f;
		
		// Alpha moves in quarter steps using unscaled real time, with the elapsed fraction rounded
		// up to the next quarter. With duration 1 and 0.3 s elapsed, 0.3 lies between 0.25 and
		// 0.5, so alpha is set halfway; the first frame already applies a quarter.
		while (currentTime < 1.0f)
		{
			currentTime = (Time.realtimeSinceStartup - startingTime) / duration;
            
            if((currentTime / 0.25f) < 1.0f)
            {
                currentTime = 0.25f;
            }
            else if((currentTime / 0.50f) < 1.0f)
            {
                currentTime = 0.50f;
            }
            else if ((currentTime / 0.75) < 1.0)
            {
                currentTime = 0.75f;
            }
            else 
            {
                currentTime = 1.0f;
            }
            
			canvas.alpha = Mathf.Lerp(currentAlpha, targetAlpha, currentTime);
			yield return null;
        }
    }
	
	public void ChangeDeathScreenText(string text)
	{
		DeathMenu.GetComponent<DeathMenuScreen>().DeathText.text = text;
	}
}
