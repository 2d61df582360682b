/*
 * Holds the global game mode and drives mode changes. StartGame, Die and Load each wrap a
 * coroutine in LoadCoroutine, which sets Loading, waits for the wrapped coroutine to finish and
 * then sets the requested mode. The start and death coroutines ask UIManager to change mode and
 * wait until its CurrentMode matches before they finish.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : BehaviourSingleton<Game>
{
    public GameMode CurrentMode;

    public GameObject Player;

    private void Start()
    {
        CurrentMode = GameMode.Menu;
        Player.SetActive(false);
    }

    public void StartGame()
    {
        StartCoroutine(LoadCoroutine(StartGameCoroutine(), GameMode.Game));
    }

    public void RestartGame()
    {
        // Reloads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    public void Load(IEnumerator action,GameMode mode)
    {
        StartCoroutine(LoadCoroutine(action, mode));
    }

    private IEnumerator LoadCoroutine(IEnumerator action,GameMode mode)
    {
        CurrentMode = GameMode.Loading;

        yield return StartCoroutine(action);

        CurrentMode = mode;
    }


    private IEnumerator StartGameCoroutine()
    {
        BehaviourSingleton<UIManager>.Instance.ChangeMode(UIMode.Game);

        while (BehaviourSingleton<UIManager>.Instance.CurrentMode != UIMode.Game)
        {
            yield return null;
        }

        // The player is enabled only after the UI has reached its game mode.
        Player.SetActive(true);
    }

    public void Die(string text)
    {
        // The text is set before the death coroutine starts, so it is in place when the death
        // screen appears.
        BehaviourSingleton<UIManager>.Instance.ChangeDeathScreenText(text);
        StartCoroutine(LoadCoroutine(DeathCoroutine(), GameMode.Menu));
    }

    private IEnumerator DeathCoroutine()
    {
        Player.SetActive(false);
        BehaviourSingleton<UIManager>.Instance.ChangeMode(UIMode.Dead);

        while (BehaviourSingleton<UIManager>.Instance.CurrentMode != UIMode.Dead)
        {
            yield return null;
        }
    }
}
