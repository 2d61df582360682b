/*
 * Shows text on a panel in cutscene mode; a coroutine restores play mode after a delayed mouse
 * click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameMenuScreen : MonoBehaviour {
    public GameObject TextPanel;
    public Text DescriptionText;
    bool firstTime = true;

    void Start() {
        if (firstTime) {
            firstTime = true;
            WriteText("You are a famous archeologist, to came into Chichen Itzá in the search of a mysterious undiscovered chamber that rumours talk about.          Walk inside the piramid to start your adventure");
        }
    }

    public void WriteText(string text) {
        BehaviourSingleton<Game>.Instance.CurrentMode = GameMode.Cutscene;
        DescriptionText.text = text;
        TextPanel.SetActive(true);
        StartCoroutine(WaitForInput());
    }

    IEnumerator WaitForInput() {
        // Clicks during the first 0.7 seconds are ignored, so an earlier click cannot dismiss the
        // text at once.
        yield return new WaitForSeconds(0.7f);
        while (!Input.GetMouseButtonDown(0)) {
            yield return null;
        }
        
        TextPanel.SetActive(false);
        // Scripts running later this frame still see cutscene mode while the dismissing click
        // registers.
        yield return new WaitForEndOfFrame();
        BehaviourSingleton<Game>.Instance.CurrentMode = GameMode.Game;
    }
}
